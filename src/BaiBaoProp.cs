/*
 * Loads the "BaiBaoProp" JSON table once into memory and serves its BaiBaoPropRow records by
 * Index. The first read of Instance runs the private constructor, which calls Init. Init reads the
 * JSON through JsonManager, turns each entry's string cells into a row, and then registers the
 * finished table with JsonManager. ReLoad replaces the static instance with a freshly parsed one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class BaiBaoProp : IJsonTable
{
    Dictionary<int, BaiBaoPropRow> rows;
    private static BaiBaoProp instance;
    public static BaiBaoProp Instance
    {
        get {
            return instance ?? (instance = new BaiBaoProp());
        }
    }
    /// <summary>
    /// Field initializers run before the constructor body, so Init can already use this name for
    /// reading and logging.
    /// </summary>
    private string jsonName = "BaiBaoProp";
    private BaiBaoProp()
    {
        rows = new Dictionary<int, BaiBaoPropRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        // A missing or empty file leaves rows empty and returns before AddTable, so the table is
        // never registered.
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["BaiBaoProp"])
        {
            // The first two entries are skipped, so an array of five entries yields at most three
            // rows.
            if (num < 2) { num++; continue; }
            BaiBaoPropRow row = new BaiBaoPropRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.PropName = tJsonManager.Get_string((string)jt["PropName"]);
			row.PropIcon = tJsonManager.Get_string((string)jt["PropIcon"]);
			row.PropExpend = tJsonManager.Get_int((string)jt["PropExpend"]);
			row.PropMessage = tJsonManager.Get_string((string)jt["PropMessage"]);
			row.PropMon = tJsonManager.Get_int((string)jt["PropMon"]);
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
    instance = new BaiBaoProp();
}

    public BaiBaoPropRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // A missing key is logged and gives null, so callers must check the result before
            // using it.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, BaiBaoPropRow> GetAllRows() {
        return rows;
    }
}
