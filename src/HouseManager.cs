/*
 * Holds every house row from the House table, loaded at init. GetIndex fills indexList with the
 * dictionary's keys and returns the first position equal to the id, or -1 when it is absent.
 * GetSingleRow indexes the dictionary directly, so an unknown id throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseManager : MonoSingleton<HouseManager>
{
    Dictionary<int,HouseRow> HoseDic = new Dictionary<int, HouseRow>() ;
    private List<int> indexList=new List<int>();
    public override void OnInit()
    {
        base.OnInit();
        HoseDic = House.Instance.GetAllRows();
    }

    public Dictionary<int, HouseRow> GetAllHoseData()
    {
        return HoseDic;
    }

    public int GetDataSumCount()
    {
        return HoseDic.Count;
    }

    public int GetIndex(int id)
    {
        return GetIndexList().FindIndex(item => item.Equals(id));
    }

    private List<int> GetIndexList()
    {
        foreach (var item in HoseDic)
        {
            indexList.Add(item.Key);
        }
        return indexList;
    }

    public HouseRow GetSingleRow(int id)
    {
        return HoseDic[id];
    }
}
