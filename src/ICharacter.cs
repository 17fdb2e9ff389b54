/*
 * Shared behaviour for Player and Enemy, driven by an outside per-frame call to CharacterUpdate,
 * which runs the handler chosen by ChangeState and then moves the shadow. A character walks until
 * its subclass reports a target in range, waits out a cooldown, charges, lands one or more timed
 * hits, and walks again once the target leaves range. Damage may start a DOTween kickback hop and
 * lead to death. HP and timers live in the ICharacterAttr, and GetCanBeDelete reports when the
 * character is finished.
 */
using DG.Tweening;
using UnityEngine;
using Debug = Filter.Debug;

[RequireComponent(typeof(AudioSource))]
public abstract class ICharacter : MonoBehaviour
{
    protected CharacterState m_CharacterState;
    protected CharacterType m_CharacterType;
    protected string m_Name = string.Empty;
    protected string m_IconSpriteName = string.Empty;
    
    protected int m_CharacterID = -1;
    
    /// <summary>
    /// Current state handler, set only by ChangeState, so CharacterUpdate needs Initialize to have
    /// run first.
    /// </summary>
    protected UnityEngine.Events.UnityAction m_Update;
    protected ICharacterAttr m_CharacterAttr;
    protected ICharacterInfoAttr m_CharacterInfoAttr;

    [SerializeField]
    public int m_MaxHP => m_CharacterAttr == null ? 0 : m_CharacterAttr.GetMaxHP();
    [SerializeField]
    public int m_CurrentHP => m_CharacterAttr == null ? 0 : m_CharacterAttr.GetCurrentHP();

    [SerializeField]
    public int m_Attack => m_CharacterAttr == null ? 0 : m_CharacterAttr.GetAttack();
    [SerializeField]
    public int m_NextKB => m_CharacterAttr == null ? 0 : m_CharacterAttr.GetNextKickBack();

    protected Animator m_Animator;
    protected SpriteRenderer m_Shadow;

    protected AudioSource m_AudioSource;

    public AudioClip m_DeathAudioClip;

    protected Animator m_AttackEffect;

    protected float m_ShadowBaseScaleHeight = 0.1f;
    /// <summary>
    /// Used as a vertical offset for the shadow's first placement only; SetShadowStartPos then
    /// reuses it as the horizontal offset for SetShadowPos.
    /// </summary>
    protected float m_ShadowOffset = -0.03f;
    protected float m_ShadowOffsetX;
    protected bool m_IsKilled;
    protected bool m_IsAttacking;
    /// <summary>
    /// Set from entering KickBack until the hop tween ends, and blocks new kickbacks in the
    /// meantime.
    /// </summary>
    protected bool m_IsKickBack;
    protected bool m_CanBeDelete;
    protected bool m_IsSpecialHitting;

    protected Sequence kickbackSequence;

    protected float m_ForceRemoveDelay = 5f;
    protected float m_ForceRemoveDelayCurrent;


    public virtual void Start()
    {
    }

    /// <summary>
    /// The animator must be fetched before ChangeState uses it, and SetShadowStartPos needs
    /// SetShadow and the subclass attribute setter to have run already.
    /// </summary>
    public virtual void Initialize()
    {
        m_Animator = GetComponentInChildren<Animator>();
        m_AudioSource = GetComponent<AudioSource>();

        m_CharacterAttr.InitAttr();
        ChangeState(CharacterState.Walk);
        SetShadowStartPos();
        kickbackSequence = DOTween.Sequence();
    }
    public void SetAttackEffect(GameObject attackEffect)
    {
        attackEffect = Instantiate(attackEffect);
        attackEffect.transform.SetParent(transform, false);
        m_AttackEffect = attackEffect.GetComponent<Animator>();
        Vector3 position = transform.position;
        // Placed one attack range ahead along x, multiplied by the type's integer value as in
        // UpdateWalk, so the effect sits on the side the character advances toward.
        position.x += m_CharacterAttr.GetAttackRange() * (int)m_CharacterType;
        m_AttackEffect.transform.position = position;
    }

    public void SetShadow(SpriteRenderer spriteRenderer)
    {
        m_Shadow = spriteRenderer;
    }
    public void SetShadowParent(Transform pTransform)
    {
        m_Shadow.transform.SetParent(pTransform);
    }
    public void RemoveShadow()
    {
        Destroy(m_Shadow.gameObject);
    }

