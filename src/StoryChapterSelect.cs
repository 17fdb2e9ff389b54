using UnityEngine;

[System.Serializable]
public struct StoryChapterSelect
{
    /// <summary>
    /// ファイル名を兼用
    /// </summary>
    public string m_StoryName;
    /// <summary>
    /// Number of chapters in the story named by m_StoryName.
    /// </summary>
    public int m_ChapterCount;
}
