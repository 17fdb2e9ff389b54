/*
 * Turns one owned character into a power-up entry. SetCharacter copies the form's name, note, max
 * level and next-form ID from the attribute factory, and the current level is read from
 * SaveManager on each call. AddLevel raises the level, or evolves the character once IsEVOLevel
 * holds and reloads the fields for the new form. GetForm finds the first form of the line and
 * lists every form in order, and the sprite and max-level queries use it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Power-up entry for one owned character. Levels run on across the forms of its evolution line:
/// at the current form's max level the next level-up evolves it (EVO) into the next form.
/// </summary>
public class ItemCharacter : PowerUpItem
{
    public ItemCharacter(int characterID)
    {
        IsCharacterButton = true;
        SetCharacter(characterID);
    }

    private void SetCharacter(int characterID)
    {
        PlayerInfoAttr info = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(characterID);
        ItemKey = characterID;
        ItemEVOKey = info.GetChararcterEvolutionID();
        ItemName = info.GetName();
        ItemInfo = info.GetNote();
        ItemMaxLevel = info.GetMaxLevel();
    }

    public override void AddLevel()
    {
        if (IsEVOLevel())
        {
            // The save is updated before SetCharacter, so ItemKey names the new form when the next
            // level and cost are read.
            SaveManager.EvolveCharacter(ItemKey, ItemEVOKey);
            SetCharacter(ItemEVOKey);
        }
        else
        {
            SaveManager.CharacterLevelUp(ItemKey);
        }
    }

    public override int GetCurrentLevel()
    {
        return SaveManager.GetUserCharacterLv(ItemKey);
    }

    public override int GetItemLevelUpCost()
    {
        return FactoryManager.GetAttrFactory().GetPlayerAttr(ItemKey, GetCurrentLevel()).GetLevelUpExp();
    }

    public override string GetItemName()
    {
        return ItemName;
    }

    public override string GetItemInfo()
    {
        return ItemInfo;
    }

    public override bool IsMaxLevel()
    {
        // An ItemEVOKey of -1 marks a form with no next form, so only the last form can report max
        // level.
        return ItemEVOKey == -1 && GetCurrentLevel() >= ItemMaxLevel;
    }

    public override bool IsEVOLevel()
    {
        return ItemEVOKey != -1 && GetCurrentLevel() >= ItemMaxLevel;
    }

    /// <summary>
    /// evoStep 0: the current form; 1 to 3: that form of the line (the last form past its end).
    /// </summary>
    public override float GetCharacterMaxLevel(int evoStep = 0)
    {
        return GetForm(evoStep).GetMaxLevel();
    }

    public override Sprite GetSprite(int evoStep = 0)
    {
        PlayerInfoAttr info = GetForm(evoStep);
        return FactoryManager.GetAssetFactory().LoadSprite(info.GetSpriteName(), info.GetSpriteParentName());
    }

    private PlayerInfoAttr GetForm(int evoStep)
    {
        AttrFactory attrFactory = FactoryManager.GetAttrFactory();
        if (evoStep == 0)
            return attrFactory.GetPlayerInfoAttr(ItemKey);

        // 進化ラインの最初から順に並べる
        int rootID = ItemKey;
        while (attrFactory.GetPlayerInfoAttr(rootID).GetChararcterPreEvolutionID() != -1)
        {
            rootID = attrFactory.GetPlayerInfoAttr(rootID).GetChararcterPreEvolutionID();
        }
        List<PlayerInfoAttr> forms = new List<PlayerInfoAttr>();
        for (int id = rootID; id != -1; id = attrFactory.GetPlayerInfoAttr(id).GetChararcterEvolutionID())
        {
            forms.Add(attrFactory.GetPlayerInfoAttr(id));
        }
        // With a line A→B→C, evoStep 2 gives forms[1], which is B. evoStep 5 is clamped to 3 and
        // gives forms[2], which is C.
        return forms[Mathf.Min(evoStep, forms.Count) - 1];
    }
}
