/*
 * Plays clips from an inspector array on the required AudioSource and mutes both that source and
 * an exposed mixer volume. Init must run before any other call, because it caches the source and
 * the source's output mixer group. Subclasses reach playback only through the protected PlayAudio
 * overloads, which take an integer index into _audioClip.
 */
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent(typeof(AudioSource))]
public class BaseAmbientAudioController : MonoBehaviour
{
	public AudioClip[] _audioClip;
	public string _VolumeName;

	private int _currentClipIndex = -1;
	private AudioSource _audioSource;
	private AudioMixerGroup _audioMixerGroup;

	public void Init()
	{
		_audioSource = GetComponent<AudioSource>();
		_audioMixerGroup = _audioSource.outputAudioMixerGroup;
	}

	public void ToggleMuteAmbientAudio()
	{
		// The source's current mute flag decides the toggle, and the mixer volume is then set to
		// match it.
		bool isMute = !_audioSource.mute;
		MuteAudioSource(isMute);
		MuteAudioMixerGroup(isMute);
	}

	protected void PlayAudio(int index)
	{
        // When the same index is requested again, the clip is restarted without being reassigned.
        if (_currentClipIndex == index)
        {
            _audioSource.Play();
        }
        else
        {
            _audioSource.clip = _audioClip[index];
            _audioSource.Play();
        }
		
		_currentClipIndex = index;
	}

    /// <summary>
    /// Plays on the given source instead of the cached one and does not update _currentClipIndex.
    /// </summary>
    protected void PlayAudio(int index, AudioSource audioSource)
    {
        if (audioSource == _audioClip[index])
        {
            audioSource.Play();
        }
        else
        {
            audioSource.clip = _audioClip[index];
            audioSource.Play();
        }
    }

	public void MuteAudioSource(bool state)
	{
		_audioSource.mute = state;
	}

	public void MuteAudioMixerGroup(bool state)
	{
		// Uses -80 dB when muting and 0 dB otherwise; the parameter named by _VolumeName is
		// written only if the source had a mixer group at Init.
		float value = state ? -80 : 0;

		if (_audioMixerGroup != null)
		{
			_audioMixerGroup.audioMixer.SetFloat(_VolumeName, value);
		}
	}

	public bool IsMute()
	{
        return _audioSource.mute;
	}

	public void StopAudio()
	{
		_audioSource.Stop();
	}
}
