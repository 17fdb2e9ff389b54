/*
 * Serializable enemy descriptive data; the constructor copies each argument into the matching
 * BaseInfoAttr field, and EnemyInfoAttr.SetEnemyAttr wraps the result.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBaseInfoAttr : BaseInfoAttr
{
    public EnemyBaseInfoAttr(int CharacterID, string Name, string AssetName, string SpriteName, string SpriteParentName, string Note,  AttackType AttackType, float ShadowWidth)
    {
        this.m_CharacterID = CharacterID;
        this.m_AssetName = AssetName;
        this.m_SpriteName = SpriteName;
        this.m_SpriteParentName = SpriteParentName;
        this.m_Name = Name;
        this.m_Note = Note;
        this.m_AttackType = AttackType;
        this.m_ShadowWidth = ShadowWidth;
    }
}
