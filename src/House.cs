/*
 * Loads the "House" JSON table into HouseRow objects held by a lazily created singleton. Unlike
 * the sibling tables, rows are keyed by ID rather than Index. After parsing, the instance
 * registers itself with JsonManager under "House".
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class House : IJsonTable
{
    Dictionary<int, HouseRow> rows;
    private static House instance;
    public static House Instance
    {
        get {
            return instance ?? (instance = new House());
        }
    }
    private string jsonName = "House";
    private House()
    {
        rows = new Dictionary<int, HouseRow>();
        Init();
    }

    private void Init()
    {
		JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        // Returns with no rows and without calling AddTable when the file is missing or empty.
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["House"])
        {
            // Skips the first two entries, so rows start from the third.
            if (num < 2) { num++; continue; }
            HouseRow row = new HouseRow();
			// ID is the key used for the duplicate check, the dictionary, and the indexer.
			row.ID = tJsonManager.Get_int((string)jt["ID"]);
			row.HouseName = tJsonManager.Get_string((string)jt["HouseName"]);
			row.HouseHead = tJsonManager.Get_string((string)jt["HouseHead"]);
			row.HouseIcon = tJsonManager.Get_string((string)jt["HouseIcon"]);
			row.HouseExpend = tJsonManager.Get_int((string)jt["HouseExpend"]);
			row.HouseMessage = tJsonManager.Get_string((string)jt["HouseMessage"]);
            if (!rows.ContainsKey(row.ID))
            {
                rows.Add(row.ID, row);
            }
            else
            {
                // Only the first row for each ID is kept, and later ones are logged.
                Debug.LogError("重复的key：" + row.ID + ";请检查表：" + jsonName);
            }
        }

        tJsonManager.AddTable(jsonName, this);
    }

public void PreLoad()
{
}

public void ReLoad()
{
    instance = new House();
}

    public HouseRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // Logs and returns null when no row has this ID.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
                return null;
        }
    }
    public Dictionary<int, HouseRow> GetAllRows() {
        return rows;
    }
}
