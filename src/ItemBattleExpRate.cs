/*
 * Its level-up cost is the level-up exp that the attribute factory's battle exp rate attribute
 * gives for the item's current level.
 */
using UnityEngine;

public class ItemBattleExpRate : ItemSkill
{
    public ItemBattleExpRate(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        IAttrFactory attrFactory = FactoryManager.GetAttrFactory();
        return attrFactory.GetBattleExpRateAttr(GetCurrentLevel()).GetLevelUpExp();
    }
}
