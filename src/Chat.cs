/*
 * Parses the "Chat" JSON table into ChatRow objects keyed by Index. They are held by a lazily
 * created static instance that registers itself with JsonManager once parsing ends.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Chat : IJsonTable
{
    Dictionary<int, ChatRow> rows;
    private static Chat instance;
    public static Chat Instance
    {
        get {
            return instance ?? (instance = new Chat());
        }
    }
    private string jsonName = "Chat";
    private Chat()
    {
        rows = new Dictionary<int, ChatRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Chat"])
        {
            if (num < 2) { num++; continue; }
            ChatRow row = new ChatRow();
			row.Index = tJsonManager.Get_int((string)jt["Index"]);
			row.ChatRelation = tJsonManager.Get_int((string)jt["ChatRelation"]);
			row.ChatA = tJsonManager.Get_string((string)jt["ChatA"]);
			// ChatB becomes a string-to-string dictionary, and Award and Punishment become
			// int-to-int dictionaries. The cell format each conversion expects is set by
			// JsonManager.
			row.ChatB = tJsonManager.Get_Dictionary_string_string((string)jt["ChatB"]);
			row.Award = tJsonManager.Get_Dictionary_int_int((string)jt["Award"]);
			row.Punishment = tJsonManager.Get_Dictionary_int_int((string)jt["Punishment"]);
            // On a repeated Index the row already stored is kept and the later one is only logged,
            // so the order of entries in the file decides which row wins.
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

/// <summary>
/// Callers that kept a reference to the old instance still see its rows. Only later reads of
/// Instance get the reparsed data.
/// </summary>
public void ReLoad()
{
    instance = new Chat();
}

    public ChatRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // Logs the key and table name, then returns null rather than throwing.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, ChatRow> GetAllRows() {
        return rows;
    }
}
