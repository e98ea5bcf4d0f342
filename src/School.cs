/*
 * Turns the School JSON data into SchoolRow objects keyed by Index, built lazily as a singleton on
 * first access to Instance. Init reads through JsonManager, skips the first two array elements,
 * fills each row's name, icon, message and two int fields, and registers the table with the
 * manager.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class School : IJsonTable
{
	private Dictionary<int, SchoolRow> rows;
	private static School instance;
	public static School Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new School();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "School";
	private School()
	{
		rows = new Dictionary<int, SchoolRow>();
		Init();
	}
	
	private void Init()
	{
		JsonManager manager  = JsonManager.Instance;

		JObject objects = manager.ReadJson (jsonName);

		if (objects == null || objects.HasValues == false) 
		{
			// Empty or unreadable data leaves the table empty and unregistered, so every later
			// lookup logs and returns null.
			return;
		}

		int m = 0;

		foreach (JToken item in objects["School"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new SchoolRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.SchoolName = manager.Get_string((string)item["SchoolName"]);
			row.SchoolIcon = manager.Get_string((string)item["SchoolIcon"]);
			row.SchoolExpend = manager.Get_int((string)item["SchoolExpend"]);
			row.SchoolMessage = manager.Get_string((string)item["SchoolMessage"]);
			row.SchoolMon = manager.Get_int((string)item["SchoolMon"]);
			// On a repeated Index the earlier row stays, and the error log names the key and the
			// table.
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
		instance = new School ();
	}
	
	public SchoolRow this[int key]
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
	
	public Dictionary<int, SchoolRow> GetAllRows()
	{
	    return rows;
	}
}
