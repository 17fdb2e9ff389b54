using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads JSON TextAssets from Resources. A missing file gives null (default for a struct).
/// </summary>
public static class FileLoad
{
    /// <summary>
    /// JsonUtility reads no top-level array, so the list file's array is wrapped first.
    /// </summary>
    [Serializable]
    private class ListWrapper<T>
    {
        public List<T> Items;
    }

    public static List<T> LoadFileList<T>(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
            return null;
        return JsonUtility.FromJson<ListWrapper<T>>("{\"Items\":" + textAsset.text + "}").Items;
    }

    public static T LoadFile<T>(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
            return default(T);
        return JsonUtility.FromJson<T>(textAsset.text);
    }

    /// <summary>
    /// Newtonsoft.Json, for data that holds dictionaries.
    /// </summary>
    public static T LoadFileNewton<T>(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
            return default(T);
        return JsonConvert.DeserializeObject<T>(textAsset.text);
    }
}
