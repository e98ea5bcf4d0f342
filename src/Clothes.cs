/*
 * Builds the outfit table once, when Instance is first read, from the JSON that JsonManager reads
 * under the name Clothes. Each entry of the Clothes array after the first two becomes a
 * ClothesRow, stored by its Index. The finished table registers itself with JsonManager through
 * AddTable. Callers read rows through the indexer or take the whole dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The outfits, keyed by Index; 13001 is the outfit a new player wears.
/// </summary>
public class Clothes : IJsonTable
{
    Dictionary<int, ClothesRow> rows;
    private static Clothes instance;
    public static Clothes Instance
    {
        get {
            return instance ?? (instance = new Clothes());
        }
    }
    private string jsonName = "Clothes";
    private Clothes()
    {
        rows = new Dictionary<int, ClothesRow>();
        Init();
    }

    private void Init()
    {
        JsonManager tJsonManager = JsonManager.Instance;
        JObject jo = tJsonManager.ReadJson(jsonName);
        // With no file, or an empty one, the table stays empty and AddTable is never called.
        if (jo == null || !jo.HasValues) return;
        int num = 0;
        foreach (var jt in jo["Clothes"])
        {
            // The first two entries are header rows.
            if (num < 2) { num++; continue; }
            ClothesRow row = new ClothesRow();
            // Every cell is read as a string and converted by JsonManager, so the numbers, texts
            // and the icon list all come from text cells.
            row.Index = tJsonManager.Get_int((string)jt["Index"]);
            row.ClothesName = tJsonManager.Get_string((string)jt["ClothesName"]);
            row.ClothesIcon = tJsonManager.Get_string_array((string)jt["ClothesIcon"]);
            row.ClothesExpend = tJsonManager.Get_int((string)jt["ClothesExpend"]);
            row.ClothesMessage = tJsonManager.Get_string((string)jt["ClothesMessage"]);
            // On a repeated Index the first row stays, and each later row is only logged as an
            // error.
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

    public void ReLoad()
    {
        // Builds and registers a fresh table from the file. This object, and any dictionary
        // already taken from GetAllRows, keep the old rows.
        instance = new Clothes();
    }

    public ClothesRow this[int key]
    {
        get
        {
            if (rows.ContainsKey(key))
            {
                return rows[key];
            }
            // An unknown key logs an error and gives null, so callers must check the result.
            Debug.LogError("没有这个key：" + key + ";请检查表：" + jsonName);
            return null;
        }
    }
    /// <summary>
    /// Returns the stored dictionary itself, so changes made through it change the table.
    /// </summary>
    public Dictionary<int, ClothesRow> GetAllRows() {
        return rows;
    }
}
