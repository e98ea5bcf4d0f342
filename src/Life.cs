/*
 * Reads the "Life" JSON table into LifeRow objects keyed by Index, behind a static instance made
 * on first access. Construction parses every entry after the first two through JsonManager, then
 * hands the table to JsonManager.AddTable.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Life : IJsonTable
{
    Dictionary<int, LifeRow> rows;
    private static Life instance;
    public static Life Instance
    {
        get {
            return instance ?? (instance = new Life());
        }
    }
    private string jsonName = "Life";
    private Life()
    {
        rows = new Dictionary<int, LifeRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        // num reaches 2 after two skipped entries and stays there, letting every later entry
        // through.
        int num = 0;
        foreach (var jt in jo["Life"])
        {
            if (num < 2) { num++; continue; }
            LifeRow row = new LifeRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.LifeName = tJsonManager.Get_string((string)jt["LifeName"]);
			row.LifeIcon = tJsonManager.Get_string((string)jt["LifeIcon"]);
			// LifeGet is parsed as a float, and LifeSet and LifeCD as ints.
			row.LifeGet = tJsonManager.Get_float((string)jt["LifeGet"]);
			row.LifeSet = tJsonManager.Get_int((string)jt["LifeSet"]);
			row.LifeCD = tJsonManager.Get_int((string)jt["LifeCD"]);
            if (!rows.ContainsKey(row.Index))
            {
                rows.Add(row.Index, row);
            }
            else
            {
                // A repeated Index is not stored, so the earlier row remains the one returned.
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
    // Rereads the file into a new object and stores it as the singleton.
    instance = new Life();
}

    public LifeRow this[int key]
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
    /// The dictionary is shared, not copied.
    /// </summary>
    public Dictionary<int, LifeRow> GetAllRows() {
        return rows;
    }
}
