// Stand-in for the UnityEngine script attributes (Unity engine): HideInInspector, ExecuteInEditMode,
// RequireComponent (honoured by AddComponent), Internal.DefaultValue.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_type;

        public RequireComponent(Type requiredComponent) { m_type = requiredComponent; }
    }
}

namespace UnityEngine.Internal
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.GenericParameter)]
    public sealed class DefaultValueAttribute : Attribute
    {
        /// <summary>
        /// The value is dropped and nothing stores it, unlike Unity's attribute, which keeps it for
        /// its Value property.
        /// </summary>
        public DefaultValueAttribute(string value) { }
    }
}
