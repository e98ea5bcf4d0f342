using UnityEngine.Events;

public class TimeData
{
    public int TimeID;          //定时器系列ID
    /// <summary>
    /// Loop counters; interval and target share the time unit.
    /// </summary>
    public int LoopCount;      //当前次数
    public int LoopMin;      //最少次数
    public float TargetTime;   //目标时间
    public float CurrentTime;  //当前时间
    public float Interval;   //间隔时间
    public UnityAction Callback; //回调 
}
