/*
 * Plays the chosen sound effect through CommonManager's shared controller on each click of the
 * Button on the same object; if there is no Button, nothing is hooked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSE : MonoBehaviour
{
	public AmbientSE.SE_AudioClip _seAudioClipType;

	private Button _button;

	void Awake()
    {
		_button = GetComponent<Button>();
		if (_button != null)
		{
			_button.onClick.AddListener(OnClickCallback);
		}
	}

	private void OnClickCallback()
	{
		CommonManager.m_AmbientSE.PlaySEAudio(_seAudioClipType);
	}
}
