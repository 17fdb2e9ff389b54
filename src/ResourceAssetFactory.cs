/*
 * Maps each asset request to a path under a Unity Resources folder and loads it from there.
 * Prefabs, sprites and the shadow come through Resources, while attribute lists, stage data and
 * map-select data are read by FileLoad from a path built from the folder constants below and the
 * caller's names. Nothing is cached, so every call reads again. ResourceAssetProxyFactory reuses
 * these constants and wraps an instance of this class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResourceAssetFactory : IAssetFactory
{
    public const string PlayerPath = "Characters/Player/";

    public const string PlayerInfoPath = "Characters/Player/Info/";

    public const string PlayerAttrPath = "Characters/Player/Attr/";

    public const string EnemyPath = "Characters/Enemy/";

    public const string EnemyInfoPath = "Characters/Enemy/Info/";

    public const string EnemyAttrPath = "Characters/Enemy/Attr/";

    public const string ShadowPath = "Characters/Shadow";

    public const string GameSettingPath = "GameSetting/";

    public const string MapSelectPath = "/MapSelects/";

    public const string StagePath = "/Stages";

    public const string SpritePath = "Sprites/";

    public ResourceAssetFactory()
    {

    }

    public override GameObject LoadPlayer(string assetName)
    {
        // Returns the prefab itself, not a clone. The as cast gives null when nothing is found or
        // the asset is not a GameObject.
        return Resources.Load(PlayerPath + assetName) as GameObject;
    }

    public override List<PlayerBaseInfoAttr> LoadPlayerInfo(string assetName)
    {
        return FileLoad.LoadFileList<PlayerBaseInfoAttr>(PlayerInfoPath + assetName);
    }

    public override List<PlayerBaseAttr> LoadPlayerAttr(string assetName)
    {
        return FileLoad.LoadFileList<PlayerBaseAttr>(PlayerAttrPath + assetName);
    }

    public override GameObject LoadEnemy(string assetName)
    {
        return Resources.Load(EnemyPath + assetName) as GameObject;
    }

    public override List<EnemyBaseInfoAttr> LoadEnemyInfo(string assetName)
    {
        return FileLoad.LoadFileList<EnemyBaseInfoAttr>(EnemyInfoPath + assetName);
    }

    public override List<EnemyBaseAttr> LoadEnemyAttr(string assetName)
    {
        return FileLoad.LoadFileList<EnemyBaseAttr>(EnemyAttrPath + assetName);
    }

    public override SpriteRenderer LoadShadow()
    {
        return GameObject.Instantiate(Resources.Load<SpriteRenderer>(ShadowPath));
    }

    public override StoryChapterSelect LoadStoryChapterSelectData(string assetName)
    {
        return FileLoad.LoadFileNewton<StoryChapterSelect>(assetName);
    }

    public override MapSelectChapterData LoadMapSelectData(string storyName, string chapter, string assetName)
    {
        // The chapter is appended after the asset name, so story "S1", chapter "02" and asset
        // "Map" give "S1/MapSelects/Map02".
        return FileLoad.LoadFileNewton<MapSelectChapterData>(storyName + MapSelectPath + assetName + chapter);
    }

    public override MapSelectNodeNameGroup LoadMapSelectDataInfo(string storyName, string chapter, string assetName)
    {
        return FileLoad.LoadFile<MapSelectNodeNameGroup>(storyName + MapSelectPath + assetName + chapter);
    }

    public override StageDatas LoadStageData(string storyName, string chapter, string assetName)
    {
        // The chapter becomes part of the folder name: chapter "02" gives "/Stages02/", so asset
        // "Stage_001" of story "S1" loads from "S1/Stages02/Stage_001". The StagePath constant is
        // not used here.
        string stagePath = string.Format("/Stages{0}/", chapter);
        return FileLoad.LoadFile<StageDatas>(storyName + stagePath + assetName);
    }

    public override Sprite LoadSprite(string spriteName, string multiSpriteName = null)
    {
        if (multiSpriteName != null)
        {
            // With a sheet name, every sub-sprite of that sheet is loaded, and the first whose
            // name equals spriteName is returned, or null when none matches.
            var sprites = Resources.LoadAll<Sprite>(SpritePath + multiSpriteName);
            return sprites.Where(x => x.name == spriteName).FirstOrDefault();
        }

        return Resources.Load<Sprite>(SpritePath + spriteName);
    }

    public GameObject InstantiateGameObject(string assetName)
     {
        // Takes a full Resources path with no folder prefix and returns a new clone, or null when
        // nothing loads as a GameObject.
        GameObject asset = Resources.Load(assetName) as GameObject;
        return asset != null ? GameObject.Instantiate(asset) : null;
    }

    public override List<T> LoadGameSettingAttr<T>(string assetName)
    {
        return FileLoad.LoadFileList<T>(GameSettingPath + assetName);
    }
}
