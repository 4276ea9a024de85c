using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using CydaRo.SDK.Plugins;
using CydaRo.SDK;
using System.Security.Permissions;

namespace A
{
    public class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(String str)
        {

        }

    }
}
