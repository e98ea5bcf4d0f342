/*
 * Parses the "Lover" JSON table into LoverRow objects keyed by Index. Each row has a LoverName
 * plus School-prefixed fields. A static instance is built on first access, filled in its
 * constructor, and registered with JsonManager when parsing finishes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Lover : IJsonTable
{
    Dictionary<int, LoverRow> rows;
    private static Lover instance;
    public static Lover Instance
    {
        get {
            return instance ?? (instance = new Lover());
        }
    }
    private string jsonName = "Lover";
    private Lover()
    {
        rows = new Dictionary<int, LoverRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        // Without data, the method returns before registration and leaves rows empty.
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Lover"])
        {
            // The first two entries are skipped before any row is made.
            if (num < 2) { num++; continue; }
            LoverRow row = new LoverRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.LoverName = tJsonManager.Get_string((string)jt["LoverName"]);
			row.SchoolIcon = tJsonManager.Get_string((string)jt["SchoolIcon"]);
			row.SchoolExpend = tJsonManager.Get_int((string)jt["SchoolExpend"]);
			row.SchoolMessage = tJsonManager.Get_string((string)jt["SchoolMessage"]);
			row.SchoolMon = tJsonManager.Get_int((string)jt["SchoolMon"]);
            if (!rows.ContainsKey(row.Index))
            {
                rows.Add(row.Index, row);
            }
            else
            {
                // On a duplicate Index the first row is kept and the later one is logged and
                // discarded.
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
    // Swaps in a newly parsed instance, while older references keep their rows.
    instance = new Lover();
}

    public LoverRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // A missing key returns null after logging the key and table name.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, LoverRow> GetAllRows() {
        return rows;
    }
}
