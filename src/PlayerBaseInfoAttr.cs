/*
 * Serializable descriptive data of a player character. The constructor fills the asset, sprite,
 * name and note fields inherited from BaseInfoAttr along with the evolution target, level cap,
 * cost and shadow width.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBaseInfoAttr : BaseInfoAttr
{
    [SerializeField]
    private int m_ChararcterEvolutionID;

    /// <summary>
    /// Private without SerializeField, so Unity doesn't serialize it; it is the one field not set
    /// from a constructor argument and stays -1 until SetChararcterPreEvolutionID links a
    /// pre-evolution.
    /// </summary>
    private int m_ChararcterPreEvolutionID = -1;

    [SerializeField]
    private int m_MaxLevel;

    [SerializeField]
    private int m_Cost;

    [SerializeField]
    private string m_NotePower;

    public PlayerBaseInfoAttr(
            int CharacterID, 
            string AssetName, 
            string SpriteName, 
            string SpriteParentName,
            string Name,
            string Note,
            string NotePower,
            int ChararcterEvolutionID,
            int MaxLevel,
            AttackType AttackType,
            int Cost,
            float ShadowWidth
        )
    {
        m_CharacterID = CharacterID;
        m_AssetName = AssetName;
        m_SpriteName = SpriteName;
        m_SpriteParentName = SpriteParentName;
        m_Name = Name;
        m_Note = Note;
        m_NotePower = NotePower;
        m_ChararcterEvolutionID = ChararcterEvolutionID;
        m_MaxLevel = MaxLevel;
        m_AttackType = AttackType;
        m_Cost = Cost;
        m_ShadowWidth = ShadowWidth;

        m_ChararcterPreEvolutionID = -1;
    }

    public int GetChararcterEvolutionID()
    {
        return m_ChararcterEvolutionID;
    }

    public void SetChararcterPreEvolutionID(int preEvolutionID)
    {
        m_ChararcterPreEvolutionID = preEvolutionID;
    }

    public int GetChararcterPreEvolutionID()
    {
        return m_ChararcterPreEvolutionID;
    }

    public int GetMaxLevel()
    {
        return m_MaxLevel;
    }

    /// <summary>
    /// Cost is stored as an int and widened to float here; PlayerInfoAttr.GetCost scales this
    /// value.
    /// </summary>
    public float GetCost()
    {
        return m_Cost;
    }

    public string GetNotePower()
    {
        return m_NotePower;
    }
}
