/*
 * Plays the chosen background track through CommonManager's shared controller on each click of the
 * Button on the same object; if there is no Button, nothing is hooked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickBGM : MonoBehaviour
{
	public AmbientBGM.BGM_AudioClip _bgmAudioClipType;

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
		CommonManager.m_AmbientBGM.PlayBGMAudio(_bgmAudioClipType);
	}
}
