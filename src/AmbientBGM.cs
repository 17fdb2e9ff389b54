/*
 * Names the background tracks and passes each one as an index into the base controller's clip
 * array, so the enum order must match the order of the clips in the inspector.
 */
using UnityEngine;

public class AmbientBGM : BaseAmbientAudioController
{
	public enum BGM_AudioClip
	{
		Battle = 0,
		BattleItem,
		BattleItem1,
		BattleItem2,
		BattleItem3,
        BattleItem4,
        Common,
        Title,
        /// <summary>
        /// BattleBoss1 casts to 8, so it plays _audioClip[8].
        /// </summary>
        BattleBoss1,
        BattleBoss2,
        BattleBoss3,
	}

	public void PlayBGMAudio(BGM_AudioClip clip)
	{
        PlayAudio((int)clip);
	}

    public void PlayBGMAudio(BGM_AudioClip clip, AudioSource audioSource)
    {
        PlayAudio((int)clip, audioSource);
    }
}
