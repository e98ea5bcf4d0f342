/*
 * Caches every food row from the Food table at init and serves lookups by id. GetIndex appends the
 * dictionary's keys to indexList and returns the first position that matches the id, or -1 if
 * there is none. GetSingleRow throws KeyNotFoundException for an unknown id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FoodManager : MonoSingleton<FoodManager>
{
    Dictionary<int, FoodRow> FoodDic = new Dictionary<int, FoodRow>();
    private List<int> indexList = new List<int>();

    public override void OnInit()
    {
        base.OnInit();
        FoodDic = Food.Instance.GetAllRows();
    }

    public Dictionary<int, FoodRow> GetAllFoodData()
    {
        return FoodDic;
    }

    public int GetDataSumCount()
    {
        return FoodDic.Count;
    }

    public int GetIndex(int id)
    {
        return GetIndexList().FindIndex(item => item.Equals(id));
    }

    private List<int> GetIndexList()
    {
        foreach (var item in FoodDic)
        {
            indexList.Add(item.Key);
        }
        return indexList;
    }

    public FoodRow GetSingleRow(int id)
    {
        return FoodDic[id];
    }
}
