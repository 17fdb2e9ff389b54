/*
 * Read-only front for a character's BaseInfoAttr: each getter forwards to the base a subclass set
 * through SetBaseAttr, so none may be called before that. ICharacter reads the shadow width and
 * attack type from it.
 */
using UnityEngine;

public abstract class ICharacterInfoAttr
{
    protected BaseInfoAttr m_BaseInfoAttr;

    protected ICharacterInfoAttr()
    {

    }

    protected void SetBaseAttr(BaseInfoAttr baseInfoAttr)
    {
        m_BaseInfoAttr = baseInfoAttr;
    }


    public int GetCharacterID()
    {
        return m_BaseInfoAttr.GetCharacterID();
    }
    public string GetName()
    {
        return m_BaseInfoAttr.GetName();
    }
    public string GetAssetName()
    {
        return m_BaseInfoAttr.GetAssetName();
    }
    public string GetSpriteName()
    {
        return m_BaseInfoAttr.GetSpriteName();
    }
    public string GetSpriteParentName()
    {
        return m_BaseInfoAttr.GetSpriteParentName();
    }
    public string GetNote()
    {
        return m_BaseInfoAttr.GetNote();
    }
    public AttackType GetAttackType()
    {
        return m_BaseInfoAttr.GetAttackType();
    }
    public float GetShadowWidth()
    {
        return m_BaseInfoAttr.GetShadowWidth();
    }
    public string GetCharacterType()
    {
        return m_BaseInfoAttr.GetCharacterType();
    }

    /// <summary>
    /// Empty hook for subclasses; the shown data needs no setup.
    /// </summary>
    public virtual void InitAttr()
    {

    }
}
