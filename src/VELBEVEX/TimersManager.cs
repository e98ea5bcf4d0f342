using System;
#if UNITY_2017_3_OR_NEWER
using Unity.IL2CPP.CompilerServices;
#endif
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using MathUtil = System.Math;
using UnityEngine;

namespace VELBEVEX
{
    public static class Common
    {
        private static System.Random random = new System.Random();
        public static int Random(int val = 0)
        {
            if (val == 0)
                return random.Next();
            return random.Next(val);
        }
    }
}

namespace VELBEVEX.Timers
{
#if UNITY_2017_3_OR_NEWER
    [Il2CppSetOption(Option.NullChecks, false)]
    [Il2CppSetOption(Option.ArrayBoundsChecks, false)]
#endif
    internal class LHTimeTask
    {
        /// <summary>
        /// 任务id
        /// </summary>
        public ulong tid;
        /// <summary>
        /// 计时结束回调
        /// </summary>
        public Action<ulong> callback;
        /// <summary>
        /// 开始时间
        /// </summary>
        public ulong time;
        /// <summary>
        /// 间隔
        /// </summary>
        public ulong interval;
        /// <summary>
        /// 次数
        /// </summary>
        public int count;

        public void Init()
        {
            callback = null;
            interval = 0;
            time = 0;
            tid = 0;
            count = 0;
        }

        public LHTimeTask Init(ulong tid_, Action<ulong> callback_, ulong interval_, ulong time_, int count_)
        {
            callback = callback_;
            interval = interval_;
            time = time_;
            count = count_;
            tid = tid_;
            return this;
        }
    }
}
