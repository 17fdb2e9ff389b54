/*
 * A skill item whose level-up cost is the level-up experience the attribute factory gives for its
 * current saved level.
 */
using UnityEngine;

public class ItemBattleCastle : ItemSkill
{
    public ItemBattleCastle(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        IAttrFactory attrFactory = FactoryManager.GetAttrFactory();
        return attrFactory.GetBattleCastleAttr(GetCurrentLevel()).GetLevelUpExp();
    }
}
