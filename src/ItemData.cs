/*
 * Holds one shop entry's fixed description: its kind, display name, info text, price, granted
 * quantity, and the callback that runs when a purchase of it goes through.
 */
using System;
using UnityEngine;

public class ItemData
{
    public ItemData(Type type, string name, string info, int cost, int count, Action eventSuccess)
    {
        ItemType = type;
        ItemName = name;
        ItemInfo = info;
        ItemCost = cost;
        ItemCount = count;
        EventBuySuccess = eventSuccess;
    }

    public enum Type
    {
        SpeedUp,
        MoneyMax,
        ExpUp,
        Exp,
    }

    public Type ItemType { get; protected set; }
    public string ItemName { get; protected set; }
    public string ItemInfo { get; protected set; }
    public int ItemCost { get; protected set; }
    public int ItemCount { get; protected set; }

    public bool IsCanUpdateItem = true;

    /// <summary>
    /// The shop invokes this after deducting the price, and it applies the purchased effect.
    /// </summary>
    public Action EventBuySuccess { get; private set; }
}
