using System.Collections.Generic;
using VELBEVEX;
//一个触发
/// <summary>
//触发条件 /效果
/// </summary>
public class GameEventConfig : IWeight
{

    /// <summary>
    /// id is the key for direct triggering. condition and EventCompletion map a type number to its
    /// int parameters, and weight drives the weighted draw through IWeight.
    /// </summary>
    public int id;/// <summary>
                  /// 事件类型
                  /// </summary>
    public int type;


    /// <summary>
    ///条件类型
    ///条件参数 条件
    /// </summary>
    public Dictionary<int, List<int>> condition;

    /// <summary>
    ///  事件效果类型
    ///  效果参数
    ///  </summary>
    public Dictionary<int, List<int>> EventCompletion;

    #region 随机几率系统
    /// <summary>
    /// 权值
    /// </summary>
    public int weight;
    /// <summary>
    /// 获取权重
    /// </summary>
    /// <returns></returns>
    int IWeight.Weight { get { return weight; } }

    #endregion


}
