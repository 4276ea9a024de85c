/*
 * Wraps one overlay plugin (m_overlay) together with the data object it creates for a chart
 * (m_instance), and forwards drawing, sizing, usage, hit-testing, messages and bar updates to the
 * plugin along with that instance. When no instance exists, most of these calls do nothing.
 * UpdateInstance decides whether an instance exists: one is created from the plugin when the
 * IOverlayParent parent has an instance, a plugin is set and the overlay is Enabled; otherwise the
 * instance is dropped. Replacing the instance always runs SetInstance(false) on the old one and
 * SetInstance(true) on the new one, and in Box panes this also destroys or creates the parent's
 * data for this overlay. As a plugin parent it exposes exactly one child slot, index 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Plugins
{
    [Serializable()]
    public class Overlay : ChildObject, IEvaluator, IPluginParent, ILockObject, IMessageHandler
    {
        /// <summary>
        /// Both box and chart plugin style flags combined, cast to the overlay plugin style type.
        /// </summary>
        public const OverlayPluginStyle DefaultStyle = (OverlayPluginStyle)(PluginStyle.BoxStyle | PluginStyle.ChartStyle);
        /// <summary>
        /// Used as the total width handed to the plugin for Box panes, and divided by the plugin's
        /// bar size in VisibleBars; starts at 100.
        /// </summary>
        private int m_nWidth = 100;
        /// <summary>
        /// Created by m_overlay.CreateData in UpdateInstance and null while disabled or while the
        /// parent has no instance; forwarding methods test this field and then call m_overlay.
        /// </summary>
        private OverlayInstance m_instance = null;
        private OverlayPlugin m_overlay = null;
        /// <summary>
        /// Flag set; only a change of the Enabled bit makes SetStyle rebuild or drop the instance.
        /// </summary>
        private OverlayStyle m_style;
        /// <summary>
        /// Init sets Ascending for Box panes and None for every other pane type.
        /// </summary>
        private SortOrder m_sortOrder = SortOrder.None;
        public Overlay() : base()
        {
        }
        public Overlay(IOverlayParent parent) : base(parent)
        {
        }
        /// <summary>
        /// Parent is assigned before Init because Init and the OverlayPlugin setter cast Parent to
        /// IOverlayParent to read the pane type.
        /// </summary>
        public Overlay(IOverlayParent parent, PluginItem pluginItem)
        {
            Parent = parent;
            Init(pluginItem);
        }

        public void AssignDataSourceIndex(int nSources)
        {
            if (m_instance != null)
            {
                m_overlay.AssignDataSourceIndex(m_instance, nSources); 
            }
        }

        /// <summary>
        /// The base is passed by reference so the plugin can move it on for whoever assigns values
        /// next.
        /// </summary>
        public void AssignValuesIndex(ref int nValueBase)
        {
            if (m_instance != null)
            {
                m_overlay.AssignValuesIndex(m_instance, ref nValueBase); 
            }
        }

        /// <summary>
        /// Any exception from the plugin's BeginDraw is swallowed so a failing overlay does not
        /// stop the rest of the drawing; EndDraw has no such guard.
        /// </summary>
        public void BeginDraw(IChartDraw draw)
        {
            if (m_instance != null)
                try
                {
                    m_overlay.BeginDraw(draw, m_instance);
                }
                catch { }
        }
        public void EndDraw()
        {
            if (m_instance != null)
            {
                m_overlay.EndDraw(m_instance); 
            }
        }
        /// <summary>
        /// For Box panes the caller's TotalWidth and VisibleBars are swapped for this overlay's
        /// Width and VisibleBars during the plugin call and then put back, so only other fields the
        /// plugin writes survive. Example: size.TotalWidth 800 and Width 100 means the plugin sees
        /// 100, and size reads 800 again afterwards. Other pane types pass size through unchanged.
        /// Returns false without a plugin or instance.
        /// </summary>
        public virtual bool GetOverlaySize(OverlaySize size, IChartDraw draw)
        {
            OverlayPlugin plugin = OverlayPlugin;
            OverlayInstance instance = Instance;
            if (plugin != null && instance != null)
            {
                // The draw context must point at this overlay's instance before the plugin
                // measures through it.
                draw.Instance = m_instance;
                ChartPaneType type = PaneType;
                if (type == ChartPaneType.Box)
                {
                    int nTotalWidth = size.TotalWidth;
                    int nVisibleBars = size.VisibleBars;
                    size.TotalWidth = m_nWidth;
                    size.VisibleBars = this.VisibleBars;
                    bool bRet = m_overlay.GetOverlaySize(size, draw);
                    size.TotalWidth = nTotalWidth;
                    size.VisibleBars = nVisibleBars;
                    return bRet;
                }
                else 
                {
                    return m_overlay.GetOverlaySize(size, draw);
                }
            }
            return false;
        }
        public void GetOverlayUsage(OverlayUsage usage)
        {
            if (m_instance != null)
            {
                usage.GetOverlayUsage(m_overlay, m_instance);
            }
        }
        /// <summary>
        /// The instance turns the pixel height into its own value according to the plugin's
        /// HeightType, and the result is stored as the plugin scale's pixel count.
        /// </summary>
        public void SetPaneHeight(int nPixels)
        {
            if (m_instance != null)
            {
                m_overlay.Scale.Pixels = m_instance.SetPaneHeight(m_overlay.HeightType, nPixels);
            }
        }

        /// <summary>
        /// Without an instance this throws ObjectInit rather than returning an empty match, so
        /// callers should check Instance first.
        /// </summary>
        public HitTestMatch HitTest(IChartDraw draw, Point pt)
        {
            if (m_instance != null)
            {
                draw.Instance = m_instance;
                return m_overlay.HitTest(draw, pt);
            }
            throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
        }

        #region IEvaluator Members
        /// <summary>
        /// Overlays cannot be evaluated as series; Evaluate always throws NotSupported and
        /// SeriesType is null.
        /// </summary>
        public virtual bool Evaluate(Evaluation evaluation)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public Type SeriesType
        {
            get { return null; }
        }

        /// <summary>
        /// In Box panes usage.VisibleBars is raised to at least this overlay's VisibleBars, e.g. 20
        /// becomes 35 when VisibleBars is 35, while 50 stays 50. The plugin then reports into a
        /// separate Usage built from the caller's, which is merged back with Add.
        /// </summary>
        public virtual void GetUsage(Usage usage)
        {
            if (m_overlay != null && m_instance != null)
            {
                ChartPaneType type = PaneType;
                int nVisibleBars;
                if (type == ChartPaneType.Box)
                {
                    nVisibleBars = VisibleBars;
                    if (usage.VisibleBars < nVisibleBars)
                        usage.VisibleBars = nVisibleBars;
                }
                Usage localUsage = new Usage(usage);
                m_overlay.GetUsage(localUsage);
                usage.Add(localUsage);
            }
        }
        #endregion

        /// <summary>
        /// The lock name is the parent's OverlayObjectName, or empty without an IOverlayParent
        /// parent.
        /// </summary>
        public override string LockName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Returns null when no plugin is set.
        /// </summary>
        public MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            if (m_overlay != null)
                return m_overlay.OnMessage(code, m);
            return null;
        }

        /// <summary>
        /// Throws InvalidObject when no plugin was restored. Otherwise the restored instance is
        /// re-parented to the plugin, and UpdateInstance then keeps, recreates or drops it
        /// according to the current parent and Enabled state.
        /// </summary>
        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            if (m_overlay == null || (m_overlay.Parent != this && m_overlay.PaneType != PaneType))
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            if (m_instance != null)
                m_instance.Parent = m_overlay;
            UpdateInstance();
        }

        /// <summary>
        /// The instance is released only when the base class reports that disposal went ahead.
        /// </summary>
        protected override bool PerformDisposeOperation()
        {
            bool bRet = base.PerformDisposeOperation();
            if (bRet)
                SetInstance(false);
            return bRet;
        }

        /// <summary>
        /// Enabled is set first so the UpdateInstance call below can create an instance, and the
        /// existing instance is torn down. The plugin-manager call must leave a plugin in
        /// m_overlay, because the next lines dereference it. Parent must be an IOverlayParent,
        /// since its pane type is read without a null check.
        /// </summary>
        private void Init(PluginItem pluginItem)
        {
            m_style = OverlayStyle.Enabled;
            Instance = null;
            PSSDK.PluginManager.SetPlugin(this, 0, pluginItem);
            IOverlayParent parent = Parent as IOverlayParent;
            ChartPaneType type = parent.PaneType;
            m_overlay.PaneType = type;
            this.UpdateInstance();
            if (type == ChartPaneType.Box)
                m_sortOrder = SortOrder.Ascending;
            else
                m_sortOrder = SortOrder.None;
        }

        /// <summary>
        /// With bSet false, Box panes first have the parent destroy this overlay's data while the
        /// instance is still alive; then the plugin's Data is cleared and the instance is disposed
        /// and nulled. With bSet true, the instance is linked back to this overlay and its plugin,
        /// and in Box panes the parent creates data for it. Nothing happens while m_instance is
        /// null.
        /// </summary>
        protected virtual void SetInstance(bool bSet)
        {
            if (m_instance != null)
            {
                ChartPaneType paneType = PaneType;
                IOverlayParent parent = Parent as IOverlayParent;
                if (paneType == ChartPaneType.Box && parent != null && !bSet)
                    parent.DestroyData(this);
                if (bSet)
                {
                    m_instance.Overlay = this;
                    m_instance.Parent = m_overlay;
                }
                else
                {
                    if (m_overlay != null)
                        m_overlay.Data = null;
                    m_instance.Dispose();
                    m_instance = null;
                }
                // On the release path m_instance is null by now, so CreateData can only run on the
                // set path.
                if (paneType == ChartPaneType.Box && parent != null)
                    if (bSet && m_instance != null)
                        parent.CreateData(this);
            }
        }
        #region IPluginParent Members
        /// <summary>
        /// Delegates to the plugin, or returns null without one.
        /// </summary>
        public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
        {
            if (m_overlay != null)
                return m_overlay.GetChildPlugin(pluginType, lInstanceStyle);
            return null;
        }

        /// <summary>
        /// Only child index 0 exists; any other index throws InvalidPlugin, as in GetChildType and
        /// GetPlugin.
        /// </summary>
        public TypeStyles GetChildStyles(int nIndex)
        {
            if (nIndex == 0)
                return this.OverlayStyles;
            throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
        }

        public PluginType GetChildType(int nIndex)
        {
            if (nIndex == 0)
                return PluginType;
            throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
        }

        /// <summary>
        /// Value plugins beneath an overlay inherit the exclusion styles; every other plugin type
        /// inherits none.
        /// </summary>
        public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
        {
            if (pluginType == PluginType.Value)
            {
                return new TypeStyles((long)PluginStyle.ExcludeAll, (long)PluginStyle.Exclude, 0);
            }
            return TypeStyles.Empty;
        }

        public Plugin GetPlugin(int nIndex)
        {
            if (nIndex == 0)
                return m_overlay;
            throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
        }
        public string Name
        {
            get
            {
                IOverlayParent parent = Parent as IOverlayParent;
                if (parent != null)
                    return parent.OverlayObjectName;
                return string.Empty;
            }
        }

        /// <summary>
        /// Walks up the parent chain: a plugin-parent parent answers for itself. Otherwise the
        /// grandparent is returned if it is named, or asked if it is a plugin parent. Returns null
        /// when neither applies.
        /// </summary>
        public INamedObject NamedParent
        {
            get
            {
                IPluginParent parent = Parent as IPluginParent;
                if (parent != null)
                    return parent.NamedParent;
                ChildObject child = Parent as ChildObject;
                if (child != null)
                {
                    object o2 = child.Parent;
                    if (o2 != null)
                    {
                        INamedObject named = o2 as INamedObject;
                        if (named != null)
                            return named;
                        parent = o2 as IPluginParent;
                        if (parent != null)
                            return parent.NamedParent;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Only an OverlayPlugin is accepted, and only in slot 0. After the property binds it,
        /// UpdateInstance replaces any instance created by the previous plugin, because it
        /// recreates whenever m_instance.OverlayPlugin differs from m_overlay.
        /// </summary>
        public void SetPlugin(int nIndex, Plugin plugin)
        {
            if (nIndex == 0)
            {
                OverlayPlugin overlayPlugin = plugin as OverlayPlugin;
                if (overlayPlugin != null)
                {
                    this.OverlayPlugin = overlayPlugin;
                    UpdateInstance();
                    return;
                }
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
            }
            throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
        }
        #endregion
        /// <summary>
        /// Starts over with the parent's default plugin item, or this overlay's own default when
        /// the parent offers none.
        /// </summary>
        public override void Clear()
        {
            Init(CreatePluginItem);
        }

        /// <summary>
        /// Style and sort order are always copied. Only with bTotal are the plugin and instance
        /// cloned, passing bSet to the clones, and only with bSet as well is the instance
        /// re-synchronised. The source is expected to be an Overlay.
        /// </summary>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            Overlay overlay = o as Overlay;
            base.Copy(o, bSet, bTotal);
            m_style = overlay.m_style;
            m_sortOrder = overlay.m_sortOrder;
            if (bTotal)
            {
                // The plugin is replaced before the instance so that SetInstance(true) links the
                // cloned instance to the cloned plugin.
                this.OverlayPlugin = overlay.m_overlay.Clone(bSet, true) as OverlayPlugin;
                if (overlay.m_instance != null)
                {
                    this.Instance = overlay.m_instance.Clone(bSet, true) as OverlayInstance;
                }
                else
                    this.Instance = null;
                if (bSet)
                {
                    this.UpdateInstance();
                }
            }
        }
        /// <summary>
        /// Tries Caption when bUseCaption is set, then ShortName, then the plugin's Text. Caption
        /// itself prefers a non-empty ShortName, so its generated caption only appears when
        /// ShortName is empty.
        /// </summary>
        public string GetLabel(bool bUseCaption)
        {
            string szCaption;
            if (bUseCaption)
            {
                szCaption = Caption;
                if (!string.IsNullOrEmpty(szCaption))
                    return szCaption;
            }
            szCaption = ShortName;
            if (!string.IsNullOrEmpty(szCaption))
                return szCaption;
            return m_overlay.Text;
        }
        /// <summary>
        /// A disabled overlay never reports a data link as used. IsObjectUsed below ignores Enabled
        /// unless bActiveOnly is set.
        /// </summary>
        public bool IsDataLinkUsed(IDataLink link)
        {
            return Enabled && m_overlay != null && m_overlay.IsDataLinkUsed(link);
        }
        public bool IsObjectUsed(object o, bool bActiveOnly)
        {
            if (!bActiveOnly || Enabled)
            {
                if (m_overlay != null)
                    return m_overlay.IsObjectUsed(o, bActiveOnly);
            }
            return false;
        }
        #region Public Properties
        /// <summary>
        /// This and the following plugin-backed properties return a neutral value when no plugin is
        /// set: 1.0 for font scales, empty interval, Default types, 1 level, and false for flags.
        /// </summary>
        public double ActiveFontScale
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.ActiveFontScale;
                return 1.0;
            }
        }
        public Interval ActiveInterval
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.ActiveInterval;
                return Interval.Empty;
            }
        }
        public bool AllowHidden
        {
            get
            {
                IOverlayParent parent = this.Parent as IOverlayParent;
                return (parent != null) && parent.AllowHidden;
            }
        }
        public bool Background
        {
            get
            {
                return m_overlay != null && m_overlay.Background;
            }
        }
        /// <summary>
        /// Needs an instance, a plugin and an IOverlayParent parent, otherwise it is empty. The
        /// plugin's short name wins over the caption the plugin builds from the parent's display
        /// info.
        /// </summary>
        public string Caption
        {
            get
            {
                IOverlayParent parent = this.Parent as IOverlayParent;
                if (m_instance !=null && m_overlay != null && parent != null)
                {
                    string szCaption = m_overlay.ShortName;
                    if (!string.IsNullOrEmpty(szCaption))
                        return szCaption;
                    return m_overlay.GetCaption(m_instance, parent.DisplayInfo);
                }
                return string.Empty;
            }
        }
        public CellLinkManager CellLinkManager
        {
            get
            {
                IOverlayParent parent = this.Parent as IOverlayParent;
                if (parent != null)
                    return parent.CellLinkManager;
                return null;
            }
        }
        /// <summary>
        /// Prefers the parent's default plugin item and falls back to DefaultPluginItem when there
        /// is no parent or the parent returns null.
        /// </summary>
        PluginItem CreatePluginItem
        {
            get
            {
                PluginItem item;
                IOverlayParent parent = Parent as IOverlayParent;
                if (parent != null)
                {
                    item = parent.DefaultPluginItem;
                    if (item == null)
                        item = this.DefaultPluginItem;
                }
                else
                    item = this.DefaultPluginItem;
                return item;
            }
        }
        /// <summary>
        /// Reads -1 without an instance, and assignments are ignored until one exists.
        /// </summary>
        [ReadOnly(true)]
        public int DataIndex
        {
            get
            {
                if (m_instance != null)
                    return m_instance.DataIndex;
                return -1;
            }
            set
            {
                if (m_instance != null)
                    m_instance.DataIndex = value;
            }
        }
        public DataLinkManager DataLinkManager
        {
            get
            {
                IOverlayParent parent = Parent as IOverlayParent;
                if (parent != null)
                    return parent.DataLinkManager;
                return null;
            }
        }
        public OverlayDataType DataType
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.DataType;
                return OverlayDataType.Default;
            }
        }
        public double DefaultFontScale
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.DefaultFontScale;
                return 1.0;
            }
        }
        /// <summary>
        /// Box panes default to the text overlay; all other pane types default to the candlestick
        /// overlay.
        /// </summary>
        public virtual PluginItem DefaultPluginItem
        {
            get
            {
                ChartPaneType type = PaneType;
                if (type == ChartPaneType.Box)
                    return PluginItems.TextOverlay;
                else
                    return PluginItems.CandlestickOverlay;
            }
        }

        public bool HasBars
        {
            get
            {
                return m_overlay != null && m_overlay.HasBars;
            }
        }
        public bool HasValueAxis
        {
            get
            {
                return m_overlay != null && m_overlay.HasValueAxis;
            }
        }
        public bool Hidden
        {
            get
            {
                return m_overlay != null && m_overlay.Hidden;
            }
        }
        /// <summary>
        /// Assigning the current instance again does nothing. Otherwise the old instance is
        /// released, including its Box-pane parent data and disposal, before the new one is bound.
        /// Assigning null only releases, because SetInstance(true) skips a null instance.
        /// </summary>
        public OverlayInstance Instance
        {
            get
            {
                return m_instance;
            }
            set
            {
                if (m_instance != value)
                {
                    SetInstance(false);
                    m_instance = value;
                    SetInstance(true);
                }
            }
        }
        public int Levels
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.Levels;
                return 1;
            }
        }
        /// <summary>
        /// 0 when there is no plugin or the plugin has no bars.
        /// </summary>
        public int MaxBars
        {
            get
            {
                if (m_overlay != null && m_overlay.HasBars)
                    return m_overlay.MaxBars;
                return 0;
            }
        }
        public static string ObjectTypeName
        {
            get
            {
                return global::A.OM.sOverlay;
            }
        }
        /// <summary>
        /// Rejects null with InvalidObject, makes this overlay the plugin's parent, copies the
        /// parent's pane type and puts it in slot 0. Parent must be an IOverlayParent here. The
        /// instance is not rebuilt; SetPlugin and Init call UpdateInstance afterwards.
        /// </summary>
        public OverlayPlugin OverlayPlugin
        {
            get { return m_overlay; }
            set 
            {
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                IOverlayParent parent = Parent as IOverlayParent;
                m_overlay = value;
                m_overlay.Parent = this;
                m_overlay.PaneType = parent.PaneType;
                m_overlay.Index = 0;
            }
        }
        /// <summary>
        /// Only Box and Chart panes have overlay styles; any other pane type throws InvalidType.
        /// </summary>
        public TypeStyles OverlayStyles
        {
            get
            {
                switch (PaneType)
                {
                    case ChartPaneType.Box:
                        return new TypeStyles((long)PluginStyle.OverlayBox, 0, (long)PluginStyle.BoxStyle);
                    case ChartPaneType.Chart:
                        return new TypeStyles((long)PluginStyle.OverlayChart, 0, (long)PluginStyle.ChartStyle);
                }
                throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }
        }
        /// <summary>
        /// The plugin's pane type wins, then the parent's, then None.
        /// </summary>
        public ChartPaneType PaneType
        {
            get
            {
                if(m_overlay != null)
                    return m_overlay.PaneType;
                IOverlayParent parent = Parent as IOverlayParent;
                if (parent != null)
                    return parent.PaneType;
                return ChartPaneType.None;
            }
        }
        /// <summary>
        /// Without a plugin, the type comes from the item that Clear would create.
        /// </summary>
        public PluginType PluginType
        {
            get
            {
                if(m_overlay != null)
                    return m_overlay.PluginType;
                PluginItem item = CreatePluginItem;
                return item.PluginType;
            }
        }
        public OverlayRange RangeType
        {
            get
            {
                if (m_overlay != null)
                    return m_overlay.RangeType;
                return OverlayRange.Default;
            }
        }
        public string ShortName
        {
            get { return m_overlay.ShortName; }
        }
        /// <summary>
        /// True only when the plugin defines a sort value type.
        /// </summary>
        public bool Sortable
        {
            get
            {
                return m_overlay != null && m_overlay.SortType != SortValueType.None;
            }
        }

        [DefaultValue(typeof(SortOrder), "Ascending")]
        public SortOrder SortOrder
        {
            get
            {
                return m_sortOrder;
            }
            set
            {
                m_sortOrder = value;
            }
        }

        public bool Symbol
        {
            get
            {
                return m_overlay != null && m_overlay.Symbol;
            }
        }

        /// <summary>
        /// The plugin builds the extended text from the instance, which may be null here, and the
        /// parent's display info.
        /// </summary>
        public string Text
        {
            get 
            {
                IOverlayParent parent = this.Parent as IOverlayParent;
                if (m_overlay != null && parent != null)
                    return m_overlay.GetExtendedText(m_instance, parent.DisplayInfo);
                return string.Empty;
            }
        }
        public int ValuesCount
        {
            get
            {
                return m_overlay.ValuesCount;
            }
        }
        public int ValuesIndex
        {
            get
            {
                if (m_instance != null)
                    return m_instance.ValuesIndex;
                return -1;
            }
        }

        /// <summary>
        /// Ceiling division of Width by the plugin's total bar size; Box panes cap the result at
        /// the plugin's MaxBars. Example: width 100 and bar size 7 gives (100 + 6) / 7 = 15 bars,
        /// cut to 10 if MaxBars is 10. Without bars, or with a size of zero or less, the result is
        /// 1.
        /// </summary>
        public int VisibleBars
        {
            get
            {
                if (m_overlay != null && m_overlay.HasBars)
                {
                    int size = m_overlay.TotalBarSize;
                    if (size > 0)
                    {
                        int bars = (m_nWidth + size - 1) / size;
                        if (m_overlay.PaneType == ChartPaneType.Box)
                        {
                            int nMaxBars = m_overlay.MaxBars;
                            if (bars > nMaxBars)
                                bars = nMaxBars;
                        }
                        return bars;
                    }
                }
                return 1;
            }
        }

        [ReadOnly(true)]
        public int Width
        {
            get
            {
                return m_nWidth;
            }
            set
            {
                m_nWidth = value;
            }
        }
        #region Style Related Properties

        /// <summary>
        /// Toggling this through SetStyle creates or drops the instance via UpdateInstance.
        /// </summary>
        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return (m_style & OverlayStyle.Enabled) != 0;
            }
            set
            {
                SetStyle(OverlayStyle.Enabled, value);
            }
        }

        [XmlIgnore]
        public bool NotActive
        {
            get
            {
                return (m_style & OverlayStyle.NotActive) != 0;
            }
            set
            {
                SetStyle(OverlayStyle.NotActive, value);
            }
        }
        /// <summary>
        /// Stored on the instance: reads false without one, and writing without one throws
        /// ObjectInit.
        /// </summary>
        [XmlIgnore]
        public bool Selected
        {
            get
            {
                if(m_instance != null)
                    return m_instance.Selected;
                return false;
            }
            set
            {
                if (m_instance != null)
                {
                    m_instance.Selected = value;
                    return;
                }
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
            }
        }

        /// <summary>
        /// Enabled is sampled before the flag change and compared afterwards. Only an actual change
        /// of Enabled rebuilds or drops the instance, so NotActive and Sorting changes never touch
        /// it.
        /// </summary>
        private void SetStyle(OverlayStyle sStyle, bool bSet)
        {
            bool bEnabled = Enabled;
            if (bSet)
                m_style |= sStyle;
            else
                m_style &= ~sStyle;
            if (bEnabled != Enabled)
                UpdateInstance();
        }
        
        /// <summary>
        /// Writing without a plugin throws ObjectInit.
        /// </summary>
        [XmlIgnore]
        public bool ShowApplyToSymbol
        {
            get
            {
                return (m_overlay != null) && m_overlay.ShowApplyToSymbol;
            }
            set
            {
                if (m_overlay != null)
                {
                    m_overlay.ShowApplyToSymbol = value;
                    return;
                }
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
            }
        }
        [XmlIgnore]
        public bool Sorting
        {
            get
            {
                return (m_style & OverlayStyle.Sorting) != 0;
            }
            set
            {
                SetStyle(OverlayStyle.Sorting, value);
            }
        }
        /// <summary>
        /// Reading clears NotActive before returning, so the returned flags never include it. The
        /// setter replaces all flags and then clears NotActive. Because Enabled is sampled after
        /// the replacement, an Enabled change made through this setter does not trigger
        /// UpdateInstance.
        /// </summary>
        [ReadOnly(true)]
        public OverlayStyle Style
        {
            get 
            {
                SetStyle(OverlayStyle.NotActive, false);
                return m_style; 
            }
            set
            {
                m_style = value;
                SetStyle(OverlayStyle.NotActive, false);
            }
        }
        #endregion
        /// <summary>
        /// Only Box panes with bars resolve a bar, preferring the instance's box chart and falling
        /// back to the plugin; everything else yields 0.
        /// </summary>
        public int GetBarFromPoint(Point pt, Rectangle rcBounds)
        {
            if (m_overlay != null && m_instance != null && PaneType == ChartPaneType.Box && m_overlay.HasBars)
            {
                IBoxChart boxChart = m_instance.BoxChart;
                if (boxChart != null)
                    return boxChart.GetBarFromPoint(pt, rcBounds);
                return m_overlay.GetBarFromPoint(pt, rcBounds);
            }
            return 0;
        }

        /// <summary>
        /// The bar must lie in [0, MaxBars) and the instance must have a data index other than -1.
        /// The display bar is mapped to a time bar, and its time is read under the bars lock only
        /// when that index is below the count of DateTime values. Every failed check yields
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetBarTime(int nBar, IDisplayInfo displayInfo)
        {
            if (m_overlay != null && m_instance != null && PaneType == ChartPaneType.Box && nBar >= 0 && m_overlay.HasBars && nBar < m_overlay.MaxBars)
            {
                int nDataIndex = m_instance.DataIndex;
                if (nDataIndex != -1)
                {
                    IBars bars = displayInfo.Bars(nDataIndex);
                    if (bars != null)
                    {
                        int nTimeBar = displayInfo.MapBarToTimeBar(bars, nBar, int.MinValue);
                        DateTime time = DateTime.MinValue;
                        try
                        {
                            bars.EnterLock();
                            if (bars.ValueSize(BarValue.DateTime) > nTimeBar)
                                time = bars.DateTime(nTimeBar);
                        }
                        finally
                        {
                            bars.ExitLock();
                        }
                        return time;
                    }
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// The caller's last tracker item is passed by reference so the instance can chain its own
        /// items after it.
        /// </summary>
        public void LinkTrackerItems(ref TrackerItem lastItem)
        {
            if (m_instance != null)
            {
                m_instance.LinkTrackerItems(ref lastItem);
            }
        }

        /// <summary>
        /// The instance exists only while the parent has an instance, a plugin is set and the
        /// overlay is Enabled. It is recreated when missing or when it was built by a different
        /// plugin, and OnParentChanged runs on the kept or new instance each time.
        /// </summary>
        public void UpdateInstance()
        {
            IOverlayParent parent = this.Parent as IOverlayParent;
            if (parent != null && parent.HasInstance && m_overlay != null && Enabled)
            {
                if (m_instance == null || m_instance.OverlayPlugin != m_overlay)
                    Instance = m_overlay.CreateData() as OverlayInstance;
                m_instance.OnParentChanged();
            }
            else
                Instance = null;
        }

        /// <summary>
        /// Scrolling and bar updates are forwarded only when an instance exists.
        /// </summary>
        public void ScrollBars(IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
        {
            if (m_instance != null)
            {
                m_overlay.ScrollBars(m_instance, displayInfo, barScroll, nNewBars);
            }
        }

        public void UpdateBars(IDisplayInfo displayInfo, int nChangedBars)
        {
            if (m_instance != null)
            {
                m_overlay.UpdateBars(m_instance, displayInfo, nChangedBars);
            }
        }
        #endregion
    }
}
