#if UNITY_2017_3_OR_NEWER
using Unity.IL2CPP.CompilerServices;
#endif
using System.Collections.Generic;

namespace VELBEVEX.Timers
{
#if UNITY_2017_3_OR_NEWER
    [Il2CppSetOption(Option.NullChecks, false)]
    [Il2CppSetOption(Option.ArrayBoundsChecks, false)]
#endif
    public class BufferingQueue<T>
    {
        private static readonly object _lock = new object();
        List<T>[] queue = new List<T>[] { new List<T>(), new List<T>() };
        private int idx = 0;

        public int Count { get => queue[idx].Count; }

        public void Add(T info)
        {
            lock (_lock)
            {
                queue[idx].Add(info);
            }
        }

        public void Add(List<T> infos)
        {
            lock (_lock) 
            {
                for (int i = 0; i < infos.Count; i++)
                    queue[idx].Add(infos[i]);
            }
        }

        public List<T> Get()
        {
            int sel = idx;
            int nidx = idx ^ 1;
            queue[nidx].Clear();
            lock (_lock)
            {
                idx = nidx;
            }
            return queue[sel];
        }

    }
}
