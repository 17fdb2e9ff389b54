using UnityEngine;

/// <summary>
/// Unlocks the god panel of the battle (GameGodUI shows it above level 0). One level only, and no
/// GameSetting table, so the cost is fixed here as ItemCharacterCreateReduce does.
/// </summary>
public class ItemGod : ItemSkill
{
    /// <summary>
    /// Indexed by current level; level 1 is the max and costs 0.
    /// </summary>
    private int[] cost = { 50000, 0 };

    public ItemGod(int key, string itemName, string itemInfo) : base(key, itemName, itemInfo)
    {
        ItemMaxLevel = 1;
    }

    public override int GetItemLevelUpCost()
    {
        return cost[GetCurrentLevel()];
    }
}
