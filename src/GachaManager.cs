/*
 * Turns JSON gacha tiers into weighted draws. The constructor first scales every tier's
 * probability to whole numbers, then lays out half-open integer ranges end to end up to
 * _denominator; this order matters because the range step truncates to int. GetRandomGacha draws
 * in [0, _denominator) and returns "GachaLv,id" for the tier holding the draw, or for the first
 * tier matching a requested level, with the id picked uniformly from its Ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaManager
{
    public GachaManager(string jsonGachaData)
    {
        _gachasData = JsonUtility.FromJson<GachaParent>(jsonGachaData).GachasData;
        RecaculateGachaProbability();
        CaculateGachaProbabilityRange();
    }

    public string GetRandomGacha(GameDefinition.GachaLv gachaLv = GameDefinition.GachaLv.None)
    {
        System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
        int draw = random.Next(0, _denominator);

        for (int i = 0; i < _gachasData.Length; i++)
        {
            Gacha gacha = _gachasData[i];
            List<int> ids = new List<int>(gacha.Ids);

            // The enum name is compared with the JSON string, so a tier is chosen only if its
            // GachaLv text equals the member name exactly; with None, the draw decides unless a
            // tier is literally named "None".
            if (gachaLv.ToString() == gacha.GachaLv) //ガチャ指定
            {
                // Ids must be non-empty, since Next(0, 0) returns 0 and ids[0] would then throw.
                int rndId = random.Next(0, ids.Count);
                string gachaSelectedCharacter = string.Format("{0},{1}",gacha.GachaLv,ids[rndId]);
                return gachaSelectedCharacter;
            }
            else if (gachaLv == GameDefinition.GachaLv.None && gacha.ProbabilityStartBound <= draw && draw < gacha.ProbabilityEndBound) // ランダム
            {
                int rndId = random.Next(0, ids.Count);
                string gachaSelectedCharacter = string.Format("{0},{1}",gacha.GachaLv, ids[rndId]);
                return gachaSelectedCharacter;
            }
        }
        // Reached when a requested level has no tier, or when the draw falls in no range, as when
        // every probability is 0 and _denominator stays 0.
        Debug.LogError("-> Gacha Error !");
        return "Error";
    }

    public string GetFirstGachaRandom ( ) 
    {
        List<int> ableGachaIDs = SaveManager.FirstGachaCharacters ( );
        System.Random random = new System.Random ( Guid.NewGuid ( ).GetHashCode ( ) );
        int index = random.Next ( 0 , ableGachaIDs.Count );

        // The result is labelled N whatever list SaveManager supplies.
        string gachaSelectedCharacter = string.Format ( "{0},{1}" , GameDefinition.GachaLv.N.ToString ( ) , ableGachaIDs [ index ] );
        return gachaSelectedCharacter;
    }

    public int GetExpByCharacterRate(string rate)
     {
        for (int i = 0; i < _gachasData.Length; i++)
        {
            if (rate == _gachasData[i].GachaLv)
            {
                return _gachasData[i].GetExp;
            }
        }
        // An unknown level string gives 0 experience.
        return 0;
    }

    /// <summary>
    /// Multiplies every probability by 10 until each positive one is a whole number, so the int
    /// truncation later keeps it; e.g. 0.15 and 0.5 become 15 and 50. The i-- re-checks the same
    /// entry after each scaling. Values of 0 or below become 0 and never get a range.
    /// </summary>
    private void RecaculateGachaProbability()
    {
        for (int i = 0; i < _gachasData.Length; i++)
        {
            if (_gachasData[i].GachaProbability <= 0.0f)
            {
                _gachasData[i].GachaProbability = 0.0f;//ガチャ対象外キャラクター
            }
            else if (_gachasData[i].GachaProbability % 1 != 0)
            {
                for (int j = 0; j < _gachasData.Length; j++)
                {
                    _gachasData[j].GachaProbability *= 10;
                }
                i--;
            }
        }
    }
    /// <summary>
    /// Scaled probabilities 70, 25 and 5 give ranges [0,70), [70,95) and [95,100) with _denominator
    /// 100; a tier at 0 gets an empty range and can only be reached by naming its level.
    /// </summary>
    private void CaculateGachaProbabilityRange()
    {
        for (int i = 0; i < _gachasData.Length; i++)
        {
            _gachasData[i].ProbabilityStartBound = _denominator;
            _denominator += (int)_gachasData[i].GachaProbability;
            _gachasData[i].ProbabilityEndBound = _denominator;
        }
    }

    private int _denominator = 0;
    private Gacha[] _gachasData;
}

[Serializable]
public class GachaParent
{
    public Gacha[] GachasData;
}

[Serializable]
public class Gacha
{
    public string GachaLv;
    public int[] Ids;
    public int GetExp;
    public float GachaProbability;
    public int ProbabilityStartBound;
    public int ProbabilityEndBound;
}
