/*
 * Holds the RandomName table, mapping each Index to a RandomNameRow with its LastName and Name
 * strings. The lazily built singleton runs Init, which reads the JSON via JsonManager, skips the
 * first two array elements, turns the rest into rows and registers itself with the manager.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class RandomName : IJsonTable
{
	private Dictionary<int, RandomNameRow> rows;
	private static RandomName instance;
	public static RandomName Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new RandomName();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "RandomName";
	private RandomName()
	{
		rows = new Dictionary<int, RandomNameRow>();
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

		foreach (JToken item in objects["RandomName"]) 
		{
			// m counts the skipped elements; once it reaches 2, every later element is parsed.
			if (m < 2) {
				m++;
				continue;
            }
			var row = new RandomNameRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.LastName = manager.Get_string((string)item["LastName"]);
			row.Name = manager.Get_string((string)item["Name"]);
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
		instance = new RandomName ();
	}
	
	public RandomNameRow this[int key]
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
	
	/// <summary>
	/// Returns the live dictionary, so any change a caller makes alters the table itself.
	/// </summary>
	public Dictionary<int, RandomNameRow> GetAllRows()
	{
	    return rows;
	}
}
