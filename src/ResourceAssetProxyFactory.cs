/*
 * Wraps a ResourceAssetFactory and adds per-instance dictionary caches and a language folder.
 * Player and enemy prefabs, stage data and sprites are loaded once per key and then reused, and
 * players and enemies are cloned from the cached prefab on every call. Info lists and map-select
 * node names are read from a folder named after the current language. ResetLanguage, run by
 * LanguageName and by LoadMapSelectData, drops the map-select cache and the stored folder name
 * whenever the language changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceAssetProxyFactory : IAssetFactory
{
    ResourceAssetFactory m_Factory;

    Dictionary<string, GameObject> m_Players;
    Dictionary<string, GameObject> m_Enemies;
    Dictionary<string, MapSelectChapterData> m_MapSelects;
    Dictionary<string, StageDatas> m_Stages;
    Dictionary<string, Sprite> m_Sprites;

    /// <summary>
    /// Builds the folder prefix from the current language, so language "en" gives "en/". Running
    /// ResetLanguage first clears a stale name, so the prefix is rebuilt after a language change.
    /// </summary>
    public string LanguageName
    {
        get
        {
            ResetLanguage();
            if (string.IsNullOrWhiteSpace(m_LanguageName)) 
            {
                m_LanguageName = UnityMyMultiLanguage.MLManager.Language + "/";
            }
            return m_LanguageName;
        }
    }

    private string m_LanguageName = string.Empty;

    public ResourceAssetProxyFactory()
    {
        m_Factory = new ResourceAssetFactory();

        m_Players = new Dictionary<string, GameObject>();
        m_Enemies = new Dictionary<string, GameObject>();
        m_MapSelects = new Dictionary<string, MapSelectChapterData>();
        m_Stages = new Dictionary<string, StageDatas>();
        m_Sprites = new Dictionary<string, Sprite>();
    }

    public override GameObject LoadPlayer(string assetName)
    {
        if (!m_Players.ContainsKey(assetName))
        {
            // The cache holds the prefab, and each call below returns a new clone of it, so
            // callers may alter or destroy what they receive.
            m_Players.Add(assetName, m_Factory.LoadPlayer(assetName));
        }

        return GameObject.Instantiate(m_Players[assetName]);
    }

    public override List<PlayerBaseInfoAttr> LoadPlayerInfo(string assetName)
    {
        // The language folder sits between the info folder and the name, as in
        // "Characters/Player/Info/en/Hero". Attribute lists use no language folder, and neither
        // kind of list is cached.
        return FileLoad.LoadFileList<PlayerBaseInfoAttr>(ResourceAssetFactory.PlayerInfoPath + LanguageName + assetName);
    }

    public override List<PlayerBaseAttr> LoadPlayerAttr(string assetName)
    {
        return FileLoad.LoadFileList<PlayerBaseAttr>(ResourceAssetFactory.PlayerAttrPath + assetName);
    }

    public override GameObject LoadEnemy(string assetName)
    {
        if (!m_Enemies.ContainsKey(assetName))
        {
            m_Enemies.Add(assetName, m_Factory.LoadEnemy(assetName));
        }

        return GameObject.Instantiate(m_Enemies[assetName]);
    }

    public override List<EnemyBaseInfoAttr> LoadEnemyInfo(string assetName)
    {
        return FileLoad.LoadFileList<EnemyBaseInfoAttr>(ResourceAssetFactory.EnemyInfoPath + LanguageName + assetName);
    }

    public override List<EnemyBaseAttr> LoadEnemyAttr(string assetName)
    {
        return FileLoad.LoadFileList<EnemyBaseAttr>(ResourceAssetFactory.EnemyAttrPath + assetName);
    }

    public override SpriteRenderer LoadShadow()
    {
        return GameObject.Instantiate(Resources.Load<SpriteRenderer>(ResourceAssetFactory.ShadowPath));
    }

    public override MapSelectChapterData LoadMapSelectData(string storyName, string chapter, string assetName)
    {
        ResetLanguage();
        // ResetLanguage above has already emptied the cache if the language changed, so node names
        // are reloaded in the new language. Within one language, the merged result is built once
        // and shared.
        if (!m_MapSelects.ContainsKey(storyName + chapter + assetName))
        {
            MapSelectChapterData data = m_Factory.LoadMapSelectData(storyName, chapter, assetName);

            MapSelectNodeNameGroup nameGroup = LoadMapSelectDataInfo(storyName, chapter, assetName);

            MapSelectChapterData neData = new MapSelectChapterData();
            neData.mapSelectNodeGroup = new List<MapSelectNode>();
            // Nodes are paired by position, so the name group needs at least as many entries as
            // the data has nodes. Node i takes its name from name entry i and every other field
            // from data node i of the language-free file.
            for (int i = 0; i < data.mapSelectNodeGroup.Count; i++)
            {
                MapSelectNode node = new MapSelectNode();
                node.m_Index = data.mapSelectNodeGroup[i].m_Index;
                node.m_Name = nameGroup.mapSelectNodeNameGroup[i].m_Name;
                node.m_Stamina = data.mapSelectNodeGroup[i].m_Stamina;
                node.m_ClearExp = data.mapSelectNodeGroup[i].m_ClearExp;
                node.m_GetCharacterID = data.mapSelectNodeGroup[i].m_GetCharacterID;
                node.m_NodePosition = data.mapSelectNodeGroup[i].m_NodePosition;
                node.m_StageBackground = data.mapSelectNodeGroup[i].m_StageBackground;
                node.m_FirstGetItem = data.mapSelectNodeGroup[i].m_FirstGetItem;
                node.m_RandomGetItem = data.mapSelectNodeGroup[i].m_RandomGetItem;
                neData.mapSelectNodeGroup.Add(node);
            }
            neData.characterCostMagnification = data.characterCostMagnification;
            m_MapSelects.Add(storyName + chapter + assetName, neData);
        }

        return m_MapSelects[storyName + chapter + assetName];
    }

    public override MapSelectNodeNameGroup LoadMapSelectDataInfo(string storyName, string chapter, string assetName)
    {
        // The language folder is prefixed to the asset name, which the wrapped factory then places
        // after the map-select folder, giving a path such as "S1/MapSelects/en/Map02".
        return m_Factory.LoadMapSelectDataInfo(storyName, chapter, LanguageName + assetName);
    }

    public override StageDatas LoadStageData(string storyName, string chapter, string assetName)
    {
        // Keyed by story, chapter and asset name, so each chapter's Stage_001 is its own entry.
        if(!m_Stages.ContainsKey(storyName + chapter + assetName))
        {
            // Stage data carries no language folder, and this cache is never cleared, so each
            // stage is read once per factory.
            m_Stages.Add(storyName + chapter + assetName, m_Factory.LoadStageData(storyName, chapter, assetName));
        }

        return m_Stages[storyName + chapter + assetName];
    }

    public override Sprite LoadSprite(string spriteName, string multiSpriteName = null)
    {
        // Sheet sprites get the sheet name appended, so "icon" alone is keyed as "icon" and "icon"
        // from sheet "ui" as "icon_ui". A null result is cached as well.
        string key = spriteName + (multiSpriteName == null ? string.Empty : "_" + multiSpriteName);
        if (!m_Sprites.ContainsKey(key))
        {
            m_Sprites.Add(key, m_Factory.LoadSprite(spriteName, multiSpriteName));
        }
        return m_Sprites[key];
    }

    public override List<T> LoadGameSettingAttr<T>(string assetName)
    {
        return FileLoad.LoadFileList<T>(ResourceAssetFactory.GameSettingPath + assetName);
    }

    /// <summary>
    /// Only the map-select cache is cleared.
    /// </summary>
    void ResetLanguage()
    {
        // m_LanguageName starts empty, so the first check always mismatches. The field is refilled
        // only by the LanguageName getter.
        if (m_LanguageName != UnityMyMultiLanguage.MLManager.Language + "/")
        {
            Debug.Log("Clear Language");
            m_MapSelects = new Dictionary<string, MapSelectChapterData>();
            m_LanguageName = string.Empty;
        }
    }

    public override StoryChapterSelect LoadStoryChapterSelectData(string assetName)
    {
        return m_Factory.LoadStoryChapterSelectData(assetName);
    }
}
