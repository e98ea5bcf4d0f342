/*
 * Builds the Dialogue lookup table. The static Instance getter creates the object on first use,
 * and the constructor fills rows through Init from the "Dialogue" JSON that JsonManager reads.
 * Init ends by handing the finished table to JsonManager.AddTable. Every cell read here is
 * converted to an int except DialogueText.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Dialogue : IJsonTable
{
    Dictionary<int, DialogueRow> rows;
    private static Dialogue instance;
    public static Dialogue Instance
    {
        get {
            return instance ?? (instance = new Dialogue());
        }
    }
    private string jsonName = "Dialogue";
    private Dialogue()
    {
        rows = new Dictionary<int, DialogueRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        // num counts skipped entries. Rows are built only once it has reached 2, so the third
        // entry is the first row.
        int num = 0;
        foreach (var jt in jo["Dialogue"])
        {
            if (num < 2) { num++; continue; }
            DialogueRow row = new DialogueRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.DialogueIconPath = tJsonManager.Get_int((string)jt["DialogueIconPath"]);
			row.DialoguePoint = tJsonManager.Get_int((string)jt["DialoguePoint"]);
			row.DialogueText = tJsonManager.Get_string((string)jt["DialogueText"]);
			row.DialogueCloseType = tJsonManager.Get_int((string)jt["DialogueCloseType"]);
			row.DialogueNext = tJsonManager.Get_int((string)jt["DialogueNext"]);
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

        // Registration comes after the loop, so the table is registered only once every row has
        // been added.
        tJsonManager.AddTable(jsonName, this);
    }

public void PreLoad()
{
}

public void ReLoad()
{
    instance = new Dialogue();
}

    public DialogueRow this[int key]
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
    /// Returns the live dictionary rather than a copy, so any edits a caller makes change what the
    /// indexer finds.
    /// </summary>
    public Dictionary<int, DialogueRow> GetAllRows() {
        return rows;
    }
}
