/*
 * Names the sound effects and passes each one as an index into the base controller's clip array,
 * so the enum order must match the order of the clips in the inspector.
 */
using UnityEngine;

public class AmbientSE : BaseAmbientAudioController
{
    public enum SE_AudioClip
    {
        ButtonYes = 0,
        ButtonNo,
        AttackCharacter,
        AttackEnemy,
        BattleGetItem,
        BattleLose,
        BattleStart,
        BattleWin,
        BossArrival,
        ButtonMoney,
        CastleExplostion,
        CharacterDeath,
        CharcaterRefresh,
        DamageCastle,
        GachaBreak,
        GachaFall,
        GachaKnock,
        GachaResult,
        SideScroll,
        SpecialAttackExplosion,
        SpecialAttackFire,
        SpecialAttackRefresh,
        CharacterCost,
        LevelUp,
        StarNormal,
        StarFinal
    }

    public void PlaySEAudio(SE_AudioClip clip)
    {
        // StarFinal casts to 25, so the clip array needs at least 26 entries before every value
        // can play.
        PlayAudio((int)clip);
    }

    public void PlaySEAudio(SE_AudioClip clip, AudioSource audioSource)
    {
        // This overload plays on the caller's source and leaves the controller's remembered clip
        // index unchanged.
        PlayAudio((int)clip, audioSource);
    }
}
