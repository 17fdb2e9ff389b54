/*
 * Shows only the in-battle item buttons whose use is saved, and runs the speed-up button as a
 * toggle. The toggle swaps the button's sprite and passes the state to GameManager.SetTimeScale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameBattleItemUI : IGameUISystem
{
    public Button m_SpeedUpButton;
    public Button m_MoneyLevelMaxButton;
    public Button m_ExpUpButton;

    public Sprite m_SpeedOnImage;
    public Sprite m_SpeedOffImage;

    bool m_IsSpeedUp;

    Dictionary<GameDefinition.ItemKey, Button> m_BattleItemSetting;

    public GameBattleItemUI() { }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Initialze(GameManager gameManager)
    {
        base.Initialze(gameManager);
        SetButton();
        InitButtons();
        // The starting speed-up state is whether the speed-up button was shown, so InitButtons
        // must run first; a visible button starts the battle sped up.
        InitSpeedUp(m_BattleItemSetting[GameDefinition.ItemKey.SPEED_UP].gameObject.activeSelf);
        
    }

    private void InitButtons()
    {
        m_BattleItemSetting = new Dictionary<GameDefinition.ItemKey, Button>();

        m_BattleItemSetting.Add(GameDefinition.ItemKey.SPEED_UP, m_SpeedUpButton);
        m_BattleItemSetting.Add(GameDefinition.ItemKey.BATTLE_MONEY_MAX, m_MoneyLevelMaxButton);
        m_BattleItemSetting.Add(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP, m_ExpUpButton);

        // Every ItemKey value below Max must have been added above, or the lookup throws
        // KeyNotFoundException.
        for (int i = 0; i < (int)GameDefinition.ItemKey.Max; i++)
        {
            m_BattleItemSetting[(GameDefinition.ItemKey)i].gameObject.SetActive(SaveManager.GetBattleItemUsing((GameDefinition.ItemKey)i));
        }
    }

    /// <summary>
    /// ボタンをクリックした時に実行する関数の設定
    /// </summary>
    void SetButton()
    {
        // Adds a listener on each call, so Initialze must run once per instance; two listeners
        // would toggle twice per click and cancel out.
        m_SpeedUpButton.onClick.AddListener(SpeedUpToggle);
    }

    void InitSpeedUp(bool isSpeedUp)
    {
        m_IsSpeedUp = isSpeedUp;
        SetSpeedUp();
    }

    void SpeedUpToggle()
    {
        m_IsSpeedUp = !m_IsSpeedUp;
        SetSpeedUp();
    }

    void SetSpeedUp()
    {
        m_SpeedUpButton.image.sprite = m_IsSpeedUp ? m_SpeedOnImage : m_SpeedOffImage;
        m_GameManager.SetTimeScale(m_IsSpeedUp);
    }
}
