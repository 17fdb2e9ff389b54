/*
 * Plays the Animator trigger TriggerPlay on each click of the Button. Start fetches both
 * components from this GameObject, so both must exist there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBeatEffect : MonoBehaviour
{
    private Animator _animator;
    private Button _button;

    private void Start()
    {
        _animator = GetComponent<Animator>();
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnButton_Click);
    }

    private void OnButton_Click()
    {
        _animator.SetTrigger("TriggerPlay");
    }
}
