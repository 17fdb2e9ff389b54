/*
 * Abstract base for upgradeable items: it holds the key, name, description, maximum level and
 * evolution key (default -1) that only subclasses set, plus two publicly settable flags reported
 * by GetIsSpecialItem and GetIsCharacterItem, and leaves level, cost, texts and sprite to
 * subclasses.
 */
using UnityEngine;

public abstract class PowerUpItem : IPowerUpItem
{
    public int ItemKey { get; protected set; }

    public string ItemName { get; protected set; }

    public string ItemInfo { get; protected set; }

    public int ItemMaxLevel { get; protected set; }

    public bool IsSpecialButton { get; set; }

    public bool IsCharacterButton { get; set; }

    public int ItemEVOKey { get; protected set; } = -1;

    public bool GetIsSpecialItem()
    {
        return IsSpecialButton;
    }

    public bool GetIsCharacterItem()
    {
        return IsCharacterButton;
    }

    public abstract void AddLevel();

    public abstract int GetCurrentLevel();

    public abstract int GetItemLevelUpCost();

    public abstract string GetItemInfo();

    public abstract string GetItemName();

    public abstract bool IsMaxLevel();

    public abstract bool IsEVOLevel();

    public abstract Sprite GetSprite(int evoStep = 0);

    public abstract float GetCharacterMaxLevel(int evoStep = 0);
}
