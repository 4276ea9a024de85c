namespace App.Interop {
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Forms;
    using S=CydaRo.SDK;

    public static class AssemblyInfo {
        /**
         * Calculates full type scope from a given common type name...
         **/
        public static string GetRootNamespace(string p_type) {
            // Look for two dots
            int iPos = p_type.IndexOf('.');
            if (iPos != -1) {
                // First dot found, look for second...
                iPos = p_type.IndexOf('.', iPos + 1);
                if (iPos != -1) {
                    // Second dot found, use Left()
                    p_type = p_type.Substring(0, iPos);
                }
            }
            return p_type;
        }

        /**
         * Gets the CompanyAttribute...
         **/
        public static string Company {
            get {
                AssemblyCompanyAttribute attr =
                    (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                      Assembly.GetCallingAssembly(), typeof(AssemblyCompanyAttribute));
                if (attr != null) {return attr.Company;}
                return String.Empty;
            }
        }
        /**
         * Gets the CopyrightAttribute...
         **/
        public static string Copyright {
            get {
                AssemblyCopyrightAttribute attr =
                    (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
                      Assembly.GetCallingAssembly(), typeof(AssemblyCopyrightAttribute));
                if (attr != null) {return attr.Copyright;}
                return String.Empty;
            }
        }
        /**
         * Gets the DescriptionAttribute...
         **/
        public static string Description {
            get {
                AssemblyDescriptionAttribute attr =
                    (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(
                      Assembly.GetCallingAssembly(), typeof(AssemblyDescriptionAttribute));
                if (attr != null) {return attr.Description;}
                return String.Empty;
            }
        }
        /**
         * Gets the AssemblyLocation...
         **/
        public static string Location {
            get {return Assembly.GetCallingAssembly().Location;}
        }
        /**
         * Gets the ProductAttribute...
         **/
        public static string Product {
            get {
                AssemblyProductAttribute attr =
                    (AssemblyProductAttribute)Attribute.GetCustomAttribute(
                      Assembly.GetCallingAssembly(), typeof(AssemblyProductAttribute));
                if (attr != null) {return attr.Product;}
                return String.Empty;
            }
        }
        /**
         * Gets the FileVersionAttribute...
         **/
        public static string FileVersion {
            get {
                AssemblyFileVersionAttribute attr =
                 (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(
                         Assembly.GetCallingAssembly(), typeof(AssemblyFileVersionAttribute));
                if (attr != null) {return attr.Version;}
                return String.Empty;
            }
        }
        /**
         * Gets the InformationalVersionAttribute...
         **/
        public static string InformationalVersion {
            get {
                AssemblyInformationalVersionAttribute attr =
                 (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(
                         Assembly.GetCallingAssembly(), typeof(AssemblyInformationalVersionAttribute));
                if (attr != null) {return attr.InformationalVersion;}
                return String.Empty;
            }
        }
        /**
         * Gets the assembly version...
         **/
        public static System.Version Version {
            get {
                Assembly asm = Assembly.GetCallingAssembly();
                if (asm != null) {
                    AssemblyName assemblyName = asm.GetName();
                    if (assemblyName != null) {
                        return assemblyName.Version;
                    }
                }
                return new System.Version(0,0);
            }
        }
        /**
         * Gets the VersionAttribute...
         **/
        public static string VersionString {
            get {
                AssemblyVersionAttribute attr =
                 (AssemblyVersionAttribute)Attribute.GetCustomAttribute(
                         Assembly.GetCallingAssembly(), typeof(AssemblyVersionAttribute));
                if (attr != null) {return attr.Version;}
                return String.Empty;
            }
        }
    }
}
