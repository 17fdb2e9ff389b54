/*
 * A skill item whose level-up cost is the special-range attribute's level-up experience for its
 * current saved level.
 */
using UnityEngine;

public class ItemSpecialRange : ItemSkill
{
    public ItemSpecialRange(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        IAttrFactory attrFactory = FactoryManager.GetAttrFactory();
        return attrFactory.GetSpecialRangeAttr(GetCurrentLevel()).GetLevelUpExp();
    }
}
