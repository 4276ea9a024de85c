namespace A
{
    using CydaRo.SDK.Plugins;
    using System.Runtime.CompilerServices;

    [System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class IQFeedResources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal IQFeedResources()
        {
        }

        internal static string sBadAdminConnection
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x3B), resourceCulture);
            }
        }

        internal static string sBadAdminPort
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x62), resourceCulture);
            }
        }

        internal static string sBadLevel1Connection
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x7D), resourceCulture);
            }
        }

        internal static string sBadLevel1Port
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0xA6), resourceCulture);
            }
        }

        internal static string sBadLevel2Connection
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0xC3), resourceCulture);
            }
        }

        internal static string sBadLevel2Port
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0xEC), resourceCulture);
            }
        }

        internal static string sBadLookupConnection
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x109), resourceCulture);
            }
        }

        internal static string sBadLookupPort
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x132), resourceCulture);
            }
        }

        internal static string sFeedTerminating
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x14F), resourceCulture);
            }
        }

        internal static string sInvalidVersion
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x170), resourceCulture);
            }
        }

        internal static string sIQFeed
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x18F), resourceCulture);
            }
        }

        internal static string sLoginFailed
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x19E), resourceCulture);
            }
        }

        internal static string sNoError
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x1B7), resourceCulture);
            }
        }

        internal static string sOfflineNotification
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x1C8), resourceCulture);
            }
        }

        internal static string sRegisterTimeOut
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x1F1), resourceCulture);
            }
        }

        internal static string sServerMessage
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x212), resourceCulture);
            }
        }

        internal static string sUnknownError
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x22F), resourceCulture);
            }
        }

        internal static string sUnknownMessage
        {
            get
            {
                return ResourceManager.GetString(DBB.A(0x24A), resourceCulture);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager(DBB.A(0x32), typeof(IQFeedResources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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
    }
}
