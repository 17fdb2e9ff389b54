/*
 * Mirrors a Button's interactable state on the CanvasGroup alpha every frame, using _normalAlpha
 * when interactable and _disableAlpha otherwise. Both references are fetched once in Start, and
 * without a Button on the same GameObject, Update changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ButtonGroupAlphaTransition : MonoBehaviour
{
    private Button _button;
    private CanvasGroup _group;
    public float _normalAlpha = 1.0f;
    public float _disableAlpha = 0.5f;

    void Start() {
        _button = GetComponent<Button>();
        _group = GetComponent<CanvasGroup>();
    }
    
    void Update ()
    {
        if (_button != null && _group != null)
        {
            if (_button.interactable)
            {
                _group.alpha = _normalAlpha;
            }
            else
            {
                _group.alpha = _disableAlpha;
            }
        }        
    }
}
