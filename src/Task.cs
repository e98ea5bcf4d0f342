/*
 * Builds the Task table, which is keyed by a string: Index is read with Get_string, so rows, the
 * indexer and GetAllRows all use string keys. Instance creates the table on first use. Init reads
 * the JSON via JsonManager, skips the first two elements, parses TaskCondition into an int-to-int
 * dictionary and registers the table.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class Task : IJsonTable
{
	private Dictionary<string, TaskRow> rows;
	private static Task instance;
	public static Task Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Task();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "Task";
	private Task()
	{
		rows = new Dictionary<string, TaskRow>();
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

		foreach (JToken item in objects["Task"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new TaskRow();
			row.Index = manager.Get_string((string)item["Index"]);
			row.TaskType = manager.Get_int((string)item["TaskType"]);
			row.TaskRank = manager.Get_int((string)item["TaskRank"]);
			row.TaskCondition = JsonManagerExtra.Get_Dictionary_int_int(manager, (string)item["TaskCondition"]);
			row.SchoolMessage = manager.Get_string((string)item["SchoolMessage"]);
			row.SchoolMon = manager.Get_int((string)item["SchoolMon"]);
			// For a repeated Index string, the first row is kept and the rest are logged.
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
		instance = new Task ();
	}
	
	/// <summary>
	/// Returns null, after logging, when key is not present, so callers must check before using
	/// fields.
	/// </summary>
	public TaskRow this[string key]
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
	
	public Dictionary<string, TaskRow> GetAllRows()
	{
	    return rows;
	}
}
