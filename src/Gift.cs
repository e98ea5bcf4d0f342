/*
 * Reads the "Gift" JSON table into GiftRow objects keyed by Index, through a lazily created
 * singleton. Parsing happens once, in the constructor. Afterwards the table registers itself with
 * JsonManager so it can be found under the name "Gift".
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Gift : IJsonTable
{
    Dictionary<int, GiftRow> rows;
    private static Gift instance;
    public static Gift Instance
    {
        get {
            return instance ?? (instance = new Gift());
        }
    }
    /// <summary>
    /// rows must exist before Init runs, because Init adds to it.
    /// </summary>
    private string jsonName = "Gift";
    private Gift()
    {
        rows = new Dictionary<int, GiftRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        // If there is no data, the instance stays usable but empty, and every lookup logs and
        // returns null.
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Gift"])
        {
            if (num < 2) { num++; continue; }
            GiftRow row = new GiftRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.GiftName = tJsonManager.Get_string((string)jt["GiftName"]);
			row.GiftIcon = tJsonManager.Get_string((string)jt["GiftIcon"]);
			row.GiftExpend = tJsonManager.Get_int((string)jt["GiftExpend"]);
			row.GiftMessage = tJsonManager.Get_string((string)jt["GiftMessage"]);
			row.GiftMon = tJsonManager.Get_int((string)jt["GiftMon"]);
			row.GiftExperience = tJsonManager.Get_int((string)jt["GiftExperience"]);
            if (!rows.ContainsKey(row.Index))
            {
                rows.Add(row.Index, row);
            }
            else
            {
                // A later entry with an Index already seen is dropped, and only the first one is
                // kept.
                Debug.LogError("重复的key：" + row.Index + ";请检查表：" + jsonName);
            }
        }

        tJsonManager.AddTable(jsonName, this);
    }

/// <summary>
/// Does nothing; all loading happens in the constructor.
/// </summary>
public void PreLoad()
{
}

public void ReLoad()
{
    instance = new Gift();
}

    public GiftRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // Returns null after logging when the key is absent.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, GiftRow> GetAllRows() {
        return rows;
    }
}
