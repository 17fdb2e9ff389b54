/*
 * Base for skill items whose level is stored through SaveManager under ItemKey, so every level
 * query reads the save rather than a field, and subclasses only supply the level-up cost. The
 * maximum is fixed at 10, evolution never applies, and the sprite is fetched once from the
 * power-up view's skill sprite array, with key -1 yielding null.
 */
using UnityEngine;

public abstract class ItemSkill : PowerUpItem
{
    private Sprite _sprite;

    public ItemSkill(int key, string itemName, string itemInfo)
    {
        ItemKey = key;
        ItemName = itemName;
        ItemInfo = itemInfo;
        ItemMaxLevel = 10;
    }

    public override void AddLevel()
    {
        SaveManager.SetSkillLevel(ItemKey, GetCurrentLevel() + 1);
    }

    public override int GetCurrentLevel()
    {
        return SaveManager.GetSkillLevel(ItemKey);
    }

    public override bool IsMaxLevel()
    {
        return ItemMaxLevel == GetCurrentLevel();
    }

    public override bool IsEVOLevel()
    {
        return false;
    }

    public override string GetItemName()
    {
        return ItemName;
    }

    public override string GetItemInfo()
    {
        return ItemInfo;
    }

    public override float GetCharacterMaxLevel(int evoStep = 0)
    {
        return -1;
    }

    public override Sprite GetSprite(int evoStep = 0)
    {
        if (ItemKey == -1)
            return null;

        if (_sprite == null)
            _sprite = MainManager._manager._powerUpView._skillSprites[ItemKey];

        return _sprite;
    }
}
