/*
 * Assembly-level attribute that stores one type name string in its public TypeName field.
 */
namespace CydaRo.SDK.Plugins
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class PluginProviderAttribute : Attribute
    {
        public readonly string TypeName;

        public PluginProviderAttribute(string sTypeName)
        {
            TypeName = sTypeName;
        }
    }
}
