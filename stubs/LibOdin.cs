// Stand-in for the Odin inspector and serializer (Sirenix); its attributes only label the editor.
using System;

namespace Sirenix.Serialization
{
    // Odin stores the dictionaries Unity cannot; here the asset is read with Newtonsoft by Resources.Load.
    public class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}

namespace Sirenix.OdinInspector
{
    public enum DictionaryDisplayOptions
    {
        Foldout,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LabelTextAttribute : Attribute
    {
        public string Text;

        public LabelTextAttribute(string text)
        {
            Text = text;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DictionaryDrawerSettings : Attribute
    {
        public DictionaryDisplayOptions DisplayMode;
        public string KeyLabel;
        public string ValueLabel;
    }
}
