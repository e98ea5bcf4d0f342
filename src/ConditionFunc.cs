/*
 * Maps ConditionType values to condition checks, display strings and button actions, held in
 * dictionaries that Init fills once on the singleton. Callers use the static methods. Invoke with
 * a type or ID runs one check against the player data from DataManager. The dictionary overloads
 * combine several entries keyed by type ID: one requires all to pass, one counts failures, and one
 * counts successes. GetTextMessage and GetBTdo look up the string builder or button handler for a
 * type. DataManager must exist before this singleton is first built, because Init reads its
 * PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;

//行为

public class ConditionFunc : SingletonBase<ConditionFunc> {

    /// <summary>
    /// Each check takes a parameter list whose first item is the threshold or ID, plus a second
    /// list that none of the registered checks reads.
    /// </summary>
    Dictionary< ConditionType, System.Func<List<int> ,List<int> ,bool> > m_ConditionActionDic;

    Dictionary< ConditionType, System.Action<List<int>>> m_UIButtonDo;
    Dictionary< ConditionType, System.Func<List<int>, string>> m_UIText;


    //Buff 只有加法没有减法
    Dictionary<ConditionType, System.Action<int>> m_BuffDic;


    /// <summary>
    /// Read once in Init; MoreMoney uses this reference, while the other checks fetch PlayerData
    /// again on every call.
    /// </summary>
    PlayerData PD;

    public ConditionFunc()
    {
        Init();
    }
    public override void Init()
    {
        PD=  MonoSingleton<DataManager>.GetSingleton().PlayerData;
        m_ConditionActionDic = new Dictionary<ConditionType, System.Func<List<int>, List<int>, bool>>();
        m_BuffDic = new Dictionary<ConditionType, System.Action<int>>();
        m_UIButtonDo = new Dictionary< ConditionType, System.Action<List<int>>>();
        m_UIText = new Dictionary< ConditionType, System.Func<List<int>, string>>();
        // Dictionary.Add throws on a repeated key, so each type can be registered only once per
        // dictionary.
        m_ConditionActionDic.Add(ConditionType.MoneyMoreThan, MoreMoney);
        m_ConditionActionDic.Add(ConditionType.MoneyLessThan, LessMoney);
        m_ConditionActionDic.Add(ConditionType.HappMoreThan, MoreMood);
        m_ConditionActionDic.Add(ConditionType.HappLessThan, LessMood);

        m_ConditionActionDic.Add(ConditionType.LifeMoreThan, MoreLife);
        m_ConditionActionDic.Add(ConditionType.LifeLessThan, LessLife);

        m_ConditionActionDic.Add(ConditionType.WorkMoreThan, MoreWork);
        m_ConditionActionDic.Add(ConditionType.FoodMoreThan, MoreFood);
        m_ConditionActionDic.Add(ConditionType.ClothesMoreThan, MoreCloth);
        m_ConditionActionDic.Add(ConditionType.HouseMoreThan, MoreHouse);


        m_BuffDic.Add(ConditionType.BuffAddHappy, BuffAddHappyDo);
        m_BuffDic.Add(ConditionType.BuffAddLife, BuffAddLifeDo);
        m_BuffDic.Add(ConditionType.BuffAddMoneyRank, BuffAddMoneyRankDo);
        m_BuffDic.Add(ConditionType.BuffAddMoney, BuffAddMoneyDo);
        m_BuffDic.Add(ConditionType.BuffAddGambleRank, BuffAddGambleRankDo);

        m_UIText.Add(ConditionType.MoneyMoreThan, MoneyMoreThanStr);
        m_UIText.Add(ConditionType.FoodMoreThan, FoodMoreThanStr);
        m_UIText.Add(ConditionType.ClothesMoreThan, ClothesMoreThanStr);
        m_UIText.Add(ConditionType.HouseMoreThan, HouseMoreThanStr);

        m_UIButtonDo.Add(ConditionType.MoneyMoreThan, MoneyMoreThanBTdo);
        m_UIButtonDo.Add(ConditionType.FoodMoreThan, FoodMoreThanBTdo);
        m_UIButtonDo.Add(ConditionType.ClothesMoreThan, ClothesMoreThanBTdo);
        m_UIButtonDo.Add(ConditionType.HouseMoreThan, HouseMoreThanBTdo);
    }

    #region 各种条件判定事件
    /// <summary>
    /// 金钱高于
    /// </summary>
    private bool MoreMoney(List<int> param,List<int>param2)
    {
        // The comparison is inclusive: with a threshold of 100, exactly 100 coins passes.
        if (PD.MyAllMoney >=  param[0] )
            return true;
        else
            return false;
        
    }
    /// <summary>
    /// 金钱低于
    /// </summary>
    private bool LessMoney(List<int> TrageNum,List<int>param2)
    {
        // Returns true for any input, as MoreMood and LessMood do, so these three types never fail
        // a check.
        return true;
    }

    private bool MoreMood(List<int> TrageNum, List<int> param2)
    {
        return true;
    }

    private bool LessMood(List<int> TrageNum, List<int> param2)
    {
        return true;
    }
    // AddLifeValue keeps the life value in MoodValue.
    private bool MoreLife(List<int> TrageNum, List<int> param2)
    {
        // MoreLife and LessLife are exact opposites for the same threshold: with MoodValue 50 and
        // threshold 50, MoreLife passes and LessLife fails.
        return MonoSingleton<DataManager>.GetSingleton().PlayerData.MoodValue >= TrageNum[0];
    }
    private bool LessLife(List<int> TrageNum, List<int> param2)
    {
        return MonoSingleton<DataManager>.GetSingleton().PlayerData.MoodValue < TrageNum[0];
    }
    private bool MoreWork(List<int> TrageNum, List<int> param2)
    {
        // The threshold packs a work ID and a year count: the last decimal digit is the count and
        // the remaining digits are the ID. Example: 1013 gives ID "101" and count 3, passing when
        // DicWorkPlan["101"] is at least 3. Only counts from 0 to 9 fit.
        string IntToStr = TrageNum[0].ToString();
        int Year = int.Parse( IntToStr[IntToStr.Length-1].ToString());
        string ID = IntToStr.Substring(0, IntToStr.Length - 1);
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.DicWorkPlan[ID] >= Year)
        {
            return true;
        }
        else
            return false;

       
    }

    private bool MoreFood(List<int> TrageNum, List<int> param2)
    {
        // Compares the current food ID numerically with the threshold, inclusively; MoreCloth and
        // MoreHouse do the same with clothes and house IDs.
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.CurrentFoodID >= TrageNum[0])
        {
            return true;
        }
        else
            return false;

    }
    private bool MoreCloth(List<int> TrageNum, List<int> param2)
    {
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.CurrentClothesID >= TrageNum[0])
        {
            return true;
        }
        else
            return false;
    }
    private bool MoreHouse(List<int> TrageNum, List<int> param2)
    {
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.CurrentHouseID >= TrageNum[0])
        {
            return true;
        }
        else
            return false;

    }
    #endregion

    #region 设置Buffer处理事件
    private void BuffAddHappyDo(int value)
    {

    }
    private void BuffAddLifeDo(int value)
    {

    }
    private void BuffAddMoneyRankDo(int value)
    {

    }
    private void BuffAddMoneyDo(int value)
    {

    }
    private void BuffAddGambleRankDo(int value)
    {

    }
    #endregion

    #region UIText 印象加成，事件按键处理，点击按键开启UI获得此印象
    public void MoneyMoreThanBTdo(List<int> lis)
    {

    }

    public void FoodMoreThanBTdo(List<int> lis)
    {
        // Opens the dining panel, then shows food entry lis[0] with its index and the total row
        // count from FoodManager; HouseMoreThanBTdo follows the same steps with HouseManager.
        SingletonBase<UIManager>.GetSingleton().OpenPanel<DiningTablePage>();
        FoodManager fm = MonoSingleton<FoodManager>.GetSingleton();
        SingletonBase<UIManager>.GetSingleton().GetScript<DiningTablePage>().Show(fm.GetSingleRow(lis[0]), fm.GetIndex(lis[0]), fm.GetDataSumCount());
    }
    public void ClothesMoreThanBTdo(List<int> lis)
    {
        SingletonBase<UIManager>.GetSingleton().OpenPanel<ClothChoosePanel>();
        // The clothes ID is turned into a position through ClothPage.CheckIDs, a different script
        // from the panel just opened, and that position selects the item in ClothChoosePanel.
        int index = SingletonBase<UIManager>.GetSingleton().GetScript<ClothPage>().CheckIDs[lis[0]];
        SingletonBase<UIManager>.GetSingleton().GetScript<ClothChoosePanel>().SetCurrentIndex(index);
    }
    public void HouseMoreThanBTdo(List<int> lis)
    {
        SingletonBase<UIManager>.GetSingleton().OpenPanel<HouseChoosePanel>();
        HouseManager hm = MonoSingleton<HouseManager>.GetSingleton();
        SingletonBase<UIManager>.GetSingleton().GetScript<HouseChoosePanel>().Show(hm.GetSingleRow(lis[0]), hm.GetIndex(lis[0]), hm.GetDataSumCount());
    }
    /// <summary>
    /// 执行按钮
    /// </summary>
    /// <param name="key"></param>
    /// <param name="lis"></param>
    public static void GetBTdo(int key,List<int> lis)
    {
        // Keys with no registered button action are ignored without any log.
        var T = SingletonBase<ConditionFunc>.GetSingleton();
        if(T.m_UIButtonDo.ContainsKey((ConditionType)key))
            T.m_UIButtonDo[(ConditionType)key](lis);
    }

    public string MoneyMoreThanStr(List<int> value)
    {
        // Coins are formatted by Utils.CoinToUnitCoin; the Food, Clothes and House variants below
        // look the ID up in their data tables and return the item name.
        return "账户金币高于" + Utils.CoinToUnitCoin(value[0]);
    }
    public string FoodMoreThanStr(List<int> value)
    {
        return Food.Instance[value[0]].FoodName;
    }
    public string ClothesMoreThanStr(List<int> value)
    {
        return Clothes.Instance[value[0]].ClothesName;
    }
    public string HouseMoreThanStr (List<int> value)
    {
        return House.Instance[value[0]].HouseName;
    }
    /// <summary>
    /// 印象文本
    /// </summary>
    /// <param name="key"></param>
    /// <param name="lis"></param>
    /// <returns></returns>
    public static string GetTextMessage(int key,List<int> lis)
    {
        var T = SingletonBase<ConditionFunc>.GetSingleton();
        if (T.m_UIText.ContainsKey((ConditionType)key))
            return T.m_UIText[(ConditionType)key](lis);
        // Unregistered types return this fixed message instead of throwing.
        return "没有这个索引值";
    }

    #endregion

    #region 判断部分
    /// <summary>
    /// 判定成功数量
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static int GetSuccessCount(Dictionary<int, List<int>> param)
    {
        // Counts satisfied entries without stopping early. Example: {MoneyMoreThan:[100],
        // FoodMoreThan:[3]} with 150 coins and food ID 2 gives 1. Unregistered types count as
        // failures and log an error.
        int Value = 0;
        foreach (KeyValuePair<int, List<int>> item in param)
        {
            if (Invoke(item.Key, item.Value,null))
            {
                Value++;
            }
        }
        return Value;
    }

    /// <summary>
    /// 分支事件判定 必须全部都满足
    /// </summary>
    /// <param name="param"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public static bool Invoke(Dictionary<int, List<int>> param, List<int> param2 = null)
    {
        // Stops at the first failing entry; an empty dictionary returns true.
        foreach (KeyValuePair<int, List<int>> item in param)
        {
            if (!Invoke(item.Key, item.Value, param2))
                return false;
        }
        return true;
    }
    /// <summary>
    /// 按钮事件判定 必须全部都满足
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static bool InvokeBack(Dictionary<int, List<int>> param)
    {
        // Unlike the overload above, every entry is evaluated even after a failure, so each
        // unregistered type logs its error; an empty dictionary passes.
        int f = 0;
        foreach (KeyValuePair<int, List<int>> item in param)
        {
            // MoneyMoreThan is skipped here, so money never blocks the button.
            if (item.Key == (int)ConditionType.MoneyMoreThan)
                continue;
            if (!Invoke(item.Key, item.Value))
                f++;
        }
        if (f > 0)
            return false;
        else
            return true;
    }

    /// <summary>
    /// 条件判定
    /// </summary>
    /// <param name="type"></param>
    /// <param name="param"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public static bool Invoke(int type, List<int> param, List<int> param2 = null)
    {
        // The cast has no range check; an ID outside the enum reaches the lookup below and fails
        // there.
        return Invoke((ConditionType)type, param, param2);
    }

    /// <summary>
    /// 条件判定
    /// </summary>
    /// <param name="key"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public static bool Invoke(ConditionType type, List<int> param, List<int> param2 = null)
    {
        // Unregistered types log an error and fail, and that includes the buff types, which are
        // held only in m_BuffDic.
        var T = SingletonBase<ConditionFunc>.GetSingleton();
        if (!T.m_ConditionActionDic.ContainsKey(type))
        {
            Debug.LogError(" 没有改类型事件 : " + type.ToString());
            return false;
        }

        return T.m_ConditionActionDic[type](param, param2);
    }
    #endregion
}
