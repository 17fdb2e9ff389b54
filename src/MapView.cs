/*
 * Holds the world map's UI references and builds its contents. Awake loads the node data for the
 * saved story and chapter and has the scroll controller create one button per unlocked stage, each
 * labelled through InitScrollViewPrefab, and Init, called from MapController.Start, places a node
 * object for each unlocked stage and a line between consecutive ones. The remaining methods
 * refresh the stamina, item-count and reward-video texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapView : MonoBehaviour
{
    public GameObject m_Background;
    public Transform m_NodeParent;
    public List<MapSelectNode> m_MapNodeList;
    public GameObject m_MapNodeObject;
    public LineRenderer m_LineObject;
    public Vector3[] m_NodeVector;
    public HorizontialScrollController_InstanceButtonType horizontalScrollController;

    public List<MapMenuNodeData> m_MapNodeButtons;
    public MapSelectChapterData m_NodeGroup;

    /// <summary>
    /// Position of the next node to label in InitScrollViewPrefab; it is only ever incremented.
    /// </summary>
    private int m_Index;
    /// <summary>
    /// Number of unlocked stages from the save; it bounds both the node objects built in Init and
    /// the scroll buttons.
    /// </summary>
    private int m_CurrentLevelMax = 1;

    public Button _buttonBattleStart;
    public Button _buttonRecoverPowerOk;

    public Button _buttonWatchVideo;
    public Button _buttonTeamSet;

    public Text _textBattleStart;
    public Text _textStamina;
    public Text _textItemSpeedUp;
    public Text _textItemMaxMoney;
    public Text _textItemExpUp;
    public Text _textWatchVideo;

    public GameObject _objPanelStamina;
    public GameObject _objViewFullStamina;
    public GameObject _objViewRecoverStamina;
    public GameObject _itemInfo;
    public Text _textItemInfo;

    public Text _textPowerRecoverTitle;
    public Text _textPowerIsFull;

    void OnEnable() 
    {
        // 更新右上角區塊
        MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.WorldMap);

        RefreshMapViewAbilityUI();
    }

    void Awake()
    {
        InitViewWithMlText();

        // 設定地圖節點的設定檔
        var storyName = SaveManager.GetCurrentStoryName();
        var chapterName = SaveManager.GetCurrentChapter().ToString();
        m_NodeGroup = FactoryManager.GetAssetFactory().LoadMapSelectData(storyName, chapterName, "MapBase");

        m_MapNodeList = m_NodeGroup.mapSelectNodeGroup;

        // 設定進度上線
        m_CurrentLevelMax = SaveManager.GetStageCurrentMax();

        horizontalScrollController._viewType._ButtonCount = m_CurrentLevelMax;
        horizontalScrollController._viewType.InitPrefabFunction = InitScrollViewPrefab;
    }

    private void RefreshMapViewAbilityUI()
    {
        // 刷新體力及道具顯示數字
        RefreshStaminaUI();
        _textItemSpeedUp.text = SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP).ToString();
        _textItemMaxMoney.text = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX).ToString();
        _textItemExpUp.text = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP).ToString();

        // The team button appears only when the stored tutorial index is -1.
        _buttonTeamSet.gameObject.SetActive(PlayerPrefs.GetInt("TutorialIndex") == -1);
    }

    public void RefreshStaminaUI()
    {
        _textStamina.text = PlayerPrefs.GetInt("PlayerCurrentStamina").ToString();
    }

    public void Init()
    {
        for (int i = 0; i < m_CurrentLevelMax; ++i)
        {
            GameObject obj = Instantiate(m_MapNodeObject, m_MapNodeList[i].m_NodePosition, Quaternion.identity);
            obj.transform.SetParent(m_NodeParent, false);

            // Each node but the first gets a line to the previous node.
            if (i > 0)
            {
                Vector3[] positions = { m_MapNodeList[i - 1].m_NodePosition, m_MapNodeList[i].m_NodePosition };
                // The shared LineRenderer template gets the two endpoints and is then cloned, so
                // each clone keeps its own pair while the template is left holding the last pair.
                m_LineObject.SetPositions(positions);

                GameObject lineObj = Instantiate(m_LineObject.gameObject, Vector3.zero, Quaternion.identity);
                lineObj.transform.SetParent(m_NodeParent, false);
            }
        }
    }

    public void InitScrollViewPrefab(GameObject prefab)
    {
        MapMenuNodeData data = prefab.GetComponent<MapMenuNodeData>();

        // The scroll controller is expected to create its buttons in node order, once each, so the
        // nth call labels its button from node n.
        data.SetData(m_MapNodeList[m_Index].m_Name, m_MapNodeList[m_Index].m_Stamina);
        m_MapNodeButtons.Add(data);

        m_Index++;
    }

    public int GetCurrentIndexInScrollController()
    {
        return horizontalScrollController.GetCurrentIndex();
    }

    public void SetCurrentIndexInScrollController(int index)
    {
        horizontalScrollController._scrollView.RadioButtonEvent(index);
    }

    /// <summary>
    /// 初始化人物介面中，所有需要透過MultiLanguage插件替換文字的項目
    /// </summary>
    public void InitViewWithMlText()
    {
        _textPowerIsFull.text = UnityMyMultiLanguage.MLManager.Texts.MAIN_MAP_POWER_IS_FULL;
    }

    public void SetRewardVedioText(int currentStamina, int maxStamina)
    {
        // The per-video gain is the maximum times REWARDED_POWER_RATE, and the text reads FULL
        // once current plus gain reaches the maximum; with max 100 and a rate of 0.3, 80 stamina
        // shows FULL and 60 shows +30.
        var oneTimePercent = maxStamina * DefineGame.REWARDED_POWER_RATE;

        var plusText = currentStamina + oneTimePercent >= maxStamina ? "FULL" : "+" + oneTimePercent.ToString();

        _textWatchVideo.text = string.Format("POWER\n{0}", plusText);
    }

    public void SetStaminaPowerView(int currentStamina, int maxStamina, int seconds)
    {
        // The format arguments are, in order, the recovery cost, current stamina, maximum and
        // remaining seconds.
        _textPowerRecoverTitle.text = string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_MAP_RECOVER_POWER_INFO, DefineGame.GAME_RECOVER_POWER_COST, currentStamina, maxStamina, seconds);
    }
}
