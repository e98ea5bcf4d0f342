/*
 * Loads the "Guide" JSON table into GuideRow objects keyed by Index. A static instance is built on
 * first access, fills its rows through JsonManager, then registers itself with JsonManager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Guide : IJsonTable
{
    Dictionary<int, GuideRow> rows;
    private static Guide instance;
    /// <summary>
    /// The ?? returns the stored object and, only when that is null, assigns and returns a new one,
    /// so parsing happens on first access.
    /// </summary>
    public static Guide Instance
    {
        get {
            return instance ?? (instance = new Guide());
        }
    }
    private string jsonName = "Guide";
    private Guide()
    {
        rows = new Dictionary<int, GuideRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        // Entries come from the "Guide" key, which must be present whenever the object has any
        // values.
        foreach (var jt in jo["Guide"])
        {
            if (num < 2) { num++; continue; }
            GuideRow row = new GuideRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			// GuidePoints is split into a string array by JsonManager.
			row.GuidePoints = tJsonManager.Get_string_array((string)jt["GuidePoints"]);
			row.GuideMaskType = tJsonManager.Get_int((string)jt["GuideMaskType"]);
			row.DialogueRun = tJsonManager.Get_int((string)jt["DialogueRun"]);
            if (!rows.ContainsKey(row.Index))
            {
                rows.Add(row.Index, row);
            }
            else
            {
                Debug.LogError("重复的key：" + row.Index + ";请检查表：" + jsonName);
            }
        }

        tJsonManager.AddTable(jsonName, this);
    }

public void PreLoad()
{
}

public void ReLoad()
{
    // Replaces the singleton with a newly parsed copy.
    instance = new Guide();
}

    public GuideRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    /// <summary>
    /// This is the same dictionary the indexer reads, not a copy.
    /// </summary>
    public Dictionary<int, GuideRow> GetAllRows() {
        return rows;
    }
}
