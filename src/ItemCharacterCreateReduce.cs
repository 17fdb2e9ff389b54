/*
 * A skill item whose level-up cost is read from a fixed table indexed by current level, so the
 * level must stay within 0 to 10.
 */
using UnityEngine;

public class ItemCharacterCreateReduce : ItemSkill
{
    private int[] levelUpCosts = { -1, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 0 };

    public ItemCharacterCreateReduce(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
    }

    public override int GetItemLevelUpCost()
    {
        return levelUpCosts[GetCurrentLevel()];
    }
}
