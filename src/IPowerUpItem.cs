using UnityEngine;

/// <summary>
/// evoStep defaults to 0, so a caller that omits it gets the first stage's max level and sprite.
/// </summary>
public interface IPowerUpItem
{
    //最終強化か
    bool IsEVOLevel();

    //最大レベルか
    bool IsMaxLevel();

    //レベルを足す
    void AddLevel();

    //現在のレベルを返す
    int GetCurrentLevel();

    //強化に必要な値段を返す
    int GetItemLevelUpCost();


    //アイテムの名前を返す
    string GetItemName();

    //アイテムの説明を返す
    string GetItemInfo();

    //何かしら特殊効果があるレアのアイテムか
    bool GetIsSpecialItem();

    //キャラクターを強化するアイテムか スタミナはfalse
    bool GetIsCharacterItem();

    //指定した段階の最大スキルレベルを返す
    float GetCharacterMaxLevel(int evoStep = 0);

    //アイコンのスプライトを返す
    Sprite GetSprite(int evoStep = 0);
}
