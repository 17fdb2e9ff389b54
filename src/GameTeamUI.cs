/*
 * Manages the battle's character-creation buttons, split into groups of m_CreateGroupButtonCount.
 * Initialze brings the enabled group's container to the front and sets up each button from the
 * saved team and owned characters. It then enables only the current group's buttons and applies
 * their start state, and UIUpdate ticks every button. With more than five team members,
 * ChangeGroup starts an animator transition, and ChangeGroupTo1 or ChangeGroupTo2 completes the
 * switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public sealed class GameTeamUI : IGameUISystem
{

    public float m_EnableHeight;
    public float m_DisableHeight;
    public RectTransform[] m_CreateGroups;
    public CreateButton[] m_CreateCharacterButtons;
    public int m_CreateGroupButtonCount;
    public Animator m_Animator;

    private int m_EnabledGroupIndex;
    /// <summary>
    /// ChangingGroup blocks further ChangeGroup calls until ChangeGroupTo1 or ChangeGroupTo2 sets a
    /// settled state; Group1Only never allows a switch.
    /// </summary>
    private GroupState m_GroupState;

    private enum GroupState
    {
        Group1Only = 0,
        Group1,
        Group2,
        ChangingGroup
    }

    public override void Initialze(GameManager gameManager)
    {
        base.Initialze(gameManager);

        SetGroupPosition();
        InitializeButtons(); // 初始化按鈕
        SetButtons(); // 設置按鈕
        SetButtonWhenStart(); // 遊戲一開始設置按鈕
    }

    /// <summary>
    /// 按鈕初始化
    /// </summary>
    private void InitializeButtons()
    {

        // 抓玩家冷卻減短、
        var coldDownReduce = m_GameManager.GetColdDownReduce();
        // 抓玩家角色團隊等級、玩家擁有的角色
        List<int> CurrentTeamData = SaveManager.GetUserTeamData();
        SortedDictionary<int, int> PlayerHasPlayer = SaveManager.GetUserCharacterData();

        // A team above five needs a second group; IsGroup1Only tells the animator whether
        // switching is possible.
        if (CurrentTeamData.Count > 5)
        {
            m_GroupState = GroupState.Group1;
            m_Animator.SetBool("IsGroup1Only", false);
        }
        else
        {
            m_GroupState = GroupState.Group1Only;
            m_Animator.SetBool("IsGroup1Only", true);
        }

        // 依據玩家持有角色計數，設人物角色士兵造兵冷卻時間按鈕設定
        for (int i = 0; i < m_CreateCharacterButtons.Length; ++i)
        {
            if (i < CurrentTeamData.Count)
            {
                // Each team id must be a key in the owned-character data, or the indexer throws;
                // slots past the team size get id 0 and count 0.
                m_CreateCharacterButtons[i].Initialize(m_GameManager, CurrentTeamData[i], PlayerHasPlayer[CurrentTeamData[i]], coldDownReduce);
            }
            else
            {
                m_CreateCharacterButtons[i].Initialize(m_GameManager, 0, 0, coldDownReduce);
            }
        }
    }

    /// <summary>
    /// 設置群組按鈕是否顯示
    /// </summary>
    private void SetButtons()
    {
        // For example, index 1 with 5 buttons per group enables buttons 5 through 9 and disables
        // all the others.
        int beginGroupId = m_EnabledGroupIndex * m_CreateGroupButtonCount;
        int endGroupId = beginGroupId + m_CreateGroupButtonCount - 1;

        for (int i = 0; i < m_CreateCharacterButtons.Length; ++i)
        {
            bool isEnableGroup = i >= beginGroupId && i <= endGroupId;
            m_CreateCharacterButtons[i].SetEnableGroup(isEnableGroup);
        }
    }

    /// <summary>
    /// 一開始設置按鈕
    /// </summary>
    private void SetButtonWhenStart()
    {
        for (int i = 0; i < m_CreateCharacterButtons.Length; ++i)
        {
            m_CreateCharacterButtons[i].SetButtonWhenStart();
        }
    }

    public override void UIUpdate()
    {
        for (int i = 0; i < m_CreateCharacterButtons.Length; ++i)
        {
            m_CreateCharacterButtons[i].CreateButtonUpdate();
        }
    }

    private void SetGroupPosition()
    {
        // Moving the group last among its siblings draws it on top of the others.
        m_CreateGroups[m_EnabledGroupIndex].SetAsLastSibling();
    }

    public void ChangeGroup()
    {
        int totalTeamCharacterCount = SaveManager.GetUserTeamData().Count;

        if (totalTeamCharacterCount > 5)
        {
            if (m_GroupState == GroupState.Group1 || m_GroupState == GroupState.Group2)
            {
                m_GroupState = GroupState.ChangingGroup;
                m_Animator.SetTrigger("GroupChange");
            }
        }
    }

    public void ChangeGroupTo1()
    {
        m_EnabledGroupIndex = 0;
        SetGroupPosition();
        SetButtons();
        m_GroupState = GroupState.Group1;
    }

    public void ChangeGroupTo2()
    {
        m_EnabledGroupIndex = 1;
        SetGroupPosition();
        SetButtons();
        m_GroupState = GroupState.Group2;
    }

}
