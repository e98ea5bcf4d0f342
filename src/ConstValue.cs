using UnityEngine;

/// <summary>
/// 常量值
/// </summary>
public static class ConstValue
{
    /// <summary>
    /// Ui统一存放路径
    /// </summary>
    public const string UIPrefabsPath = "Prefabs/UIPrefabs/";
    /// <summary>
    /// ui图片存放的统一路径
    /// </summary>
    public const string UIiconPath = "UI/";
    /// <summary>
    /// 图集的统一路径
    /// </summary>
    public const string AtlasPath = "Atlas/";

    /// <summary>
    /// 玩具道具存放路径
    /// </summary>
    public const string ItemDragonPath = "Prefabs/BeautyRoles/";
    /// <summary>
    /// 换装模型存放的跟路径
    /// </summary>
    public const string ClothesModelPath = "Prefabs/Roles/";
    /// <summary>
    /// 美人秀模型存放的跟路径
    /// </summary>
    public const string BeautyShowPath = "Prefabs/Beauty_ShowRoles/";
    /// <summary>
    /// 场景UI通用前后缀
    /// </summary>
    public const string ScenesUIPath = "Prefabs/Scenes/";
    /// <summary>
    /// 获取暂停游戏的值
    /// </summary>
    public static bool StopGameBool
    {
        // True while at least one pause is in effect.
        get
        {
            return CheckStopGame();
        }
    }
    /// <summary>
    /// 判定暂停游戏,为了兼容，值为1 暂停，假如有3个 则需要恢复3次
    /// </summary>
    private static bool CheckStopGame()
    {
        if (m_StopGameCount == 0)
            return false;
        else
            return true;
    }
    /// <summary>
    /// 设置暂停游戏的值
    /// </summary>
    public static void SetStopGame()
    {
        m_StopGameCount++;
    }
    /// <summary>
    /// 恢复暂停游戏值
    /// </summary>
    public static void SetPlayGame()
    {
        // Nothing stops the counter going below zero; an extra resume leaves it nonzero, so the
        // game counts as paused again.
        m_StopGameCount--;
    }

    /// <summary>
    /// 存档的JSON的统一路径
    /// </summary>
    public static readonly string Json_PlayerData = Application.persistentDataPath + "/PlayerData.json";
    /// <summary>
    /// 配置的JSON文件路径
    /// </summary>
    public static readonly string Json_ExcelData = Application.dataPath.Substring(0,Application.dataPath.LastIndexOf("/")) + "/策划数据表/ExcelToJsonTool";
    /// <summary>
    /// 点击按钮是否开启音效功能 和  是否计算点击速率
    /// </summary>
    public static bool CanOpenButtonSound = false;
    /// <summary>
    /// 暂停游戏记录值
    /// </summary>
    private static int m_StopGameCount = 0;


    /// <summary>
    /// 点击一次按钮所需要的频率时间
    /// </summary>
    public const float ConstClickRank = 0.05f;
    /// <summary>
    /// 时间速率，一次记录的时间
    /// </summary>
    public const float ConstTimeRank = 0.05f;
    /// <summary>
    /// 万倍价格
    /// </summary>
    public const int TenThousandTimes = 10000;
    public const int BtnEventBasePR = 500;



    #region 引用预设UI层级设置


    /// <summary>
    /// 对话框
    /// </summary>
    public const int UI_Layer_DialogueView = 100;



    #endregion


    /// <summary>
    /// HashID
    /// </summary>
    /// 
    public struct HashID
    {
        /// <summary>
        /// 通用静态状态
        /// </summary>
        public static readonly int Idle = Animator.StringToHash("Idle");
        /// <summary>
        /// 通用死亡状态
        /// </summary>
        public static readonly int Death = Animator.StringToHash("Death");
        /// <summary>
        /// 通用胜利状态
        /// </summary>
        public static readonly int Victory = Animator.StringToHash("Victory");
        /// <summary>
        /// 通用失败状态
        /// </summary>
        public static readonly int Lose = Animator.StringToHash("Lose");
        /// <summary>
        /// 撞击状态
        /// </summary>
        public static readonly int Crash = Animator.StringToHash("Crash");
        /// <summary>
        /// 俯冲状态
        /// </summary>
        public static readonly int Swoop = Animator.StringToHash("Swoop");
        /// <summary>
        /// 触发参数
        /// </summary>
        public static readonly int Trigger = Animator.StringToHash("Trigger");
        /// <summary>
        /// 打开状态
        /// </summary>
        public static readonly int Open = Animator.StringToHash("Open");
        /// <summary>
        /// 关闭状态
        /// </summary>
        public static readonly int Close = Animator.StringToHash("Close");
        /// <summary>
        /// 移动状态
        /// </summary>
        public static readonly int Move = Animator.StringToHash("Move");
        /// <summary>
        /// 啃咬状态
        /// </summary>
        public static readonly int Bite = Animator.StringToHash("Bite");
        /// <summary>
        /// 静态状态
        /// </summary>
        public static readonly int IdleState = Animator.StringToHash("IdleState");
        /// <summary>
        /// 死亡状态
        /// </summary>
        public static readonly int DeathState = Animator.StringToHash("DeathState");
        /// <summary>
        /// 胜利状态
        /// </summary>
        public static readonly int VictoryState = Animator.StringToHash("VictoryState");
        /// <summary>
        /// 失败状态
        /// </summary>
        public static readonly int LoseState = Animator.StringToHash("LoseState");
        /// <summary>
        /// 撞击状态
        /// </summary>
        public static readonly int CrashState = Animator.StringToHash("CrashState");
        /// <summary>
        /// 俯冲状态
        /// </summary>
        public static readonly int SwoopState = Animator.StringToHash("SwoopState");
    }
}
