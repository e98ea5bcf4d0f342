// Stand-in for the DragonBones skeletal animation runtime for Unity (namespace DragonBones), the parts the
// scripts call (the library is not available here). An armature plays the clips its view lists by name and
// length; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class AnimationData
    {
        public string name;
        public float duration;
    }

    public class AnimationState
    {
        public AnimationData _animationData;
        internal int m_PlayTimes;
        internal float m_Time;
        internal bool m_Playing = true;

        public string name => _animationData.name;
        // One play of the clip, in seconds.
        public float totalTime => _animationData.duration;
    }

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
        public AnimationState animationState;
    }

    public class Animation
    {
        internal readonly UnityArmatureComponent m_Owner;
        internal readonly Dictionary<string, List<ListenerDelegate<EventObject>>> m_Listeners = new Dictionary<string, List<ListenerDelegate<EventObject>>>();
        internal AnimationState m_State;

        internal Animation(UnityArmatureComponent owner) { m_Owner = owner; }

        public bool HasAnimation(string animationName) => m_Owner.clips.Exists(c => c.name == animationName);

        // Plays the clip playTimes times; 0 or below loops without end. An unknown name plays nothing.
        public AnimationState Play(string animationName, int playTimes = -1)
        {
            var clip = m_Owner.clips.Find(c => c.name == animationName);
            if (clip == null) { m_State = null; return null; }
            m_State = new AnimationState { _animationData = new AnimationData { name = clip.name, duration = clip.length }, m_PlayTimes = playTimes };
            return m_State;
        }

        public void Stop(string animationName)
        {
            if (m_State != null && m_State.name == animationName) m_State.m_Playing = false;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public class Clip { public string name; public float length; }

        public List<Clip> clips = new List<Clip>();
        Animation m_Animation;

        // The playing state and the listeners are this armature's own, never a copy's.
        public Animation animation => m_Animation != null && m_Animation.m_Owner == this ? m_Animation : m_Animation = new Animation(this);

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            var all = animation.m_Listeners;
            if (!all.TryGetValue(type, out var list)) all[type] = list = new List<ListenerDelegate<EventObject>>();
            list.Add(listener);
        }

        // Advances the playing clip; when its plays are done it raises COMPLETE.
        void Update()
        {
            AnimationState s = animation.m_State;
            if (s == null || !s.m_Playing) return;
            s.m_Time += Time.deltaTime;
            if (s.m_PlayTimes <= 0 || s.m_Time < s.totalTime * s.m_PlayTimes) return;
            s.m_Playing = false;
            if (!animation.m_Listeners.TryGetValue(EventObject.COMPLETE, out var list)) return;
            var e = new EventObject { type = EventObject.COMPLETE, animationState = s };
            foreach (var l in list.ToArray()) l(e.type, e);
        }
    }
}
