/*
 * Forwards five parameterless calls, one each for start, three actions and end, to the matching
 * UnityEvent fields, so anything that can call a public method on this component fires the
 * listeners wired to those events; DisallowMultipleComponent keeps it to one per GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

[DisallowMultipleComponent]
public class AnimationEvent : MonoBehaviour
{
    public UnityEvent _eventOnStart = null;
    public UnityEvent _eventOnAction1 = null;
    public UnityEvent _eventOnAction2 = null;
    public UnityEvent _eventOnAction3 = null;
    public UnityEvent _eventOnEnd = null;

    public void OnStart_Invoke()
    {
        _eventOnStart.Invoke();
    }

    public void OnAction1_Invoke()
    {
        _eventOnAction1.Invoke();
    }

    public void OnAction2_Invoke()
    {
        _eventOnAction2.Invoke();
    }

    public void OnAction3_Invoke()
    {
        _eventOnAction3.Invoke();
    }

    public void OnEnd_Invoke()
    {
        _eventOnEnd.Invoke();
    }
}
