namespace CydaRo.SDK.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ResToolStrip {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResToolStrip() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::A.ResourceStringTable.GetString(5359), typeof(ResToolStrip).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14271), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14280), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveDown {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14293), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveUp {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14310), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap New {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14323), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject(global::A.ResourceStringTable.GetString(14330), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string sAddNewItem {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14341), resourceCulture);
            }
        }
        
        internal static string sAddNewItemTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14364), resourceCulture);
            }
        }
        
        internal static string sCopyItem {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14393), resourceCulture);
            }
        }
        
        internal static string sCopyItemTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14412), resourceCulture);
            }
        }
        
        internal static string sDeleteItem {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14437), resourceCulture);
            }
        }
        
        internal static string sDeleteItemTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14460), resourceCulture);
            }
        }
        
        internal static string sMoveItemDown {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14489), resourceCulture);
            }
        }
        
        internal static string sMoveItemDownTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14516), resourceCulture);
            }
        }
        
        internal static string sMoveItemUp {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14549), resourceCulture);
            }
        }
        
        internal static string sMoveItemUpTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14572), resourceCulture);
            }
        }
        
        internal static string sPasteItem {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14601), resourceCulture);
            }
        }
        
        internal static string sPasteItemTip {
            get {
                return ResourceManager.GetString(global::A.ResourceStringTable.GetString(14622), resourceCulture);
            }
        }
    }
}
