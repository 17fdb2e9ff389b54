/*
 * A skill item whose level-up cost comes from element 1 of the attribute array the factory returns
 * for its current level.
 */
using UnityEngine;

public class ItemBattleMoney : ItemSkill
{
    public ItemBattleMoney(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        IAttrFactory attrFactory = FactoryManager.GetAttrFactory();
        return attrFactory.GetBattleMoneyAttr(GetCurrentLevel())[1].GetLevelUpExp();
    }
}
