/*
 * Drives the world-map screen by positioning the scrolling map and a marker object over the
 * selected stage node, walking the marker node by node toward the node picked in the horizontal
 * scroll list, and gating the battle-start button on stamina. On enable it shows the black mask
 * and starts a stamina check, and Start captures the map's original positions and calls
 * InitMapController, which snaps to the saved or pending stage and fades in. Starting a battle
 * spends flagged items and stamina, then saves the stage index and loads the Battle scene behind
 * the black mask. StaminaManager calls back into it after each check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapController : MonoBehaviour, FrameRule
{
    /// <summary>
    /// Set while a battle is being launched; StaminaManager.Update stops applying fetched times
    /// while it is true, and OnCheckStaminaEndForNormal leaves the start button alone. Reset on
    /// each enable.
    /// </summary>
    public bool _isStartBattle { get; private set; }

    public bool m_Init = true;
    public Transform m_MapMoveObject;
    public MapView m_MapView;
    public Transform m_Target;
    public Transform MapContent;
    public float m_ObjectMoveSpeed;
    public float m_MapMoveSpeed;

    private Vector2 m_MapObjectTargetVector;
    private Vector2 m_MapObjectTargetVectorTemp;
    private Vector2 m_MapTargetVector;
    private Vector2 m_MapTargetOffset;
    private Vector2 m_MapOringeCenter;

    public int m_TargetIndex;
    /// <summary>
    /// Node the marker last reached; -1 until InitMapController sets it.
    /// </summary>
    private int m_CurrentMapNodeIndex = -1;
    private int m_MapNodeDirection = 1;
    public StaminaManager _staminaManager;

    public ItemButtonManager m_ItemButtonManager;

    /// <summary>
    /// Static so it survives the Battle scene load: a pending stage index written by the command
    /// queued in RecodePageCommand and consumed once by InitMapController, with -1 meaning none.
    /// </summary>
    private static int m_StageIndexTemp = -1;

    private void OnEnable()
    {
        // 更新右上角區塊
        MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.WorldMap);

        GoogleAnalyticsV4.instance.LogScreen("Map");

        StartCheckStamina();

        SaveManager.ResetBattleItemsUsing();

        WaitInit();

        _isStartBattle = false;
    }

    private void CheckButtonWatchVideoState()
    {
        // This runs after every stamina check, so listeners are cleared first; otherwise each
        // check would add another click handler.
        m_MapView._buttonWatchVideo.onClick.RemoveAllListeners();
        m_MapView._buttonWatchVideo.onClick.AddListener(OnButtonWatchVideo_Click);

        ShowHideButtonWatchVideo(IronSourceManager.IsRewardedVideoAvailable);

        // Plain assignment replaces any earlier callback. The reward adds the maximum times
        // REWARDED_POWER_RATE, truncated to int, and unmutes the music muted when the video was
        // shown.
        IronSourceManager.OnGetRewardedCallback = () =>
        {
            _staminaManager.RecoverStamina((int)(_staminaManager.GetMaxStamina() * DefineGame.REWARDED_POWER_RATE));
            CommonManager.m_AmbientBGM.MuteAudioSource(false);
        };
        IronSourceManager.OnVideoAvailabilityCallback = ShowHideButtonWatchVideo;
    }


    private void ShowHideButtonWatchVideo(bool state)
    {
        if (_staminaManager.GetCurrentStamina() < _staminaManager.GetMaxStamina())
        {
            m_MapView.SetRewardVedioText(_staminaManager.GetCurrentStamina(), _staminaManager.GetMaxStamina());
            m_MapView._buttonWatchVideo.gameObject.SetActive(state);
        }
        else
        {
            m_MapView._buttonWatchVideo.gameObject.SetActive(false);
        }
    }

    private void OnButtonWatchVideo_Click()
    {
        m_MapView._buttonWatchVideo.gameObject.SetActive(false);
        CommonManager.m_AmbientBGM.MuteAudioSource(true);
        IronSourceManager.ShowRewardedVideo();
    }

    bool OnBack()
    {
        m_MapView.m_Background.SetActive(true);
        return true;
    }

    /// <summary>
    /// Below the maximum a check runs and OnCheckStaminaEndForNormal settles the start button; at
    /// or above it no check starts and the button is enabled at once.
    /// </summary>
    public void StartCheckStamina()
    {
        if (_staminaManager.GetCurrentStamina() < _staminaManager.GetMaxStamina())
        {
            // 檢查體力
            _staminaManager.StartCheck(OnCheckStaminaEndForNormal, false);
        }
        else
        {
            m_MapView._buttonBattleStart.interactable = true;
        }
    }

    /// <summary>
    /// StaminaManager calls this both right after a time request and after the fetched time is
    /// applied. Until IsFirstCheck is set only the video button is refreshed; afterwards the start
    /// button is enabled only when saved stamina covers the selected stage, so 8 stamina against a
    /// cost of 10 disables it.
    /// </summary>
    public void OnCheckStaminaEndForNormal()
    {
        if (_staminaManager.IsFirstCheck)
        {
            m_MapView.RefreshStaminaUI();
            if (!_isStartBattle)
            {
                // 顯示戰鬥開始或者體力不足
                int currentStamins = PlayerPrefs.GetInt("PlayerCurrentStamina");
                int cost = GetCurrentStageStamina();
                if (currentStamins >= cost)
                    m_MapView._buttonBattleStart.interactable = true;
                else
                    m_MapView._buttonBattleStart.interactable = false;
            }
        }

        CheckButtonWatchVideoState();
    }

    public void TeamView_Click()
    {
        MainManager._manager._mainView._frameMaskController.m_callBack = () =>
        {
            RecodePageCommand();
            // 提前更新
            MainManager._manager._teamController.RecodePageCommand();
            MainManager._manager._mainController.OnButtonBack_Click(true);
        };
        MainManager._manager._mainView._frameMaskController.LightToDark();
    }

    private int GetCurrentStageStamina()
    {
        return m_MapView.m_MapNodeList[m_MapView.horizontalScrollController.GetCurrentIndex()].m_Stamina;
    }

    /// <summary>
    /// Reached from the forced stamina check and from the two-second Invoke; each call reassigns
    /// the mask callback, which saves m_TargetIndex as the map record and loads the Battle scene.
    /// </summary>
    void OnCheckStaminaEndForBattle()
    {
        MainManager._manager._mainView._blackMaskController._callback = () =>
        {
            // 更新體力
            MainManager._manager._mapView.RefreshStaminaUI();

            SaveManager.SetCurrentMapRecode(m_TargetIndex);
            SceneManager.LoadScene("Battle");
        };
        MainManager._manager._mainView._blackMaskController.ShowBlackMask();
    }

    public void OnButtonBattleStart_Click()
    {
        FindObjectOfType<EventSystem>().enabled = false;

        // Set before any stamina work so callbacks and StaminaManager.Update neither re-enable the
        // button nor apply queued times mid-launch.
        _isStartBattle = true;
        MainManager._manager._mapView._buttonBattleStart.interactable = false;

        // 扣除道具使用次數
        for (int i = 0; i < (int)GameDefinition.ItemKey.Max; ++i)
        {
            if (SaveManager.GetBattleItemUsing(i))
            {
                SaveManager.DecreaseItemCount(i);
            }
        }
        SaveManager.SaveData();

        // 還原第一次指令
        MainController.MainFirstOrders.Clear();

        // ConsumeStamina calls OnConsumeStaminaSuccess only when current stamina covers the cost;
        // otherwise nothing further happens here.
        _staminaManager.ConsumeStamina(GetCurrentStageStamina(), OnConsumeStaminaSuccess);
    }

    private void OnConsumeStaminaSuccess()
    {
        // 更新體力顯示
        MainManager._manager._mapView.RefreshStaminaUI();
        m_MapView.SetRewardVedioText(_staminaManager.GetCurrentStamina(), _staminaManager.GetMaxStamina());

        // When connected, a forced stamina check also ends in OnCheckStaminaEndForBattle; the
        // Invoke below runs it after two seconds either way.
        if (ConnectionStatus.IsConnect())
        {
            _staminaManager.StartCheck(OnCheckStaminaEndForBattle, true);
        }

        // 兩秒自動執行
        Invoke("OnCheckStaminaEndForBattle", 2);
    }

    void Start()
    {
        m_MapOringeCenter = MapContent.localPosition;
        m_MapTargetOffset = m_Target.localPosition;

        m_MapView.Init();
        m_ItemButtonManager.Initialize();

        InitMapController();

        MainManager._manager._mainController._preFrameOrder = this;
    }

    void Update()
    {
        ViewSetMoveNextNode();
        SetViewTarget(m_MapView.GetCurrentIndexInScrollController());
        SetMoveObjectNextNode();
    }

    /// <summary>
    /// 初始化設定
    /// </summary>
    public void InitMapController()
    {
        if (!m_Init)
            return;

        // A pending index from RecodePageCommand wins over the saved map record and is reset to -1
        // below, so it applies only once.
        int stageIndex = m_StageIndexTemp != -1 ? m_StageIndexTemp : SaveManager.GetCurrentMapRecode();

        #region View初始化設定

        m_StageIndexTemp = -1;
        m_MapView.SetCurrentIndexInScrollController(stageIndex);

        // Target and current index start equal, so the marker stays put until the scroll selection
        // changes.
        m_TargetIndex = m_CurrentMapNodeIndex = stageIndex;

        //設定節點視圖
        m_MapTargetVector = m_MapOringeCenter - m_MapView.m_MapNodeList[m_TargetIndex].m_NodePosition;
        m_MapTargetVector = m_MapTargetVector + m_MapTargetOffset;
        // The offset (original centre minus node position plus marker offset) is applied directly,
        // with no easing; centre (0,0), node (300,100) and offset (-50,0) give (-350,-100),
        // placing the node under m_Target.
        MapContent.localPosition = m_MapTargetVector;

        //設定移動物件
        m_MapObjectTargetVector = m_MapView.m_MapNodeList[m_CurrentMapNodeIndex].m_NodePosition;
        m_MapMoveObject.localPosition = m_MapObjectTargetVector;

        #endregion

        WaitOK();
        m_Init = false;
    }

    private void WaitInit()
    {
        MainManager._manager._mainView._blackMaskController.ShowBlackMask();
    }

    private void WaitOK()
    {
        m_MapView.m_Background.SetActive(false);

        MainManager._manager._mainView._blackMaskController.ShowAndHideBlackMask();
        MainManager._manager._mainView._frameMaskController.DarkToLight();
    }

    public void SetMoveObjectTarget(int nodeIndex)
    {
        // Direction is +1 only for a higher index, and the waypoint is always the adjacent node,
        // so with the marker at 2 and target 5 the next waypoint is node 3.
        m_MapNodeDirection = (nodeIndex - m_CurrentMapNodeIndex) > 0 ? 1 : -1;
        m_MapObjectTargetVector = m_MapView.m_MapNodeList[m_CurrentMapNodeIndex + m_MapNodeDirection].m_NodePosition;
    }

    public void SetViewTarget(int nodeIndex)
    {
        if (nodeIndex == m_CurrentMapNodeIndex)
        {
            return;
        }

        m_TargetIndex = nodeIndex;

        m_MapTargetVector = m_MapOringeCenter - m_MapView.m_MapNodeList[m_TargetIndex].m_NodePosition;
        m_MapTargetVector = m_MapTargetVector + m_MapTargetOffset;

        SetMoveObjectTarget(nodeIndex);
    }

    private void ViewSetMoveNextNode()
    {
        if (MapContent.localPosition == (Vector3)m_MapTargetVector)
        {
            return;
        }

        // Within 1 unit the content snaps onto its target; while the marker is on an inner node
        // (neither first nor last) the target is first recomputed from m_TargetIndex.
        if (Vector3.Distance(MapContent.localPosition, m_MapTargetVector) < 1f)
        {
            if (m_CurrentMapNodeIndex < m_MapView.m_MapNodeList.Count - 1 && m_CurrentMapNodeIndex > 0)
            {
                m_MapTargetVector = m_MapOringeCenter - m_MapView.m_MapNodeList[m_TargetIndex].m_NodePosition;
                m_MapTargetVector = m_MapTargetVector + m_MapTargetOffset;
            }

            MapContent.localPosition = m_MapTargetVector;

            return;
        }

        MapContent.localPosition = Vector3.MoveTowards(MapContent.localPosition, m_MapTargetVector, 50f * m_MapMoveSpeed);
    }

    private void SetMoveObjectNextNode()
    {
        if (m_TargetIndex == m_CurrentMapNodeIndex)
        {
            return;
        }

        // Coming within 1 unit counts as arriving, so the current index steps by the direction. A
        // new waypoint is set here only when the following node lies strictly inside the list;
        // SetViewTarget also retargets the next node every frame.
        if (Vector3.Distance(m_MapMoveObject.localPosition, m_MapObjectTargetVector) <= 1f)
        {
            m_CurrentMapNodeIndex = m_CurrentMapNodeIndex + m_MapNodeDirection;
            if (m_CurrentMapNodeIndex + m_MapNodeDirection < m_MapView.m_MapNodeList.Count - 1 && m_CurrentMapNodeIndex + m_MapNodeDirection > 0)
            {
                m_MapObjectTargetVector = m_MapView.m_MapNodeList[m_CurrentMapNodeIndex + m_MapNodeDirection].m_NodePosition;
            }

            return;
        }

        float objectMoveSpeed = m_ObjectMoveSpeed;
        // More than two nodes away the marker moves at triple speed, so at node 1 with target 5
        // (gap 4) it uses 3× and returns to normal speed from node 3.
        if (Mathf.Abs(m_TargetIndex - m_CurrentMapNodeIndex) > 2)
        {
            objectMoveSpeed = m_ObjectMoveSpeed * 3;
        }

        m_MapMoveObject.localPosition = Vector3.MoveTowards(m_MapMoveObject.localPosition, m_MapObjectTargetVector, 50f * objectMoveSpeed);
    }

    #region 體力圖控：檢視體力及恢復體力

    public void OnButtonStamina_Click()
    {
        int currentStamina = _staminaManager.GetCurrentStamina();
        int maxStamina = _staminaManager.GetMaxStamina();
        m_MapView._objPanelStamina.SetActive(true);
        if (currentStamina < maxStamina)
        {
            // Integer arithmetic runs left to right: max 120, current 100, RecoverNum 3 and
            // RecoverTime 60 give 20 / 3 = 6, then 6 × 60 = 360 seconds.
            int remainTime = (maxStamina - currentStamina) / _staminaManager.RecoverNum * _staminaManager.RecoverTime;

            m_MapView.SetStaminaPowerView(currentStamina, maxStamina, remainTime);
            m_MapView._buttonRecoverPowerOk.interactable = SaveManager.GetMoney() >= DefineGame.GAME_RECOVER_POWER_COST;
            m_MapView._objViewRecoverStamina.SetActive(true);
        }
        else
        {
            m_MapView._objViewFullStamina.SetActive(true);
        }
    }

    public void OnButtonStaminaClose_Click()
    {
        m_MapView._objViewRecoverStamina.SetActive(false);
        m_MapView._objViewFullStamina.SetActive(false);

        m_MapView._objPanelStamina.SetActive(false);
    }

    public void OnButtonStaminaRecoverYes_Click()
    {
        MainManager._manager._mainController.MinusPlayerMoney(DefineGame.GAME_RECOVER_POWER_COST);
        // num -1 adds a full maximum on top of current stamina, and isOverMax skips clamping, so
        // 30 of 100 becomes 130.
        _staminaManager.RecoverStamina(-1, true);

        OnButtonStaminaClose_Click();
        GoogleAnalyticsV4.instance.LogEvent("Power", "RecoverPower", string.Empty, 0);
    }
    #endregion

    #region 地圖選項層。道具使用介紹
    public void OpenItemInfo(GameDefinition.ItemKey itKey)
    {
        m_MapView._textItemInfo.text = m_ItemButtonManager.GetItemInfoFromDict(itKey);
        m_MapView._itemInfo.SetActive(true);
    }

    public void CloseItemInfo()
    {
        m_MapView._itemInfo.SetActive(false);
    }
    #endregion

    public void SetMapSelectNodeGroup()
    {
        string storyName = SaveManager.GetCurrentStoryName();
        string chapterName = SaveManager.GetCurrentChapter().ToString();
        m_MapView.m_NodeGroup = FactoryManager.GetAssetFactory().LoadMapSelectData(storyName, chapterName, "MapBase");
    }

    /// <summary>
    /// 紀錄回上一頁的Command
    /// </summary>
    public void RecodePageCommand()
    {
        // The lambda reads m_TargetIndex when it runs, not when it is queued, and stores it in the
        // static m_StageIndexTemp so the next InitMapController opens on that stage before the map
        // is shown.
        MainController.MainFirstOrders.Add(() =>
        {
            m_StageIndexTemp = m_TargetIndex;
            MainManager._manager._mainController.OnButtonMap_Click();
        });
    }
}