    public int GetAttrID()
    {
        return m_CharacterID;
    }
    protected void SetShadowStartPos()
    {
        // x comes from the world position and y from the local one plus the offset; afterwards
        // only x changes.
        Vector2 pos = new Vector2(transform.position.x, transform.localPosition.y + m_ShadowOffset);
        m_Shadow.transform.localPosition = pos;
        Vector2 scale = m_Shadow.transform.localScale;
        scale.x = m_CharacterInfoAttr.GetShadowWidth();
        scale.y = m_CharacterInfoAttr.GetShadowWidth() * m_ShadowBaseScaleHeight;
        m_Shadow.transform.localScale = scale;

        // For example, a shadow width of 2 gives scale (2, 0.2) and an offset of 0.2 times the
        // type's integer value.
        m_ShadowOffset = m_Shadow.transform.localScale.x * 0.1f * (int)m_CharacterType;
    }

    public void SetShadowPos()
    {
        Vector2 pos = new Vector2(transform.localPosition.x - m_ShadowOffset, m_Shadow.transform.localPosition.y);
        m_Shadow.transform.localPosition = pos;
    }
    public virtual void CharacterUpdate()
    {
        m_Update();
        SetShadowPos();
    }
    protected virtual void UpdateWalk()
    {
        if (CheckAttackRange())
        {
            ChangeState(CharacterState.Stop);
        }
        else
        {
            Vector3 pos = transform.localPosition;
            // A speed of 2 and a 0.02 s frame move 0.04 units, signed by the type's integer value.
            pos.x += m_CharacterAttr.GetWalkSpeed() * Time.deltaTime * (int)m_CharacterType;
            transform.localPosition = pos;
        }
    }
    protected virtual void UpdateStop()
    {
        // This cooldown only ticks while stopped, so time spent walking never shortens it.
        m_CharacterAttr.ColdDownReduce(Time.deltaTime);

        if (CheckAttackRange())
        {
            if (m_CharacterAttr.ColdDownCheck())
            {
                // Entering Attack resets the delay, hit cooldown and hit count. The Charge trigger
                // starts the wind-up, and the attack cooldown restarts at the same moment.
                ChangeState(CharacterState.Attack);
                m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                    GetStringHash(AnimationParament.Charge.ToString()));
                m_CharacterAttr.ColdDownReset();
            }
        }
        else
        {
            ChangeState(CharacterState.AttackEnd);
        }

    }
    protected virtual void UpdateAttack()
    {
        m_CharacterAttr.ColdDownDelayReduce(Time.deltaTime);

        if (m_IsAttacking)
        {
            // True once the animator has left the Attack state: one more hit is dealt if any
            // remain, then the character goes back to Stop.
            if (CheckAnimatorState(AnimationType.Attack.ToString()))
            {
                if (!m_CharacterAttr.DamageTimesCheck())
                {
                    AttackAction();
                }
                Debug.Log(name +"to stop");
                ChangeState(CharacterState.Stop);
                return;
            }

            m_CharacterAttr.ColdDownDamageReduce(Time.deltaTime);

            // Hits are spaced by the hit cooldown that AttackAction restarts; three hits with a
            // 0.1 s cooldown land near 0.1, 0.2 and 0.3 s after the swing starts.
            if (m_CharacterAttr.ColdDownDamageCheck() && !m_CharacterAttr.DamageTimesCheck())
            {
                AttackAction();
            }

        }


        // m_IsAttacking stays set until ChangeState clears it, so the swing starts only once per
        // Attack state.
        if (!m_IsAttacking && m_CharacterAttr.ColdDownDelayCheck())
        {
            m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                GetStringHash(AnimationParament.Attack.ToString()));
            m_CharacterAttr.ColdDownDelayReset();
            m_IsAttacking = true;
        }
    }
    protected virtual void UpdateAttackEnd()
    {
        // The base reset sets this timer to 0, so without an override the character walks on the
        // first frame with no target in range.
        m_CharacterAttr.ColdDownEndReduce(Time.deltaTime);

        if (!CheckAttackRange())
        {
            if (m_CharacterAttr.ColdDownEndCheck())
            {
                ChangeState(CharacterState.Walk);
            }
        }
        else
        {
            ChangeState(CharacterState.Stop);
        }
    }
    protected virtual void UpdateKickBack()
    {
        if (m_IsKickBack)
        {
            return;
        }

        // Both checks are true only after the animator has left Damege and DamegeEnd; a killed
        // character then dies, and any other walks on.
        if (CheckAnimatorState(AnimationType.Damege.ToString()))
        {
            if (CheckAnimatorState(AnimationType.DamegeEnd.ToString()))
            {
                if (m_IsKilled)
                {
                    ChangeState(CharacterState.Death);
                }
                else
                {
                    ChangeState(CharacterState.Walk);
                }
            }
        }
    }
    
    protected void KickBackAnimation()
    {
        // When called from ChangeState the flag is already set, so a running hop is killed before
        // the new one is added.
        if (m_IsKickBack)
        {
            kickbackSequence.Kill();

            Vector3 position = transform.localPosition;
            position.y = position.z;
        }

        m_IsKickBack = true;

        // Builds a two-bounce hop back against the walking direction. If the type's value were 1,
        // from (0, 0) the points run x 0, -0.245, -0.35, -0.455, -0.5 at heights 0, 0.4, 0, 0.25,
        // 0.
        float offset = -0.5f * (int)m_CharacterType;
        Vector3[] path = new Vector3[5];

        path[0] = transform.localPosition;
        path[4] = transform.localPosition;
        path[4].x += offset;

        path[2] = new Vector3(path[0].x - Mathf.Abs((path[0].x - path[4].x) * 0.7f) * (int)m_CharacterType,
                                path[0].y,
                                transform.localPosition.z);

        path[1] = new Vector3(path[0].x - Mathf.Abs((path[0].x - path[2].x) * 0.7f) * (int)m_CharacterType,
                                0.4f + path[0].y,
                                transform.localPosition.z);

        path[3] = new Vector3(path[2].x - Mathf.Abs((path[2].x - path[4].x) * 0.7f) * (int)m_CharacterType,
            0.25f + path[0].y,
            transform.localPosition.z);

        // Runs for one second along a linear path at resolution 10, eased by GameManager's curve;
        // KickBackAnimationEnd then clears the flag and fires KickBackEnd.
        kickbackSequence.Append(transform.DOLocalPath(path, 1, PathType.Linear, PathMode.Full3D, 10).
            SetEase(GameManager.Instance.m_KickBackAnimationCurve).
            OnComplete(KickBackAnimationEnd));

    }

    protected void KickBackAnimationEnd()
    {
        m_IsKickBack = false;
        m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
            GetStringHash(AnimationParament.KickBackEnd.ToString()));
    }

    protected virtual void UpdateDeath()
    {
        if (!CheckAnimatorState(AnimationType.Empty.ToString()))
        { //代表已經結束
            RemoveCharacter();
            Debug.Log("DeathEnd");
        }
        else
        {
            // If the Empty state is not reached within m_ForceRemoveDelay seconds, removal is
            // forced.
            m_ForceRemoveDelayCurrent += Time.deltaTime;
            if (m_ForceRemoveDelayCurrent >= m_ForceRemoveDelay)
            {
                RemoveCharacter();
            }
        }
    }
    /// <summary>
    /// True when layer 0's current state is not "Base Layer." plus the name; callers negate it to
    /// test for being in a state.
    /// </summary>
    protected bool CheckAnimatorState(string animaName)
    {
        return m_Animator.GetCurrentAnimatorStateInfo(0).fullPathHash !=
                            CommonManager.m_animtorHashContent.GetStringHash("Base Layer." + animaName);
    }

    protected virtual void ChangeState(CharacterState characterState)
    {
        // Cleared on every transition, so a new Attack state waits out its delay again.
        m_IsAttacking = false;
        switch (characterState)
        {
            case CharacterState.Walk:
                m_Update = UpdateWalk;

                m_Animator.SetBool(CommonManager.m_animtorHashContent.
    GetStringHash(AnimationParament.Stop.ToString()), false);
                break;
            case CharacterState.Stop:
                m_Update = UpdateStop;
                m_IsAttacking = false;
                m_Animator.SetBool(CommonManager.m_animtorHashContent.
    GetStringHash(AnimationParament.Stop.ToString()), true);
                break;
            case CharacterState.Attack:
                m_CharacterAttr.ColdDownDelayReset();
                m_CharacterAttr.ColdDownDamageReset();
                m_CharacterAttr.DamageTimesReset();
                m_Update = UpdateAttack;
                break;
            case CharacterState.AttackEnd:
                m_CharacterAttr.ColdDownEndReset();
                m_Update = UpdateAttackEnd;
                break;
            case CharacterState.KickBack:
                m_Update = UpdateKickBack;
                m_IsKickBack = true;
                m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                    GetStringHash(AnimationParament.KickBack.ToString()));
                m_Animator.SetBool(CommonManager.m_animtorHashContent.
    GetStringHash(AnimationParament.Stop.ToString()), false);
                KickBackAnimation();
                break;
            case CharacterState.Death:
                m_Shadow.enabled = false;
                m_Update = UpdateDeath;
                // Only enemies pay out, crediting their money reward to GameManager on entering
                // Death.
                if(m_CharacterAttr is EnemyAttr)
                {
                    GameManager.Instance.MoneyIncrease(((EnemyAttr)m_CharacterAttr).GetMoney());
                }
                break;
            default:
                break;
        }
    }

    protected abstract bool CheckAttackRange();

    protected abstract void Attack();

    /// <summary>
    /// Plays the attack sound unless the game has ended, uses up one hit and restarts the hit
    /// cooldown, then lets the subclass deliver the damage.
    /// </summary>
    protected void AttackAction()
    {
        if (!GameManager.Instance.GetIsEnd())
        {
            m_AudioSource.Play();
        }
        m_CharacterAttr.DamageTimesDecrease();
        m_CharacterAttr.ColdDownDamageReset();
        Attack();
    }

    public virtual void Damege(int value, bool isForceKB = false)
    {
        if (m_IsKilled || m_CharacterAttr.GetCurrentHP() <= 0)
        {
            return;
        }

        m_IsKilled = m_CharacterAttr.LessHP(value);

        m_Animator.SetBool(CommonManager.m_animtorHashContent.
                        GetStringHash(AnimationParament.Death.ToString()), m_IsKilled);
        if (m_IsKilled)
        {
            m_AudioSource.Stop();
            m_AudioSource.clip = m_DeathAudioClip;
            m_AudioSource.Play();
        }

        if (!m_IsKickBack)
        {
            // No new kickback starts while one is running. Otherwise it fires when forced or when
            // HP has reached a remaining threshold, and a killing hit that fires one reaches Death
            // through UpdateKickBack.
            if (isForceKB || m_CharacterAttr.CheckKickBack())
            {
                m_IsSpecialHitting = isForceKB;
                ChangeState(CharacterState.KickBack);
            }   
        }

        Debug.Log($"Get damege:{gameObject.name} {value}, Left HP:{m_CharacterAttr.GetCurrentHP()}");
    }

    public virtual void WhenBossShow()
    {

    }

    /// <summary>
    /// Returns to walking and glides to targetPosX over 2 s with an InExpo ease after 1 + waitTime
    /// seconds, killing earlier tweens on the transform first.
    /// </summary>
    public void SneezeEffect(float targetPosX, float waitTime)
    {
        ChangeState(CharacterState.Walk);

        m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                        GetStringHash(AnimationParament.Reset.ToString()));
        Vector3 position = transform.localPosition;
        position.x = targetPosX;
        transform.DOKill();
        transform.DOLocalMove(position, 2f, false).SetEase(Ease.InExpo).SetDelay(1 + waitTime);
        // Made while the god panel pauses the battle: paused like the rest, so the resume toggle plays it.
        transform.DOTogglePause();
    }

    public void FullHP()
    {
        m_CharacterAttr.FullHP();
        m_CharacterAttr.ResetKickBackScale();
        Debug.Log(m_CharacterAttr.GetCurrentHP());
    }

    public bool GetSpecialHitting()
    {
        return m_IsSpecialHitting;
    }

    public void ResetSpecialHitting()
    {
        m_IsSpecialHitting = false;
    }

    public virtual void KillCharacter()
    {
        if (m_IsKilled)
        {
            return;
        }
        // Subtracting the current HP leaves exactly 0, so the kill always registers.
        m_IsKilled = m_CharacterAttr.LessHP(m_CharacterAttr.GetCurrentHP());
        m_Animator.SetBool(CommonManager.m_animtorHashContent.
                        GetStringHash(AnimationParament.Death.ToString()), m_IsKilled);
        // Both kickback triggers fire together and the state jumps straight to Death, so no hop
        // tween starts.
        m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                        GetStringHash(AnimationParament.KickBack.ToString()));
        m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
                        GetStringHash(AnimationParament.KickBackEnd.ToString()));

        ChangeState(CharacterState.Death);
    }

    public bool GetIsKilled()
    {
        return m_IsKilled;
    }
    public bool GetCanBeDelete()
    {
        return m_CanBeDelete;
    }
    public virtual void RemoveCharacter()
    {
        m_CanBeDelete = true;
    }

    public void Pause()
    {
        m_Animator.enabled = false;
        // DOTogglePause flips this transform's tweens, so Pause and Resume must alternate.
        transform.DOTogglePause();
    }
    public void Resume()
    {
        m_Animator.enabled = true;
        transform.DOTogglePause();
    }

    /// <summary>
    /// Puts the character back to walking, sends the Reset trigger and silences audio; HP is left
    /// to FullHP.
    /// </summary>
    public void Reset()
    {
        ChangeState(CharacterState.Walk);

        m_Animator.SetTrigger(CommonManager.m_animtorHashContent.
            GetStringHash(AnimationParament.Reset.ToString()));

        m_AudioSource.Stop();
    }

}
