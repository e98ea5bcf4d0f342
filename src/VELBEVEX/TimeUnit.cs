#if UNITY_2017_3_OR_NEWER
using Unity.IL2CPP.CompilerServices;
#endif

namespace VELBEVEX
{
    /// <summary>
    /// 时间单位
    /// </summary>
#if UNITY_2017_3_OR_NEWER
    [Il2CppSetOption(Option.NullChecks, false)]
    [Il2CppSetOption(Option.ArrayBoundsChecks, false)]
#endif
    public enum TimeUnit
    {
        Millisecond = 1,
        Second = 1000,
        Minute = 60 * Second,
        Hour = 60 * Minute,
        Day = 24 * Hour,
    }
}
