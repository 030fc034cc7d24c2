/*
 * Converts objects to and from JSON with Unity's JsonUtility, reading from a disk file, a
 * TextAsset or a Resources path. Each loader takes a default object and returns it unchanged when
 * the source is missing or empty, so callers get either freshly parsed data or their own default.
 * One overload runs ordered text replacements over the raw JSON before parsing it.
 */
using System;
using System.IO;
using UnityEngine;

public class JsonBuilder : MonoBehaviour
{
    public static void SaveData<T>(T _data, string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            return;

        var json = JsonUtility.ToJson(_data);
        // Creates the file or overwrites it completely.
        File.WriteAllText(filePath, json);
    }

    public static T LoadData<T>(T _data, string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            return _data;
        if (!File.Exists(filePath))
        {
            return _data;
        }
        string dataToLoad = File.ReadAllText(filePath);
        // Parsing builds a new T; the passed _data is not filled in or returned.
        return JsonUtility.FromJson<T>(dataToLoad);
    }

    public static T LoadData<T>(T _data, TextAsset asset)
    {
        if (asset && !string.IsNullOrEmpty(asset.ToString()))
        {
            return JsonUtility.FromJson<T>(asset.ToString());
        }
        return _data;
    }

    public static T LoadDataFromResources<T>(T _data, string filePathResources)
    {
        TextAsset asset = Resources.Load<TextAsset>(filePathResources);
        if (asset != null)
        {
            return JsonUtility.FromJson<T>(asset.ToString());
        }
        return _data;
    }

    public static T LoadData<T>(T _data, TextAsset asset, params StringReplacementRules[] rules)
    {
        if (!asset)
            return _data;
        string json = asset.ToString();

        if (!string.IsNullOrEmpty(json))
        {
            // Replacements run before parsing, so they can rewrite keys as well as values.
            json = ReplaceString(json, rules);
            return JsonUtility.FromJson<T>(json);
        }
        return _data;
    }

    public static string ReplaceString(string _string, StringReplacementRules[] rules)
    {
        string result = _string;
        // Rules apply in array order, each on the previous output: ("a","b") then ("b","c") turns
        // "a" into "c". With no rules the text is returned as is.
        foreach (var item in rules)
        {
            result=result.Replace(item.From,item.To);
        }
        return result;
    }
}

public class StringReplacementRules
{
    public string From; // What is replaced
    public string To; // What is used as replacement

    public StringReplacementRules(string from, string to)
    {
        From = from;
        To = to;
    }
}
