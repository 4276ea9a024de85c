namespace GALNENIA.Providers.ASCII.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of the interval editor.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("GALNENIA.Providers.ASCII.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string s_Label_0001 {
            get { return ResourceManager.GetString("s_Label_0001", resourceCulture); }
        }

        internal static string s_Label_1000 {
            get { return ResourceManager.GetString("s_Label_1000", resourceCulture); }
        }

        internal static string s_Label_1000000 {
            get { return ResourceManager.GetString("s_Label_1000000", resourceCulture); }
        }

        internal static string s_Label_1000000000 {
            get { return ResourceManager.GetString("s_Label_1000000000", resourceCulture); }
        }

        internal static string s_Label_Custom {
            get { return ResourceManager.GetString("s_Label_Custom", resourceCulture); }
        }

        internal static string sSelectRootPath {
            get { return ResourceManager.GetString("sSelectRootPath", resourceCulture); }
        }
    }
}
