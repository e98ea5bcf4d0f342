/*
 * Loads the Mood table from JSON into a dictionary of MoodRow keyed by Index, once, on first
 * access to Instance. Init reads the data through JsonManager, skips the first two array elements,
 * converts each remaining element's fields with the manager's typed getters, and registers the
 * table with the manager. Lookups go through the indexer, which logs and returns null for an
 * absent key, while ReLoad swaps in a freshly built instance.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table  bean
public class MoodRow
{
	public int Index{get; set;}
	public string MoodName{get; set;}
	public string MoodIcon{get; set;}
	public float MoodGet{get; set;}
	public int MoodSet{get; set;}
	public int MoodCD{get; set;}
}
//table manager

public class Mood : IJsonTable
{
	private Dictionary<int, MoodRow> rows;
	private static Mood instance;
	public static Mood Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Mood();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "Mood";
	private Mood()
	{
		rows = new Dictionary<int, MoodRow>();
		// rows must exist before Init runs, because Init adds every parsed row to it.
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

		foreach (JToken item in objects["Mood"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new MoodRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.MoodName = manager.Get_string((string)item["MoodName"]);
			row.MoodIcon = manager.Get_string((string)item["MoodIcon"]);
			row.MoodGet = JsonManagerExtra.Get_float(manager, (string)item["MoodGet"]);
			row.MoodSet = manager.Get_int((string)item["MoodSet"]);
			row.MoodCD = manager.Get_int((string)item["MoodCD"]);
			// The first row with a given Index wins; any later row reusing that Index is logged
			// and discarded.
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
		instance = new Mood ();
	}
	
	public MoodRow this[int key]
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
	
	public Dictionary<int, MoodRow> GetAllRows()
	{
	    return rows;
	}
}
