/*
 * Drives three battle-item toggle buttons whose on/off state lives in SaveManager's
 * battle-item-using flags. Initialize wires each button's click to ButtonItemToggle, resets every
 * flag to off with its off sprite, and fills m_dictItemInfo with the localized description of each
 * item, which GetItemInfoFromDict later reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameDefinition;

public class ItemButtonManager : MonoBehaviour
{

    public Button m_ButtonItemSpeedUp;
    public Button m_ButtonItemMoneyLevelMax;
    public Button m_ButtonItemExpUp;

    public Sprite m_ItemSpeedUpOn;
    public Sprite m_ItemSpeedUpOff;
    public Sprite m_ItemMoneyLevelMaxOn;
    public Sprite m_ItemMoneyLevelMaxOff;
    public Sprite m_ItemExpUpOn;
    public Sprite m_ItemExpUpOff;

    /// <summary>
    /// Filled only by Initialize through Dictionary.Add, so a second Initialize throws on the
    /// duplicate key, and GetItemInfoFromDict throws KeyNotFoundException before Initialize has
    /// run.
    /// </summary>
    public Dictionary<GameDefinition.ItemKey, string> m_dictItemInfo = new Dictionary<GameDefinition.ItemKey, string>();

    public void Initialize()
    {
        SetButtons();
    }

    // 아이템 버튼 ON/OFF
    void SetButtons()
    {
        // Each lambda captures its own key, button and sprite pair, so one shared handler serves
        // all three buttons.
        m_ButtonItemSpeedUp.onClick.AddListener(() => ButtonItemToggle(ItemKey.SPEED_UP, m_ButtonItemSpeedUp, m_ItemSpeedUpOn, m_ItemSpeedUpOff));
        m_ButtonItemMoneyLevelMax.onClick.AddListener(() => ButtonItemToggle(ItemKey.BATTLE_MONEY_MAX, m_ButtonItemMoneyLevelMax, m_ItemMoneyLevelMaxOn, m_ItemMoneyLevelMaxOff));
        m_ButtonItemExpUp.onClick.AddListener(() => ButtonItemToggle(ItemKey.BATTLE_FINISH_EXP_UP, m_ButtonItemExpUp, m_ItemExpUpOn, m_ItemExpUpOff));

        // SaveManager BattleItemUsing 초기화
        InitButton(ItemKey.SPEED_UP, m_ButtonItemSpeedUp, m_ItemSpeedUpOff);
        InitButton(ItemKey.BATTLE_MONEY_MAX, m_ButtonItemMoneyLevelMax, m_ItemMoneyLevelMaxOff);
        InitButton(ItemKey.BATTLE_FINISH_EXP_UP, m_ButtonItemExpUp, m_ItemExpUpOff);

        // 아이템 정보 텍스트 설정
        SetItemInfoDict(GameDefinition.ItemKey.SPEED_UP,                UnityMyMultiLanguage.MLManager.Texts.ITEMS_ITEM_SPEED_UP_INFO);
        SetItemInfoDict(GameDefinition.ItemKey.BATTLE_MONEY_MAX,        UnityMyMultiLanguage.MLManager.Texts.ITEMS_ITEM_MONEY_LEVEL_MAX_INFO);
        SetItemInfoDict(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP,    UnityMyMultiLanguage.MLManager.Texts.ITEMS_ITEM_EXP_UP_INFO);

    }

    void SetItemInfoDict(GameDefinition.ItemKey key, string info)
    {
        m_dictItemInfo.Add(key, info);
    }

    public string GetItemInfoFromDict(GameDefinition.ItemKey key)
    {
        return m_dictItemInfo[key];
    }

    /// <summary>
    /// Inverts the saved flag, but a count of zero or less forces it off, so an item the player has
    /// none of cannot be switched on; e.g. count 0 with flag false writes false, not true. The
    /// sprite mirrors whatever value is written back.
    /// </summary>
    void ButtonItemToggle(ItemKey battleItemType, Button button, Sprite spriteOn, Sprite spriteOff)
    {
        bool isUsing = SaveManager.GetBattleItemUsing(battleItemType);
        isUsing = !isUsing;

        if (SaveManager.GetItemCount(battleItemType) <= 0)
        {
            isUsing = false;
        }

        SaveManager.SetBattleItemUsing(battleItemType, isUsing);
        button.image.sprite = isUsing ? spriteOn : spriteOff;
    }

    /// <summary>
    /// Writes false whatever was saved before, so each Initialize starts with all three items
    /// unused.
    /// </summary>
    void InitButton(ItemKey battleItemType, Button button, Sprite spriteOff)
    {
        SaveManager.SetBattleItemUsing(battleItemType, false);
        button.image.sprite = spriteOff;
    }
}
