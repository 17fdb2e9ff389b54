/*
 * Player-side descriptive attributes: each getter casts the inherited m_BaseInfoAttr to
 * PlayerBaseInfoAttr, so SetPlayerAttr must have supplied one.
 */
using UnityEngine;

public class PlayerInfoAttr : ICharacterInfoAttr
{
    public PlayerInfoAttr()
    {

    }

    public void SetPlayerAttr(PlayerBaseInfoAttr playerBaseInfoAttr)
    {
        SetBaseAttr(playerBaseInfoAttr);
    }

    public int GetChararcterEvolutionID()
    {
        return ((PlayerBaseInfoAttr)m_BaseInfoAttr).GetChararcterEvolutionID();
    }

    public int GetChararcterPreEvolutionID()
    {
        return ((PlayerBaseInfoAttr)m_BaseInfoAttr).GetChararcterPreEvolutionID();
    }

    public int GetMaxLevel()
    {
        return ((PlayerBaseInfoAttr)m_BaseInfoAttr).GetMaxLevel();
    }

    public float GetCost()
    {
        // The magnification is read on every call, so a base cost of 100 with a ratio of 0.8 gives
        // 80, and the result follows any later change of the ratio.
        float ratio = SaveManager.GetCurrentChCharacterCostMagnification();
        return ((PlayerBaseInfoAttr)m_BaseInfoAttr).GetCost() * ratio;
    }

    public string GetNotePower()
    {
        return ((PlayerBaseInfoAttr)m_BaseInfoAttr).GetNotePower();
    }
}
