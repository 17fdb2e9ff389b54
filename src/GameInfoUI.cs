/*
 * Runs the battle screen's heads-up display and its end-of-battle panels. Initialze fills texts
 * from the language table, wires buttons to GameManager and to local handlers, and hides the
 * result panels. UIUpdate then refreshes money, charge and the god timer on each call. GameOver
 * opens the win or lose panel. A win pages through the rewards stored by SetGetItemList, then the
 * win button passes through an optional chapter-unlock frame and an optional rewarded-video offer
 * before a scene loads. m_IsCastleGunReady carries the charge state between calls for both
 * SetCharge and GetSpecialAttackReady.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityMyMultiLanguage;

public class GameInfoUI : IGameUISystem
{

    [Header("Upper UI")]
    public Text m_StageName;
    public Text m_StageMoney;
    public Text m_GodTimer;
    public Button m_Pause;
    [Header("Pop UI")]
    public Button m_WinEnd;
    public Button m_OverEnd;
    public Button m_LevelUpEnd;
    public Button m_OverLevelUp;
    public Button m_OverContinue;
    public Button m_GetItem;
    public GameObject m_frameWin;
    public GameObject m_frameExtraExp;
    public GameObject m_frameNewChapter;
    public Button m_buttonWatchVideoYes;
    public Button m_buttonWatchVideoNo;
    public Text m_textframeWatchVideo;
    public Text m_textframeUnlock;
    public Button m_buttonUnlockNext;
    [Header("Button UI")]
    public Button m_ChargeButton;
    public Image m_ChargeMask;
    public Image m_ShootImage;
    public Sprite m_ShootSprite;
    public Sprite m_ShootFinishSprite;
    public Button m_MoneyLevelUpButton;
    public Text m_MoneyLevel;
    public Text m_MoneyLevelCost;
    public Animator m_MoneyLevelUpAnimator;
    public Animator m_LaserShootAnimator;
    [Header("Pop Item UI")]
    public Transform m_Win; // 勝利面板
    public Transform m_GameOver; // 遊戲結束面板
    public Transform m_LevelUpHint; //升級提示面板
    public Transform m_GetItems; //得到物品面板(通關獎勵)
    public Text m_WinInfoText;  // 顯示"獲得" + 金額
    public Text m_LoseInfoText; // 顯示"獲得" + 30
    public Text m_LoseLevelUp;  // 顯示"快去升級吧"
    public Text m_GetItemsText; //顯示獲得的物品
    public Text m_MoneyText; // 顯示金額
    public Text m_CharacterLimitText; //顯示上場人數有上限
    public Image m_GetItemTransform; // 獲得物品圖片
    public Transform m_GetCharacterTransform; // 獲得人物模型
    public GameObject m_MoneyShopPanel;

    public Sprite[] m_ItemImages; //物品圖示
    /// <summary>
    /// Selects which branch of SetGetItemInfo builds the reward display; for GachaTicket the itemID
    /// is not read.
    /// </summary>
    public enum GetItemType
    {
        Character,
        Item,
        GachaTicket
    }

    /// <summary>
    /// Used as a dictionary key with no Equals or GetHashCode override, so keys compare by
    /// reference and two infos with the same type and id remain separate entries.
    /// </summary>
    public class GetItemInfo
    {
        public GetItemType getItemType;
        public int itemID;

        public GetItemInfo(GetItemType _getItemType, int _itemID){
            getItemType = _getItemType;
            itemID = _itemID;
        }
    }

    //音效
    public AudioSource m_playerCastleAudioSource;
    public AudioSource m_playerCastleGunAudioSource;

    /// <summary>
    /// Seconds left on the god timer; GodTimerUpdate counts it down by frame time and stops
    /// touching the display once it reaches zero or below.
    /// </summary>
    private float m_GodSecTimer;
    /// <summary>
    /// Holds whether charge was full on the previous SetCharge call, so the ready sound fires only
    /// when the state changes to ready.
    /// </summary>
    private bool m_IsCastleGunReady = false;
    /// <summary>
    /// True when the stage had not been cleared yet at initialization; RenewUnLockTip reads it to
    /// decide whether the new-chapter frame may show.
    /// </summary>
    private bool m_IsFirstClear = false;
    /// <summary>
    /// Rewards still waiting to be shown; SetGetItemInfoNext removes one entry each time it
    /// displays one.
    /// </summary>
    private Dictionary<GetItemInfo, int> m_GetItemInfos;
    private MLTexts mlTexts;

    public override void Initialze(GameManager gameManager)
    {
        base.Initialze(gameManager);
        mlTexts = MLManager.Texts;

        // Captured once here, so save changes made later during the battle do not alter it.
        m_IsFirstClear = !SaveManager.IsCurrentStageClear(m_GameManager.GetStageIndex());

        SetStageName();

        SetStageClearText();
        SetStageEndText();
        SetStageMoney();
        SetCharge();

        SetCharacterLimitText();

        m_Win.gameObject.SetActive(false);
        m_GameOver.gameObject.SetActive(false);

        m_Pause.onClick.AddListener(m_GameManager.Pause);
        m_WinEnd.onClick.AddListener(RenewUnLockTip);
        m_OverEnd.onClick.AddListener(LevelUpHint);
        m_LevelUpEnd.onClick.AddListener(() => {
            SceneManager.LoadScene("Main");
        });
        m_OverLevelUp.onClick.AddListener(() => {
            ToLevelUpFrame();
        });
        m_GetItem.onClick.AddListener(SetGetItemInfoNext);
        m_OverContinue.onClick.AddListener(GameContinue);

        m_MoneyLevelUpButton.onClick.AddListener(m_GameManager.MoneyMaxLevelUp);
        m_ChargeButton.onClick.AddListener(()=> {
            m_GameManager.SpecialAttack();
        });
        // Starts empty, so a win with no SetGetItemList call shows no reward and
        // SetGetItemInfoNext only hides the item panel.
        m_GetItemInfos = new Dictionary<GetItemInfo, int>();
    }

    /// <summary>
    /// Win-button handler: closes the win frame, then either shows the new-chapter frame, whose
    /// button continues to ShowExtraExpFrame with the Index scene, or goes straight to
    /// ShowExtraExpFrame with the default Main scene.
    /// </summary>
    private void RenewUnLockTip()
    {
        m_frameWin.SetActive(false);
        if (SaveManager.IsUnLockNextChapter() && m_IsFirstClear)
        {
            m_textframeUnlock.text = MLManager.Texts.GAMEPLAY_UNLOCK_NEW_CHAPTER;
            m_buttonUnlockNext.onClick.AddListener(() =>
            {
                ShowExtraExpFrame("Index");
            });
            m_frameNewChapter.SetActive(true);
        }
        else
        {
            ShowExtraExpFrame();
        }
    }
    /// <summary>
    /// comebackScene is the scene loaded at the end of every path here: directly, from the No
    /// button, or after the video closes.
    /// </summary>
    private void ShowExtraExpFrame(string comebackScene = "Main")
    {
        m_frameWin.SetActive(false);
        m_textframeWatchVideo.text = string.Format(MLManager.Texts.GAMEPLAY_INFO_IS_WATCH_VIDEO, (int)(GameManager.Instance.GetGameClearExp() * DefineGame.REWARDED_EXP_RATE));
        // The PlayerPrefs counter grows by one per call, capped at the target, and drops to zero
        // only after a granted reward. Suppose the target were 3: the first two calls load the
        // scene directly, and the third shows the offer if a video is available. If none is
        // available, the counter stays at 3, so the offer appears on a later call when a video is
        // available.
        int currentRewardedExpCount = PlayerPrefs.GetInt("RewardedExpCurrentCount", 0);
        if (currentRewardedExpCount < DefineGame.SHOW_REWARDED_EXP_TARGET_COUNT)
        {
            PlayerPrefs.SetInt("RewardedExpCurrentCount", currentRewardedExpCount + 1);
        }

        if (IronSourceManager.IsRewardedVideoAvailable && PlayerPrefs.GetInt("RewardedExpCurrentCount") == DefineGame.SHOW_REWARDED_EXP_TARGET_COUNT)
        {
            m_buttonWatchVideoNo.onClick.AddListener(() =>
            {
                SceneManager.LoadScene(comebackScene);
            });
            m_buttonWatchVideoYes.onClick.AddListener(() =>
            {
                CommonManager.m_AmbientBGM.MuteAudioSource(true);
                m_frameExtraExp.SetActive(false);
                IronSourceManager.ShowRewardedVideo();
            });



            // The reward is granted on this callback, apart from closing: exp is the clear exp
            // times the rate, with the fraction dropped by the int cast. Resetting the counter
            // means the offer needs a full run of calls again.
            IronSourceManager.OnGetRewardedCallback = () =>
            {
                CommonManager.m_AmbientBGM.MuteAudioSource(false);
                SaveManager.IncreaseExp((int)(GameManager.Instance.GetGameClearExp() * DefineGame.REWARDED_EXP_RATE));

                PlayerPrefs.SetInt("RewardedExpCurrentCount", 0);
                SaveManager.SaveData();
            };
            // The scene load waits for the close callback, delayed further by OnRewardedAdEnd, so
            // the player leaves only after the video is dismissed.
            IronSourceManager.OnClosedVideoCallback = ()=>
            { 
                StartCoroutine(OnRewardedAdEnd(comebackScene));
            };
            m_frameExtraExp.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene(comebackScene);
        }
    }

    /// <summary>
    /// Waits one second of scaled game time, then loads the given scene.
    /// </summary>
    private System.Collections.IEnumerator OnRewardedAdEnd(string comebackScene = "Main")
    {
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(comebackScene);
    }
   
    /// <summary>
    /// The limit warning follows GetPlayerCountLimit each call; money, charge and the god timer are
    /// then refreshed in that order.
    /// </summary>
    public override void UIUpdate()
    {
        m_CharacterLimitText.gameObject.SetActive(m_GameManager.GetPlayerCountLimit());
        SetStageMoney();
        SetCharge();
        GodTimerUpdate();
    }

    /// <summary>
    /// Stops the background music. It then opens either the win panel with the first queued reward
    /// or the lose panel with the continue state refreshed, and plays the matching sound effect.
    /// </summary>
    public void GameOver(bool isPlayerWin)
    {
        CommonManager.m_AmbientBGM.StopAudio();
        if (isPlayerWin)
        {
            m_Win.gameObject.SetActive(true);
            SetGetItemInfoNext();
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.BattleWin);
        }
        else
        {
            m_GameOver.gameObject.SetActive(true);
            RefreshFailPanel();
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.BattleLose);
        }
    }

    /// <summary>
    /// Sets RefreshFailPanel as the shop's purchase-success callback before showing the shop, so a
    /// purchase updates the shown balance and rechecks the continue button.
    /// </summary>
    public void OpenMoneyShopOnGameInfo()
    {
        m_MoneyShopPanel.GetComponent<ShopMoneyController>()._OnPurchaseMoneySuccess = () =>
        {
            RefreshFailPanel();
        };
        m_MoneyShopPanel.SetActive(true);
    }

    /// <summary>
    /// Shows the saved money and enables continue only when that money covers the cost; runs on a
    /// loss and after each shop purchase.
    /// </summary>
    private void RefreshFailPanel()
    {
        m_MoneyText.text = SaveManager.GetMoney().ToString();
        // Continue costs 30, the same number the lose text shows in SetStageEndText.
        m_OverContinue.interactable = SaveManager.GetMoney() >= DefineGame.GAME_CONTINUE_COST;
    }

    private void LevelUpHint()
    {
        m_GameOver.gameObject.SetActive(false);
        m_LevelUpHint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds a call to the main controller's power-up button handler to
    /// MainController.MainFirstOrders, then loads Main.
    /// </summary>
    private void ToLevelUpFrame()
    {
        MainController.MainFirstOrders.Add(() =>
        {
            MainManager._manager._mainController.OnButtonToPowerUp_Click();
        });
        SceneManager.LoadScene("Main");
    }

    private void GameContinue()
    {
        m_GameOver.gameObject.SetActive(false); //讓面板關閉
        m_GameManager.GameContinue(); //繼續遊戲

    }

    /// <summary>
    /// The money level-up animation is frozen by setting its speed to 0, while the laser animator
    /// is disabled outright; Resume reverses both.
    /// </summary>
    public void Pause()
    {
        m_MoneyLevelUpAnimator.speed = 0;
        m_LaserShootAnimator.enabled = false;
    }

    public void Resume()
    {
        m_MoneyLevelUpAnimator.speed = 1;
        m_LaserShootAnimator.enabled = true;
    }

    public void SetGodTimer(float sec)
    {
        m_GodSecTimer = sec;
    }

    public float GetGodTime()
    {
        return m_GodSecTimer;
    }

    /// <summary>
    /// Example: 125.7 seconds casts to 125, min = 125 / 60 = 2, sec = 125 - 120 = 5, so the text
    /// reads 02:05. The text is formatted before frame time is subtracted. Values of 100 minutes or
    /// more print three digits.
    /// </summary>
    public void GodTimerUpdate()
    {
        if (m_GodSecTimer > 0)
        {
            Debug.Log(m_GodSecTimer);
            int min = (int)m_GodSecTimer / 60;
            Debug.Log(min);
            int sec = (int)m_GodSecTimer - min * 60;
            m_GodTimer.text = min.ToString("00") + ":" + sec.ToString("00");
            Debug.Log(m_GodTimer.text);
            m_GodSecTimer -= Time.deltaTime;

            // Hidden on the frame the value drops to zero or below; after that, the outer check
            // skips all work until SetGodTimer supplies a positive value.
            m_GodTimer.gameObject.SetActive(m_GodSecTimer > 0);
        }
    }

    private void SetStageName()
    {
        m_StageName.text = m_GameManager.GetMapSelectNode().m_Name;
    }

    private void SetStageClearText()
    {
        m_WinInfoText.text = string.Format(mlTexts.GAMEPLAY_INFO_WIN, m_GameManager.GetGameClearExp());
    }

    private void SetStageEndText()
    {
        m_LoseInfoText.text = string.Format(mlTexts.GAMEPLAY_LOSE, DefineGame.GAME_CONTINUE_COST);
        m_LoseLevelUp.text = mlTexts.GAMEPLAY_LEVELUP;
    }

    private void SetCharacterLimitText()
    {
        m_CharacterLimitText.text = mlTexts.GAMEPLAY_CHARACTER_LIMIT;
    }

    /// <summary>
    /// Level 8 is treated as the top: the IsMax flag is set, and the cost text reads Max instead of
    /// the next level's price. IsCanUp mirrors the button's interactable state, so the button and
    /// the animation agree.
    /// </summary>
    private void SetStageMoney()
    {
        var MoneyLevelCurrent = m_GameManager.GetMoneyLevelCurrent();

        m_MoneyLevelUpButton.interactable = m_GameManager.CheckMoneyCanLevelUp();
        m_MoneyLevelUpAnimator.SetBool("IsCanUp", m_MoneyLevelUpButton.interactable);
        m_MoneyLevelUpAnimator.SetBool("IsMax", MoneyLevelCurrent == 8);

        // Shows current over max money, for example 120/300.
        m_StageMoney.text = string.Format("{0}/{1}", m_GameManager.GetMoneyCurrent(), m_GameManager.GetMoneyMax());
        m_MoneyLevel.text = string.Format("Level {0}", MoneyLevelCurrent);
        m_MoneyLevelCost.text = MoneyLevelCurrent != 8 ? m_GameManager.GetMoneyLevelUp().ToString() : "Max";
    }

    /// <summary>
    /// A rate of 1 or more counts as ready. The sound and IsCanShoot fire only when a call finds it
    /// ready after a not-ready call, so a full charge held over many frames plays once. The sprite
    /// and the button follow the ready state on every call.
    /// </summary>
    private void SetCharge()
    {
        float rate = m_GameManager.GetCharageRate();
        m_ChargeMask.fillAmount = rate;
        bool isReady = rate >= 1;
        if (isReady && m_IsCastleGunReady == false)
        {
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.SpecialAttackRefresh, m_playerCastleGunAudioSource);
            m_LaserShootAnimator.SetBool("IsCanShoot", true);
        }
        m_ShootImage.sprite = isReady ? m_ShootFinishSprite : m_ShootSprite;
        m_IsCastleGunReady = isReady;
        m_ChargeButton.interactable = m_IsCastleGunReady;

    }

    /// <summary>
    /// Stores the caller's dictionary itself, not a copy, so SetGetItemInfoNext removes entries
    /// from that same dictionary.
    /// </summary>
    public void SetGetItemList(Dictionary<GetItemInfo, int> itemInfos)
    {
        m_GetItemInfos = itemInfos;
    }

    /// <summary>
    /// Destroys previously spawned character models and hides both display slots before filling
    /// one, so only the current reward is visible.
    /// </summary>
    private void SetGetItemInfo(GetItemInfo getItemInfo, int count)
    {

        foreach (Transform child in m_GetCharacterTransform)
        {
            Destroy(child.gameObject);
        }
        m_GetItemTransform.gameObject.SetActive(false);
        m_GetCharacterTransform.gameObject.SetActive(false);

        switch (getItemInfo.getItemType)
        {
            case GetItemType.GachaTicket:
                // Gacha tickets use the last USAGE_ITEMS name and the image at that same index, so
                // m_ItemImages needs at least as many entries as USAGE_ITEMS.
                m_GetItemsText.text = string.Format(mlTexts.GAMEPLAY_INFO_GET_CHARACTER, mlTexts.USAGE_ITEMS()[mlTexts.USAGE_ITEMS().Length - 1] + "\nX " + count);
                m_GetItemTransform.sprite = m_ItemImages[mlTexts.USAGE_ITEMS().Length - 1];
                m_GetItemTransform.gameObject.SetActive(true);
                break;
            case GetItemType.Item:
                // Items index both USAGE_ITEMS and m_ItemImages by itemID, so an id outside either
                // array throws.
                m_GetItemsText.text = string.Format(mlTexts.GAMEPLAY_INFO_GET_CHARACTER, mlTexts.USAGE_ITEMS()[getItemInfo.itemID] + "\nX " + count);
                m_GetItemTransform.sprite = m_ItemImages[getItemInfo.itemID];
                m_GetItemTransform.gameObject.SetActive(true);
                break;
            case GetItemType.Character:
                var playerAttr = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(getItemInfo.itemID);
                m_GetItemsText.text = string.Format(mlTexts.GAMEPLAY_INFO_GET_CHARACTER, playerAttr.GetName());
                // The prefab path is Gacha/Char_ plus the attribute's asset name. Parenting with
                // worldPositionStays false makes the prefab's position act as the local offset
                // inside m_GetCharacterTransform.
                GameObject getItemChar = Resources.Load<GameObject>("Gacha/Char_" + playerAttr.GetAssetName());
                getItemChar = Instantiate(getItemChar, getItemChar.transform.position, Quaternion.identity);
                getItemChar.transform.SetParent(m_GetCharacterTransform, false);
                m_GetCharacterTransform.gameObject.SetActive(true);
                break;
        }

        m_GetItems.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each press of the reward button shows the first remaining entry and removes it; once none
    /// remain, the item panel is hidden.
    /// </summary>
    private void SetGetItemInfoNext()
    {
        if(m_GetItemInfos != null && m_GetItemInfos.Count > 0)
        {
            var next = m_GetItemInfos.First();
            SetGetItemInfo(next.Key, next.Value);
            m_GetItemInfos.Remove(next.Key);
        }
        else
        {
            m_GetItems.gameObject.SetActive(false);
        }
    }

    public bool GetSpecialAttackReady()
    {
        return m_IsCastleGunReady;
    }

}
