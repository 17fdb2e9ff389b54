/*
 * A skill item that flags itself as the special button and always reports a level-up cost of zero.
 */
using UnityEngine;

public class ItemSpecialButton : ItemSkill
{
    public ItemSpecialButton(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
        IsSpecialButton = true;
    }

    public override int GetItemLevelUpCost()
    {
        return 0;
    }
}
