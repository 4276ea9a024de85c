namespace App.Interop
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class ResourceStrings
    {
        private static ResourceManager resourceManager;
        private static CultureInfo resourceCulture;

        internal ResourceStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceManager, null))
                {
                    ResourceManager manager = new ResourceManager(StringPool.ReadString(1), typeof(ResourceStrings).Assembly);
                    resourceManager = manager;
                }
                return resourceManager;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static Bitmap MoveFirst
        {
            get
            {
                object obj2 = ResourceManager.GetObject(StringPool.ReadString(10), resourceCulture);
                return (Bitmap)obj2;
            }
        }
        internal static Bitmap MoveLast
        {
            get
            {
                object obj2 = ResourceManager.GetObject(StringPool.ReadString(29), resourceCulture);
                return (Bitmap)obj2;
            }
        }
        internal static Bitmap MoveNext
        {
            get
            {
                object obj2 = ResourceManager.GetObject(StringPool.ReadString(46), resourceCulture);
                return (Bitmap)obj2;
            }
        }
        internal static Bitmap MovePrevious
        {
            get
            {
                object obj2 = ResourceManager.GetObject(StringPool.ReadString(63), resourceCulture);
                return (Bitmap)obj2;
            }
        }
        internal static string sDBInvalidFileFormat
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(88), resourceCulture);
            }
        }
        internal static string sDBInvalidIndexFormat
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(129), resourceCulture);
            }
        }
        internal static string sDBInvalidRowIndex
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(172), resourceCulture);
            }
        }
        internal static string sDBInvalidTable
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(209), resourceCulture);
            }
        }
        internal static string sDBInvalidTableFormat
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(240), resourceCulture);
            }
        }
        internal static string sDBNoCurrentRow
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(283), resourceCulture);
            }
        }
        internal static string sDefaultExt
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(314), resourceCulture);
            }
        }
        internal static string sDisclaimer
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(337), resourceCulture);
            }
        }
        internal static string sExpiredForDays
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(360), resourceCulture);
            }
        }
        internal static string sExpiresInDays
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(391), resourceCulture);
            }
        }
        internal static string sExpiresToday
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(420), resourceCulture);
            }
        }
        internal static string sFormatterGenericType
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(447), resourceCulture);
            }
        }
        internal static string sFormatterMissingAttribute
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(490), resourceCulture);
            }
        }
        internal static string sFormatterMissingTag
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(543), resourceCulture);
            }
        }
        internal static string sFormatterNewerVersion
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(584), resourceCulture);
            }
        }
        internal static string sFormatterNoKey
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(629), resourceCulture);
            }
        }
        internal static string sFormatterNoObject
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(660), resourceCulture);
            }
        }
        internal static string sFormatterNotSerializable
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(697), resourceCulture);
            }
        }
        internal static string sFormatterObjectExists
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(748), resourceCulture);
            }
        }
        internal static string sFormatterReadProperty
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(793), resourceCulture);
            }
        }
        internal static string sFormatterSerializableNotFound
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(838), resourceCulture);
            }
        }
        internal static string sFormatterSerializationNotFound
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(899), resourceCulture);
            }
        }
        internal static string sFormatterSurrogateNotFound
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(962), resourceCulture);
            }
        }
        internal static string sFormatterTypeExists
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1017), resourceCulture);
            }
        }
        internal static string sFormatterTypeRefNotFound
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1058), resourceCulture);
            }
        }
        internal static string sFormatterUnknownMember
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1109), resourceCulture);
            }
        }
        internal static string sFormatterUnknownType
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1156), resourceCulture);
            }
        }
        internal static string sImageFormats
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1199), resourceCulture);
            }
        }
        internal static string sInternalBuild
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1226), resourceCulture);
            }
        }
        internal static string sNoError
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1255), resourceCulture);
            }
        }
        internal static string sUnlicensed
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1272), resourceCulture);
            }
        }
        internal static string sUntitled
        {
            get
            {
                return ResourceManager.GetString(StringPool.ReadString(1295), resourceCulture);
            }
        }
    }
}
