/*
 * Keeps one PluginElement per PluginType in a ten-slot array indexed by the enum's integer value.
 * The constructor declares the ten built-in types, and OnInitializing adds the items of every
 * version-compatible IPluginProvider found among the application's files. The GetNewPlugin
 * overloads turn a parent slot's TypeStyles into a concrete PluginItem, create the instance,
 * install it at the parent's index and record the item as that type's default. Copy and paste go
 * through each type's data format, the Set*ValuePlugin methods replace a slot only when its value
 * differs, and InitializeEditor chooses between an embedded editor control and a ParameterButton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace CydaRo.Client
{
    public class PluginManager : DisposableObject, IPluginManager
    {
        #region Fields

        /// <summary>
        /// Indexed by (int)PluginType. Every lookup below indexes it without a bounds or null
        /// check, so an undeclared type or a call after disposal throws.
        /// </summary>
        private PluginElement[] m_arPluginElements;

        #endregion

        #region Constructors

        public PluginManager()
        {
            // Ten slots for the ten DeclarePlugin calls below. A PluginType whose integer value is
            // 10 or more would make DeclarePlugin throw IndexOutOfRangeException.
            this.m_arPluginElements = new PluginElement[10];
            this.DeclarePlugin(PluginType.Cell, IH.sCellPlugin, typeof(CellPlugin));
            this.DeclarePlugin(PluginType.ChartFill, IH.sChartFillPlugin, typeof(ChartFillPlugin));
            this.DeclarePlugin(PluginType.ChartLine, IH.sChartLinePlugin, typeof(ChartLinePlugin));
            this.DeclarePlugin(PluginType.ChartPoint, IH.sChartPointPlugin, typeof(ChartPointPlugin));
            this.DeclarePlugin(PluginType.ObjectEdit, IH.sObjectEditPlugin, typeof(ObjectEditPlugin));
            this.DeclarePlugin(PluginType.Overlay, IH.sOverlayPlugin, typeof(OverlayPlugin));
            this.DeclarePlugin(PluginType.Provider, IH.sProviderPlugin, typeof(ProviderPlugin));
            this.DeclarePlugin(PluginType.ScreenItem, IH.sScreenItemPlugin, typeof(ScreenItemPlugin));
            this.DeclarePlugin(PluginType.SignalItem, IH.sSignalItemPlugin, typeof(SignalItemPlugin));
            this.DeclarePlugin(PluginType.Value, IH.sValuePlugin, typeof(ValuePlugin));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the declared element's data format. CanCopyPlugin treats a null format as
        /// meaning the type cannot be copied.
        /// </summary>
        private DataFormats.Format GetDataFormat(PluginType pluginType)
        {
            return this.GetPluginElement(pluginType).DataFormat;
        }

        /// <summary>
        /// Asks PSPluginUtility for a plugin stored in this type's data format, passing the
        /// application name and SDK version. The result is null when it is not a Plugin or when its
        /// PluginType differs from the element's, and callers treat that null as nothing pasteable.
        /// </summary>
        private Plugin GetNewPlugin(PluginType pluginType, TypeStyles styles, bool editor)
        {
            Plugin plugin = PSPluginUtility.GetCopiedPlugin(null, this.GetDataFormat(pluginType), PSSDK.ApplicationName, PSSDK.Version, editor) as Plugin;
            if (plugin != null)
            {
                PluginElement element = this.GetPluginElement(pluginType);
                if (plugin.PluginType != element.PluginType)
                    plugin = null;
            }
            return plugin;
        }

        /// <summary>
        /// Picks a concrete item for a Value slot from the styles the slot allows and creates it
        /// through the item overload. The branches are tested in order and the first matching mask
        /// wins. Any other plugin type throws InvalidType, and a Value slot matching no mask throws
        /// InvalidPlugin. nDefault selects a variant only in the price-value and colour branches.
        /// </summary>
        internal Plugin GetNewPlugin(IPluginParent parent, int nIndex, int nDefault, PluginType pluginType, TypeStyles styles)
        {
            Plugin plugin = null;

            if (pluginType == PluginType.Value)
            {
                // Computed once because both the 0xF branch and the 0x08000000 branch depend on
                // it.
                bool bStyleRequired = styles.IsStyleRequired(0x2000000000000000L);

                if (styles.IsPartialStyleAllowed(0x0100000000000000L))
                {
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.NumberValue, styles);
                    // A number value created here always starts at 10.0.
                    this.SetNumericValue(plugin, 10.0D);
                }
                else if (styles.IsPartialStyleAllowed(0xFL))
                {
                    // When the required style is set, NumberValue is used even if the mask 0x7
                    // test below would pick a price item.
                    if (bStyleRequired)
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.NumberValue, styles);
                    else if (styles.IsPartialStyleAllowed(0x2L) || styles.IsPartialStyleAllowed(0x1L))
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.NumberValue, styles);
                    else if (styles.IsStyleAllowed(0x7L))
                    {
                        // Example: with the 0x7 styles allowed, nDefault 2 gives HighValue. 0 and
                        // every value outside 0 to 3, including negative ones, give CloseValue.
                        if (nDefault == 0)
                            plugin = this.GetNewPlugin(parent, nIndex, PluginItems.CloseValue, styles);
                        else if (nDefault == 1)
                            plugin = this.GetNewPlugin(parent, nIndex, PluginItems.OpenValue, styles);
                        else if (nDefault == 2)
                            plugin = this.GetNewPlugin(parent, nIndex, PluginItems.HighValue, styles);
                        else if (nDefault == 3)
                            plugin = this.GetNewPlugin(parent, nIndex, PluginItems.LowValue, styles);
                        else
                            plugin = this.GetNewPlugin(parent, nIndex, PluginItems.CloseValue, styles);
                    }
                    else if (styles.IsPartialStyleAllowed(0xBL))
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.VolumeValue, styles);
                    else
                        throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
                }
                else if (styles.IsPartialStyleAllowed(0x30000000L))
                {
                    // Splits the 0x30000000 mask. Without 0x10000000 the item is TimeConstant.
                    // With 0x10000000 but without 0x20000000 it is DateConstant. With both bits it
                    // is DateTimeConstant.
                    if (!styles.IsPartialStyleAllowed(0x10000000L))
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.TimeConstant, styles);
                    else if (!styles.IsPartialStyleAllowed(0x20000000L))
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.DateConstant, styles);
                    else
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.DateTimeConstant, styles);
                }
                else if (styles.IsPartialStyleAllowed(0x80000000L))
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.TimeSpanConstant, styles);
                else if (styles.IsPartialStyleAllowed(0x04000000L))
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.SymbolValue, styles);
                else if (styles.IsPartialStyleAllowed(0x08000000L))
                {
                    // A required style produces a true/false constant preset to true. Otherwise
                    // this branch creates a LessThanOperator item.
                    if (bStyleRequired)
                    {
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.TrueFalseConstant, styles);
                        this.SetConditionValue(plugin, true);
                    }
                    else
                        plugin = this.GetNewPlugin(parent, nIndex, PluginItems.LessThanOperator, styles);
                }
                else if (styles.IsPartialStyleAllowed(0x40000000L))
                {
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.ColorValue, styles);
                    // nDefault 1 gives red and 2 gives green. 0 and any other value give blue.
                    if (nDefault == 0)
                        this.SetColorValue(plugin, Color.Blue);
                    else if (nDefault == 1)
                        this.SetColorValue(plugin, Color.Red);
                    else if (nDefault == 2)
                        this.SetColorValue(plugin, Color.Green);
                    else
                        this.SetColorValue(plugin, Color.Blue);
                }
                else if (styles.IsPartialStyleAllowed(0x00800000L))
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.DayOfWeekConstant, styles);
                else if (styles.IsPartialStyleAllowed(0x02000000L))
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.MarketSessionConstant, styles);
                else if (styles.IsPartialStyleAllowed(0x01000000L))
                    plugin = this.GetNewPlugin(parent, nIndex, PluginItems.MonthConstant, styles);
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.InvalidType);

            return plugin;
        }

        /// <summary>
        /// Core creation step. The item's style must be allowed by the slot's styles, and the
        /// created instance must be a Plugin, or InvalidPlugin is thrown before the parent is
        /// touched. Parent, index and instance style are set on the new plugin before it is
        /// installed or cleared.
        /// </summary>
        internal Plugin GetNewPlugin(IPluginParent parent, int nIndex, PluginItem item, TypeStyles styles)
        {
            long lStyle = item.Style;
            if (!styles.IsStyleAllowed(lStyle))
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);

            Plugin plugin = PSReflection.CreateInstance(item.Type) as Plugin;
            if ( plugin == null )
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);

            plugin.Parent = parent;
            plugin.Index = nIndex;
            plugin.InstanceStyle = styles.GetInstanceStyle(lStyle);

            Plugin oldPlugin = null;
            try
            {
                // The previous occupant is kept so it can be put back if installing or clearing
                // fails. With a null parent the plugin is only created and cleared.
                if (parent != null)
                {
                    oldPlugin = parent.GetPlugin(nIndex);
                    parent.SetPlugin(nIndex, plugin);
                }
                // Clear runs while the new plugin is already installed at nIndex. The parent is
                // then given the same plugin again once Clear has finished.
                plugin.Clear();

                if (parent != null)
                    parent.SetPlugin(nIndex, plugin);
            }
            catch(Exception e)
            {
                // Puts the previous plugin back only when the slot held one, then rethrows.
                if(oldPlugin != null)
                    parent.SetPlugin(nIndex, oldPlugin);
                throw e;
            }

            // Reached only after success. It makes the item the DefaultPlugin of its type's
            // element, which GetPluginItem returns.
            this.SetPluginItem(item.PluginType, item);
            return plugin;
        }

        /// <summary>
        /// Tries the exact item first. If it is rejected with InvalidPlugin, it falls back to the
        /// Value chooser using nDefaultIndex, which throws InvalidType unless the item's type is
        /// Value. Any other exception code is rethrown.
        /// </summary>
        internal Plugin GetNewPlugin(IPluginParent parent, int nIndex, int nDefaultIndex, PluginItem item, TypeStyles styles)
        {
            try
            {
                return this.GetNewPlugin(parent, nIndex, item, styles);
            }
            catch (PSSDKException ex)
            {
                if (ex.Code == PSSDKExceptionCode.InvalidPlugin)
                    return this.GetNewPlugin(parent, nIndex, nDefaultIndex, item.PluginType, styles);
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Chooses how a plugin's editor is shown. When bAlwaysShow is false or no form exists yet,
        /// the plugin builds a fresh form through UpdateForm; otherwise the existing form is
        /// reused. On return rcSize holds the area used: the control's client size, the button's
        /// client size, zero when the button could not be made, or size when there is no form.
        /// </summary>
        public void InitializeEditor(ref IPluginForm ppluginForm, Control parent, Plugin plugin, ref Rectangle rcSize, ref ParameterButton ppStatus, bool bAlwaysShow, bool vshow, bool hshow, Size size)
        {
            bool bNewEditor;
            IPluginForm pluginForm;
            if (!bAlwaysShow || ppluginForm == null)
            {
                pluginForm = null;
                plugin.UpdateForm(ref pluginForm);
                bNewEditor = true;
            }
            else
            {
                pluginForm = ppluginForm;
                bNewEditor = false;
            }

            if (pluginForm != null)
            {
                Control control = pluginForm as Control;
                Form form = control as Form;
                bool bForm = (form != null);

                // The caller's area limits the editor only when both hshow and vshow are set.
                bool bShowable = hshow && vshow;
                bool bCanShow;
                Rectangle rectClient = Rectangle.Empty;
                if (!bForm)
                {
                    if (pluginForm.Sizable)
                    {
                        if (bShowable)
                            control.Size = rcSize.Size;
                        else
                        {
                            // An empty DesiredSize only grows the control to at least rcSize.
                            // Otherwise the flag that is set keeps one rcSize dimension and clamps
                            // the other.
                            Size sizeForm = pluginForm.DesiredSize;
                            if (sizeForm.IsEmpty)
                            {
                                control.Width = Math.Max(rcSize.Width, control.Width);
                                control.Height = Math.Max(rcSize.Height, control.Height);
                            }
                            else if (hshow)
                            {
                                control.Height = rcSize.Height;
                                // Example: with desired width 1000 and size.Width 300 the width
                                // becomes 800; with desired width 200 it becomes 300.
                                control.Width = Math.Max(size.Width, Math.Min(800, pluginForm.DesiredSize.Width));
                            }
                            else if (vshow)
                            {
                                control.Width = rcSize.Width;
                                // Same clamp for height, with a cap of 500.
                                control.Height = Math.Max(size.Height, Math.Min(500, pluginForm.DesiredSize.Height));
                            }
                        }
                    }
                    rectClient = control.ClientRectangle;

                    // With both flags set the editor fits only if its client area is within
                    // rcSize. Otherwise it always counts as fitting.
                    if (bShowable)
                        bCanShow = ((rectClient.Width <= rcSize.Width) && (rectClient.Height <= rcSize.Height));
                    else
                        bCanShow = true;

                    // The measured client size is written back through the ref parameter for the
                    // caller's layout.
                    rcSize.Width = rectClient.Width;
                    rcSize.Height = rectClient.Height;
                }
                else
                {
                    // A Form is never embedded, so it always falls through to the ParameterButton
                    // path.
                    bCanShow = false;
                }

                if (bCanShow)
                {
                    if (ppStatus != null)
                        ppStatus = null;
                }
                else
                {
                    // A form that cannot be shown is hidden and detached from the plugin. A fresh
                    // form is dropped, and a reused one is cleared from the caller's reference.
                    if (bNewEditor)
                    {
                        pluginForm.Show(false);
                        pluginForm.Plugin = null;
                        pluginForm = null;
                    }
                    else if (ppluginForm != null)
                    {
                        ppluginForm.Show(false);
                        ppluginForm.Plugin = null;
                        ppluginForm = null;
                    }

                    if (ppStatus == null)
                    {
                        // If the button cannot be created, ppStatus stays null and rcSize becomes
                        // zero.
                        try
                        {
                            ppStatus = new ParameterButton(parent, plugin);
                            ppStatus.Visible = true;
                        }
                        catch
                        {
                            ppStatus = null;
                        }
                    }
                    else
                        ppStatus.Plugin = plugin;

                    if (ppStatus != null)
                        rcSize.Size = ppStatus.ClientSize;
                    else
                    {
                        rcSize.Width = 0;
                        rcSize.Height = 0;
                    }
                }
            }
            else
            {
                // The plugin offers no editor, so the caller's default size is used and any status
                // button is hidden and released.
                rcSize.Size = size;

                if (ppStatus != null)
                {
                    ppStatus.Visible = false;
                    ppStatus = null;
                }
            }

            // A fresh editor replaces the caller's previous form, which is hidden first. The
            // replacement can be null when the new form was rejected above.
            if (bNewEditor)
            {
                if (ppluginForm != null)
                    ppluginForm.Show(false);
                ppluginForm = pluginForm;
            }
        }

        /// <summary>
        /// Records the last successfully created item as its type's default.
        /// </summary>
        private void SetPluginItem(PluginType type, PluginItem item)
        {
            PluginElement element = this.GetPluginElement(type);
            element.DefaultPlugin = item;
        }

        /// <summary>
        /// Stores the element at the enum's integer index, so declaring a type again overwrites its
        /// slot.
        /// </summary>
        private void DeclarePlugin(PluginType type, string sName, Type classType)
        {
            this.m_arPluginElements[(int)type] = new PluginElement(type, sName, classType);
        }

        /// <summary>
        /// These three setters cast with as, so a plugin that lacks the interface gives a null and
        /// a NullReferenceException when the value is assigned.
        /// </summary>
        private void SetColorValue(Plugin plugin, Color color)
        {
            IColorValuePlugin colorValuePlugin = plugin as IColorValuePlugin;
            colorValuePlugin.Color = color;
        }

        private void SetConditionValue(Plugin plugin, bool bCondition)
        {
            IConditionValuePlugin conditionValuePlugin = plugin as IConditionValuePlugin;
            conditionValuePlugin.Condition = bCondition;
        }

        private void SetNumericValue(Plugin plugin, double dValue)
        {
            INumericValuePlugin numericValuePlugin = plugin as INumericValuePlugin;
            numericValuePlugin.Value = dValue;
        }

        /// <summary>
        /// Discovers provider assemblies. A PluginController is created through its non-public
        /// constructor in a temporary AppDomain that copies the current setup, and it only lists
        /// candidate files. Each file is then loaded into the current domain with
        /// Assembly.LoadFrom. The temporary domain is unloaded in finally even if listing fails.
        /// </summary>
        public void OnInitializing(string sApplicationPath)
        {
            PSSDK.ShowStatus(IH.sFindingPlugins);

            AppDomain domain = AppDomain.CreateDomain("PluginControllerDomain-" + Guid.NewGuid().ToString(), null, AppDomain.CurrentDomain.SetupInformation);
            string sExecuting = Assembly.GetExecutingAssembly().FullName;
            domain.Load(sExecuting);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance;
            PluginController controller = (PluginController)domain.CreateInstanceAndUnwrap(sExecuting, typeof(PluginController).ToString(), false, flags, null, null, null, null, null);

            try
            {
                string[] sFileNames = controller.GetTypeFiles(sApplicationPath);
                Type fType = typeof(IPluginProvider);

                Version fVersion = PSSDK.Version;
                int nMajor = fVersion.Major;
                int nMinor = fVersion.Minor;

                foreach (string file in sFileNames)
                {
                    try
                    {
                        Assembly fAssembly = Assembly.LoadFrom(file);
                        PluginProviderAttribute fAttribute = Attribute.GetCustomAttribute(fAssembly, typeof(PluginProviderAttribute)) as PluginProviderAttribute;

                        // Assemblies without a PluginProviderAttribute are skipped.
                        if ( fAttribute == null )
                            continue;
                        Type fProviderType = fAssembly.GetType(fAttribute.TypeName);
                        // The named type must exist, be visible, be a non-abstract class and
                        // implement IPluginProvider.
                        if ((fProviderType == null) || (!fProviderType.IsVisible) || (!fProviderType.IsClass) || (fProviderType.IsAbstract) || (!fType.IsAssignableFrom(fProviderType)))
                            continue;

                        IPluginProvider pluginProvider = PSReflection.CreateInstance(fProviderType) as IPluginProvider;

                        Version nRequiredVersion = pluginProvider.Version;
                        // Accepts a provider whose required version is at most the SDK's. Example:
                        // with SDK 3.2, a provider needing 3.1 or 2.9 loads, and one needing 3.3
                        // is skipped.
                        if ((nMajor > nRequiredVersion.Major) || ((nMajor == nRequiredVersion.Major) && nMinor >= nRequiredVersion.Minor))
                            this.LoadProviderPlugins(pluginProvider);
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            // After all providers are loaded, each declared element sorts its items once.
            // Undeclared slots are null and are passed over.
            foreach (PluginElement element in this.m_arPluginElements)
                element?.Sort();
        }

        /// <summary>
        /// Adds each provider item whose type passes PluginTypes.IsPlugin to that type's element
        /// and shows a status line per item. The element slot must already be declared.
        /// </summary>
        private void LoadProviderPlugins(IPluginProvider pluginProvider)
        {
            PluginItem[] items = pluginProvider.Items;
            foreach ( PluginItem item in items )
            {
                PluginType type = item.PluginType;
                if (PluginTypes.IsPlugin(type))
                {
                    PluginElement element = this.m_arPluginElements[(int)type];
                    element.Add(item);
                    string sStatus = IH.sLoadingPluginPrefix + item.Name + PSString.Ellipses;
                    PSSDK.ShowStatus(sStatus);
                }
            }
        }


        /// <summary>
        /// Runs only when the base reports disposal should proceed. Each element is disposed and
        /// its slot cleared, and then the array is dropped, so later lookups throw
        /// NullReferenceException.
        /// </summary>
        protected override bool PerformDisposeOperation()
        {
            bool retValue = base.PerformDisposeOperation();

            if (retValue)
            {
                if (m_arPluginElements != null)
                {
                    for (int i = 0; i < m_arPluginElements.Length; i++)
                    {
                        PluginElement element = m_arPluginElements[i];
                        if (element != null)
                        {
                            element.Dispose();
                            m_arPluginElements[i] = null;
                        }
                    }
                    m_arPluginElements = null;
                }
            }

            return retValue;
        }

        #endregion

        #region IPluginManager Members

        /// <summary>
        /// A null plugin cannot be copied. Otherwise copying is possible only when its type
        /// declares a non-null data format.
        /// </summary>
        public bool CanCopyPlugin(Plugin plugin)
        {
            if(plugin != null)
                return (GetDataFormat(plugin.PluginType) != null);
            return false;
        }

        /// <summary>
        /// Builds a candidate from the stored plugin data with the editor flag set and checks it
        /// against the slot's child styles. A null parent returns false.
        /// </summary>
        public bool CanPastePlugin(IPluginParent pluginParent, int nIndex)
        {
            if (pluginParent != null)
            {
                PluginType pluginType = pluginParent.GetChildType(nIndex);
                TypeStyles tsChild = pluginParent.GetChildStyles(nIndex);
                Plugin plugin = GetNewPlugin(pluginType, tsChild, true);
                return IsValidPlugin(plugin, tsChild);
            }
            return false;
        }

        /// <summary>
        /// Throws CantCopy when CanCopyPlugin is false instead of returning a result.
        /// </summary>
        public void CopyPlugin(Plugin plugin)
        {
            if (CanCopyPlugin(plugin))
                PSPluginUtility.CopyPlugin(plugin, GetDataFormat(plugin.PluginType), PSSDK.ApplicationName, PSSDK.Version);
            else
                throw new PSSDKException(PSSDKExceptionCode.CantCopy);
        }

        public bool EditPlugin(Control parent, IPluginParent pluginParent, int nIndex, bool bCenter, string sCaption)
        {
            return HG.EditPlugin(parent, pluginParent, nIndex, bCenter, sCaption);
        }

        public bool EditPlugin(Control parent, Plugin plugin)
        {
            return PluginSettingsForm.DoInstance(parent, plugin);
        }

        /// <summary>
        /// Throws PluginNotFound with the searched name and the type's ID when the element has no
        /// match.
        /// </summary>
        public PluginItem FindPluginItem(PluginType pluginType, string sName)
        {
            int nIndex = (int)pluginType;
            PluginElement element = this.m_arPluginElements[nIndex];
            PluginItem item = element.Find(sName);
            if (item != null)
                return item;

            throw new PSSDKException(PSSDKExceptionCode.PluginNotFound, sName, GetPluginTypeName(pluginType));
        }

        /// <summary>
        /// Calls action, in element order, only for the items whose style the given styles allow.
        /// </summary>
        public void ForEachPlugin(PluginType pluginType, TypeStyles typeStyles, Action<PluginItem> action)
        {
            PluginElement element = this.GetPluginElement(pluginType);
            List<PluginItem> itemList = element.Items;
            for (int i = 0; i < itemList.Count; i++)
            {
                PluginItem item = itemList[i];
                if (typeStyles.IsStyleAllowed(item.Style))
                    action(item);
            }
        }

        public string GetPluginTypeName(PluginType pluginType)
        {
            int nIndex = (int)pluginType;
            return this.m_arPluginElements[nIndex].ID;
        }

        /// <summary>
        /// A null plugin is invalid and null styles accept anything. As a side effect it sets the
        /// plugin's RequiresConstant from the required style before checking that the instance
        /// style is allowed.
        /// </summary>
        public bool IsValidPlugin(Plugin plugin, TypeStyles typeStyles)
        {
            if (plugin == null)
                return false;

            if (typeStyles == null)
                return true;

            plugin.RequiresConstant = typeStyles.IsStyleRequired(0x2000000000000000L);
            if (!typeStyles.IsStyleAllowed(plugin.InstanceStyle))
                return false;

            // When the slot does not allow the partial style 0x1000000000000000, any Value child
            // carrying that style makes the plugin invalid.
            if (typeStyles.IsPartialStyleNotAllowed(0x1000000000000000L))
            {
                Plugin childPlugin = plugin.GetChildPlugin(PluginType.Value, 0x1000000000000000L);
                if (childPlugin != null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only Value slots are supported. double.Parse uses the current culture and throws on text
        /// it cannot parse, and the number then goes through SetNumericValuePlugin.
        /// </summary>
        public bool ParsePlugin(IPluginParent pluginParent, int nIndex, string sText)
        {
            if (pluginParent.GetChildType(nIndex) == PluginType.Value)
            {
                double dValue = double.Parse(sText);
                return SetNumericValuePlugin(pluginParent, nIndex, dValue);
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Like CanPastePlugin but with the editor flag cleared, and it installs the plugin instead
        /// of only testing it. An invalid or missing plugin throws CantPaste.
        /// </summary>
        public bool PastePlugin(IPluginParent pluginParent, int nIndex)
        {
            PluginType pluginType = pluginParent.GetChildType(nIndex);
            TypeStyles tsChild = pluginParent.GetChildStyles(nIndex);
            Plugin plugin = GetNewPlugin(pluginType, tsChild, false);
            if (IsValidPlugin(plugin, tsChild))
            {
                pluginParent.SetPlugin(nIndex, plugin);

                // Assigning the numeric value to itself makes the setter run once on the pasted
                // instance.
                INumericValuePlugin numericValuePlugin = pluginParent.GetPlugin(nIndex) as INumericValuePlugin;
                if (numericValuePlugin != null)
                    numericValuePlugin.Value = numericValuePlugin.Value;

                return true;
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.CantPaste);
         }

        /// <summary>
        /// Returns true only when the slot was replaced. Even a colour plugin holding a different
        /// colour is swapped for a fresh ColorValue instance before the colour is set. Example:
        /// slot red, request red gives false with no change.
        /// </summary>
        public bool SetColorValuePlugin(IPluginParent pluginParent, int nIndex, Color clrValue)
        {
            IColorValuePlugin colorValuePlugin = pluginParent.GetPlugin(nIndex) as IColorValuePlugin;
            if ((colorValuePlugin == null) || (colorValuePlugin.Color != clrValue))
            {
                this.SetPlugin(pluginParent, nIndex, PluginItems.ColorValue);
                Plugin plugin = pluginParent.GetPlugin(nIndex);
                this.SetColorValue(plugin, clrValue);
                return true;
            }
            return false;
        }

        public bool SetConditionValuePlugin(IPluginParent pluginParent, int nIndex, bool bCondition)
        {
            IConditionValuePlugin conditionValuePlugin = pluginParent.GetPlugin(nIndex) as IConditionValuePlugin;
            if ((conditionValuePlugin == null) || (conditionValuePlugin.Condition != bCondition))
            {
                this.SetPlugin(pluginParent, nIndex, PluginItems.TrueFalseConstant);
                Plugin plugin = pluginParent.GetPlugin(nIndex);
                this.SetConditionValue(plugin, bCondition);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the slot's plugin through the Value chooser, so non-Value slots throw
        /// InvalidType and nDefaultIndex picks the variant.
        /// </summary>
        public void SetDefaultPlugin(IPluginParent pluginParent, int nIndex, int nDefaultIndex)
        {
            PluginType type = pluginParent.GetChildType(nIndex);
            TypeStyles styles = pluginParent.GetChildStyles(nIndex);
            this.GetNewPlugin(pluginParent, nIndex, nDefaultIndex, type, styles);
        }

        /// <summary>
        /// Same pattern as the colour setter, using NumberValue. This replaces the 10.0 start value
        /// with dValue.
        /// </summary>
        public bool SetNumericValuePlugin(IPluginParent pluginParent, int nIndex, double dValue)
        {
            INumericValuePlugin numericValuePlugin = pluginParent.GetPlugin(nIndex) as INumericValuePlugin;
            if ((numericValuePlugin == null) || (numericValuePlugin.Value != dValue))
            {
                this.SetPlugin(pluginParent, nIndex, PluginItems.NumberValue);
                Plugin plugin = pluginParent.GetPlugin(nIndex);
                this.SetNumericValue(plugin, dValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the slot's own child styles. There is no fallback, so an item those styles reject
        /// throws InvalidPlugin.
        /// </summary>
        public void SetPlugin(IPluginParent pluginParent, int nIndex, PluginItem item)
        {
            TypeStyles styles = pluginParent.GetChildStyles(nIndex);
            this.GetNewPlugin(pluginParent, nIndex, item, styles);
        }

        /// <summary>
        /// Like the overload above, but an InvalidPlugin rejection falls back to the Value chooser
        /// with nDefaultIndex.
        /// </summary>
        public void SetPlugin(IPluginParent pluginParent, int nIndex, int nDefaultIndex, PluginItem item)
        {
            TypeStyles styles = pluginParent.GetChildStyles(nIndex);
            this.GetNewPlugin(pluginParent, nIndex, nDefaultIndex, item, styles);
        }

        /// <summary>
        /// Returns the item recorded by SetPluginItem, or whatever DefaultPlugin holds before any
        /// creation.
        /// </summary>
        private PluginItem GetPluginItem(PluginType pluginType)
        {
            int i = (int)pluginType;
            return this.m_arPluginElements[i].DefaultPlugin;
        }

        private PluginElement GetPluginElement(PluginType pluginType)
        {
            int i = (int)pluginType;
            return this.m_arPluginElements[i];
        }

        #endregion
    }
}
