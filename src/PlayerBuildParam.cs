/// <summary>
/// Player build data that adds the unit level to the shared fields.
/// </summary>
public class PlayerBuildParam : ICharacterBuildParam
{
	public int level;

	public int GetLevel()
	{
		return level;
	}
}
