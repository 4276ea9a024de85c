using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

using CydaRo.Client;
using CydaRo.Client.Plugins;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  /// <summary>
  /// Cell class
  /// </summary>
  [Serializable]
  public class BlockChartCell : CellPlugin
                              , ICellLinkOwnerParent
                              , ICellLinkRefListParent
                              , IDataLinkOwnerParent
                              , ILinkOwnerParent
                              , IDataLinkRefListParent
                              , IObjectParent<Overlay>
                              , IObjectParent<SymbolSectionsPage>
                              , IObjectRefListParent
                              , IOverlayParent
                              , ISymbolSectionsPageOwner
                              , ITrackerTarget
                              , ITrackerOwner
  {
    // The plugin 'style'
    public const CellPluginStyle DefaultStyle = 0 |
                                                CellPluginStyle.Publishable;

    // The default blockchart 'style'
    private const BlockChartCellStyle DefaultBlockChartStyle = BlockChartCellStyle.CursorTracking |
                                                               BlockChartCellStyle.ShowGridLines |
                                                               BlockChartCellStyle.ShowUpdates |
                                                               BlockChartCellStyle.Sort;

    private IDataLink m_baseDataLink;
    private CellLinkRefList m_cellLinkRefList;
    private Color m_clrBack;
    private Color m_clrEmpty;
    private Color m_clrErrorBack;
    private Color m_clrErrorText;
    private Color m_clrGridLines;
    private Color m_clrLabelBack;
    private Color m_clrLabelText;
    private Color m_clrSelectedBack;
    private Color m_clrSelectedText;
    private Color m_clrText;
    private Color m_clrUpdateBack;
    private Color m_clrUpdateText;
    private DataLinkOwner m_dataLink;
    private DataLinkRefList m_dataLinkRefList;
    private DataLinkOwner m_internalLink;
    private Interval m_interval;
    private int m_nActiveOverlay;
    private int m_nPageIndex;
    private int m_nSortSeconds;
    private int m_nUpdateSeconds;
    private ObjectRefList m_objectRefList;
    private OverlayCollection m_overlays;
    private PSList<SymbolSectionsPage> m_pages;
    private BlockChartCellStyle m_style;
    private PSList<OverlaySort> m_sortOverlays = new PSList<OverlaySort>();
    private PluginSettings m_toolStrips = new PluginSettings(1);

    /// <summary>
    /// Default constructor
    /// </summary>
    public BlockChartCell()
    {
      // Both link owners are assigned through their setters so that each gets this cell as its
      // parent.
      InternalDataLink = new DataLinkOwner(this);
      SelfDataLink = new DataLinkOwner(this);
      _InitSortOverlays();
    }

    // The cell link list items
    private static readonly CellLinkRefListItem[] s_cellLinkListItems = new CellLinkRefListItem[]
    {
      new CellLinkRefListItem()
    };

    // The data link list items
    private static readonly DataLinkRefListItem[] s_dataLinkListItems = new DataLinkRefListItem[]
    {
      new DataLinkRefListItem(LinkResolution.Provider),
      new DataLinkRefListItem(LinkResolution.Interval)
    };

    // The object list items
    private static readonly ObjectRefListItem[] s_objectListItems = new ObjectRefListItem[]
    {
      new ObjectRefListItem(ObjectType.SymbolList, new TypeStyles(1794, 0, 2), LinkResolution.Symbol)
    };

    // The unique plugin item
    public static readonly PluginItem s_pluginItem = new PluginItem(typeof(BlockChartCell), PluginType.Cell, Resources.sBlockChartCell, 1);

    #region Links

    /// <summary>
    /// Gets or sets the CellLinkRefList object
    /// </summary>
    public CellLinkRefList CellLinkRefList
    {
      get { return m_cellLinkRefList; }
      set
      {
        if (value == null)
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
        m_cellLinkRefList = value;
        m_cellLinkRefList.Parent = this;
      }
    }

    /// <summary>
    /// Determines whether the specified object is used by a cell link
    /// </summary>
    public bool IsCellLinkUsed(ICellLink link)
    {
      return link != null && m_cellLinkRefList != null && m_cellLinkRefList.IsLinkUsed(link);
    }

    CellLinkRefListItem[] ICellLinkRefListParent.ListItems
    {
      get { return s_cellLinkListItems; }
    }

    /// <summary>
    /// Gets or sets the DataLinkRefList object
    /// </summary>
    public DataLinkRefList DataLinkRefList
    {
      get { return m_dataLinkRefList; }
      set
      {
        // The list must hold exactly the two slots in s_dataLinkListItems. Slot 0, the provider,
        // is DataSourceLink, and slot 1, the interval, is IntervalLink.
        if (value == null || value.Count != s_dataLinkListItems.Length)
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
        m_dataLinkRefList = value;
        m_dataLinkRefList.Parent = this;
      }
    }

    /// <summary>
    /// Determines whether the specified object is used by a data link
    /// </summary>
    /// <remarks>
    ///   Cannot return true for the 'CommonLink' (indirect link) property, because
    ///   only resolved links are respected in the overlay collections
    /// </remarks>
    public bool IsDataLinkUsed(IDataLink link)
    {
      // The cell's own SelfDataLink, and the link it resolves to, never count as used here.
      if (link != null && link != m_dataLink && 
          link != m_dataLink.Link)
      {
        if (m_dataLinkRefList != null && m_dataLinkRefList.IsLinkUsed(link))
          return true;
        if (m_overlays != null && m_overlays.IsDataLinkUsed(link))
          return true;
      }
      return false;
    }

    DataLinkRefListItem[] IDataLinkRefListParent.ListItems
    {
      get { return s_dataLinkListItems; }
    }

    /// <summary>
    /// Evaluates the cell
    /// </summary>
    public override bool Evaluate(Evaluation evaluation)
    {
      return base.Evaluate(evaluation);
    }

    /// <summary>
    /// Gets the usage record for this cell
    /// </summary>
    public override void GetUsage(Usage usage)
    {
      // The overlays report their own usage, and the cell adds one result for itself.
      m_overlays.GetUsage(usage);
      usage.SelfResults = 1;
      usage.AddTotalResults(1);
    }

    /// <summary>
    /// Gets the name of the owner
    /// </summary>
    public string OwnerName { get { return Name; } }
    #endregion
    #region Message

    /// <summary>
    /// Receives a plugin message
    /// </summary>
    /// <param name="code">A MessageCode describing the message action</param>
    /// <param name="m">A MessageArgs instance containing message specific details</param>
    /// <returns>A MessageResult describing the action taken (may be null)</returns>
    public override MessageResult OnMessage(MessageCode code, MessageArgs m)
    {
      // Link removals and swaps are applied to the cell's own lists first. Every message is then
      // passed to the overlays, and a non-null overlay result is returned without reaching the
      // base class.
      MessageResult rslt = null;
      switch (code)
      {
        case MessageCode.ObjectRenamed:
          ObjectRenamedMessageArgs renameArgs = m as ObjectRenamedMessageArgs;
          INamedObject renameObject = renameArgs.Object as INamedObject;
          if (renameObject != null && m_objectRefList != null)
            m_objectRefList.UpdateObjectName(renameObject, renameArgs.OldName);
          break;
        case MessageCode.RemoveCellLink:
          ObjectMessageArgs removeArgs = m as ObjectMessageArgs;
          ICellLink cellLink = removeArgs.Object as ICellLink;
          // The tracker is refreshed only when the link was actually present and removed.
          if (m_cellLinkRefList.RemoveLink(cellLink))
            UpdateTracker();
          break;
        case MessageCode.RemoveDataLink:
          ObjectMessageArgs removeSelfArgs = m as ObjectMessageArgs;
          IDataLink dataLink = removeSelfArgs.Object as IDataLink;
          if (m_dataLinkRefList.RemoveLink(dataLink))
            UpdateCell();
          break;
        case MessageCode.SwapCellLink:
          SwapObjectMessageArgs swapArgs = m as SwapObjectMessageArgs;
          ICellLink cellLink2 = swapArgs.NewObject as ICellLink;
          ICellLink oldCellLink2 = swapArgs.OldObject as ICellLink;
          m_cellLinkRefList.SwapLink(oldCellLink2, cellLink2);
          break;
        case MessageCode.SwapDataLink:
          SwapObjectMessageArgs swapSelfArgs = m as SwapObjectMessageArgs;
          IDataLink dataLink2 = swapSelfArgs.NewObject as IDataLink;
          IDataLink oldDataLink2 = swapSelfArgs.OldObject as IDataLink;
          // The base data link follows the swap before the reference list itself is swapped.
          if (m_baseDataLink == oldDataLink2)
            m_baseDataLink = dataLink2;
          m_dataLinkRefList.SwapLink(oldDataLink2, dataLink2);
          break;
      }
      if (m_overlays != null)
      {
        rslt = m_overlays.OnMessage(code, m);
        if (rslt != null)
          return rslt;
      }
      return base.OnMessage(code, m);
    }

    /// <summary>
    /// Validates data on deserialization
    /// </summary>
    protected override void _OnDeserialized(StreamingContext ctx)
    {
      base._OnDeserialized(ctx);
      // A deserialized cell must own every list and link, each parented to this cell, and must
      // have at least one page. Anything else is rejected rather than repaired.
      if (m_cellLinkRefList == null || m_cellLinkRefList.Parent != this ||
          m_overlays == null || m_overlays.Parent != this ||
          m_dataLink == null || m_dataLink.Parent != this ||
          m_dataLinkRefList == null || m_dataLinkRefList.Parent != this ||
          m_internalLink == null || m_internalLink.Parent != this ||
          m_objectRefList == null || m_objectRefList.Parent != this ||
          m_pages == null ||
          m_sortOverlays == null)
        throw new PSSDKException(PSSDKExceptionCode.InternalError);
      int pageCount = m_pages.Count;
      if (pageCount < 1)
        throw new PSSDKException(PSSDKExceptionCode.InternalError);
      // The stored page index is clamped into range. For example, with 3 pages a stored 7 becomes
      // 2 and a stored -4 becomes 0.
      if (m_nPageIndex < 0)
        m_nPageIndex = 0;
      else if (m_nPageIndex >= pageCount)
        m_nPageIndex = pageCount - 1;
      // Re-evaluates the sort state and refreshes the view for the loaded settings.
      UpdateDataLink();
    }

    /// <summary>
    /// Destroys the data link
    /// </summary>
    protected override bool PerformDisposeOperation()
    {
      // The view is switched to manual scrolling and the link owners are dropped only when the
      // base class agrees to dispose.
      bool rslt = base.PerformDisposeOperation();
      if (rslt)
      {
        BlockChartControl ctrl = BlockChartView;
        if (ctrl != null)
          ctrl.SetManualScroll();
        // Release weak object references
        m_dataLink = null;
        m_internalLink = null;
      }
      return rslt;
    }
    #endregion
    #region IObjectParent

    /// <summary>
    /// Creates a new overlay
    /// </summary>
    public Overlay CreateObject(Overlay nextOverlay)
    {
      // The active overlay and its index are captured before the change because inserting, moving
      // or removing shifts positions. _SetActiveIndex then re-finds the same overlay afterwards.
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      Overlay overlay = m_overlays.CreateObject(nextOverlay);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
      return overlay;
    }

    /// <summary>
    /// Enumerates all overlays
    /// </summary>
    public void ForEachObject(Action<Overlay> action)
    {
      m_overlays.ForEachObject(action);
    }

    Overlay IObjectParent<Overlay>.GetObject(int nIndex)
    {
      if (m_overlays != null)
        return m_overlays.GetObject(nIndex);
      return null;
    }

    /// <summary>
    /// Gets the index of the specified overlay
    /// </summary>
    public int GetObjectIndex(Overlay overlay)
    {
      if (m_overlays != null)
        return m_overlays.GetObjectIndex(overlay);
      return -1;
    }

    /// <summary>
    /// Inserts an overlay at the specified location in the list
    /// </summary>
    public void InsertObject(Overlay overlay, Overlay nextOverlay)
    {
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      m_overlays.InsertObject(overlay, nextOverlay);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
    }

    /// <summary>
    /// Moves the specified overlay to a new location in the list
    /// </summary>
    public void MoveObject(Overlay overlay, Overlay nextOverlay)
    {
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      m_overlays.MoveObject(overlay, nextOverlay);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
    }

    int IObjectParent<Overlay>.ObjectCount
    {
      get { return m_overlays.ObjectCount; }
    }

    /// <summary>
    /// Deletes the specified overlay
    /// </summary>
    public void RemoveObject(Overlay overlay)
    {
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      m_overlays.RemoveObject(overlay);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
    }

    /// <summary>
    /// Replaces a layer in the collection
    /// </summary>
    public void ReplaceObject(Overlay newOverlay, Overlay oldOverlay)
    {
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      m_overlays.ReplaceObject(newOverlay, oldOverlay);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
    }

    /// <summary>
    /// Called when an overlay's "enabled" property is changed 
    /// </summary>
    public void SetObjectEnabled(Overlay overlay, bool bEnabled)
    {
      Overlay activeOverlay = ActiveOverlay;
      int nActiveIndex = ActiveOverlayIndex;
      m_overlays.SetObjectEnabled(overlay, bEnabled);
      _SetActiveIndex(activeOverlay, nActiveIndex, true);
    }

    /// <summary>
    /// Creates a new symbol-sections page
    /// </summary>
    public SymbolSectionsPage CreateObject(SymbolSectionsPage nextPage)
    {
      SymbolSectionsPage activePage = SelectedPage;
      int nActiveIndex = PageIndex;
      SymbolSectionsPage page = new SymbolSectionsPage(this);
      InsertObject(page, nextPage);
      _SetPageIndex(activePage, nActiveIndex, true);
      return page;
    }

    /// <summary>
    /// Enumerates all symbol-sections pages
    /// </summary>
    public void ForEachObject(Action<SymbolSectionsPage> action)
    {
      m_pages.ForEach(action);
    }

    SymbolSectionsPage IObjectParent<SymbolSectionsPage>.GetObject(int nIndex)
    {
      return m_pages[nIndex];
    }

    /// <summary>
    /// Gets the index of the specified symbol-sections page
    /// </summary>
    public int GetObjectIndex(SymbolSectionsPage page)
    {
      return m_pages.IndexOf(page);
    }

    /// <summary>
    /// Inserts a symbol-sections page at the specified location in the list
    /// </summary>
    public void InsertObject(SymbolSectionsPage page, SymbolSectionsPage nextPage)
    {
      SymbolSectionsPage activePage = SelectedPage;
      int nActiveIndex = PageIndex;
      // Page indices are renumbered after every insert or remove so that each page's Index matches
      // its list position.
      m_pages.Insert(page, nextPage);
      page.Parent = this;
      _UpdatePageIndices();
      _SetPageIndex(activePage, nActiveIndex, true);
    }

    /// <summary>
    /// Moves the specified symbol-sections page to a new location in the list
    /// </summary>
    public void MoveObject(SymbolSectionsPage page, SymbolSectionsPage nextPage)
    {
      SymbolSectionsPage activePage = SelectedPage;
      int nActiveIndex = PageIndex;
      // Remove and insert each adjust the selection on their own. The selection captured before
      // both steps is restored at the end, so moving the selected page keeps it selected.
      RemoveObject(page);
      InsertObject(page, nextPage);
      _SetPageIndex(activePage, nActiveIndex, true);
    }

    int IObjectParent<SymbolSectionsPage>.ObjectCount
    {
      get { return m_pages.Count; }
    }

    /// <summary>
    /// Deletes the specified symbol-sections page
    /// </summary>
    public void RemoveObject(SymbolSectionsPage page)
    {
      SymbolSectionsPage activePage = SelectedPage;
      int nActiveIndex = PageIndex;
      m_pages.Remove(page);
      page.Parent = null;
      _UpdatePageIndices();
      _SetPageIndex(activePage, nActiveIndex, true);
    }

    /// <summary>
    /// Replaces a layer in the collection
    /// </summary>
    public void ReplaceObject(SymbolSectionsPage newPage, SymbolSectionsPage oldPage)
    {
      SymbolSectionsPage activePage = SelectedPage;
      int nActiveIndex = PageIndex;
      // The new page is inserted just ahead of the old one before the old one is removed, so it
      // takes the old page's position. If the old page was selected, IndexOf no longer finds it,
      // and the clamped old index then lands on the new page.
      InsertObject(newPage, oldPage);
      RemoveObject(oldPage);
      _SetPageIndex(activePage, nActiveIndex, true);
    }

    /// <summary>
    /// Called when a page's "enabled" property is changed 
    /// </summary>
    public void SetObjectEnabled(SymbolSectionsPage page, bool bEnabled)
    {
      page.Enabled = bEnabled;
    }
    #endregion
    #region IObjectRefListParent

    /// <summary>
    /// Gets the object list items
    /// </summary>
    public ObjectRefListItem[] ListItems
    {
      get { return s_objectListItems; }
    }

    /// <summary>
    /// Gets or sets the ObjectRefList object
    /// </summary>
    public ObjectRefList ObjectRefList
    {
      get { return m_objectRefList; }
      set
      {
        // Must hold exactly the single symbol-list slot.
        if (value == null || value.Count != s_objectListItems.Length)
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
        m_objectRefList = value;
        m_objectRefList.Parent = this;
      }
    }
    #endregion
    #region IOverlayParent

    /// <summary>
    /// Enforces the 'support of hidden children' policy of the parent
    /// </summary>
    public bool AllowHidden
    {
      get { return false; }
    }

    /// <summary>
    /// Notifies the parent that new data is available
    /// </summary>
    public void CreateData(Overlay overlay)
    {
      BlockChartControl ctrl = BlockChartView;
      if (ctrl != null)
        ctrl.DoCreateData(overlay);
    }

    /// <summary>
    /// Creates a Overlay object
    /// </summary>
    public Overlay CreateOverlay()
    {
      return new Overlay(this);
    }

    /// <summary>
    /// Gets the default plugin item for the overlay type
    /// </summary>
    public PluginItem DefaultPluginItem
    {
      get { return PluginItems.TextOverlay; }
    }

    /// <summary>
    /// Gets the default overlay 'style'
    /// </summary>
    public OverlayPluginStyle DefaultOverlayStyle
    {
      get { return Overlay.DefaultStyle | OverlayPluginStyle.Sortable; }
    }

    /// <summary>
    /// Notifies the parent that classed data should be released
    /// </summary>
    public void DestroyData(Overlay overlay)
    {
      BlockChartControl ctrl = BlockChartView;
      if (ctrl != null)
        ctrl.DoDestroyData(overlay);
    }

    /// <summary>
    /// Gets the parent's display info
    /// </summary>
    public IDisplayInfo DisplayInfo
    {
      get
      {
        BlockChartControl ctrl = BlockChartView;
        if (ctrl != null)
          return ctrl.DisplayInfo;
        return null;
      }
    }

    /// <summary>
    /// Determines whether the parent has a live instance
    /// </summary>
    public bool HasInstance { get { return true; } }

    /// <summary>
    /// Gets the "Overlay" object name
    /// </summary>
    public string OverlayObjectName { get { return Overlay.ObjectTypeName; } }

    /// <summary>
    /// Gets or sets the OverlayCollection object
    /// </summary>
    [XmlArray("Overlays")]
    [XmlArrayItem("Overlay")]
    public OverlayCollection Overlays
    {
      get { return m_overlays; }
      set
      {
        if (value == null)
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
        value.CheckObjects(this);
        m_overlays = value;
      }
    }

    /// <summary>
    /// Gets the pane the parent belongs to
    /// </summary>
    public ChartPaneType PaneType
    {
      get { return ChartPaneType.Box; }
    }

    /// <summary>
    /// Gets or sets the SelfDataLink object
    /// </summary>
    public override IDataLink SelfDataLink
    {
      get { return m_dataLink; }
      set
      {
        DataLinkOwner dataLink = value as DataLinkOwner;
        // Only a DataLinkOwner is accepted, since the cell sets its Parent.
        if (dataLink == null)
          throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
        m_dataLink = dataLink;
        m_dataLink.Parent = this;
      }
    }
    #endregion

    /// <summary>
    /// Returns the unique plugin item
    /// </summary>
    public override PluginItem Item
    {
      get { return s_pluginItem; }
    }

    /// <summary>
    /// Clears the cell
    /// </summary>
    public override void Clear()
    {
      // The lists are created through their property setters so that the parent and the slot count
      // are set before the Clear calls below use them.
      if (m_cellLinkRefList == null)
        CellLinkRefList = new CellLinkRefList(this);
      if (m_dataLinkRefList == null)
        DataLinkRefList = new DataLinkRefList(this);
      if (m_objectRefList == null)
        ObjectRefList = new ObjectRefList(this);
      if (m_overlays == null)
        Overlays = new OverlayCollection();
      if (m_pages == null)
        SymbolSectionsPages = new PSList<SymbolSectionsPage>();
      EndDraw();
      base.Clear();
      m_clrBack = Color.Black;
      m_clrEmpty = Color.Black;
      m_clrErrorBack = Color.Gray;
      m_clrErrorText = Color.LightGray;
      m_clrGridLines = Color.White;
      m_clrLabelBack = Color.Blue;
      m_clrLabelText = Color.White;
      m_clrSelectedBack = Color.White;
      m_clrSelectedText = Color.Black;
      m_clrText = Color.White;
      m_clrUpdateBack = Color.Yellow;
      m_clrUpdateText = Color.Black;
      m_interval = Interval.Empty;
      m_nActiveOverlay = -1;
      m_nPageIndex = 0;
      m_nSortSeconds = 30;
      m_nUpdateSeconds = 5;
      // Same flags as DefaultBlockChartStyle.
      m_style = BlockChartCellStyle.CursorTracking |
                BlockChartCellStyle.ShowGridLines |
                BlockChartCellStyle.ShowUpdates |
                BlockChartCellStyle.Sort;
      m_cellLinkRefList.Clear();
      m_dataLink.Clear();
      m_dataLinkRefList.Clear();
      m_internalLink.Clear();
      m_objectRefList.Clear();
      // Both collections are emptied and then seeded with one text overlay showing net percent and
      // one page. A cleared cell therefore always has a page, which _OnDeserialized requires.
      m_overlays.SetCapacity(0);
      m_pages.SetCapacity(0);
      Overlay overlay = new Overlay(this);
      OverlayPlugin overlayPlugin = overlay.OverlayPlugin;
      ITextOverlay textOverlay = overlayPlugin as ITextOverlay;
      PSSDK.PluginManager.SetPlugin(textOverlay, 0, PluginItems.QuoteNetPercentValue);
      overlayPlugin.ShortName = PropertyCaption.NetPercent;
      InsertObject(overlay, null);
      // The cast selects the page overload of CreateObject.
      CreateObject((SymbolSectionsPage)null);
      // Requests a re-sort. The flag stays set until DoUpdateGraphics clears it.
      UpdateSort = true;
    }

    /// <summary>
    /// Copies the source
    /// </summary>
    /// <param name="o">The source to copy</param>
    /// <param name="bSet">Whether to set the destination (or just evaluate)</param>
    /// <param name="bTotal">Whether to perform a total copy (or just a partial copy)</param>
    public override void Copy(object o, bool bSet, bool bTotal)
    {
      BlockChartCell src = o as BlockChartCell;
      EndDraw();
      // Colours, links and scalar settings are always copied. The owned lists are cloned only on a
      // total copy.
      base.Copy(src, bSet, bTotal);
      m_clrBack = src.m_clrBack;
      m_clrEmpty = src.m_clrEmpty;
      m_clrErrorBack = src.m_clrErrorBack;
      m_clrErrorText = src.m_clrErrorText;
      m_clrGridLines = src.m_clrGridLines;
      m_clrLabelBack = src.m_clrLabelBack;
      m_clrLabelText = src.m_clrLabelText;
      m_clrSelectedBack = src.m_clrSelectedBack;
      m_clrSelectedText = src.m_clrSelectedText;
      m_clrText = src.m_clrText;
      m_clrUpdateBack = src.m_clrUpdateBack;
      m_clrUpdateText = src.m_clrUpdateText;
      m_dataLink.Copy(src.m_dataLink, bSet, bTotal);
      m_internalLink.Copy(src.m_internalLink, bSet, bTotal);
      m_interval = src.m_interval;
      m_nActiveOverlay = src.m_nActiveOverlay;
      m_nPageIndex = src.m_nPageIndex;
      m_nSortSeconds = src.m_nSortSeconds;
      m_nUpdateSeconds = src.m_nUpdateSeconds;
      m_style = src.m_style;
      if (bTotal)
      {
        // Clones are assigned through the setters so that their parent becomes this cell and their
        // slot counts are checked.
        CellLinkRefList = src.m_cellLinkRefList.Clone(bSet, true) as CellLinkRefList;
        DataLinkRefList = src.m_dataLinkRefList.Clone(bSet, true) as DataLinkRefList;
        ObjectRefList = src.m_objectRefList.Clone(bSet, true) as ObjectRefList;
        Overlays = src.m_overlays.Clone(bSet, true) as OverlayCollection;
        SortOverlays = src.m_sortOverlays.Clone(bSet, true);
        SymbolSectionsPages = src.m_pages.Clone(bSet, true);
      }
      if (bSet)
      {
        // Indices copied from the source may not fit the cloned lists. They are re-clamped here
        // without refreshing the cell, and the links are refreshed afterwards.
        _SetPageIndex(SelectedPage, PageIndex, false);
        _SetActiveIndex(ActiveOverlay, ActiveOverlayIndex, false);

        UpdateBaseDataLink();

        SetUpdateDataLink(m_dataLink.Link);
      }
    }

    #region SymbolSectionsPages

    /// <summary>
    /// Gets or sets a list of symbol-sections pages
    /// </summary>
    [XmlArray("SymbolSectionsPages")]
    [XmlArrayItem("SymbolSectionsPage")]
    public PSList<SymbolSectionsPage> SymbolSectionsPages
    {
      get { return m_pages; }
      set
      {
        // Rejects a null list or a null entry. Every page is re-parented and renumbered to its
        // list position.
        PSList<SymbolSectionsPage> pages = value;
        if (pages == null)
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
        int nPageCount = pages.Count;
        for (int i = 0; i < nPageCount; ++i)
        {
          SymbolSectionsPage page = pages[i];
          if (page == null)
            throw new PSSDKException(PSSDKExceptionCode.InternalError);
          page.Parent = this;
          page.Index = i;
        }
        // When a different list replaces the current one, the rows of the outgoing pages are
        // disposed, always taking row 0 until none remain. Assigning the same list again keeps its
        // rows.
        if (m_pages != null && m_pages != pages)
          foreach (SymbolSectionsPage old in m_pages)
            while (old.Rows.RowCount > 0)
              old.Rows.RemoveRow(0).Dispose();
        m_pages = pages;
      }
    }

    /// <summary>
    /// Shows the pages again after their sections changed
    /// </summary>
    public void RefreshPages()
    {
      UpdateCell();
    }

    #endregion
    #region ITrackerTarget

    /// <summary>
    /// Gets the bar offset
    /// </summary>
    [XmlIgnore]
    public int Bar
    {
      get
      {
        Tracker tracker = Tracker;
        if (tracker != null)
          return tracker.Bar;
        return 0;
      }
    }

    /// <summary>
    /// Gets the bar time
    /// </summary>
    [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public DateTime BarTime
    {
      get
      {
        Tracker tracker = Tracker;
        if (tracker != null)
          return tracker.BarTime;
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Determines whether it is possible to scroll in the requested direction
    /// </summary>
    public bool CanScroll(ScrollType scrollType)
    {
      Tracker tracker = Tracker;
      if (tracker != null)
        return tracker.CanScroll(scrollType);
      return false;
    }

    /// <summary>
    /// Scrolls in the requested direction
    /// </summary>
    public void DoScroll(ScrollType scrollType)
    {
      // Scrolling without a view's tracker is an error, whereas CanScroll simply returns false.
      Tracker tracker = Tracker;
      if (tracker != null)
        tracker.DoScroll(scrollType);
      else
        throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
    }

    /// <summary>
    /// Sets the bar offset
    /// </summary>
    public void SetBar(int nBar, DateTime timBar)
    {
      Tracker tracker = Tracker;
      if (tracker != null)
        tracker.SetBar(nBar, timBar);
      else
        throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
    }

    /// <summary>
    /// Gets/Sets the Tracker object
    /// </summary>
    [XmlIgnore]
    public Tracker Tracker
    {
      get
      {
        ExtendedCellControl blockChartControl = BlockChartControl;
        if (blockChartControl != null)
          return blockChartControl.Tracker;
        return null;
      }
      // The tracker always comes from the view and cannot be replaced.
      set { throw new PSSDKException(PSSDKExceptionCode.NotSupported); }
    }
    #endregion
    #region ITrackerOwner

    /// <summary>
    /// Determines whether cursor tracking is enabled
    /// </summary>
    public bool IsTracking
    {
      get { return CursorTracking; }
    }

    /// <summary>
    /// If the tracker is in a "synchronized" state, this method should be called
    /// by the owner to advance to the target item.  If the "substate" of the
    /// parent guarantees the "rootItem" is in sync, then the method normally
    /// returns true.  If the parent "substate" can't validate the items, then
    /// the method normally returns false.
    /// </summary>
    public bool LinkTrackerItems(ref TrackerItem item, ref TrackerItem rootItem, TrackerItem topItem)
    {
      // False when there are no overlays. Otherwise the overlays decide.
      return m_overlays != null && m_overlays.LinkTrackerItems(ref item, ref rootItem, topItem);
    }

    /// <summary>
    /// Gets the CellLink object that defines tracking
    /// </summary>
    public ICellLink TrackerCellLink
    {
      get { return TrackerLink; }
    }

    /// <summary>
    /// Notifies the owner that the tracker has been updated
    /// </summary>
    public void UpdateTracker()
    {
      ExtendedCellControl blockChartControl = BlockChartControl;
      if (blockChartControl != null)
        blockChartControl.Control.UpdateTracking();
    }
    #endregion

    /// <summary>
    /// Updates all Data Links
    /// </summary>
    public override void UpdateAllLinks(bool bInUse)
    {
      // These owners are null after disposal, so each one is checked.
      if (m_dataLink != null)
        m_dataLink.InUse = bInUse;
      if (m_internalLink != null)
        m_internalLink.InUse = bInUse;
    }

    /// <summary>
    /// Determines whether the specified object is used by a cell link, data link, or in a waypoint
    /// </summary>
    /// <param name="o">an ICellLink, IDataLink, or object</param>
    public override bool IsObjectUsed(object o, bool bActiveOnly)
    {
      // The checks run in this order: overlays, pages, object list, then the base class. The first
      // match returns true.
      if (m_overlays != null && m_overlays.IsObjectUsed(o, bActiveOnly))
        return true;

      if (m_pages != null)
      {
        int pageCount = m_pages.Count;
        for (int i = 0; i < pageCount; ++i)
        {
          SymbolSectionsPage page = m_pages[i];
          if (page.UsesObject(o, bActiveOnly))
            return true;
        }
      }
      if (m_objectRefList != null && m_objectRefList.IsObjectUsed(o, bActiveOnly))
        return true;
      return base.IsObjectUsed(o, bActiveOnly);
    }

    private void _UpdatePageIndices()
    {
      int nPageCount = m_pages.Count;
      for (int i = 0; i < nPageCount; ++i)
      {
        SymbolSectionsPage page = m_pages[i];
        page.Index = i;
      }
    }

    /// <summary>
    /// Same re-selection rule as _SetActiveIndex, applied to pages. The previously selected page
    /// wins if it is still present. Otherwise the old index is clamped to 0..count-1, and with no
    /// pages the index becomes -1.
    /// </summary>
    private void _SetPageIndex(SymbolSectionsPage page, int nIndex, bool bUpdateCell)
    {
      int nTargetIndex = -1;
      int nPageCount = m_pages.Count;
      if (nPageCount > 0)
      {
        if (page != null)
          nTargetIndex = m_pages.IndexOf(page);
        if (nTargetIndex < 0)
        {
          if (nIndex >= 0)
          {
            if (nIndex >= nPageCount)
              nTargetIndex = nPageCount - 1;
            else
              nTargetIndex = nIndex;
          }
          else
            nTargetIndex = 0;
        }
      }
      if (PageIndex != nTargetIndex || SelectedPage != page)
      {
        PageIndex = nTargetIndex;
        if (bUpdateCell)
        {
          // With no page left to show, drawing is ended instead of refreshing the cell.
          if (nTargetIndex >= 0)
            UpdateCell();
          else
            EndDraw();
        }
      }
    }

    #region Properties

    /// <summary>
    /// Gets/Sets the CellLink object
    /// </summary>
    [XmlIgnore]
    public ICellLink TrackerLink
    {
      // The tracking link is the only slot of the cell link list.
      get { return m_cellLinkRefList[0].Link; }
      set { m_cellLinkRefList[0].Link = value; }
    }

    #endregion
    #region Colors

    /// <summary>
    /// Gets or sets the background Color property
    /// </summary>
    public Color BackColor
    {
      get { return m_clrBack; }
      set { m_clrBack = value; }
    }

    /// <summary>
    /// Gets or sets the empty Color property
    /// </summary>
    public Color EmptyColor
    {
      get { return m_clrEmpty; }
      set { m_clrEmpty = value; }
    }

    /// <summary>
    /// Gets or sets the error Color property
    /// </summary>
    public Color ErrorBackColor
    {
      get { return m_clrErrorBack; }
      set { m_clrErrorBack = value; }
    }

    /// <summary>
    /// Gets or sets the errorText Color property
    /// </summary>
    public Color ErrorTextColor
    {
      get { return m_clrErrorText; }
      set { m_clrErrorText = value; }
    }

    /// <summary>
    /// Gets or sets the gridlines Color property
    /// </summary>
    public Color GridLinesColor
    {
      get { return m_clrGridLines; }
      set { m_clrGridLines = value; }
    }

    /// <summary>
    /// Gets or sets the labelBackColor Color property
    /// </summary>
    public Color LabelBackColor
    {
      get { return m_clrLabelBack; }
      set { m_clrLabelBack = value; }
    }

    /// <summary>
    /// Gets or sets the labelTextColor color
    /// </summary>
    public Color LabelTextColor
    {
      get { return m_clrLabelText; }
      set { m_clrLabelText = value; }
    }

    /// <summary>
    /// Gets or sets the selectedBackColor color
    /// </summary>
    public Color SelectedBackColor
    {
      get { return m_clrSelectedBack; }
      set { m_clrSelectedBack = value; }
    }

    /// <summary>
    /// Gets or sets the selectedTextColor color
    /// </summary>
    public Color SelectedTextColor
    {
      get { return m_clrSelectedText; }
      set { m_clrSelectedText = value; }
    }

    /// <summary>
    /// Gets or sets the textColor color
    /// </summary>
    public Color TextColor
    {
      get { return m_clrText; }
      set { m_clrText = value; }
    }

    /// <summary>
    /// Gets or sets the updatebackColor color
    /// </summary>
    public Color UpdateBackColor
    {
      get { return m_clrUpdateBack; }
      set { m_clrUpdateBack = value; }
    }

    /// <summary>
    /// Gets or sets the updateTextColor color
    /// </summary>
    public Color UpdateTextColor
    {
      get { return m_clrUpdateText; }
      set { m_clrUpdateText = value; }
    }

    /// <summary>
    /// Returns the overlay ToolStrip settings
    /// </summary>
    [XmlIgnore]
    public ToolStripSettings OverlayToolSettings
    {
      get
      {
        // While a view exists its settings are used. Otherwise slot 0 of m_toolStrips is used,
        // which is the same object handed to the view in CreateNewControl.
        ExtendedCellControl blockChartControl = BlockChartControl;
        if (blockChartControl != null)
          return blockChartControl.ToolStripSettings;
        return m_toolStrips.GetToolShowSettings(0);
      }
      set
      {
        ExtendedCellControl blockChartControl = BlockChartControl;
        if (blockChartControl != null)
          blockChartControl.ToolStripSettings = value;
        else
          m_toolStrips.SetToolShowSettings(0, value);
      }
    }
    #endregion
    #region ContainerCell

    /// <summary>
    /// Returns the overlay at the stored index, which is -1 when none is active.
    /// </summary>
    internal Overlay ActiveOverlay { get { return m_overlays.GetObject(m_nActiveOverlay); } }

    /// <summary>
    /// Gets or sets the index of the overlay to automatically highlight
    /// </summary>
    [ DefaultValue(-1) ]
    public int ActiveOverlayIndex
    {
      get { return m_nActiveOverlay; }
      set
      {
        int ii, nOverlayCount = m_overlays.Count;
        bool bFound = false;
        // Searches forward from the requested index, with a negative value treated as 0, for the
        // first enabled overlay. If none is found, it wraps round and searches from 0 up to the
        // requested index. For example, with four overlays where only overlay 0 is enabled, a
        // request for 2 ends at 0. When no overlay is enabled the index becomes -1.
        for (ii = Math.Max(value, 0); ii < nOverlayCount; ++ii)
        {
          Overlay overlay = m_overlays[ii];
          if (overlay.Enabled)
          {
            bFound = true;
            break;
          }
        }
        if (!bFound)
        {
          for (ii = 0; ii < value; ++ii)
          {
            Overlay overlay = m_overlays[ii];
            if (overlay.Enabled)
            {
              bFound = true;
              break;
            }
          }
        }
        if (bFound)
          m_nActiveOverlay = ii;
        else
          m_nActiveOverlay = -1;
        // Exactly one overlay, the chosen one, is left with NotActive false. When the index is -1,
        // every overlay is marked not active.
        for (ii = 0; ii < nOverlayCount; ++ii)
        {
          Overlay overlay = m_overlays[ii];
          overlay.NotActive = (ii != m_nActiveOverlay);
        }
      }
    }

    /// <summary>
    /// Gets or sets the data link for the base object
    /// </summary>
    [XmlIgnore]
    public override IDataLink BaseDataLink
    {
      get { return m_baseDataLink; }
      set
      {
        m_baseDataLink = value;
        UpdateBaseDataLink();
      }
    }

    /// <summary>
    /// Gets the owner of the cell's view
    /// </summary>
    internal ExtendedCellControl BlockChartControl
    {
      get { return Control as ExtendedCellControl; }
    }

    /// <summary>
    /// Gets the cell's view
    /// </summary>
    internal BlockChartControl BlockChartView
    {
      get
      {
        ExtendedCellControl ctrl = Control as ExtendedCellControl;
        if (ctrl != null)
          return ctrl.Control;
        return null;
      }
    }

    /// <summary>
    /// Gets the cell's data source index
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int DataSourceIndex
    {
      get { return 0; }
    }

    /// <summary>
    /// Gets or sets the DataSourceLink object
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IDataLink DataSourceLink
    {
      get { return m_dataLinkRefList[0].Link; }
      set { m_dataLinkRefList[0].Link = value; }
    }

    /// <summary>
    /// Gets/Sets the InternalDataLink object
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override IDataLink InternalDataLink
    {
      get { return m_internalLink; }
      set
      {
        DataLinkOwner dataLink = value as DataLinkOwner;
        // Only an owner that is not yet linked can become the internal link.
        if (dataLink == null || dataLink.Linked)
          throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
        m_internalLink = dataLink;
        m_internalLink.Parent = this;
      }
    }

    /// <summary>
    /// Gets or sets a fixed interval
    /// </summary>
    public Interval Interval
    {
      get { return m_interval; }
      set
      {
        m_interval = value;
        // A fixed interval and an interval link exclude each other. Setting a non-empty interval
        // drops the link.
        if (!m_interval.IsEmpty && IntervalLink != null)
          IntervalLink = null;
      }
    }

    /// <summary>
    /// Gets or sets the Interval data link property
    /// </summary>
    [XmlIgnore]
    public IDataLink IntervalLink
    {
      get { return m_dataLinkRefList[1].Link; }
      set
      {
        m_dataLinkRefList[1].Link = value;
        // Setting a non-null interval link empties the fixed interval.
        if (value != null && !m_interval.IsEmpty)
          m_interval = Interval.Empty;
      }
    }

    /// <summary>
    /// Gets the menu strip belonging to the cell
    /// </summary>
    public override MenuStrip Menu
    {
      get
      {
        ExtendedCellControl blockChartControl = BlockChartControl;
        if (blockChartControl != null)
          return blockChartControl.ContextMenu;
        return null;
      }
    }

    /// <summary>
    /// Gets or sets the selected page index
    /// </summary>
    [DefaultValue(0)]
    public int PageIndex
    {
      get { return m_nPageIndex; }
      set { m_nPageIndex = value; }
    }

    /// <summary>
    /// Gets or sets the SelectedPage
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SymbolSectionsPage SelectedPage
    {
      get
      {
        // Returns null whenever the stored index is outside the list.
        if (m_nPageIndex >= 0 && m_nPageIndex < m_pages.Count)
          return m_pages[m_nPageIndex];
        return null;
      }
      set
      {
        // A page not in the list gives an index of -1, after which SelectedPage returns null.
        int nPageIndex = m_pages.IndexOf(value);
        if (PageIndex != nPageIndex)
        {
          PageIndex = nPageIndex;
          UpdateCell();
        }
      }
    }

    /// <summary>
    /// Gets the child sort overlays
    /// </summary>
    [XmlArray("SortOverlays"), XmlArrayItem("SortOverlay")]
    public PSList<OverlaySort> SortOverlays
    {
      get { return m_sortOverlays; }
      set
      {
        // Every sort entry is re-parented to this cell before the list is adopted.
        value.ForEach(sort => sort.Parent = this);
        m_sortOverlays = value;
      }
    }

    /// <summary>
    /// Gets or sets the seconds between sorts
    /// </summary>
    [DefaultValue(30)]
    public int SortSeconds
    {
      get { return m_nSortSeconds; }
      set { m_nSortSeconds = value; }
    }

    /// <summary>
    /// Gets the help topic id
    /// </summary>
    public override int TopicId { get { return 1730; } }

    /// <summary>
    /// Gets or sets the seconds between forced updates
    /// </summary>
    [DefaultValue(5)]
    public int UpdateSeconds
    {
      get { return m_nUpdateSeconds; }
      set { m_nUpdateSeconds = value; }
    }

    /// <summary>
    /// Validates cached data
    /// </summary>
    private void _ValidateRows()
    {
      int ii;
      int nPageCount = m_pages.Count;
      for (ii = 0; ii < nPageCount; ++ii)
      {
        SymbolSectionsPage page = m_pages[ii];
        SymbolSectionsPageRows rows = page.Rows;
        rows.UpdateValid();
      }
    }

    private void _SortChanged()
    {
      // Only the overlay named by the first sort entry can be sorting, and only if it is sortable.
      // Every other overlay is reset first.
      bool bSort = false;
      try
      {
        int ii, nOverlayCount = m_overlays.Count;
        for (ii = 0; ii < nOverlayCount; ++ii)
        {
          Overlay overlay = m_overlays[ii];
          overlay.Sorting = false;
        }
        OverlaySort overlaySort = m_sortOverlays[0];
        Overlay sortOverlay = overlaySort.Overlay;
        if (sortOverlay != null && sortOverlay.Sortable)
        {
          sortOverlay.Sorting = true;
          bSort = true;
        }
      }
      catch { }
      finally
      {
        // With nothing sorting, the cached rows are revalidated instead.
        if (!bSort)
          _ValidateRows();
        UpdateSort = true;
      }
    }

    private void _InitSortOverlays()
    {
      // One disabled sort entry is created at construction, so m_sortOverlays[0] exists for
      // _SortChanged.
      OverlaySort sortOverlay = new OverlaySort(this);
      sortOverlay.Enabled = false;
      sortOverlay.Parent = this;
      m_sortOverlays.Add(sortOverlay);
    }

    /// <summary>
    /// Returns true if any page reported a change. The pending sort request is cleared only after
    /// every page has been drawn.
    /// </summary>
    internal bool DoUpdateGraphics(IChartDraw graphics)
    {
      bool rslt = false;
      int ii, nPageCount = m_pages.Count;
      for (ii = 0; ii < nPageCount; ++ii)
      {
        SymbolSectionsPage page = m_pages[ii];
        SymbolSectionsPageRows rows = page.Rows;
        if (rows.UpdateGraphics(graphics, m_sortOverlays))
          rslt = true;
      }
      UpdateSort = false;
      return rslt;
    }

    /// <summary>
    /// Gets or sets the BlockChartStyle property (same as BlockChartStyle)
    /// </summary>
    [DefaultValue((int)DefaultBlockChartStyle)]
    public BlockChartCellStyle BlockChartStyle
    {
      // The getter and setter clear UpdateSort, so that transient flag is never returned or kept
      // through this property. CursorTracking, ShowGridLines, ShowUpdates and Sort pass through
      // unchanged.
      get
      {
        _SetBlockChartCellStyle(BlockChartCellStyle.UpdateSort, false);
        return m_style;
      }
      set
      {
        m_style = value;
        _SetBlockChartCellStyle(BlockChartCellStyle.UpdateSort, false);
      }
    }
    /// <summary>
    /// Gets or sets the CursorTracking property (same as BlockChartStyle)
    /// </summary>
    [XmlIgnore]
    public bool CursorTracking
    {
      get { return ((m_style & BlockChartCellStyle.CursorTracking) != 0); }
      set { _SetBlockChartCellStyle(BlockChartCellStyle.CursorTracking, value); }
    }

    /// <summary>
    /// Gets or sets the PrivateStyle property (same as BlockChartStyle)
    /// </summary>
    [ReadOnly(true)]
    public BlockChartCellStyle PrivateStyle
    {
      // Same rule as BlockChartStyle: UpdateSort is cleared on every read and write.
      get
      {
        _SetBlockChartCellStyle(BlockChartCellStyle.UpdateSort, false);
        return m_style;
      }
      set
      {
        m_style = value;
        _SetBlockChartCellStyle(BlockChartCellStyle.UpdateSort, false);
      }
    }

    private void _SetBlockChartCellStyle(BlockChartCellStyle flag, bool bSet)
    {
      if (bSet)
        m_style |= flag;
      else
        m_style &= ~flag;
    }

    /// <summary>
    /// Gets or sets the ShowGridLines property (same as BlockChartStyle)
    /// </summary>
    [XmlIgnore]
    public bool ShowGridLines
    {
      get { return ((m_style & BlockChartCellStyle.ShowGridLines) != 0); }
      set { _SetBlockChartCellStyle(BlockChartCellStyle.ShowGridLines, value); }
    }

    /// <summary>
    /// Gets or sets the ShowUpdates property (same as BlockChartStyle)
    /// </summary>
    [XmlIgnore]
    public bool ShowUpdates
    {
      get { return ((m_style & BlockChartCellStyle.ShowUpdates) != 0); }
      set { _SetBlockChartCellStyle(BlockChartCellStyle.ShowUpdates, value); }
    }

    /// <summary>
    /// Gets or sets the Sort property (same as BlockChartStyle)
    /// </summary>
    [XmlIgnore]
    public bool Sort
    {
      get { return ((m_style & BlockChartCellStyle.Sort) != 0); }
      set { _SetBlockChartCellStyle(BlockChartCellStyle.Sort, value); }
    }

    /// <summary>
    /// Gets or sets the UpdateSort property (same as BlockChartStyle)
    /// </summary>
    [XmlIgnore]
    public bool UpdateSort
    {
      get { return ((m_style & BlockChartCellStyle.UpdateSort) != 0); }
      set { _SetBlockChartCellStyle(BlockChartCellStyle.UpdateSort, value); }
    }
    #endregion
    #region https

    /// <summary>
    /// Creates a ICellUserControl object to view the cell with
    /// </summary>
    protected override ICellUserControl CreateNewControl()
    {
      return new ExtendedCellControl(m_toolStrips);
    }

    /// <summary>
    /// Creates a form to show the cell's properties
    /// </summary>
    public override IPluginForm CreateForm()
    {
      return new A.BlockChartCellForm(this);
    }

    /// <summary>
    /// Gets the minimum height allowed - cell is responsible for scaling (usually with user options)
    /// </summary>
    public override int GetMinHeight(Graphics graphics, int nWidth)
    {
      return 40;
    }

    /// <summary>
    /// Gets the minimum width allowed - cell is responsible for scaling (usually with user options)
    /// </summary>
    public override int GetMinWidth(Graphics graphics)
    {
      return 40;
    }

    /// <summary>
    /// Re-finds the overlay that was active before a collection change. If it is gone, the old
    /// index is clamped into range instead. For example, with 3 overlays left and an old index of
    /// 5, the target is 2. A negative old index maps to 0, and an empty collection gives -1.
    /// </summary>
    private void _SetActiveIndex(Overlay overlay, int nIndex, bool bUpdateCell)
    {
      int nTargetIndex = -1;
      int nOverlayCount = m_overlays.Count;
      if (nOverlayCount > 0)
      {
        if (overlay != null)
          nTargetIndex = m_overlays.IndexOf(overlay);
        if (nTargetIndex < 0)
        {
          if (nIndex >= 0)
          {
            if (nIndex >= nOverlayCount)
              nTargetIndex = nOverlayCount - 1;
            else
              nTargetIndex = nIndex;
          }
          else
            nTargetIndex = 0;
        }
      }
      // Applies the target even when nothing moved if the remembered overlay is null or disabled.
      // That lets the ActiveOverlayIndex setter move the highlight on to an enabled overlay or to
      // -1.
      if (ActiveOverlayIndex != nTargetIndex || ActiveOverlay != overlay ||
          overlay == null || !overlay.Enabled)
      {
        // While a view exists, the index goes through the view so the view and the cell stay in
        // step. Otherwise it is set on the cell directly.
        ExtendedCellControl blockChartControl = BlockChartControl;
        if (blockChartControl != null)
          blockChartControl.Control.ActiveOverlayIndex = nTargetIndex;
        else
          ActiveOverlayIndex = nTargetIndex;
        if (bUpdateCell)
          UpdateDataLink();
      }
    }

    /// <summary>
    /// Updates the data link with the current connection settings
    /// </summary>
    public override void UpdateDataLink()
    {
      // The sort state is re-derived before the view is refreshed. Afterwards, the view's active
      // overlay is synced only when it differs from the cell's.
      _SortChanged();
      ExtendedCellControl blockChartControl = BlockChartControl;
      if (blockChartControl != null)
      {
        blockChartControl.UpdateCell();
        int nIndex = ActiveOverlayIndex;
        if (blockChartControl.Control.ActiveOverlayIndex != nIndex)
          blockChartControl.Control.ActiveOverlayIndex = nIndex;
      }
    }
    #endregion
  }
}
