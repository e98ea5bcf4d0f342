// Stand-in for Unity's immediate-mode GUI (GUILayout, GUIStyle), used from OnGUI (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public Vector2 contentOffset { get; set; }
    }

    public static class GUILayout
    {
        static readonly List<string> s_Labels = new List<string>();
        static int s_Frame = -1;

        // What OnGUI drew in the latest frame that drew anything, one label a line.
        public static IReadOnlyList<string> Drawn => s_Labels;

        public static void Label(string text, GUIStyle style)
        {
            if (s_Frame != Time.frameCount)
            {
                s_Frame = Time.frameCount;
                s_Labels.Clear();
            }
            s_Labels.Add(text);
        }
    }
}
