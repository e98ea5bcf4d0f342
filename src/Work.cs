/*
 * Loads the Work table into WorkRow objects keyed by Index, created once through the lazy Instance
 * property. Init pulls the JSON from JsonManager, skips the first two array elements and reads
 * each row's ints and strings with the manager's getters. It parses WorkTermOther into a
 * dictionary of int to int list with JsonManagerExtra, then registers the table. The indexer logs
 * and returns null for a missing key, and ReLoad builds a new instance from the data.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class Work : IJsonTable
{
	private Dictionary<int, WorkRow> rows;
	private static Work instance;
	public static Work Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Work();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "Work";
	private Work()
	{
		rows = new Dictionary<int, WorkRow>();
		Init();
	}
	
	private void Init()
	{
		JsonManager manager  = JsonManager.Instance;

		JObject objects = manager.ReadJson (jsonName);

		if (objects == null || objects.HasValues == false) 
		{
			return;
		}

		int m = 0;

		foreach (JToken item in objects["Work"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new WorkRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.WorkBuildType = manager.Get_int((string)item["WorkBuildType"]);
			row.WorkMessage = manager.Get_string((string)item["WorkMessage"]);
			row.WorkName = manager.Get_string((string)item["WorkName"]);
			row.WorkIcon = manager.Get_string((string)item["WorkIcon"]);
			row.WorkMake = manager.Get_int((string)item["WorkMake"]);
			row.WorkTermOther = JsonManagerExtra.Get_Dictionary_int_List_int(manager, (string)item["WorkTermOther"]);
			row.IsByWork = manager.Get_int((string)item["IsByWork"]);
			// Only the first row for each Index is stored; duplicates are logged.
			if (!rows.ContainsKey(row.Index))
			{
				rows.Add(row.Index, row);
			}
			else
            {
				Debug.LogError ("重复的key：" + row.Index +";请检查表："+ jsonName);
			}
		}
		
		manager.AddTable (jsonName, this);
	}
	
	public void PreLoad()
	{
			
	}

	public void ReLoad() {
		instance = new Work ();
	}
	
	public WorkRow this[int key]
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
	
	public Dictionary<int, WorkRow> GetAllRows()
	{
	    return rows;
	}
}
