/*
 * Turns the "Happy" JSON table into HappyRow objects keyed by Index, held by a static instance
 * that is created on first use. The constructor reads and converts each entry through JsonManager.
 * It then registers the instance with JsonManager so the table can be looked up by name.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Happy : IJsonTable
{
    Dictionary<int, HappyRow> rows;
    private static Happy instance;
    public static Happy Instance
    {
        get {
            return instance ?? (instance = new Happy());
        }
    }
    private string jsonName = "Happy";
    private Happy()
    {
        rows = new Dictionary<int, HappyRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Happy"])
        {
            // The first two array entries are passed over, and row building starts with the third.
            if (num < 2) { num++; continue; }
            HappyRow row = new HappyRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.HappyName = tJsonManager.Get_string((string)jt["HappyName"]);
			row.HappyIcon = tJsonManager.Get_string((string)jt["HappyIcon"]);
			// HappyGet is read as a float, while HappySet and HappyCD are ints.
			row.HappyGet = tJsonManager.Get_float((string)jt["HappyGet"]);
			row.HappySet = tJsonManager.Get_int((string)jt["HappySet"]);
			row.HappyCD = tJsonManager.Get_int((string)jt["HappyCD"]);
            if (!rows.ContainsKey(row.Index))
            {
                rows.Add(row.Index, row);
            }
            else
            {
                // A duplicate Index is logged and skipped, so the first row with that key stays.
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
    // Later reads of Instance see the reparsed rows. Earlier references keep the old ones.
    instance = new Happy();
}

    public HappyRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // Gives null for an unknown key, so callers need a null check.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, HappyRow> GetAllRows() {
        return rows;
    }
}
