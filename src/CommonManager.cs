/*
 * Keeps one manager alive across scenes and exposes its child hash cache and audio controllers
 * through static fields. Awake fills those fields from children before Init, so the children must
 * exist. A login record in PlayerPrefs holds a UTC time shifted by a fixed hour step and an enable
 * flag; pausing the app switches the flag on.
 */
using UnityEngine;
using System;

public class CommonManager : MonoBehaviour
{
	public static AnimatorHashContent m_animtorHashContent;
	public static AmbientSE m_AmbientSE;
	public static AmbientBGM m_AmbientBGM;

	public static CommonManager instance
	{
		get; private set;
	}

	public Action SceneChangefunction;

	void Awake()
	{
		// A second copy destroys itself before it can overwrite the static fields.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;

        m_animtorHashContent = GetComponentInChildren<AnimatorHashContent>();
        m_AmbientSE = GetComponentInChildren<AmbientSE>();
		m_AmbientBGM = GetComponentInChildren<AmbientBGM>();

		DontDestroyOnLoad(gameObject);
		Init();
	}

	void Init()
	{
		m_animtorHashContent.Init();
		m_AmbientSE.Init();
		m_AmbientBGM.Init();
	}

	#region 每日登入

	public void CheckIsHasLoginKey()
	{
		if (!PlayerPrefs.HasKey("RewardedBonusTargetDateTimeRecord"))
		{
			SetLoginKey(false);
		}
	}

	public void SetLoginKey(bool isEnable)
	{
		var data = new GameDefinition.LoginBonusReg();
		// The stored time is the current UTC time plus REWARDED_BONUS_TARGET_HOUR_STEP hours,
		// saved as a string.
		data.UTC_DATE_TIME = System.DateTime.UtcNow.AddHours(DefineGame.REWARDED_BONUS_TARGET_HOUR_STEP).ToString();
		data.IS_ENABLE = isEnable;

		PlayerPrefsX.SetClass<GameDefinition.LoginBonusReg>("RewardedBonusTargetDateTimeRecord", data, false);
	}

	public GameDefinition.LoginBonusReg GetLoginClass()
	{
		try
		{
			return PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>("RewardedBonusTargetDateTimeRecord");
		}
		catch
		{
			// A record that cannot be read is replaced with a fresh, disabled one, which is then
			// read again.
			SetLoginKey(false);
			return PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>("RewardedBonusTargetDateTimeRecord");
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			CheckIsHasLoginKey();
			var data = GetLoginClass();
			// The time is refreshed only while the flag is off, so repeated pauses keep the first
			// enabled timestamp.
			if (!data.IS_ENABLE)
			{
                SetLoginKey(true);
			}
		}
	}

	#endregion
}
