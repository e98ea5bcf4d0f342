/*
 * Keeps the rows of the "Food" JSON table in memory, keyed by Index, behind a lazily built static
 * instance. The constructor parses the file through JsonManager and registers the result with it.
 * The indexer and GetAllRows then read the same dictionary.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Food : IJsonTable
{
    Dictionary<int, FoodRow> rows;
    private static Food instance;
    public static Food Instance
    {
        get {
            return instance ?? (instance = new Food());
        }
    }
    private string jsonName = "Food";
    private Food()
    {
        rows = new Dictionary<int, FoodRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Food"])
        {
            // The first two entries never become rows.
            if (num < 2) { num++; continue; }
            FoodRow row = new FoodRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.FoodName = tJsonManager.Get_string((string)jt["FoodName"]);
			row.FoodMessage = tJsonManager.Get_string((string)jt["FoodMessage"]);
			// FoodIcon is parsed into a string array, unlike the single-string fields around it.
			row.FoodIcon = tJsonManager.Get_string_array((string)jt["FoodIcon"]);
			row.FoodExpend = tJsonManager.Get_int((string)jt["FoodExpend"]);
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
    // Builds a new Food, which rereads the JSON and calls AddTable again. The old object stays
    // alive for anyone still holding it.
    instance = new Food();
}

    public FoodRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // A lookup miss logs an error and yields null.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, FoodRow> GetAllRows() {
        return rows;
    }
}
