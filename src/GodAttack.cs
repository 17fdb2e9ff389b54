/*
 * Plays one of four god skills. Each Use method activates its animator, stores a handler and sets
 * m_Using. Update then polls that handler every frame until the animation's normalized time
 * reaches 1. At that point the handler hides the animator, closes the god panel and applies the
 * effect. Sneeze differs: its effect and end sound fire when it starts. Initialize must set the
 * game manager before any skill is used.
 */
using UnityEngine;

public class GodAttack : MonoBehaviour
{
	public Animator m_GodsAngerAnimator;
	public Animator m_GodsSneezeAnimator;
	public Animator m_GodsCureAnimator;
	public Animator m_BabyBoomersAnimator;

	GameManager m_GameManager;
	Animator m_CurrentAnimator = null;
	System.Action m_SkillHandler;
	bool m_Using = false;

	public void Initialize(GameManager gameManager)
	{
		m_GameManager = gameManager;
	}

	void Update()
	{
		if (m_Using)
		{
			// The handler is null until a Use method runs, and m_Using guards this call.
			m_SkillHandler();
		}
	}

	public void UseGodsAnger()
	{
		m_Using = true;
		m_CurrentAnimator = m_GodsAngerAnimator;
		m_GodsAngerAnimator.gameObject.SetActive(true);
		m_SkillHandler = GodsAngerHandler;
	}

	public void GodsAngerHandler()
	{
		// A normalized time of 1 means layer 0's current state has played through once. A value of
		// 0.5 would mean halfway.
		if (m_CurrentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			m_GodsAngerAnimator.gameObject.SetActive(false);
			m_Using = false;

			m_GameManager.m_GameGodUI.CloseGodPanel();
			GodsAngerAttack();

			m_GameManager.m_GameGodUI.PlayGodEndSE();
		}
	}

	public void GodsAngerAttack()
	{
		var power = m_GameManager.GodAngerAttack();
		m_GameManager.AttackAllEnemy(power, true);
	}

	public void UseGodSneeze()
	{
		m_Using = true;
		m_CurrentAnimator = m_GodsSneezeAnimator;
		// The sneeze hits every enemy right away, unlike the other skills, which apply their
		// effect after the animation.
		GodSneezeAttack();
		m_GodsSneezeAnimator.gameObject.SetActive(true);
		m_SkillHandler = GodsSneezeHandler;
	}

	public void GodsSneezeHandler()
	{
		if (m_CurrentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			m_GodsSneezeAnimator.gameObject.SetActive(false);
			m_Using = false;

			m_GameManager.m_GameGodUI.CloseGodPanel();
		}
	}

	public void GodSneezeAttack()
	{
		m_GameManager.SneezeAllEnemy();
		m_GameManager.m_GameGodUI.PlayGodEndSE();
	}

	public void UseGodCure()
	{
		m_Using = true;
		m_CurrentAnimator = m_GodsCureAnimator;
		m_GodsCureAnimator.gameObject.SetActive(true);
		m_SkillHandler = GodsCureHandler;
	}

	public void GodsCureHandler()
	{
		if (m_CurrentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			m_GodsCureAnimator.gameObject.SetActive(false);
			m_Using = false;

			m_GameManager.m_GameGodUI.CloseGodPanel();
			GodCurePower();

			m_GameManager.m_GameGodUI.PlayGodEndSE();
		}
	}

	public void GodCurePower()
	{
		m_GameManager.ResumeTowerHP();
		m_GameManager.ResumeAllPlayerHP();
	}

	public void UseBabyBoomers()
	{
		m_Using = true;
		m_CurrentAnimator = m_BabyBoomersAnimator;
		m_BabyBoomersAnimator.gameObject.SetActive(true);
		m_SkillHandler = BabyBoomersHandler;
	}

	public void BabyBoomersHandler()
	{
		if (m_CurrentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			m_BabyBoomersAnimator.gameObject.SetActive(false);
			m_Using = false;

			m_GameManager.m_GameGodUI.CloseGodPanel();
			BabyBoomersPower();

			m_GameManager.m_GameGodUI.PlayGodEndSE();
		}
	}

	public void BabyBoomersPower()
	{
		// Starts the BabyBoomers timer and maxes the money level. CreateButton reads the timer
		// through CheckBabyBoomers to skip its cooldowns.
		m_GameManager.BabyBoomersTimer();
		m_GameManager.SetMoneyLevelMax();
	}
}
