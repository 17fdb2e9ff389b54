/*
 * Holds a character's descriptive data in serialized fields with plain getters: display name,
 * note, asset and sprite names, attack type and shadow width. ICharacterInfoAttr wraps an
 * instance, and subclass constructors fill the protected fields.
 */
using UnityEngine;

public class BaseInfoAttr 
{
    [SerializeField]
    protected int m_CharacterID;
    [SerializeField]
    protected string m_AssetName;
    [SerializeField]
    protected string m_SpriteName;
    [SerializeField]
    protected string m_SpriteParentName;
    [SerializeField]
    protected string m_Name;
    [SerializeField]
    protected string m_Note;
    [SerializeField]
    protected AttackType m_AttackType;
    /// <summary>
    /// ICharacter reads this when placing the shadow: it becomes the shadow's x scale, and times
    /// 0.1 its y scale.
    /// </summary>
    [SerializeField]
    protected float m_ShadowWidth;
    [SerializeField]
    protected string m_CharacterType;

    public BaseInfoAttr()
    {

    }

    public int GetCharacterID()
    {
        return m_CharacterID;
    }
    public string GetName()
    {
        return m_Name;
    }
    public string GetAssetName()
    {
        return m_AssetName;
    }
    public string GetSpriteName()
    {
        return m_SpriteName;
    }
    public string GetSpriteParentName()
    {
        return m_SpriteParentName;
    }
    public string GetNote()
    {
        return m_Note;
    }
    public AttackType GetAttackType()
    {
        return m_AttackType;
    }
    public float GetShadowWidth()
    {
        return m_ShadowWidth;
    }
    public string GetCharacterType()
    {
        return m_CharacterType;
    }

}
