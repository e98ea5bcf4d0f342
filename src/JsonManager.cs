using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads the data tables (策划数据表/ExcelToJsonTool/&lt;name&gt;.json) and parses their cells. Every cell is a
/// string: arrays "1,2,3", dictionaries "key:value;key:value"; an empty cell is 0, "" or an empty collection.
/// </summary>
public class JsonManager
{
    private static JsonManager instance;
    public static JsonManager Instance
    {
        get
        {
            return instance ?? (instance = new JsonManager());
        }
    }

    /// <summary>
    /// Tables that have read their file, by name, so that they can be reloaded.
    /// </summary>
    private Dictionary<string, IJsonTable> tables = new Dictionary<string, IJsonTable>();

    /// <summary>
    /// The table's whole file, or null when the file is missing.
    /// </summary>
    public JObject ReadJson(string name)
    {
        string path = ConstValue.Json_ExcelData + "/" + name + ".json";
        if (!File.Exists(path))
        {
            return null;
        }
        return JObject.Parse(File.ReadAllText(path));
    }

    public void AddTable(string name, IJsonTable table)
    {
        tables[name] = table;
    }

    public int Get_int(string cell)
    {
        if (string.IsNullOrWhiteSpace(cell))
        {
            return 0;
        }
        return int.Parse(cell.Trim(), CultureInfo.InvariantCulture);
    }

    public float Get_float(string cell)
    {
        if (string.IsNullOrWhiteSpace(cell))
        {
            return 0;
        }
        return float.Parse(cell.Trim(), CultureInfo.InvariantCulture);
    }

    public string Get_string(string cell)
    {
        return cell ?? "";
    }

    /// <summary>
    /// "a,b,c"
    /// </summary>
    public string[] Get_string_array(string cell)
    {
        if (string.IsNullOrEmpty(cell))
        {
            return new string[0];
        }
        return cell.Split(',', StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// "1:10;2:20"
    /// </summary>
    public Dictionary<int, int> Get_Dictionary_int_int(string cell)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach (string[] pair in Get_pairs(cell))
        {
            dic[Get_int(pair[0])] = Get_int(pair[1]);
        }
        return dic;
    }

    /// <summary>
    /// "key:value;key:value"
    /// </summary>
    public Dictionary<string, string> Get_Dictionary_string_string(string cell)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (string[] pair in Get_pairs(cell))
        {
            dic[pair[0]] = pair[1];
        }
        return dic;
    }

    /// <summary>
    /// The "key:value" entries of a cell in their order, split at the first ':'; an entry without ':' has the value "".
    /// </summary>
    internal List<string[]> Get_pairs(string cell)
    {
        List<string[]> pairs = new List<string[]>();
        if (string.IsNullOrEmpty(cell))
        {
            return pairs;
        }
        foreach (string entry in cell.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            int colon = entry.IndexOf(':');
            pairs.Add(colon < 0 ? new[] { entry, "" } : new[] { entry.Substring(0, colon), entry.Substring(colon + 1) });
        }
        return pairs;
    }
}
