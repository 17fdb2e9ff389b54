/*
 * Controls the team-arrangement screen. On enable it refreshes the main title, logs the screen,
 * installs BackSaveTeamData as the main back callback, and disables the exp and item shop buttons.
 * On disable it re-enables those buttons plus the money shop button. Start wires the hint and
 * instruction buttons and initializes the view. Each frame it updates the view and, while the
 * instruction window is open, mirrors the character currently centered in the scroller. The drag
 * components read m_CharacterInfoEnable through MainManager to ignore input while that window is
 * open.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TeamController : MonoBehaviour, FrameRule {

    public TeamView m_TeamView;
    /// <summary>
    /// Counts taps on the hint. The window closes on every second tap, and the count then resets to
    /// zero.
    /// </summary>
    int m_clickExitTipCount = 0;
    [HideInInspector]
    public bool m_CharacterInfoEnable = false;
    #region Enable
    void OnEnable () {
        MainManager._manager._mainView.RefreshMainTitle (MainView.FrameType.Team);
        GoogleAnalyticsV4.instance.LogScreen ("Team");
        // The back callback returns false to keep this screen open when the team is empty.
        MainManager._manager._mainController._publicOnBackCallback = BackSaveTeamData;
        (MainManager._manager._mainView._buttonToExpShop).interactable = false;
        (MainManager._manager._mainView._buttonToItemShop).interactable = false;
    }

    private void OnDisable () {
        (MainManager._manager._mainView._buttonToExpShop).interactable = true;
        (MainManager._manager._mainView._buttonToItemShop).interactable = true;
        (MainManager._manager._mainView._buttonToMoneyShop).interactable = true;
    }
    #endregion
    #region Start
    void Start () {
        m_TeamView.HintWindow.onClick.AddListener (() => { HintOnClick (); });
        m_TeamView.m_btnCharacterInstruction.onClick.AddListener (() => { OpenCharacterInstruction (); });
        m_TeamView.m_btnCloseInstruction.onClick.AddListener (() => { CloseCharacterInstruction (); });
        m_TeamView.Init ();

        MainManager._manager._mainView._frameMaskController.DarkToLight ();
    }
    #endregion

    #region Update
    void Update () {
        m_TeamView.UpdateView ();
        ReflashCharacterInfoWindow ();
    }

    void HintOnClick () {
        m_clickExitTipCount++;
        if (m_clickExitTipCount >= 2) {
            m_clickExitTipCount = 0;
            m_TeamView.HintWindow.gameObject.SetActive (false);
        }
    }
    #endregion

    bool BackSaveTeamData () {
        // An empty arrangement blocks leaving: the hint window is shown again and false is
        // returned to the caller.
        if (m_TeamView.m_CharacterIdArrangeList.Count == 0) {
            m_TeamView.HintWindow.gameObject.SetActive (true);
            return false;
        }

        if (m_TeamView.m_CharacterIdArrangeList != m_TeamView.m_TeamIdDataList) {
            SaveManager.SetUserTeamData (m_TeamView.m_CharacterIdArrangeList);
            SaveManager.SaveData ();
        }
        return true;
    }

    void OpenCharacterInstruction () {
        m_TeamView.m_btnCharacterInstruction.gameObject.SetActive (false);
        m_CharacterInfoEnable = true;
        // The flag is set first so the raycast change sees it. The window content is filled before
        // the window is shown.
        ChangeRaycastByCharacterInfoEnable ();
        ReflashCharacterInfoWindow ();
        m_TeamView.m_IstructionWindow.SetActive (true);
    }

    void ChangeRaycastByCharacterInfoEnable () {
        foreach (var obj in m_TeamView.m_CharacterIconList) {
            // While the info window is open, icons stop receiving raycasts, so no drag can start,
            // and the money shop button is locked.
            obj.GetComponent<TeamDragItem> ().m_SelfImage.raycastTarget = !m_CharacterInfoEnable;
        }
        MainManager._manager._mainView._buttonToMoneyShop.interactable = !m_CharacterInfoEnable;
    }

    void ReflashCharacterInfoWindow () {
        if (!m_CharacterInfoEnable) {
            return;
        }
        var horizontalScrollController = m_TeamView.horizontalScrollController;
        // Takes the button at the scroller's current index. That button must carry a
        // TeamDragCharacter.
        var target = horizontalScrollController._viewType._buttons[horizontalScrollController.GetCurrentIndex ()].GetComponent<TeamDragCharacter> ();
        m_TeamView.m_IstructionWindowIcon.sprite = target.m_CharacterItemImage.sprite;
        m_TeamView.m_IstructionWindowText.text = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(target.m_ID).GetNote ();
    }

    void CloseCharacterInstruction () {
        m_CharacterInfoEnable = false;
        ChangeRaycastByCharacterInfoEnable ();
        m_TeamView.m_IstructionWindow.SetActive (false);
        m_TeamView.m_btnCharacterInstruction.gameObject.SetActive (true);
    }

    /// <summary>
    /// Only pausing is forwarded to the view; resuming is not handled here.
    /// </summary>
    private void OnApplicationPause (bool pause) {
        if (pause) {
            m_TeamView.Pause ();
        }
    }

    public void RecodePageCommand () {
        // Queues an action that reopens this screen through the main controller's team button
        // handler.
        MainController.MainFirstOrders.Add (() => { MainManager._manager._mainController.OnButtonTeam_Click (); });
    }
}
