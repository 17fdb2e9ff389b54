/*
 * Defines, as an abstract class, the loading contract every asset source must override: prefabs,
 * attribute lists, story and stage data, and sprites. Callers load each resource by asset name and
 * never see where the data comes from. The data types come from GameDefinition through the static
 * using.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameDefinition;

public abstract class IAssetFactory
{
    // ==================================
    // Character
    // ==================================
    public abstract GameObject LoadPlayer(string assetName);
    public abstract List<PlayerBaseInfoAttr> LoadPlayerInfo(string assetName);
    public abstract List<PlayerBaseAttr> LoadPlayerAttr(string assetName);

    // ==================================
    // Enemy
    // ==================================
    public abstract GameObject LoadEnemy(string assetName);
    public abstract List<EnemyBaseInfoAttr> LoadEnemyInfo(string assetName);
    public abstract List<EnemyBaseAttr> LoadEnemyAttr(string assetName);
    /// <summary>
    /// Takes no name, so each implementation decides which shadow renderer to return.
    /// </summary>
    public abstract SpriteRenderer LoadShadow();

    // ==================================
    // GameSetting
    // ==================================
    public abstract List<T> LoadGameSettingAttr<T>(string assetName);
    public abstract StoryChapterSelect LoadStoryChapterSelectData(string assetName);
    /// <summary>
    /// Map and stage data are found by a three-part key: story, chapter and asset name.
    /// </summary>
    public abstract MapSelectChapterData LoadMapSelectData(string storyName, string chapter, string assetName);
    public abstract MapSelectNodeNameGroup LoadMapSelectDataInfo(string storyName, string chapter, string assetName);
    public abstract StageDatas LoadStageData(string storyName, string chapter, string assetName);

    // ==================================
    // Image
    // ==================================
    public abstract Sprite LoadSprite(string spriteName, string multiSpriteName = null);
}
