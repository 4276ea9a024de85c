using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using CydaRo.SDK.Plugins;
using CydaRo.SDK;
using System.Security.Permissions;

[assembly: System.Reflection.AssemblyVersion("2.3.5065")]
[assembly: PluginProvider("GALNENIA.Overlays.Basic.Common.PluginProvider")]

namespace A
{
    public class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(String str)
        {

        }

    }
}
