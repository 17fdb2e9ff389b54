/*
 * Declares serializable value types for map selection data. A chapter carries a cost multiplier
 * and its list of nodes. Each node bundles one stage's costs, rewards, display order and position.
 * Two smaller structs pair an index with a name and give a random drop's chance and count.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct MapSelectChapterData
{
    public float characterCostMagnification;
    public List<MapSelectNode> mapSelectNodeGroup;
}

[System.Serializable]
public struct MapSelectNode
{
    public string m_Name;
    /// <summary>
    /// ステージで消費するTP
    /// </summary>
    public int m_Stamina;
    /// <summary>
    /// マップチップに配置するときの表示順位
    /// </summary>
    public int m_Index;
    public int m_GetCharacterID;
    /// <summary>
    /// 1クリア時に手に入る経験値
    /// </summary>
    public int m_ClearExp;
    public string m_StageBackground;
    /// <summary>
    /// ステージマップを開いて見ているときの
    /// ノードの位置
    /// </summary>
    public Vector2 m_NodePosition;
    /// <summary>
    /// 最初だけにゲットできるアイテム
    /// </summary>
    public Dictionary<GameDefinition.ItemKey, int> m_FirstGetItem;
    /// <summary>
    /// 毎回ランダムにもらえる素材
    /// </summary>
    public Dictionary<GameDefinition.ItemKey, RandomGetItem> m_RandomGetItem;
}

[System.Serializable]
public struct MapSelectNodeNameGroup
{
    public List<MapSelectNodeName> mapSelectNodeNameGroup;
}

[System.Serializable]
public struct MapSelectNodeName
{
    public int m_Index;
    public string m_Name;
}

/// <summary>
/// Because this is a struct, reading it from a dictionary yields a copy, so changing rate or count
/// means assigning the whole value back under its key.
/// </summary>
[System.Serializable]
public struct RandomGetItem
{
    /// <summary>
    /// 確率(%)
    /// </summary>
    public float rate;
    /// <summary>
    /// ゲットするときの個数 (*)
    /// </summary>
    public int count;
}
