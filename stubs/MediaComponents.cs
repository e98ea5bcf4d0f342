// Stand-in for Unity's Animator, particles, renderers, audio, video, camera and the few scene components
// the scripts name (Unity is not available here). Nothing is drawn or heard: clips advance with the frames.
using System.Collections.Generic;

namespace UnityEngine
{
    // Plays the clips its view declares: SetTrigger starts the clip of that name, and each clip event calls
    // its method on the object's components when the clip's time passes it (Unity's animation events).
    public class Animator : Behaviour
    {
        public class ClipEvent { public float time; public string function; }
        public class Clip
        {
            public string name;
            public float length;
            public List<ClipEvent> events = new List<ClipEvent>();
        }

        public List<Clip> clips = new List<Clip>();
        Clip m_Clip;
        float m_Time;
        int m_Fired;

        // FNV-1a: the same name always gives the same id.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void SetTrigger(int id)
        {
            Clip clip = clips.Find(c => StringToHash(c.name) == id);
            if (clip == null) { Debug.LogWarning($"Animator on {name}: no clip for trigger {id}"); return; }
            clip.events.Sort((a, b) => a.time.CompareTo(b.time));
            m_Clip = clip;
            m_Time = 0;
            m_Fired = 0;
        }

        void Update()
        {
            Clip clip = m_Clip;
            if (clip == null) return;
            m_Time = Mathf.Min(m_Time + Time.deltaTime, clip.length);
            // An event may start another clip; the old one then stops firing.
            while (m_Clip == clip && m_Fired < clip.events.Count && clip.events[m_Fired].time <= m_Time)
                gameObject.SendMessage(clip.events[m_Fired++].function);
            if (m_Clip == clip && m_Time >= clip.length) m_Clip = null;
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int positionCount
        {
            get => m_Positions.Length;
            set => System.Array.Resize(ref m_Positions, value);
        }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    // An effect plays (with the effects under it) from Play until Stop.
    public class ParticleSystem : Component
    {
        bool m_Playing;
        public bool isPlaying => m_Playing;

        public void Play()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = false;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Plays by the game clock; a clip that is not looped stops at its end. Each play is logged.
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_Time, m_Since;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        float Length => clip != null ? clip.length : 0f;
        float Elapsed => m_Playing ? m_Time + Time.time - m_Since : m_Time;

        public bool isPlaying => m_Playing && clip != null && (loop || Elapsed < Length);

        public float time
        {
            get
            {
                float t = Elapsed, len = Length;
                return len <= 0 ? 0 : loop ? t % len : Mathf.Min(t, len);
            }
            set { m_Time = value; m_Since = Time.time; }
        }

        // Resumes where Pause left off or where time was set; starts over when playing or at the end.
        public void Play()
        {
            m_Time = isPlaying || time >= Length ? 0 : time;
            m_Since = Time.time;
            m_Playing = true;
            Debug.Log($"[audio] play {(clip != null ? clip.name : "(no clip)")}");
        }

        public void Pause()
        {
            m_Time = time;
            m_Playing = false;
        }

        public void Stop()
        {
            m_Time = 0;
            m_Playing = false;
        }
    }

    // An orthographic view: the screen spans orthographicSize world units up and down from the centre.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class BoxCollider2D : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Experimental.GlobalIllumination
{
    // The scripts name this namespace but use nothing from it.
    public static class Lightmapping { }
}

namespace UnityEngine.Video
{
    // A blank clip lasts two seconds.
    public class VideoClip : Object
    {
        public ulong frameCount { get; set; } = 60;
        public double frameRate { get; set; } = 30;
    }

    // Frames advance with the game clock while playing, and playback stops on the clip's last frame.
    public class VideoPlayer : Behaviour
    {
        VideoClip m_Clip;
        double m_Time;

        public bool isPlaying { get; private set; }
        public long frame { get; private set; }
        public ulong frameCount => m_Clip != null ? m_Clip.frameCount : 0;

        public VideoClip clip
        {
            get => m_Clip;
            set { m_Clip = value; isPlaying = false; m_Time = 0; frame = 0; }
        }

        public void Play()
        {
            if (m_Clip == null) return;
            if (frame >= (long)frameCount - 1) { m_Time = 0; frame = 0; }
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            m_Time += Time.deltaTime;
            long last = (long)frameCount - 1;
            frame = System.Math.Min((long)(m_Time * m_Clip.frameRate), last);
            if (frame >= last) isPlaying = false;
        }
    }
}
