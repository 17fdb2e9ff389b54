using UnityEngine.Events;

/// <summary>
/// One step of TutorialMain: its message (empty hides the box), whether OK shows, the target polled
/// until true, and the action run when the highlighted button is pressed.
/// </summary>
public class TutorialLevel
{
    public delegate bool TutorialTarget();

    public string LevelTextMessage;
    public bool IsShowOk;
    public TutorialTarget Target;
    public UnityAction SpecialAction;
    /// <summary>
    /// Seconds before the target is polled.
    /// </summary>
    public float Delay = 0.5f;

    public TutorialLevel(string levelTextMessage, bool isShowOk, TutorialTarget target, UnityAction specialAction = null)
    {
        LevelTextMessage = levelTextMessage;
        IsShowOk = isShowOk;
        Target = target;
        SpecialAction = specialAction;
    }
}
