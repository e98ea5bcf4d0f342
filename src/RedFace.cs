/*
 * Loads the RedFace table into a dictionary of RedFaceRow keyed by Index on first access to
 * Instance. Init fetches the JSON from JsonManager and skips its first two elements. It converts
 * each later element's fields, several parsed by JsonManagerExtra into string arrays, int arrays,
 * and int- or string-keyed dictionaries, before calling AddTable. A missing key in the indexer
 * gives a logged error and null, and ReLoad rebuilds the singleton from the data.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//table manager

public class RedFace : IJsonTable
{
	private Dictionary<int, RedFaceRow> rows;
	private static RedFace instance;
	public static RedFace Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new RedFace();
            }
			return instance;
		}
	}
	
	private readonly string jsonName = "RedFace";
	private RedFace()
	{
		rows = new Dictionary<int, RedFaceRow>();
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

		foreach (JToken item in objects["RedFace"]) 
		{
			if (m < 2) {
				m++;
				continue;
            }
			var row = new RedFaceRow();
			row.Index = manager.Get_int((string)item["Index"]);
			row.RedFaceName = manager.Get_string((string)item["RedFaceName"]);
			row.RedFaceMessage = JsonManagerExtra.Get_Dictionary_string_int(manager, (string)item["RedFaceMessage"]);
			row.RedFaceIcon = JsonManagerExtra.Get_string_array(manager, (string)item["RedFaceIcon"]);
			row.RedFaceExpend = manager.Get_int((string)item["RedFaceExpend"]);
			row.RedFaceExperience = JsonManagerExtra.Get_Dictionary_int_List_int(manager, (string)item["RedFaceExperience"]);
			row.RedFaceBuffType = JsonManagerExtra.Get_Dictionary_int_int(manager, (string)item["RedFaceBuffType"]);
			row.RedFaceNendGift = JsonManagerExtra.Get_int_array(manager, (string)item["RedFaceNendGift"]);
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
		// The new object re-reads the JSON and calls AddTable again.
		instance = new RedFace ();
	}
	
	/// <summary>
	/// Check the result for null: an absent key logs an error instead of throwing.
	/// </summary>
	public RedFaceRow this[int key]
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
	
	public Dictionary<int, RedFaceRow> GetAllRows()
	{
	    return rows;
	}
}
