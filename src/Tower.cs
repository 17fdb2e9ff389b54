/*
 * Holds a tower's HP and shows it as an Image fill and "current/max" text. It sets Animator
 * parameters for damage, broken, win and reset, and restarts two particle effects on request.
 * Initialize must run first, because it sets the maximum that HPFillUpdate divides by, places the
 * tower on its local x axis and clears the Animator flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour
{
    private int m_HPMax;
    private int m_HPCurrent;
    public Image m_HPFilled;
    public Text m_HPText;
    public ParticleSystem m_WinParticle;
    public ParticleSystem m_BrokenParticle;
    public Animator m_Animator;

    public void Initialize(int hpMax, float posX)
    {
        m_HPMax = m_HPCurrent = hpMax;
        transform.localPosition = new Vector3(posX,0f,0f);
        HPFillUpdate();
        InitParticle();
    }

    public void Damage(int value)
    {
        // HP stops at 0: with a maximum of 500, hits of 120 and then 400 leave 380 (fill 0.76),
        // then 0, shown as "0/500".
        m_HPCurrent -= value;
        m_HPCurrent = Mathf.Max(m_HPCurrent, 0);
        m_Animator.SetTrigger("Damage");
        Debug.Log(name + " get damege " + value);
        HPFillUpdate();
    }

    public bool GetIsKilled()
    {
        return m_HPCurrent <= 0;
    }

    public int GetCurrentHP()
    {
        return m_HPCurrent;
    }

    public float GetPositionX()
    {
        return transform.localPosition.x;
    }

    public void PlayBrokenParticle()
    {
        m_Animator.SetBool("Broken",true);
    }

    public void PlayWinParticle()
    {
        m_Animator.SetBool("Win", true);
    }

    public void InitParticle()
    {
        m_Animator.SetBool("Broken",false);
        m_Animator.SetBool("Win", false);
        m_Animator.SetTrigger("Reset");
    }

    public void PlayFireWork()
    {
        // Stopping first makes Play(true) restart the effect and its child systems from the
        // beginning, even while it is still playing.
        m_WinParticle.Stop();
        m_WinParticle.Play(true);
    }

    public void PlaySmoke()
    {
        m_BrokenParticle.Stop();
        m_BrokenParticle.Play(true);
    }

    private void HPFillUpdate()
    {
        m_HPFilled.fillAmount = m_HPCurrent / (float)m_HPMax;
        m_HPText.text = m_HPCurrent + "/" + m_HPMax;
    }

    public void FullHP()
    {
        m_HPCurrent = m_HPMax;
        HPFillUpdate();
    }
}
