using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client
{
    /// <summary>Copies plug-ins to and from the clipboard in a plug-in type's data format.</summary>
    internal static class PSPluginUtility
    {
        public static void CopyPlugin(Plugin plugin, DataFormats.Format format, string sFormatName, Version version)
        {
            PSSDK.SetClipboardData(plugin, format, sFormatName, version);
        }

        public static object GetCopiedPlugin(IPluginParent parent, DataFormats.Format format, string sFormatName, Version version, bool bUseCache)
        {
            if (format == null || !PSSDK.HasClipboardData(format))
                return null;
            return PSSDK.GetClipboardData(parent, format, sFormatName, version, bUseCache);
        }
    }
}
