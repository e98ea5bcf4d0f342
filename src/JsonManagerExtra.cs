/*
 * Static cell parsers that all take the JsonManager to use. The plain ones pass straight through
 * to that manager. The int-array and dictionary forms are built here from its Get_string_array,
 * Get_pairs and Get_int, so they depend on how those split and convert text.
 */
using System.Collections.Generic;

/// <summary>
/// The cell parsers in the static (manager, cell) form that the first-style tables call.
/// </summary>
public static class JsonManagerExtra
{
    /// <summary>
    /// "1,2,3"
    /// </summary>
    public static int[] Get_int_array(JsonManager manager, string cell)
    {
        string[] strs = manager.Get_string_array(cell);
        // The result has exactly one int for each string piece, in the same order. An empty piece
        // list gives an empty array.
        int[] ints = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            ints[i] = manager.Get_int(strs[i]);
        }
        return ints;
    }

    public static string[] Get_string_array(JsonManager manager, string cell)
    {
        return manager.Get_string_array(cell);
    }

    public static float Get_float(JsonManager manager, string cell)
    {
        return manager.Get_float(cell);
    }

    public static Dictionary<int, int> Get_Dictionary_int_int(JsonManager manager, string cell)
    {
        return manager.Get_Dictionary_int_int(cell);
    }

    /// <summary>
    /// "key:10;key:20"
    /// </summary>
    public static Dictionary<string, int> Get_Dictionary_string_int(JsonManager manager, string cell)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (string[] pair in manager.Get_pairs(cell))
        {
            // Assigning by index means that when Get_pairs yields a key twice, the later value
            // wins, with no error.
            dic[pair[0]] = manager.Get_int(pair[1]);
        }
        return dic;
    }

    /// <summary>
    /// "key:1,2;key:3"
    /// </summary>
    public static Dictionary<string, List<int>> Get_Dictionary_string_List_int(JsonManager manager, string cell)
    {
        Dictionary<string, List<int>> dic = new Dictionary<string, List<int>>();
        foreach (string[] pair in manager.Get_pairs(cell))
        {
            // As with the other dictionaries, a repeated key keeps only its later list. Each pair
            // of the summary's example has the same key, so the result holds only [3] under that
            // key.
            dic[pair[0]] = new List<int>(Get_int_array(manager, pair[1]));
        }
        return dic;
    }

    /// <summary>
    /// "1:1,2;2:3"
    /// </summary>
    public static Dictionary<int, List<int>> Get_Dictionary_int_List_int(JsonManager manager, string cell)
    {
        Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
        foreach (string[] pair in manager.Get_pairs(cell))
        {
            // Keys are the converted ints, so two texts that Get_int turns into the same number
            // also overwrite each other.
            dic[manager.Get_int(pair[0])] = new List<int>(Get_int_array(manager, pair[1]));
        }
        return dic;
    }

    /// <summary>
    /// "costID:costCount;costID:costCount", in the cell's order.
    /// </summary>
    public static List<CostItemInfo> Get_List_CostItemInfo(JsonManager manager, string cell)
    {
        List<CostItemInfo> list = new List<CostItemInfo>();
        foreach (string[] pair in manager.Get_pairs(cell))
        {
            // Unlike the dictionaries, the list keeps every pair, duplicate ids included. pair[1]
            // is read without a length check, so each pair must have two parts.
            list.Add(new CostItemInfo() { costID = manager.Get_int(pair[0]), costCount = manager.Get_int(pair[1]) });
        }
        return list;
    }
}
