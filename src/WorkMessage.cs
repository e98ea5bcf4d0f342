/*
 * Holds the WorkMessage table, mapping Index to a WorkMessageRow with an icon string and an
 * introduce string. First access to Instance constructs it, and Init reads the JSON through
 * JsonManager, skips two leading elements, builds the rows and registers the table with AddTable.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class WorkMessage : IJsonTable
{
	private Dictionary<int, WorkMessageRow> rows;
	private static WorkMessage instance;
	public static WorkMessage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new WorkMessage();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "WorkMessage";
	/// <summary>
	/// Private, so the table is only built through Instance or ReLoad.
	/// </summary>
	private WorkMessage()
	{
		rows = new Dictionary<int, WorkMessageRow>();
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

		foreach (JToken item in objects["WorkMessage"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new WorkMessageRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.WorkConcitionIcon = manager.Get_string((string)item["WorkConcitionIcon"]);
			row.WorkIntroduce = manager.Get_string((string)item["WorkIntroduce"]);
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
		instance = new WorkMessage ();
	}
	
	/// <summary>
	/// A missing key logs the key and table name and returns null.
	/// </summary>
	public WorkMessageRow this[int key]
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
	
	public Dictionary<int, WorkMessageRow> GetAllRows()
	{
	    return rows;
	}
}
