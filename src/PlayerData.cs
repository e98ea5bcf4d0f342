/*
 * Holds one player's serialized game state: money flows, a simulated calendar clock, mood and
 * happiness values, current job, house, clothes and food, selected items and gifts, and progress
 * tables keyed by config row id. CreatOneInit rebuilds the progress tables from the config
 * singletons and resets the clock, and SetDateTim then derives the first and death dates from that
 * clock. Income and expense setters feed GetZhuanQuMoney, whose net result AddMyAllMoney applies
 * to the balance scaled by RedFaceAddMoneyBuff. Timed entries are two-slot arrays of start and end
 * timestamps compared against m_MyTimeLong.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家数据
/// </summary>
[Serializable]
public class PlayerData
{
    //初次进入游戏判断
    [SerializeField]
    protected string m_FirstLoadGame = "First";
    //玩家名字
    [SerializeField]
    protected string m_PlayerName = "";
    //玩家当前剧情
    [SerializeField]
    public bool JuQing = true;

    //玩家收入
    [SerializeField]
    protected int m_ShouRuMoney;
    //玩家当前拥有资金
    [SerializeField]
    protected int m_MyAllMoney = 5000000;
    //玩家工作收入
    [SerializeField]
    private int m_WorkMoney;
    //玩家兼职收入
    [SerializeField]
    private int m_ByWorkMoney;
    //玩家支出
    [SerializeField]
    protected int m_ZhiChuMoney;
    /// <summary>
    /// Each expense field below is written as a negative number by its private setter, so summing
    /// them in GetZhiChuMoney yields total outflow as a negative value.
    /// </summary>
    [SerializeField]
    //玩家房产支出
    protected int m_HouseZhiChuMoney;
    [SerializeField]
    //玩家衣服支出
    protected int m_ClothesZhiChuMoney;
    [SerializeField]
    //玩家红颜礼物支出
    protected int m_RedFaceZhiChuMoney;
    [SerializeField]
    //玩家道具支出
    protected int m_ItemZhiChuMoney;
    [SerializeField]
    //玩家礼物支出
    protected int m_GiftZhiChuMoney;
    [SerializeField]
    //玩家食物支出
    protected int m_FoodZhiChuMoney;
    //玩家人生转去
    [SerializeField]
    protected int m_ZhuanQuMoney;

    /// <summary>
    /// Both event rates start at 0.05 and, within this class, change only by +0.01 per Add call,
    /// with no upper cap.
    /// </summary>
    [SerializeField]
    private float m_ClickEventRank = 0.05f;
    [SerializeField]
    private float m_TimeEventRank = 0.05f;


    //玩家心情值
    [SerializeField]
    protected int m_MoodValue;
    //玩家消耗心情值
    [SerializeField]
    protected int m_ExpendMoodValue;
    //玩家快乐值
    [SerializeField]
    protected int m_HappyValue;
    //玩家消耗快乐值
    [SerializeField]
    protected int m_ExpendHappyValue;
    //玩家当前时间Long
    [SerializeField]
    protected long m_MyTimeLong;
    //玩家第一次时间Long
    [SerializeField]
    protected long m_MyFirstTimeData;
    //玩家死亡时间Long
    [SerializeField]
    protected long m_MyDieTimeData;
    //玩家开始年龄 18岁开始
    public int StartYear
    {
        get
        {
            return 18;
        }
    }
    //玩家生命长度
    public int LifeYearLong
    {
        // Used to place the death date 69 years after the first date (LifeYearLong - 1) and as the
        // divisor in GetYearFloat.
        get
        {
            return 70;
        }
    }

    public float ClickEventRank
    {
        get
        {
            return m_ClickEventRank;
        }
    }
    public void AddClickEventRank()
    {
        // Float accumulation is not exact: five calls give roughly 0.10, not necessarily exactly
        // 0.1.
        m_ClickEventRank += 0.01f;
    }
    public float TimeEventRank
    {
        get
        {
            return m_TimeEventRank;
        }
    }
    public void AddTimeEventRank()
    {
        m_TimeEventRank += 0.01f;
    }

    //玩家选择的连锁建筑
    private BuildType m_buildType;
    /// <summary>
    /// Set only by SetBuildType; unlike most fields here, neither this nor m_buildType carries
    /// [SerializeField].
    /// </summary>
    private string m_buildName;

    //玩家工作ID
    [SerializeField]
    protected int m_CurrentWorkID;
    //玩家工作满到期
    [SerializeField]
    protected float m_WorkFillFull;
    //玩家兼职ID
    [SerializeField]
    protected List<int> m_CurrentByWorkID = new List<int>();

    //玩家拥有房产ID
    [SerializeField]
    protected int m_CurrentHouseID;
    //玩家拥有衣服ID
    [SerializeField]
    protected int m_CurrentClothesID = 13001;
    //玩家拥有食物ID
    [SerializeField]
    protected int m_CurrentFoodID;

    //玩家选中道具ID
    [SerializeField]
    protected int m_CurrentSelectItemID;
    //玩家选中礼物ID
    [SerializeField]
    protected int m_CurrentSelectGiftID;

    //工作玩家进度记录
    [SerializeField]
    protected Dictionary<string, int> m_DicWorkPlan = new Dictionary<string, int>();

    //道具玩家进度记录
    [SerializeField]
    protected Dictionary<string, long[]> m_DicItemPlan = new Dictionary<string, long[]>();
    //玩家拥有道具列表
    [SerializeField]
    protected List<int> m_ItemList = new List<int>();

    //礼物玩家进度记录
    [SerializeField]
    protected Dictionary<string, long[]> m_DicGiftPlan = new Dictionary<string, long[]>();
    //玩家拥有礼物计数器
    [SerializeField]
    protected Dictionary<string, int> m_DicGiftCount = new Dictionary<string, int>();

    //生命值玩家进度记录
    [SerializeField]
    protected Dictionary<string, long[]> m_DicLifePlan = new Dictionary<string, long[]>();
    //心情值玩家进度记录
    [SerializeField]
    protected Dictionary<string, long[]> m_DicHappyPlan = new Dictionary<string, long[]>();

    //玩家死亡判断
    [SerializeField]
    protected bool m_IsDie = false;

    //任务完成情况记录
    [SerializeField]
    protected Dictionary<string, bool> m_IsTaskDo = new Dictionary<string, bool>();


    //私聊不同神话人物聊天记录
    [SerializeField]
    protected Dictionary<string, List<string>> m_ChatFlowPlan = new Dictionary<string, List<string>>();

    /// <summary>
    /// Build types grouped by CreatBuildInit run from 1 through this value, giving keys 1 to 5.
    /// </summary>
    int BuildCount = 5;
    /// <summary>
    /// Stays null until CreatBuildInit runs, so AllWorkDic returns null before that.
    /// </summary>
    protected Dictionary<int, List<WorkRow>> m_AllWorkDic;//存储工作数据
    //玩家历史最贵物品记录
    [SerializeField]
    protected Dictionary<string, MaxGoods> m_DicMaxGoods = new Dictionary<string, MaxGoods>();
    /// <summary>
    /// One record per GoodsType name: the highest id seen and the formatted game date when it was
    /// recorded.
    /// </summary>
    [Serializable]
    public class MaxGoods
    {
        [SerializeField]
        public string TimeData;
        [SerializeField]
        public int MaxValue;
    }

    /// <summary>
    /// Multiplies the net amount in AddMyAllMoney; the default of 1 leaves it unscaled, and nothing
    /// in this class changes it.
    /// </summary>
    [SerializeField]
    private float m_RedFaceAddMoneyBuff = 1;
    [SerializeField]
    //玩家红颜数据
    protected Dictionary<string, RedFaceData> m_DicRedFaces = new Dictionary<string, RedFaceData>();

    /// <summary>
    /// Level starts at 1, and experience returns to zero on each level-up.
    /// </summary>
    [Serializable]
    public class RedFaceData
    {
        [SerializeField]
        private int m_Level = 1;
        [SerializeField]
        private int m_Experience;

        public int Experience
        {
            get
            {
                return m_Experience;
            }
        }

        public int Level
        {
            get
            {
                return m_Level;
            }
        }

        /// <summary>
        /// Adds count and levels up at most once per call when the total reaches CurrentExpMax,
        /// discarding any surplus. Example: experience 80, count 50, max 100 gives 130/100 = 1, so
        /// experience becomes 0 and level rises by one; count 250 from 0 still yields only one
        /// level.
        /// </summary>
        public void MathExperience(int count, int CurrentExpMax)
        {
            m_Experience += count;
            // For a positive CurrentExpMax this floor test is the same as m_Experience >=
            // CurrentExpMax.
            if (Mathf.FloorToInt((float)m_Experience / CurrentExpMax) >= 1)
            {
                m_Experience = 0;
                m_Level += 1;
            }
        }

    }


    public float RedFaceAddMoneyBuff
    {
        get
        {
            return m_RedFaceAddMoneyBuff;
        }
    }
    public Dictionary<string, RedFaceData> DicRedFaces
    {
        get
        {
            return m_DicRedFaces;
        }
    }
    public Dictionary<string, MaxGoods> DicMaxGoods
    {
        get
        {
            return m_DicMaxGoods;
        }
    }


    //添加一位红颜数据
    public void AddRedFace(string key)
    {
        // Repeated calls with the same key keep the existing data, so progress is never reset
        // here.
        if (!m_DicRedFaces.ContainsKey(key))
        {
            m_DicRedFaces.Add(key, new PlayerData.RedFaceData());
        }
    }

    //获取已拥有红颜数据
    public RedFaceData GetRedFaceData(string key)
    {
        // Returns null after logging when the key was never added, so callers must check the
        // result.
        if (m_DicRedFaces.ContainsKey(key))
        {
            return m_DicRedFaces[key];
        }
        Debug.LogError("没有拥有该红颜，请检查");
        return null;
    }

    //创建时第一次初始化，游戏里缓冲期间初始化，玩家选择连锁
    public void CreatOneInit()
    {
        // Each table is replaced outright, so any earlier work, item, gift, life or happiness
        // progress is lost.
        DicWorkPlanInit(Work.Instance.GetAllRows());
        DicItemPlanInit(BaiBaoProp.Instance.GetAllRows());
        DicGiftPlanInit(Gift.Instance.GetAllRows());
        LifeDatasInit(Life.Instance.GetAllRows());
        HappyDatasInit(Happy.Instance.GetAllRows());
        // The clock starts at 1 January of year 1, which GetDataTime displays as year 0.
        m_MyTimeLong = Utils.DateTimeToUnixTimestamp(new DateTime(1, 1, 1));
    }

    /// <summary>
    /// 创建游戏时初始化连锁商店工作记录
    /// </summary>
    public void CreatBuildInit()
    {
        // Every key from 1 to BuildCount is created even when no row matches, and rows whose
        // WorkBuildType is outside that range are left out. Example: rows of types 1, 1, 3 give
        // {1:[a,b], 2:[], 3:[c], 4:[], 5:[]}.
        m_AllWorkDic = new Dictionary<int, List<WorkRow>>();
        Dictionary<int, WorkRow> allWork = Work.Instance.GetAllRows();
        List<WorkRow> temp = new List<WorkRow>();
        for (int i = 1; i < BuildCount + 1; i++)
        {
            temp = new List<WorkRow>();
            foreach (WorkRow wo in allWork.Values)
            {
                if (wo.WorkBuildType == i)
                {
                    temp.Add(wo);
                }
            }
            m_AllWorkDic.Add(i, temp);
        }
    }



    public void ChangeFirstLoadGame()
    {
        // Nothing in this class sets the marker back to "First".
        m_FirstLoadGame = "NoFirst";
    }
    public void SetPlayerName(string name)
    {
        m_PlayerName = name;
    }

    /// <summary>
    /// 创建游戏时设置
    /// </summary>
    public void SetDateTim()
    {
        // Reads m_MyTimeLong, so the clock must already be set, as CreatOneInit does. Example: a
        // first date in year 1 gives a death date in year 70.
        m_MyFirstTimeData = m_MyTimeLong;
        DateTime dTime = Utils.UnixTimestampToDateTime(m_MyTimeLong);
        m_MyDieTimeData = Utils.DateTimeToUnixTimestamp(dTime.AddYears(LifeYearLong - 1));

    }

    /// <summary>
    /// unix转换date时间
    /// </summary>
    public DateTime MyUnixTimesToDate()
    {
        return Utils.UnixTimestampToDateTime(m_MyTimeLong);
    }

    /// <summary>
    /// 天增加
    /// </summary>
    public void AddDateTim()
    {
        // Adds one to the raw timestamp; which calendar step that is depends on how Utils converts
        // timestamps.
        m_MyTimeLong += 1;
    }
    /// <summary>
    /// 获取时间
    /// </summary>
    public string GetDataTime()
    {
        DateTime dTime = Utils.UnixTimestampToDateTime(m_MyTimeLong);
        // Subtracting one makes year 1 display as 0, and the format pads month and day, e.g.
        // "0年01月01日".
        return (dTime.Year - 1).ToString() + "年" + dTime.ToString("MM月dd日");
    }
    /// <summary>
    /// 获取年龄
    /// </summary>
    public int GetYear()
    {
        DateTime dTime = MyUnixTimesToDate();
        DateTime StartdTime = Utils.UnixTimestampToDateTime(m_MyFirstTimeData);
        // Counts calendar-year boundaries, not full years. Example: a first date in December of
        // year 1 and a current date in January of year 2 already give 18 + 1 = 19.
        return StartYear + (dTime.Year - StartdTime.Year);
    }

    /// <summary>
    /// 获取年龄float
    /// </summary>
    public float GetYearFloat()
    {
        // Age over lifespan, capped at 1. Example: age 35 gives 0.5, any age of 70 or more gives
        // 1, and the starting age of 18 gives about 0.257.
        float ageRatio = (float)GetYear() / LifeYearLong;
        if (ageRatio >= 1)
        {
            return 1;
        }
        return ageRatio;
    }
    /// <summary>
    /// 是否日期为1
    /// </summary>
    public bool IsDayOne()
    {
        if (MyUnixTimesToDate().Day == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否月份为1
    /// </summary>
    public bool IsMonOne()
    {
        // True on every day of January, not only on its first day.
        if (MyUnixTimesToDate().Month == 1)
        {
            return true;
        }
        return false;
    }

    public void SetDie()
    {
        // Nothing in this class clears the flag.
        m_IsDie = true;
    }

    public void AddLifeValue(int count)
    {
        // Adds to m_MoodValue and caps it at 100; only the upper bound is enforced, so a negative
        // count can take it below zero.
        m_MoodValue += count;
        if (m_MoodValue >= 100)
        {
            m_MoodValue = 100;
        }
    }
    public void AddHappyValue(int count)
    {
        // Same rule as AddLifeValue, applied to m_HappyValue.
        m_HappyValue += count;
        if (m_HappyValue >= 100)
        {
            m_HappyValue = 100;
        }
    }


    private void SetFoodZhiChuMoney(int Count)
    {
        // Each expense setter negates its input. Example: SetFoodZhiChuMoney(500) stores -500.
        m_FoodZhiChuMoney = -Count;
    }
    private void SetRedFaceZhiChuMoney(int Count)
    {
        m_RedFaceZhiChuMoney = -Count;
    }
    private void SetClothesZhiChuMoney(int Count)
    {
        m_ClothesZhiChuMoney = -Count;
    }
    private void SetHouseZhiChuMoney(int Count)
    {
        m_HouseZhiChuMoney = -Count;
    }
    private void SetItemZhiChuMoney(int Count)
    {
        m_ItemZhiChuMoney = -Count;
    }
    private void SetGiftZhiChuMoney(int Count)
    {
        m_GiftZhiChuMoney = -Count;
    }
    private void SetWorkMoney(int Count)
    {
        // Overwrites the main job income, since only one main job is held at a time.
        m_WorkMoney = Count;
    }
    public void SubtractMoney(int Count)
    {
        // Unlike AddMyAllMoney, SubtractMoney and AddMoney do not clamp the balance at zero.
        m_MyAllMoney -= Count;
    }
    public void AddMoney(int Count)
    {
        m_MyAllMoney += Count;
    }
    private void SetByWorkMoney(int Count)
    {
        // Accumulates rather than assigns, so it keeps the running total of held part-time jobs;
        // callers pass a negative WorkMake to drop one.
        m_ByWorkMoney += Count;
    }
    public void AddMyAllMoney()
    {
        // Reading ZhuanQuMoney recomputes the net amount, and the cast truncates toward zero.
        // Example: a net of 1500 with buff 1.5 adds 2250, and a net of -101 with buff 1.5 gives
        // -151.5, which becomes -151.
        m_MyAllMoney += (int)(ZhuanQuMoney * RedFaceAddMoneyBuff);
        // The balance is floored at zero after applying the net amount.
        if (m_MyAllMoney < 0)
        {
            m_MyAllMoney = 0;
        }
    }

    public string FirstLoadGame
    {
        get
        {
            return m_FirstLoadGame;
        }
    }
    public string PlayerName
    {
        get
        {
            return m_PlayerName;
        }
    }
    public int MyAllMoney
    {
        get
        {
            return m_MyAllMoney;
        }
    }
    public int ShouRuMoney
    {
        get
        {
            return m_ShouRuMoney;
        }
    }
    public int WorkMoney
    {
        get
        {
            return m_WorkMoney;
        }
    }
    public int ByWorkMoney
    {
        get
        {
            return m_ByWorkMoney;
        }
    }
    public int ZhiChuMoney
    {
        get
        {
            return m_ZhiChuMoney;
        }
    }
    public int HouseZhiChuMoney
    {
        get
        {
            return m_HouseZhiChuMoney;
        }
    }
    public int ClothesZhiChuMoney
    {
        get
        {
            return m_ClothesZhiChuMoney;
        }
    }
    public int RedFaceZhiChuMoney
    {
        get
        {
            return m_RedFaceZhiChuMoney;
        }
    }
    public int BaiBaoZhiChuMoney
    {
        get
        {
            // Both parts are stored negative, so this sum is also zero or negative.
            return ItemZhiChuMoney + GiftZhiChuMoney;
        }
    }
    public int ItemZhiChuMoney
    {
        get
        {
            return m_ItemZhiChuMoney;
        }
    }
    public int GiftZhiChuMoney
    {
        get
        {
            return m_GiftZhiChuMoney;
        }
    }
    public int FoodZhiChuMoney
    {
        get
        {
            return m_FoodZhiChuMoney;
        }
    }
    public int ZhuanQuMoney
    {
        get
        {
            // Every read recomputes the net amount and refreshes the cached m_ShouRuMoney and
            // m_ZhiChuMoney as a side effect.
            return GetZhuanQuMoney();
        }
    }
    public int MoodValue
    {
        get
        {
            return m_MoodValue;
        }
    }
    public int ExpendMoodValue
    {
        get
        {
            return m_ExpendMoodValue;
        }
    }
    public int HappyValue
    {
        get
        {
            return m_HappyValue;
        }
    }
    public int ExpendHappyValue
    {
        get
        {
            return m_ExpendHappyValue;
        }
    }
    public long MyTimeLong
    {
        get
        {
            return m_MyTimeLong;
        }
    }
    public long MyFirstTimeData
    {
        get
        {
            return m_MyFirstTimeData;
        }
    }
    public long MyDieTimeData
    {
        get
        {
            return m_MyDieTimeData;
        }
    }
    int GetShouRuMoney()
    {
        // The assignment caches the sum, so the ShouRuMoney getter is only current after this
        // runs.
        return m_ShouRuMoney = WorkMoney + ByWorkMoney;
    }
    /// <summary>
    /// Adds the stored negative expenses and caches the total in m_ZhiChuMoney, which the
    /// ZhiChuMoney getter returns until the next recompute.
    /// </summary>
    int GetZhiChuMoney()
    {
        //房子支出+衣服支出+红颜支出+百宝支出+食物支出
        return m_ZhiChuMoney = HouseZhiChuMoney + ClothesZhiChuMoney + RedFaceZhiChuMoney + BaiBaoZhiChuMoney + FoodZhiChuMoney;
    }
    //获取转区
    public int GetZhuanQuMoney()
    {
        // Net money is income plus negative expenses. Example: work 3000, part-time 1000, house
        // 2000 and food 500 give 4000 + (-2500) = 1500.
        return GetShouRuMoney() + GetZhiChuMoney();
    }


    /// <summary>
    /// 存储玩家选中连锁类型
    /// </summary>
    public BuildType buildType
    {
        get
        {
            return m_buildType;
        }
    }
    public string buildName
    {
        get
        {
            return m_buildName;
        }
    }
    /// <summary>
    /// 设置玩家选中连锁类型
    /// </summary>
    public void SetBuildType(BuildType bt)
    {
        m_buildType = bt;
        // Maps each of the five listed types to a fixed display name.
        switch (bt)
        {
            case BuildType.TianMao:
                m_buildName = "天 喵 衣 馆";
                break;
            case BuildType.ShunFen:
                m_buildName = "顺 丰 镖 局";
                break;
            case BuildType.XiaoMi:
                m_buildName = "小 米 食 府";
                break;
            case BuildType.LuBan:
                m_buildName = "鲁 班 馆";
                break;
            case BuildType.DongFan:
                m_buildName = "东 方 私 塾";
                break;

            // Any other value leaves m_buildName as it was, while m_buildType is still updated.
            default:
                break;
        }
    }


    /// <summary>
    /// The id of the new item is compared with the recorded one, and the record is stored when
    /// there is none yet or the new id is greater, so it keeps the highest id ever held.
    /// </summary>
    public void SetMaxGoods(GoodsType Kye, int id, int CurrentID)
    {
        // The enum name is the dictionary key, so each GoodsType keeps one record.
        string key = Kye.ToString();

        // If the dictionary is null, it is recreated before any lookup.
        if (m_DicMaxGoods == null)
        {
            m_DicMaxGoods = new Dictionary<string, MaxGoods>();
        }

        // The comparison is strict, so an equal id keeps the older date. Example: with 5 recorded,
        // 5 changes nothing and 7 replaces the record.
        if (!m_DicMaxGoods.ContainsKey(key) || CurrentID > m_DicMaxGoods[key].MaxValue)
        {
            MaxGoods mw = new MaxGoods();
            mw.MaxValue = CurrentID;
            mw.TimeData = GetDataTime();
            if (m_DicMaxGoods.ContainsKey(key))
            {
                m_DicMaxGoods[key] = mw;
            }
            else
            {
                m_DicMaxGoods.Add(key, mw);
            }
        }
    }

    /// <summary>
    /// 清除当前工作
    /// </summary>
    public void ClearCurrentWork()
    {
        // Leaves the max-goods record and the DicWorkPlan progress untouched.
        m_CurrentWorkID = 0;
        m_WorkMoney = 0;
    }

    /// <summary>
    /// 设置当前玩家工作工作
    /// </summary>
    public void SetCurrentWork(WorkRow wr)
    {
        // The record is checked before the current id is overwritten, and WorkMake replaces the
        // main job income.
        SetMaxGoods(GoodsType.GoodWork, m_CurrentWorkID, wr.Index);
        m_CurrentWorkID = wr.Index;
        SetWorkMoney(wr.WorkMake);
    }
    /// <summary>
    /// 设置当前玩家房产
    /// </summary>
    public void SetCurrentHouse(HouseRow hr)
    {
        // Same order as SetCurrentWork; HouseExpend is stored negative.
        SetMaxGoods(GoodsType.GoodsHouse, m_CurrentHouseID, hr.ID);
        m_CurrentHouseID = hr.ID;
        SetHouseZhiChuMoney(hr.HouseExpend);

    }
    //设置当前玩家衣服
    public void SetCurrentClothes(ClothesRow cr)
    {
        // Same pattern for clothes, starting from the default clothes id.
        SetMaxGoods(GoodsType.GoodClothes, m_CurrentClothesID, cr.Index);
        m_CurrentClothesID = cr.Index;
        SetClothesZhiChuMoney(cr.ClothesExpend);
    }
    /// <summary>
    /// 设置当前玩家食物
    /// </summary>
    public void SetCurrentFood(FoodRow fr)
    {
        // Same pattern for food; FoodExpend is stored negative.
        SetMaxGoods(GoodsType.GoodFood, m_CurrentFoodID, fr.Index);
        m_CurrentFoodID = fr.Index;
        SetFoodZhiChuMoney(fr.FoodExpend);
    }
    /// <summary>
    /// 设置当前玩家选中道具
    /// </summary>
    public void SetCurrentSelectItem(BaiBaoPropRow bbpr)
    {
        m_CurrentSelectItemID = bbpr.Index;
        // Selecting restarts the item's timer from the current clock.
        DicItemPlanAdd(bbpr);
    }
    /// <summary>
    /// 设置当前玩家选中礼物
    /// </summary>
    public void SetCurrentSelectGift(GiftRow giftRow)
    {
        m_CurrentSelectGiftID = giftRow.Index;
        DicGiftPlanAdd(giftRow);
    }
    //返还道具
    public void ClearSelectItem(BaiBaoPropRow BBPR)
    {
        // Returns the item by appending its id to m_ItemList; the timer entry in DicItemPlan is
        // left as it was.
        m_CurrentSelectItemID = 0;
        Debug.Log("清空选中道具");
        AddItem(BBPR.Index);
    }
    //返还礼物
    public void ClearSelectGift()
    {
        m_CurrentSelectGiftID = 0;
        Debug.Log("清空选中礼物");
    }
    /// <summary>
    /// 道具时间判断，如果时间到了，调用回调然后保存时间到等于定时时间
    /// </summary>
    public void AddSeletItemTime(Action action)
    {
        // Slot 0 is the start and slot 1 the end; the indexer throws if the selected id is not a
        // key in DicItemPlan.
        if (CurrentSelectItemID != 0)//当前是否有选中道具
        {
            //开始时间不等于到期时间，表示道具仍在使用中
            if (DicItemPlan[CurrentSelectItemID.ToString()][0] != DicItemPlan[CurrentSelectItemID.ToString()][1])
            {
                Debug.Log("1");
                //如果当前系统时间大于等于这个道具的到期时间
                if (MyTimeLong >= DicItemPlan[CurrentSelectItemID.ToString()][1])
                {
                    // Setting the start equal to the end marks the entry finished, so the callback
                    // fires once per selection and later calls skip it.
                    DicItemPlan[CurrentSelectItemID.ToString()][0] = DicItemPlan[CurrentSelectItemID.ToString()][1];
                    action();
                }
            }
        }
    }
    /// <summary>
    /// Mirrors AddSeletItemTime on DicGiftPlan and logs through LogError on every active check.
    /// </summary>
    public void AddSeletGiftTime(Action action)
    {
        if (CurrentSelectGiftID != 0)
        {
            if (DicGiftPlan[CurrentSelectGiftID.ToString()][0] != DicGiftPlan[CurrentSelectGiftID.ToString()][1])
            {
                Debug.LogError("==>AddSeletGiftTime");
                if (MyTimeLong >= DicGiftPlan[CurrentSelectGiftID.ToString()][1])
                {
                    DicGiftPlan[CurrentSelectGiftID.ToString()][0] = DicGiftPlan[CurrentSelectGiftID.ToString()][1];
                    action();
                }
            }
        }
    }

    //初始化 工作映射
    public void DicWorkPlanInit(Dictionary<int, WorkRow> rows)
    {
        // Replaces the table with zero counts for every work row id; keys come from distinct ints,
        // so Add cannot collide.
        m_DicWorkPlan = new Dictionary<string, int>();
        Debug.Log("工作进度数据初始化");
        foreach (var item in rows.Keys)
        {
            m_DicWorkPlan.Add(item.ToString(), 0);
        }
    }

    /// <summary>
    /// 工作映射添加工作时长
    /// </summary>
    public void AddWorkData()
    {
        // Adds one unit of progress to the main job and to each part-time job; an absent main-job
        // key is logged.
        if (CurrentWorkID != 0)
        {
            if (m_DicWorkPlan.ContainsKey(CurrentWorkID.ToString()))
            {
                m_DicWorkPlan[CurrentWorkID.ToString()]++;
            }
            else
            {
                Debug.LogError("当前工作进度没有这个KEY");
            }
        }

        if (m_CurrentByWorkID.Count != 0)
        {
            for (int i = 0; i < m_CurrentByWorkID.Count; i++)
            {
                // Part-time ids absent from the table are skipped silently.
                if (m_DicWorkPlan.ContainsKey(m_CurrentByWorkID[i].ToString()))
                {
                    m_DicWorkPlan[m_CurrentByWorkID[i].ToString()]++;
                }
            }
        }
    }
    /// <summary>
    /// 外部获取当前工作时间
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int GetWorkTime(int ID)
    {
        // The indexer throws KeyNotFoundException for an id that is not in the table.
        return m_DicWorkPlan[ID.ToString()];
    }

    public int CurrentWorkID
    {
        get
        {
            return m_CurrentWorkID;
        }
    }

    /// <summary>
    /// 设置当月工作时长
    /// </summary>
    /// <returns></returns>
    public float SetDaysInMonth()
    {
        // Days left in the current month, excluding today. Example: day 10 of a 28-day February
        // gives 18, and the last day gives 0.
        m_WorkFillFull = (DateTime.DaysInMonth(MyUnixTimesToDate().Year, MyUnixTimesToDate().Month) - MyUnixTimesToDate().Day);
        return m_WorkFillFull;
    }

    public float WorkFillFull
    {
        get
        {
            return m_WorkFillFull;
        }
    }

    /// <summary>
    /// 获取玩家兼职工作ID
    /// </summary>
    public List<int> CurrentByWorkID
    {
        get
        {
            return m_CurrentByWorkID;
        }
    }

    /// <summary>
    /// 校验白天工作是否已经4份
    /// </summary>
    /// <returns></returns>
    public bool CheckByWorkForFour()
    {
        // Four is the part-time limit used by AddByWork.
        if (m_CurrentByWorkID.Count >= 4)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 白天工作添加兼职工作
    /// </summary>
    /// <param name="wr"></param>
    public void AddByWork(WorkRow wr)
    {
        // A duplicate id is rejected with no change to income.
        if (m_CurrentByWorkID.Contains(wr.Index))
        {
            Debug.LogError("已经拥有这份兼职");
            return;
        }
        if (!CheckByWorkForFour())
        {
            m_CurrentByWorkID.Add(wr.Index);
            SetByWorkMoney(wr.WorkMake);
            return;
        }
        Debug.LogError("兼职满了,排序并提出id最小兼职");
        // When full, the list is sorted ascending and the smallest id is swapped out along with
        // its pay. Example: [7,3,9,5] becomes [3,5,7,9], then 3 is replaced, which leaves the list
        // unsorted.
        m_CurrentByWorkID.Sort();
        SetByWorkMoney(-Work.Instance[m_CurrentByWorkID[0]].WorkMake);
        m_CurrentByWorkID[0] = wr.Index;
        SetByWorkMoney(wr.WorkMake);
    }
    /// <summary>
    /// 白天工作移除兼职工作
    /// </summary>
    /// <param name="ID"></param>
    public void RemoveByWork(int ID)
    {
        // An absent id changes nothing; otherwise its WorkMake is subtracted before removal.
        if (m_CurrentByWorkID.Contains(ID))
        {
            SetByWorkMoney(-Work.Instance[ID].WorkMake);
            m_CurrentByWorkID.Remove(ID);
        }
    }

    public int CurrentClothesID
    {
        get
        {
            return m_CurrentClothesID;
        }
    }
    public int CurrentHouseID
    {
        get
        {
            return m_CurrentHouseID;
        }
    }
    public int CurrentFoodID
    {
        get
        {
            return m_CurrentFoodID;
        }
    }
    public int CurrentSelectItemID
    {
        get
        {
            return m_CurrentSelectItemID;
        }
    }
    public int CurrentSelectGiftID
    {
        get
        {
            return m_CurrentSelectGiftID;
        }
    }

    public Dictionary<string, int> DicWorkPlan
    {
        get
        {
            return m_DicWorkPlan;
        }
    }



    /// <summary>
    /// 道具进度相关
    /// </summary>
    /// <param name="star"></param>
    /// <param name="end"></param>
    /// <returns></returns>

    public int ItemSubtractDay(long star, long end)
    {
        DateTime DT1 = Utils.UnixTimestampToDateTime(end);
        DateTime DT2 = Utils.UnixTimestampToDateTime(star);
        // TimeSpan.Days gives whole days truncated toward zero. Example: 2.7 days gives 2, and an
        // end before the start gives a negative count.
        return DT1.Subtract(DT2).Days;
    }



    //道具初始化 道具映射
    public void DicItemPlanInit(Dictionary<int, BaiBaoPropRow> dic)
    {
        m_DicItemPlan = new Dictionary<string, long[]>();
        Debug.Log("工作道具进度数据初始化");
        foreach (var item in dic.Keys)
        {
            // New entries are [0,0], so start equals end and AddSeletItemTime treats them as
            // inactive.
            m_DicItemPlan.Add(item.ToString(), new long[2]);
        }
    }

    public Dictionary<string, long[]> DicItemPlan
    {
        get
        {
            return m_DicItemPlan;
        }
    }

    /// <summary>
    /// 道具映射添加道具
    /// </summary>
    /// <param name="bbpr"></param>
    public void DicItemPlanAdd(BaiBaoPropRow bbpr)
    {
        if (m_DicItemPlan.ContainsKey(bbpr.Index.ToString()))
        {

            // Start is now and end is now plus PropMon months, so reselecting restarts the span.
            m_DicItemPlan[bbpr.Index.ToString()][0] = m_MyTimeLong;
            m_DicItemPlan[bbpr.Index.ToString()][1] = Utils.AddMonTimeToUnixtTime(m_MyTimeLong, bbpr.PropMon);
        }
        else
        {
            Debug.LogError("当前工作道具进度没有这个KEY");

        }
    }

    public List<int> ItemList
    {
        get
        {
            return m_ItemList;
        }
    }


    public void AddItem(int I)
    {
        // Duplicates are allowed, so the list can hold the same id more than once.
        m_ItemList.Add(I);
    }



    //礼物初始化 礼物映射
    public void DicGiftPlanInit(Dictionary<int, GiftRow> rows)
    {
        // Both gift tables are rebuilt together with the same keys, so every gift starts with a
        // count of 0.
        m_DicGiftPlan = new Dictionary<string, long[]>();
        m_DicGiftCount = new Dictionary<string, int>();
        Debug.Log("礼物进度数据初始化");
        foreach (var item in rows.Keys)
        {
            m_DicGiftPlan.Add(item.ToString(), new long[2]);
            m_DicGiftCount.Add(item.ToString(), 0);
        }
    }



    public Dictionary<string, long[]> DicGiftPlan
    {
        get
        {
            return m_DicGiftPlan;
        }
    }
    public Dictionary<string, int> DicGiftCount
    {
        get
        {
            return m_DicGiftCount;
        }
    }
    //礼物映射添加礼物
    public void DicGiftPlanAdd(GiftRow giftRow)
    {
        if (m_DicGiftPlan.ContainsKey(giftRow.Index.ToString()))
        {
            m_DicGiftPlan[giftRow.Index.ToString()][0] = m_MyTimeLong;
            m_DicGiftPlan[giftRow.Index.ToString()][1] = Utils.AddMonTimeToUnixtTime(m_MyTimeLong, giftRow.GiftMon);
        }
        else
        {
            Debug.LogError("当前礼物进度没有这个KEY");
        }
    }

    /// <summary>
    /// 添加礼物
    /// </summary>
    /// <param name="key"></param>
    public void AddGift(string key)
    {
        if (m_DicGiftCount.ContainsKey(key))
        {
            m_DicGiftCount[key]++;
        }
        else
        {
            Debug.LogError("当前礼物添加没有这个KEY");
        }
    }

    //让全部礼物数量设为99
    public void SetGift()
    {
        // The keys are copied first so the dictionary is not written while it is being enumerated.
        List<string> strs = new List<string>();
        foreach (var item in m_DicGiftCount)
        {
            strs.Add(item.Key);
        }

        for (int i = 0; i < strs.Count; i++)
        {
            m_DicGiftCount[strs[i]] = 99;
        }
    }

    public void SubtractGift(string key)
    {
        if (m_DicGiftCount.ContainsKey(key))
        {
            // Counts never go below zero; a decrement at zero is only logged.
            if (m_DicGiftCount[key] > 0)
            {
                m_DicGiftCount[key]--;
            }
            else
            {
                Debug.LogError("当前礼物数量为空");
            }
        }
        else
        {
            Debug.LogError("当前礼物添加没有这个KEY");
        }
    }




    //生命值初始化 生命值映射
    public void LifeDatasInit(Dictionary<int, LifeRow> rows)
    {
        // Entries start at [0,0], meaning no cooldown is recorded.
        m_DicLifePlan = new Dictionary<string, long[]>();
        Debug.Log("生命进度数据初始化");
        foreach (var item in rows.Keys)
        {
            m_DicLifePlan.Add(item.ToString(), new long[2]);
        }
    }

    public Dictionary<string, long[]> DicLifePlan
    {
        get
        {
            return m_DicLifePlan;
        }
    }

    //生命值映射存储点击数据
    public void SaveModdClickData(string key)
    {
        if (m_DicLifePlan.ContainsKey(key))
        {
            long TimeLong = m_MyTimeLong;
            Debug.Log(TimeLong);
            m_DicLifePlan[key][0] = TimeLong;
            // int.Parse cannot fail here because every key was made by int.ToString; the end is
            // the start plus LifeCD days.
            m_DicLifePlan[key][1] = Utils.AddDayTimeToUnixtTime(TimeLong, Life.Instance[int.Parse(key)].LifeCD);
        }
        else
        {
            Debug.LogError("当前生命进度没有这个KEY");
        }
    }



    //心情值初始化 心情值映射
    public void HappyDatasInit(Dictionary<int, HappyRow> rows)
    {
        m_DicHappyPlan = new Dictionary<string, long[]>();
        Debug.Log("心情进度数据初始化");
        foreach (var item in rows.Keys)
        {
            m_DicHappyPlan.Add(item.ToString(), new long[2]);
        }
    }
    public Dictionary<string, long[]> DicHappyPlan
    {
        get
        {
            return m_DicHappyPlan;
        }
    }
    //心情值映射存储点击数据
    public void SaveHappyClickData(string key)
    {
        if (m_DicHappyPlan.ContainsKey(key))
        {
            long TimeLong = m_MyTimeLong;
            Debug.Log(TimeLong);
            m_DicHappyPlan[key][0] = TimeLong;
            // Same scheme as SaveModdClickData, using HappyCD days.
            m_DicHappyPlan[key][1] = Utils.AddDayTimeToUnixtTime(TimeLong, Happy.Instance[int.Parse(key)].HappyCD);
        }
        else
        {
            Debug.LogError("当前生命进度没有这个KEY");
        }
    }


    /// <summary>
    /// 玩家死亡判断
    /// </summary>
    public bool IsDie
    {
        get
        {
            return m_IsDie;
        }
    }



    /// <summary>
    /// Returns the live dictionary, so callers change this object's state directly.
    /// </summary>
    public Dictionary<string, bool> IsTaskDo
    {
        get
        {
            return m_IsTaskDo;
        }
    }

    public Dictionary<string, List<string>> ChatFlowPlan
    {
        get
        {
            return m_ChatFlowPlan;
        }
    }
    //获取玩家工作数据
    public Dictionary<int, List<WorkRow>> AllWorkDic
    {
        get
        {
            return m_AllWorkDic;
        }
    }



    /// <summary>
    /// Both guide tables start empty, and nothing in this class writes to them.
    /// </summary>
    [SerializeField]
    protected Dictionary<string, int> m_GuideData = new Dictionary<string, int>();
    public Dictionary<string, int> GuideData
    {
        get
        {
            return m_GuideData;
        }
    }

    [SerializeField]
    protected Dictionary<string, int> m_GuideOtherData = new Dictionary<string, int>();
    public Dictionary<string, int> GuideOtherData
    {
        get
        {
            return m_GuideOtherData;
        }
    }
}
