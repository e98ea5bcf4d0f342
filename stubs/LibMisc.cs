// Stand-in for namespaces the scripts name but Unity's build tools or the game's other assemblies supply.
using System;

// A namespace exists for the compiler only while it holds a type, so each holds an empty marker.
namespace Game.Protocol { internal static class NamespaceMarker { } }

namespace AssetBundles { internal static class NamespaceMarker { } }

namespace Unity.IL2CPP.CompilerServices
{
    public enum Option
    {
        NullChecks = 1,
        ArrayBoundsChecks = 2,
    }

    // A hint to the IL2CPP compiler; it changes nothing here.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class Il2CppSetOptionAttribute : Attribute
    {
        public Option Option { get; private set; }
        public object Value { get; private set; }

        public Il2CppSetOptionAttribute(Option option, object value)
        {
            Option = option;
            Value = value;
        }
    }
}
