/*
 * Builds the NewSkill table, a dictionary of NewSkillRow keyed by Inidex, filled once when
 * Instance is first read. Init reads the JSON through JsonManager and skips the first two
 * elements. It parses each remaining element's text fields into ints, strings, arrays,
 * dictionaries and a CostItemInfo list using JsonManagerExtra helpers, then registers the table
 * with the manager. The indexer logs and returns null for a missing key, and ReLoad replaces the
 * shared instance.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class NewSkill : IJsonTable
{
	private Dictionary<int, NewSkillRow> rows;
	private static NewSkill instance;
	public static NewSkill Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NewSkill();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "NewSkill";
	private NewSkill()
	{
		rows = new Dictionary<int, NewSkillRow>();
		Init();
	}
	
	private void Init()
	{
		JsonManager manager  = JsonManager.Instance;

		JObject objects = manager.ReadJson (jsonName);

		// With no data the method ends here, so rows stays empty and the table is never passed to
		// AddTable.
		if (objects == null || objects.HasValues == false) 
		{
			return;
		}

		int m = 0;

		foreach (JToken item in objects["NewSkill"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new NewSkillRow();
			row.Inidex = manager.Get_int((string)item["Inidex"]);
			row.Hp = manager.Get_int((string)item["Hp"]);
			row.Skill = manager.Get_string((string)item["Skill"]);
			row.Skillints = JsonManagerExtra.Get_int_array(manager, (string)item["Skillints"]);
			row.Skillstrs = JsonManagerExtra.Get_string_array(manager, (string)item["Skillstrs"]);
			row.Skillintint = JsonManagerExtra.Get_Dictionary_int_int(manager, (string)item["Skillintint"]);
			row.Skillstrint = JsonManagerExtra.Get_Dictionary_string_int(manager, (string)item["Skillstrint"]);
			row.Skillstrlistint = JsonManagerExtra.Get_Dictionary_string_List_int(manager, (string)item["Skillstrlistint"]);
			row.Skillintlistint = JsonManagerExtra.Get_Dictionary_int_List_int(manager, (string)item["Skillintlistint"]);
			row.CostItemInfoData = JsonManagerExtra.Get_List_CostItemInfo(manager, (string)item["CostItemInfoData"]);
			// For a duplicate Inidex the first row is kept and later ones are only logged.
			if (!rows.ContainsKey(row.Inidex))
			{
				rows.Add(row.Inidex, row);
			}
			else
            {
				Debug.LogError ("重复的key：" + row.Inidex +";请检查表："+ jsonName);
			}
		}
		
		manager.AddTable (jsonName, this);
	}
	
	public void PreLoad()
	{
			
	}

	/// <summary>
	/// Callers still holding the old instance keep its rows; only Instance returns the rebuilt one.
	/// </summary>
	public void ReLoad() {
		instance = new NewSkill ();
	}
	
	public NewSkillRow this[int key]
	{
			get
			{
                if (rows.ContainsKey(key))
				{
						return rows[key];
				}
				
				Debug.LogError ("没有这个key：" + key + ";请检查表："+ jsonName);
				return null;
			}
	}
	
	public Dictionary<int, NewSkillRow> GetAllRows()
	{
	    return rows;
	}
}
