/*
 * Runs repeating callbacks on a clock that each frame advances by deltaTime times the number of
 * the Second unit. New tasks wait in a BufferingQueue and join the task list at the start of an
 * Update. A task fires when the rounded clock reaches its last time plus its interval, and then
 * its time moves on by one interval. A long frame therefore fires a task once, and any missed
 * intervals catch up one per frame after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VELBEVEX.Timers;

namespace VELBEVEX
{
    /// <summary>
    /// 循环任务：按游戏帧推进的时钟（毫秒），每到间隔执行一次，一帧最多一次。
    /// </summary>
    public class TimeManager : MonoSingleton<TimeManager>
    {
        BufferingQueue<LHTimeTask> m_AddQueue = new BufferingQueue<LHTimeTask>();
        List<LHTimeTask> m_Tasks = new List<LHTimeTask>();
        ulong m_LastTid;
        double m_Now;

        public ulong AddTask(Action callback, float interval, TimeUnit unit = TimeUnit.Second)
        {
            // The interval is scaled by the chosen unit's number and rounded. The task starts from
            // the current clock, so its first run is one interval away.
            LHTimeTask task = new LHTimeTask().Init(++m_LastTid, tid => callback(), (ulong)Math.Round(interval * (int)unit), (ulong)Math.Round(m_Now), 0);
            m_AddQueue.Add(task);
            return task.tid;
        }

        void Update()
        {
            m_Now += Time.deltaTime * (int)TimeUnit.Second;
            // Tasks added while callbacks run go to the queue, not to m_Tasks, so the list does
            // not change during the loop below.
            m_Tasks.AddRange(m_AddQueue.Get());
            ulong now = (ulong)Math.Round(m_Now);
            for (int i = 0; i < m_Tasks.Count; i++)
            {
                LHTimeTask task = m_Tasks[i];
                // An interval of 0 makes a task fire on every frame.
                if (now < task.time + task.interval)
                    continue;
                task.time += task.interval;
                task.count++;
                task.callback(task.tid);
            }
        }
    }
}
