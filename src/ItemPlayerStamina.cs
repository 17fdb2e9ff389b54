/*
 * Its level-up cost is the level-up exp that the attribute factory's stamina max attribute gives
 * for the item's current level.
 */
using UnityEngine;

public class ItemPlayerStamina : ItemSkill
{
    public ItemPlayerStamina(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        IAttrFactory attrFactory = FactoryManager.GetAttrFactory();
        return attrFactory.GetStaminaMaxAttr(GetCurrentLevel()).GetLevelUpExp();
    }
}
