/*
 * Builds shuffled surname and given-name pools from the random-name table at init, then joins one
 * random pick from each into a name. Because the two pools are drawn separately, a result can pair
 * a surname and a given name from different rows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NameManager : MonoSingleton<NameManager>
{
    Dictionary<int, RandomNameRow> NameDic = new Dictionary<int, RandomNameRow>();
    List<string> LastNameList = new List<string>();
    List<string> NameList = new List<string>();
    public override void OnInit()
    {
        base.OnInit();
        NameDic = RandomName.Instance.GetAllRows();
        LastNameList = GetAllLastName(LastNameList).OrderBy(f => System.Guid.NewGuid()).ToList();
        NameList = GetAllName(NameList).OrderBy(f => System.Guid.NewGuid()).ToList();
    }

    private List<string> GetAllLastName(List<string> list)
    {
        foreach (var item in NameDic)
        {
            list.Add(item.Value.LastName);
        }
        return list;
    }

    private List<string> GetAllName(List<string> list)
    {
        foreach (var item in NameDic)
        {
            list.Add(item.Value.Name);
        }
        return list;
    }

    /// <summary>
    /// 生成随机名字
    /// </summary>
    /// <returns></returns>
    public string GetRandomName()
    {
        // Each call reshuffles both pools by Guid and takes the first entry; First throws
        // InvalidOperationException if the table had no rows.
        var LatName = LastNameList.OrderBy(f => System.Guid.NewGuid()).First();
        var Name = NameList.OrderBy(f => System.Guid.NewGuid()).First();
        return LatName + Name;
    }
}
