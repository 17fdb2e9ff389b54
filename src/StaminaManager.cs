/*
 * Tracks the player's stamina in PlayerPrefs and restores it from fetched UTC times. StartCheck
 * runs a coroutine that requests the time and calls back at once; SetDateTimeAsyncItem queues the
 * fetched time, and Update applies one per frame. Applying a time adds stamina for whole elapsed
 * intervals, schedules the next check after RecoverTime + 1 seconds and calls the stored callback
 * again. Spending, granting and the maximum are also computed here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaminaManager : MonoBehaviour
{
    public Text _staminaStatus;

    private Action _eventOnCheckEndCallback;

    public int RecoverTime = 60;
    public int RecoverNum = 1;

    /// <summary>
    /// Fetched times wait here until Update applies them, and nothing is dequeued while a battle
    /// launch is in progress.
    /// </summary>
    Queue<DateTime?> _actionDateTime = new Queue<DateTime?>();

    public bool IsFirstCheck { get; private set; }

    void Update()
    {
        if (_actionDateTime.Count > 0 && !MainManager._manager._mapController._isStartBattle)
        {
            ExecuteStamina(_actionDateTime.Dequeue());
        }
    }

    public void StartCheck(Action callBack, bool isForceCheck = false)
    {
        if (!IsFirstCheck)
        {
            SetMapView(string.Empty, "CHECKING POWER...", false);
        }

        // Stopping coroutines first keeps a single check loop running and redirects it to the new
        // callback.
        StopAllCoroutines();
        _eventOnCheckEndCallback = callBack;
        StartCoroutine(CheckStamina(0, isForceCheck));
    }

    public void ConsumeStamina(int cost, Action callbackSuccess)
    {
        int stamina = PlayerPrefs.GetInt("PlayerCurrentStamina");

        // When stamina falls short nothing is written and callbackSuccess is not called.
        if (stamina >= cost)
        {
            stamina -= cost;
            PlayerPrefs.SetInt("PlayerCurrentStamina", stamina);

            callbackSuccess();
        }
    }
    #region 檢查走步體力

    private IEnumerator CheckStamina(float delay, bool isForceCheck)
    {
        yield return new WaitForSeconds(delay);

        // 要求紀錄現在時間
        DateTimeFromNet.GetOnlineUtcTime(SetDateTimeAsyncItem, isForceCheck, true);

        // This call happens without waiting for the requested time, so each check calls back
        // twice.
        if (_eventOnCheckEndCallback != null)
        {
            _eventOnCheckEndCallback();
        }
    }

    private void ExecuteStamina(DateTime? dateTime)
    {
        if (dateTime != null)
        {
            // 檢查體力是否變化，改變timerecord
            int currentStamina = PlayerPrefs.GetInt("PlayerCurrentStamina");
            int maxStamina = GetMaxStamina();

            // 沒有TimeRecord要補一個
            if (!PlayerPrefs.HasKey("PlayerStaminaTimeRecord"))
                PlayerPrefs.SetString("PlayerStaminaTimeRecord", dateTime.ToString());

            // The record is a string round-tripped through DateTime.ToString and DateTime.Parse,
            // and elapsed seconds are truncated to int.
            DateTime lastDateTime = DateTime.Parse(PlayerPrefs.GetString("PlayerStaminaTimeRecord"));
            TimeSpan ts = dateTime.Value.Subtract(lastDateTime);

            int totalSecond = (int)ts.TotalSeconds;

            // 更新體力
            CaculateStamina(totalSecond, currentStamina, maxStamina, dateTime.Value);
        }

        // 持續檢查體力
        StartCoroutine(CheckStamina(RecoverTime + 1, false));
        // A null time skips the stamina update but still reaches here, so the check loop keeps
        // going; the callback decides whether the disabled start button becomes usable.
        IsFirstCheck = true;
        SetMapView(string.Empty, "BATTLE START", false);

        if (_eventOnCheckEndCallback != null)
        {
            _eventOnCheckEndCallback();
        }
    }

    private void CaculateStamina(int totalSecond, int currentStamina, int maxStamina, DateTime dateTime)
    {
        // Stamina changes only after more than RecoverTime seconds; otherwise the stored time is
        // kept so seconds accumulate. With 200 s elapsed, RecoverTime 60 and RecoverNum 1, it adds
        // 3 points, capped at the maximum, and moves the record to now, dropping the leftover 20
        // s.
        if (totalSecond > RecoverTime)
        {
            if (currentStamina < maxStamina)
            {
                int multiply = totalSecond / RecoverTime;
                currentStamina = currentStamina + RecoverNum * multiply;
                currentStamina = Math.Min(currentStamina, maxStamina);

                PlayerPrefs.SetInt("PlayerCurrentStamina", currentStamina);

                MainManager._manager._mapView.SetRewardVedioText(currentStamina, GetMaxStamina());
            }

            // The record advances even at full stamina, so time spent full is not banked.
            PlayerPrefs.SetString("PlayerStaminaTimeRecord", dateTime.ToString());
        }
    }

    private void SetMapView(string staminaStatusText, string battleStartText, bool interactable)
    {
        _staminaStatus.text = staminaStatusText;
        MainManager._manager._mapView._textBattleStart.text = battleStartText;
        MainManager._manager._mapView._textBattleStart.fontSize = 65;
        MainManager._manager._mapView._buttonBattleStart.interactable = interactable;
    }
    #endregion

    public void SetDateTimeAsyncItem(DateTime? dateTime)
    {
        _actionDateTime.Enqueue(dateTime);
    }

    #region 體力恢復相關計算
    // 取得體力最大值(初始值+力量上限技能等級*步長)
    public int GetCurrentStamina()
    {
        return PlayerPrefs.GetInt("PlayerCurrentStamina");
    }

    public int GetMaxStamina()
    {
        int stepStamina = PlayerPrefs.GetInt("PlayerBaseStepStamina");
        int skillLv = SaveManager.GetSkillLevel((int)GameDefinition.SkillLevelKey.PLAYER_MAX_STAMINA);
        // The maximum is 100 at skill level 1 and grows by the stored step per further level, so
        // step 20 at level 3 gives 140.
        int staminaMax = 100 + stepStamina * (skillLv - 1);
        return staminaMax;
    }

    public void RecoverStamina(int num = -1, bool isOverMax = false)
    {
        int addStamina = 0;
        if (num == -1)
        {
            addStamina = GetMaxStamina();
        }
        else
        {
            addStamina = num;
        }

        // A num of -1 grants a full maximum. Without isOverMax the sum is clamped to 0 through the
        // maximum; with it, stamina may exceed the maximum.
        int finalStamina = GetCurrentStamina() + addStamina;

        // 可以加體力超過滿體力?
        if (!isOverMax)
        {
            // 體力滿值判斷
            finalStamina = Mathf.Clamp(GetCurrentStamina() + addStamina, 0, GetMaxStamina());
        }

        PlayerPrefs.SetInt("PlayerCurrentStamina", finalStamina);
        MainManager._manager._mapView.RefreshStaminaUI();
        MainManager._manager._mapView.SetRewardVedioText(finalStamina, GetMaxStamina());

        MainManager._manager._mapController.StartCheckStamina();

        if (GetCurrentStamina() >= GetMaxStamina())
            MainManager._manager._mapView._buttonWatchVideo.gameObject.SetActive(false);
    }
    #endregion

    // 從後台起來，重新檢查
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            StartCheck(MainManager._manager._mapController.OnCheckStaminaEndForNormal, false);
        }
        else
        {
            // Losing focus stops the periodic check loop until focus returns.
            StopAllCoroutines();
        }
    }
}
