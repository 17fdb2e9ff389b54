/// <summary>
/// Base for stage-end tests. Subclasses read stage progress through m_StageSystem.
/// </summary>
public abstract class IStageCondition
{
	protected StageSystem m_StageSystem;

	public abstract bool CheckCondition();
}
