/*
 * Supplies the IAssetFactory loading methods without reading any asset. The chapter-select loader
 * and both map-select loaders return a newly constructed, empty object. Every other loader,
 * including the sprite, shadow and setting-list ones, returns null, so a caller using this factory
 * must cope with null prefabs, lists, stage data and sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoteAssetFactory : IAssetFactory
{
    public RemoteAssetFactory()
    {

    }

    public override GameObject LoadPlayer(string assetName)
    {
        return null;
    }

    public override List<PlayerBaseInfoAttr> LoadPlayerInfo(string assetName)
    {
        return null;
    }

    public override List<PlayerBaseAttr> LoadPlayerAttr(string assetName)
    {
        return null;
    }

    public override GameObject LoadEnemy(string assetName)
    {
        return null;
    }

    public override List<EnemyBaseInfoAttr> LoadEnemyInfo(string assetName)
    {
        return null;
    }

    public override List<EnemyBaseAttr> LoadEnemyAttr(string assetName)
    {
        return null;
    }

    /// <summary>
    /// Each call returns a distinct new instance, so changes a caller makes to one result are not
    /// seen by the next call.
    /// </summary>
    public override StoryChapterSelect LoadStoryChapterSelectData(string assetName)
    {
        return new StoryChapterSelect();
    }

    public override MapSelectChapterData LoadMapSelectData(string storyName, string chapter, string assetName)
    {
        return new MapSelectChapterData();
    }

    public override StageDatas LoadStageData(string storyName, string chapter, string assetName)
    {
        return null;
    }

    public override Sprite LoadSprite(string spriteName, string multiSpriteName = null)
    {
        return null;
    }

    public override List<T> LoadGameSettingAttr<T>(string assetName)
    {
        return null;
    }

    public override SpriteRenderer LoadShadow()
    {
        return null;
    }

    public override MapSelectNodeNameGroup LoadMapSelectDataInfo(string storyName, string chapter, string assetName)
    {
        return new MapSelectNodeNameGroup();
    }
}
