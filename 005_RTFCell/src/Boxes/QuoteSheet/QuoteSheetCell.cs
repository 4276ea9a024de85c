/*
 * Backs a quote-sheet grid cell: it holds colors, style bit flags, link lists, a collection of
 * overlays that each become a grid column, pages of symbol rows, and an ordered list of sort
 * entries that point at overlays. Edits to overlays, sort entries and pages go through the
 * IObjectParent implementations, which keep each page's Index, the selected page and the sorting
 * state consistent. Calls that need the grid or its tracker go through the QuoteSheetView control
 * when one exists; without it they return defaults, do nothing, or throw. Clear builds the default
 * state of two overlays and one page, and _OnDeserialized checks that state after loading.
 * UpdateDataLink rebuilds the sorting marks through LockSortOverlays and sets UpdateSort, and
 * UpdateRows consumes them per page and clears that flag.
 */
namespace GALNENIA.Cells.Boxes.QuoteSheet
{
    using A;
    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Messages;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.Client;
    using CydaRo.Client.Plugins;

    /// <summary>
    /// Acts as Parent for every owned list and child: each setter that accepts a link list, overlay
    /// collection, page or sort entry assigns Parent = this, and _OnDeserialized later checks that
    /// these back-references still point here.
    /// </summary>
    [Serializable]
    public class QuoteSheetCell : CellPlugin, 
        ICellLinkOwnerParent, 
        ICellLinkRefListParent, 
        IDataLinkOwnerParent, 
        ILinkOwnerParent, 
        IDataLinkRefListParent, 
        IObjectParent<Overlay>, 
        IObjectParent<OverlaySort>, 
        IObjectParent<SymbolSectionsPage>, 
        IObjectRefListParent, 
        ISymbolSectionsPageOwner, 
        IG, 
        IOverlayParent, 
        ITrackerOwner, 
        ITrackerTarget
    {
        public const CellPluginStyle QuoteSheetBase = CellPluginStyle.Base;
        /// <summary>
        /// Holds the same flag set that Clear writes into m_style.
        /// </summary>
        private const QuoteSheetCellStyle DefaultStyle = QuoteSheetCellStyle.CursorTracking | QuoteSheetCellStyle.ShowGridLines | QuoteSheetCellStyle.ShowRowNumbers | QuoteSheetCellStyle.ShowUpdates | QuoteSheetCellStyle.ShowCaptions;
        /// <summary>
        /// When a SwapDataLink message names this link as the old one, it is replaced here; the
        /// BaseDataLink setter also calls base.UpdateBaseDataLink after storing it.
        /// </summary>
        private IDataLink m_baseDataLink;
        private CellLinkRefList m_cellLinkRefList;
        private Color m_clrAlternateBack;
        private Color m_clrAlternateText;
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
        /// <summary>
        /// Self link owner, created in the constructor and set to null by PerformDisposeOperation.
        /// IsDataLinkUsed ignores both this owner and the link it wraps.
        /// </summary>
        private DataLinkOwner m_dataLink;
        private DataLinkRefList m_dataLinkRefList;
        /// <summary>
        /// Internal link owner, also created in the constructor and set to null on disposal; the
        /// InternalDataLink setter refuses an owner that is already Linked.
        /// </summary>
        private DataLinkOwner m_internalLink;
        /// <summary>
        /// Interval and IntervalLink exclude each other: setting a non-empty interval clears the
        /// link, and setting a non-null link resets this to Interval.Empty.
        /// </summary>
        private Interval m_interval;
        private int m_nAlternateRows;
        private int m_nLockedColumns;
        /// <summary>
        /// Position of the selected page in m_pages. SelectedPage treats any value outside
        /// 0..Count-1 as no selection, and SetSelectedPage writes -1 when there are no pages.
        /// </summary>
        private int m_nPageIndex;
        private int m_nSortSeconds;
        private int m_nUpdateSeconds;
        private ObjectRefList m_objectRefList;
        private OverlayCollection m_overlays;
        /// <summary>
        /// After deserialization this must hold at least one page, and each page's Index is kept
        /// equal to its position by UpdatePageIndex and by the SymbolSectionsPages setter.
        /// </summary>
        private PSList<SymbolSectionsPage> m_pages;
        /// <summary>
        /// Ordered sort entries, each naming an overlay; LockSortOverlays removes entries whose
        /// overlay is null or no longer sortable, and UpdateRows passes the whole list to each
        /// page's rows.
        /// </summary>
        private PSList<OverlaySort> m_sortOverlays;
        /// <summary>
        /// Bit flags behind the boolean style properties; the UpdateSort bit marks pending
        /// re-sorting and is stripped whenever QuoteSheetStyle or PrivateStyle is read or written.
        /// </summary>
        private QuoteSheetCellStyle m_style;
        /// <summary>
        /// One cell-link slot; slot 0 is read and written through TrackerLink.
        /// </summary>
        private static readonly CellLinkRefListItem[] CellLinkRefListItems = new CellLinkRefListItem[] { new CellLinkRefListItem() };
        /// <summary>
        /// Two data-link slots in fixed order: slot 0 (provider) is DataSourceLink and slot 1
        /// (interval) is IntervalLink. The DataLinkRefList setter rejects any list whose count
        /// differs from this array's length.
        /// </summary>
        private static readonly DataLinkRefListItem[] DataLinkRefListItems = new DataLinkRefListItem[] { new DataLinkRefListItem(LinkResolution.Provider), new DataLinkRefListItem(LinkResolution.Interval) };
        /// <summary>
        /// One object slot resolved by symbol; the ObjectRefList setter requires a list with
        /// exactly this many entries.
        /// </summary>
        private static readonly ObjectRefListItem[] ObjectRefListItems = new ObjectRefListItem[] { new ObjectRefListItem(ObjectType.SymbolList, new TypeStyles(1794L, 0L, 2L), LinkResolution.Symbol) };
        /// <summary>
        /// Registration item for this cell type, returned by the Item override.
        /// </summary>
        public static readonly PluginItem QuoteSheetCellItem = new PluginItem(typeof(QuoteSheetCell), PluginType.Cell, Resources.sQuoteSheetCell, 1L);

        /// <summary>
        /// Both owners are assigned through their setters so that Parent is set; Clear and Copy
        /// later call into them and rely on them being non-null.
        /// </summary>
        public QuoteSheetCell()
        {
            this.InternalDataLink = new DataLinkOwner(this);
            this.SelfDataLink = new DataLinkOwner(this);
        }

        /// <summary>
        /// Returns false for a null link or when no cell-link list exists yet, otherwise defers to
        /// the list.
        /// </summary>
        public bool IsCellLinkUsed(ICellLink link) =>
            ((link != null) && (this.m_cellLinkRefList != null)) && this.m_cellLinkRefList.IsLinkUsed(link);

        CellLinkRefListItem[] ICellLinkRefListParent.ListItems =>
            CellLinkRefListItems;

        /// <summary>
        /// The cell's own self link owner and the link it wraps are never reported as used, so
        /// removing them is not blocked by this cell. For any other link, the data-link list is
        /// checked first and then the overlays; a null link gives false.
        /// </summary>
        public bool IsDataLinkUsed(IDataLink link)
        {
            if (((link != null) && (link != this.m_dataLink)) && (link != this.m_dataLink.Link))
            {
                if ((this.m_dataLinkRefList != null) && this.m_dataLinkRefList.IsLinkUsed(link))
                {
                    return true;
                }
                if ((this.m_overlays != null) && this.m_overlays.IsDataLinkUsed(link))
                {
                    return true;
                }
            }
            return false;
        }

        DataLinkRefListItem[] IDataLinkRefListParent.ListItems =>
            DataLinkRefListItems;

        public override bool Evaluate(Evaluation evaluation) => 
            base.Evaluate(evaluation);

        /// <summary>
        /// Adds the overlays' usage, then counts this cell as one self result and one more total
        /// result.
        /// </summary>
        public override void GetUsage(Usage usage)
        {
            this.m_overlays.GetUsage(usage);
            usage.SelfResults = 1;
            usage.AddTotalResults(1);
        }

        public string OwnerName =>
            base.Name;

        /// <summary>
        /// Each handled message updates local state first; every message, including ControlLoaded,
        /// which does nothing here, is then offered to the overlays, and only if they return null
        /// does it go to the base class.
        /// </summary>
        public override MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            MessageResult result = null;
            switch (code)
            {
                case MessageCode.ControlLoaded:
                    break;

                // Keeps names stored in the object-reference list in step when a referenced named
                // object is renamed; non-named objects are ignored.
                case MessageCode.ObjectRenamed:
                {
                    ObjectRenamedMessageArgs args = m as ObjectRenamedMessageArgs;
                    INamedObject obj2 = args.Object as INamedObject;
                    if ((obj2 != null) && (this.m_objectRefList != null))
                    {
                        this.m_objectRefList.UpdateObjectName(obj2, args.OldName);
                    }
                    break;
                }
                // The tracker display is refreshed only when the link was actually found and
                // removed from the cell-link list.
                case MessageCode.RemoveCellLink:
                {
                    ObjectMessageArgs args2 = m as ObjectMessageArgs;
                    ICellLink link = args2.Object as ICellLink;
                    if (this.m_cellLinkRefList.RemoveLink(link))
                    {
                        this.UpdateTracker();
                    }
                    break;
                }
                // A removed data link forces a redraw of the cell only when the list really held
                // it.
                case MessageCode.RemoveDataLink:
                {
                    ObjectMessageArgs args3 = m as ObjectMessageArgs;
                    IDataLink link2 = args3.Object as IDataLink;
                    if (this.m_dataLinkRefList.RemoveLink(link2))
                    {
                        base.UpdateCell();
                    }
                    break;
                }
                case MessageCode.SwapCellLink:
                {
                    SwapObjectMessageArgs args4 = m as SwapObjectMessageArgs;
                    ICellLink newObject = args4.NewObject as ICellLink;
                    ICellLink oldObject = args4.OldObject as ICellLink;
                    this.m_cellLinkRefList.SwapLink(oldObject, newObject);
                    break;
                }
                // The base data link is not stored in the ref list, so it is swapped separately
                // before the list swaps its own slots.
                case MessageCode.SwapDataLink:
                {
                    SwapObjectMessageArgs args5 = m as SwapObjectMessageArgs;
                    IDataLink link6 = args5.NewObject as IDataLink;
                    IDataLink link7 = args5.OldObject as IDataLink;
                    if (this.m_baseDataLink == link7)
                    {
                        this.m_baseDataLink = link6;
                    }
                    this.m_dataLinkRefList.SwapLink(link7, link6);
                    break;
                }
            }
            // Overlays get the message after local handling, and a non-null result from them ends
            // processing without calling the base.
            if (this.m_overlays != null)
            {
                result = this.m_overlays.OnMessage(code, m);
                if (result != null)
                {
                    return result;
                }
            }
            return base.OnMessage(code, m);
        }

        /// <summary>
        /// Validates the loaded object graph and normalizes the page index before the view is
        /// refreshed.
        /// </summary>
        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            // Every owned list and link owner must exist and point back to this cell, and the page
            // and sort lists must exist; otherwise loading fails with InternalError.
            if ((((this.m_cellLinkRefList == null) || (this.m_cellLinkRefList.Parent != this)) || ((this.m_overlays == null) || (this.m_overlays.Parent != this))) || (((this.m_dataLink == null) || (this.m_dataLink.Parent != this)) || ((this.m_dataLinkRefList == null) || (this.m_dataLinkRefList.Parent != this))) || (((this.m_internalLink == null) || (this.m_internalLink.Parent != this)) || ((this.m_objectRefList == null) || (this.m_objectRefList.Parent != this))) || ((this.m_pages == null) || (this.m_sortOverlays == null)))
            {
                throw new PSSDKException(PSSDKExceptionCode.InternalError);
            }
            // Clear always creates one page, so an empty page list after loading is treated as
            // corrupt.
            int count = this.m_pages.Count;
            if (count < 1)
            {
                throw new PSSDKException(PSSDKExceptionCode.InternalError);
            }
            // Clamps a stored index into range: with 3 pages, an index of 4 becomes 2 and an index
            // of -1 becomes 0.
            if (this.m_nPageIndex < 0)
            {
                this.m_nPageIndex = 0;
            }
            else if (this.m_nPageIndex >= count)
            {
                this.m_nPageIndex = count - 1;
            }
            // Rebuilds the sorting marks and refreshes the view now that the lists are known to be
            // consistent.
            this.UpdateDataLink();
        }

        /// <summary>
        /// Cleanup runs only when the base reports that disposal happened: the grid drops all its
        /// columns and both link owners are set to null, which is why UpdateAllLinks checks them
        /// for null.
        /// </summary>
        protected override bool PerformDisposeOperation()
        {
            bool flag = base.PerformDisposeOperation();
            if (flag)
            {
                QuoteSheet grid = this.QuoteSheetGrid;
                if (grid != null)
                {
                    grid.DeleteAllColumns();
                }
                this.m_dataLink = null;
                this.m_internalLink = null;
            }
            return flag;
        }

        /// <summary>
        /// The overlay collection does the work for creating, iterating, indexing, inserting,
        /// moving and enabling overlays; only removal and replacement add sorting logic here.
        /// </summary>
        public Overlay CreateObject(Overlay nextObject)
        {
            Overlay overlay = this.m_overlays.CreateObject(nextObject);
            return overlay;
        }

        public void ForEachObject(Action<Overlay> action)
        {
            this.m_overlays.ForEachObject(action);
        }

        Overlay IObjectParent<Overlay>.GetObject(int n) =>
            this.m_overlays.GetObject(n);

        public int GetObjectIndex(Overlay overlay) =>
            this.m_overlays.GetObjectIndex(overlay);

        public void InsertObject(Overlay overlay, Overlay nextObject)
        {
            this.m_overlays.InsertObject(overlay, nextObject);
        }

        public void MoveObject(Overlay overlay, Overlay nextOverlay)
        {
            this.m_overlays.MoveObject(overlay, nextOverlay);
        }

        int IObjectParent<Overlay>.ObjectCount =>
            this.m_overlays.ObjectCount;

        /// <summary>
        /// If the removed overlay was sorting, its sort entry is taken out first, and afterwards
        /// UpdateDataLink rebuilds the sorting marks and refreshes the view.
        /// </summary>
        public void RemoveObject(Overlay overlay)
        {
            bool flag = this.OnOverlaySortOrderChanging(overlay);
            this.m_overlays.RemoveObject(overlay);
            this.OnOverlaySortOrderChanged(flag);
        }

        /// <summary>
        /// The sorting check uses the overlay being replaced, so its sort entry is dropped and the
        /// sort is rebuilt if it was sorting.
        /// </summary>
        public void ReplaceObject(Overlay newOverlay, Overlay oldOverlay)
        {
            bool flag = this.OnOverlaySortOrderChanging(oldOverlay);
            this.m_overlays.ReplaceObject(newOverlay, oldOverlay);
            this.OnOverlaySortOrderChanged(flag);
        }

        public void SetObjectEnabled(Overlay overlay, bool bEnabled)
        {
            this.m_overlays.SetObjectEnabled(overlay, bEnabled);
        }

        /// <summary>
        /// Creates a sort entry owned by this cell and places it through InsertObject relative to
        /// nextSort.
        /// </summary>
        public OverlaySort CreateObject(OverlaySort nextSort)
        {
            OverlaySort sort = new OverlaySort(this);
            this.InsertObject(sort, nextSort);
            return sort;
        }

        public void ForEachObject(Action<OverlaySort> action)
        {
            this.m_sortOverlays.ForEach(action);
        }

        OverlaySort IObjectParent<OverlaySort>.GetObject(int n) =>
            this.m_sortOverlays[n];

        public int GetObjectIndex(OverlaySort sort) =>
            this.m_sortOverlays.IndexOf(sort);

        /// <summary>
        /// Parent is set after PSList.Insert places the entry relative to nextSort.
        /// </summary>
        public void InsertObject(OverlaySort sort, OverlaySort nextSort)
        {
            this.m_sortOverlays.Insert(sort, nextSort);
            sort.Parent = this;
        }

        /// <summary>
        /// Implemented as a remove followed by an insert relative to nextSort, so the entry goes
        /// through the same Parent handling as separate calls.
        /// </summary>
        public void MoveObject(OverlaySort sort, OverlaySort nextSort)
        {
            ((IObjectParent<OverlaySort>) this).RemoveObject(sort);
            ((IObjectParent<OverlaySort>) this).InsertObject(sort, nextSort);
        }

        int IObjectParent<OverlaySort>.ObjectCount =>
            this.m_sortOverlays.Count;

        /// <summary>
        /// EndDraw is called before the entry is removed, and the removed entry's Parent is
        /// cleared.
        /// </summary>
        public void RemoveObject(OverlaySort sort)
        {
            base.EndDraw();
            this.m_sortOverlays.Remove(sort);
            sort.Parent = null;
        }

        /// <summary>
        /// The new entry is inserted relative to the old one before the old one is removed, so it
        /// takes the old entry's place in the order.
        /// </summary>
        public void ReplaceObject(OverlaySort newSort, OverlaySort oldSort)
        {
            ((IObjectParent<OverlaySort>) this).InsertObject(newSort, oldSort);
            ((IObjectParent<OverlaySort>) this).RemoveObject(oldSort);
        }

        public void SetObjectEnabled(OverlaySort sort, bool bEnabled)
        {
            sort.Enabled = bEnabled;
        }

        /// <summary>
        /// The new page does not become selected. The first call from Clear, with no pages, reads a
        /// null selection and index 0; after the insert SetSelectedPage finds no page, falls back
        /// to index 0, sees that SelectedPage changed from null to the new page, and redraws.
        /// </summary>
        public SymbolSectionsPage CreateObject(SymbolSectionsPage nextPage)
        {
            SymbolSectionsPage selectedPage = this.SelectedPage;
            int pageIndex = this.PageIndex;
            SymbolSectionsPage page = new SymbolSectionsPage(this);
            ((IObjectParent<SymbolSectionsPage>) this).InsertObject(page, nextPage);
            this.SetSelectedPage(selectedPage, pageIndex, true);
            return page;
        }

        public void ForEachObject(Action<SymbolSectionsPage> action)
        {
            this.m_pages.ForEach(action);
        }

        SymbolSectionsPage IObjectParent<SymbolSectionsPage>.GetObject(int n) =>
            this.m_pages[n];

        public int GetObjectIndex(SymbolSectionsPage page) =>
            this.m_pages.IndexOf(page);

        /// <summary>
        /// Captures the selected page and index before the list changes, renumbers every page's
        /// Index, then reselects the same page at its new position: if the selected page was at 1
        /// and a page is inserted before it, PageIndex becomes 2.
        /// </summary>
        public void InsertObject(SymbolSectionsPage page, SymbolSectionsPage nextPage)
        {
            SymbolSectionsPage selectedPage = this.SelectedPage;
            int pageIndex = this.PageIndex;
            this.m_pages.Insert(page, nextPage);
            page.Parent = this;
            this.UpdatePageIndex();
            this.SetSelectedPage(selectedPage, pageIndex, true);
        }

        /// <summary>
        /// Remove and insert each restore selection on their own; the final call restores the
        /// selection captured before the move began.
        /// </summary>
        public void MoveObject(SymbolSectionsPage page, SymbolSectionsPage nextPage)
        {
            SymbolSectionsPage selectedPage = this.SelectedPage;
            int pageIndex = this.PageIndex;
            ((IObjectParent<SymbolSectionsPage>) this).RemoveObject(page);
            ((IObjectParent<SymbolSectionsPage>) this).InsertObject(page, nextPage);
            this.SetSelectedPage(selectedPage, pageIndex, true);
        }

        int IObjectParent<SymbolSectionsPage>.ObjectCount =>
            this.m_pages.Count;

        /// <summary>
        /// If the removed page was the selected one, IndexOf no longer finds it and the old index
        /// is clamped: with 3 pages and index 2 selected, removing that page leaves 2 pages and
        /// selects index 1.
        /// </summary>
        public void RemoveObject(SymbolSectionsPage page)
        {
            SymbolSectionsPage selectedPage = this.SelectedPage;
            int pageIndex = this.PageIndex;
            this.m_pages.Remove(page);
            page.Parent = null;
            this.UpdatePageIndex();
            this.SetSelectedPage(selectedPage, pageIndex, true);
        }

        /// <summary>
        /// The new page is inserted relative to the old one and the old page is then removed, so
        /// the new page takes its position; selection returns to the page selected before, or to a
        /// clamped index if that was the old page.
        /// </summary>
        public void ReplaceObject(SymbolSectionsPage newPage, SymbolSectionsPage oldPage)
        {
            SymbolSectionsPage selectedPage = this.SelectedPage;
            int pageIndex = this.PageIndex;
            ((IObjectParent<SymbolSectionsPage>) this).InsertObject(newPage, oldPage);
            ((IObjectParent<SymbolSectionsPage>) this).RemoveObject(oldPage);
            this.SetSelectedPage(selectedPage, pageIndex, true);
        }

        public void SetObjectEnabled(SymbolSectionsPage page, bool bEnabled)
        {
            page.Enabled = bEnabled;
        }

        public ObjectRefListItem[] ListItems =>
            ObjectRefListItems;

        /// <summary>
        /// The setter rejects null or a list whose count differs from ObjectRefListItems, then
        /// takes ownership by setting Parent.
        /// </summary>
        public ObjectRefList ObjectRefList
        {
            get => 
                this.m_objectRefList;
            set
            {
                if ((value == null) || (value.Count != ObjectRefListItems.Length))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                this.m_objectRefList = value;
                this.m_objectRefList.Parent = this;
            }
        }

        public bool AllowHidden =>
            true;

        /// <summary>
        /// Each overlay becomes a grid column; with no view attached nothing is added here.
        /// </summary>
        public void CreateData(Overlay overlay)
        {
            QuoteSheet grid = this.QuoteSheetGrid;
            if (grid != null)
            {
                grid.AddColumn(overlay);
            }
        }

        public Overlay CreateOverlay() =>
            new Overlay(this);

        CellLinkManager IOverlayParent.CellLinkManager =>
            base.CellLinkManager;

        public PluginItem DefaultPluginItem =>
            PluginItems.TextOverlay;

        public OverlayPluginStyle DefaultOverlayStyle =>
            (OverlayPluginStyle) 0x43000L;

        /// <summary>
        /// Removes the overlay's grid column when a view is attached.
        /// </summary>
        public void DestroyData(Overlay overlay)
        {
            QuoteSheet grid = this.QuoteSheetGrid;
            if (grid != null)
            {
                grid.RemoveColumn(overlay);
            }
        }

        /// <summary>
        /// Null when no QuoteSheetView control is attached.
        /// </summary>
        public IDisplayInfo DisplayInfo
        {
            get
            {
                QuoteSheet grid = this.QuoteSheetGrid;
                if (grid != null)
                {
                    return grid.SheetDisplayInfo;
                }
                return null;
            }
        }

        DataLinkManager IOverlayParent.DataLinkManager =>
            base.DataLinkManager;

        public bool HasInstance =>
            true;

        public string OverlayObjectName =>
            Overlay.ObjectTypeName;

        /// <summary>
        /// CheckObjects(this) is run on the incoming collection before it replaces the current one;
        /// null is rejected.
        /// </summary>
        [XmlArray("Overlays"), XmlArrayItem("Overlay")]
        public OverlayCollection Overlays
        {
            get => 
                this.m_overlays;
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                value.CheckObjects(this);
                this.m_overlays = value;
            }
        }

        public ChartPaneType PaneType =>
            ChartPaneType.Box;

        /// <summary>
        /// Only a DataLinkOwner is accepted, and it is made a child of this cell.
        /// </summary>
        public override IDataLink SelfDataLink
        {
            get => 
                this.m_dataLink;
            set
            {
                DataLinkOwner m_dataLink = value as DataLinkOwner;
                if (m_dataLink == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
                }
                this.m_dataLink = m_dataLink;
                this.m_dataLink.Parent = this;
            }
        }

        public override PluginItem Item =>
            QuoteSheetCellItem;

        /// <summary>
        /// Makes sure every container exists, then resets all settings and builds the default
        /// content of two overlays and one page.
        /// </summary>
        public override void Clear()
        {
            // Containers are created through their setters so each gets Parent = this and passes
            // the count checks.
            if (null == this.m_cellLinkRefList)
            {
                this.CellLinkRefList = new CellLinkRefList(this);
            }
            if (null == this.m_dataLinkRefList)
            {
                this.DataLinkRefList = new DataLinkRefList(this);
            }
            if (this.m_objectRefList == null)
            {
                this.ObjectRefList = new ObjectRefList(this);
            }
            if (this.m_overlays == null)
            {
                this.Overlays = new OverlayCollection();
            }
            if (this.m_pages == null)
            {
                this.SymbolSectionsPages = new PSList<SymbolSectionsPage>();
            }
            if (this.m_sortOverlays == null)
            {
                this.SortOverlays = new PSList<OverlaySort>();
            }
            // EndDraw is called before the base state is reset.
            base.EndDraw();
            base.Clear();
            this.m_clrAlternateBack = Color.DarkBlue;
            this.m_clrAlternateText = Color.White;
            this.m_clrBack = Color.Black;
            this.m_clrEmpty = Color.Black;
            this.m_clrErrorBack = Color.Gray;
            this.m_clrErrorText = Color.LightGray;
            this.m_clrGridLines = Color.White;
            this.m_clrLabelBack = Color.Blue;
            this.m_clrLabelText = Color.White;
            this.m_clrSelectedBack = Color.White;
            this.m_clrSelectedText = Color.Black;
            this.m_clrText = Color.White;
            this.m_clrUpdateBack = Color.Yellow;
            this.m_clrUpdateText = Color.Black;
            this.m_interval = Interval.Empty;
            this.m_nAlternateRows = 1;
            this.m_nLockedColumns = 0;
            this.m_nPageIndex = 0;
            this.m_nSortSeconds = 30;
            this.m_nUpdateSeconds = 5;
            this.m_style = QuoteSheetCellStyle.CursorTracking | QuoteSheetCellStyle.ShowGridLines | QuoteSheetCellStyle.ShowRowNumbers | QuoteSheetCellStyle.ShowUpdates | QuoteSheetCellStyle.ShowCaptions;
            // These calls assume the link owners created in the constructor are still present.
            this.m_cellLinkRefList.Clear();
            this.m_dataLink.Clear();
            this.m_dataLinkRefList.Clear();
            this.m_internalLink.Clear();
            this.m_objectRefList.Clear();
            // The three collections are reset with SetCapacity(0) before the default overlays and
            // page are added.
            this.m_overlays.SetCapacity(0);
            this.m_pages.SetCapacity(0);
            this.m_sortOverlays.SetCapacity(0);
            // First default overlay is a text overlay showing the symbol value.
            Overlay overlay = new Overlay(this);
            ITextOverlay plugin = overlay.OverlayPlugin as ITextOverlay;
            PSSDK.PluginManager.SetPlugin(plugin, 0, PluginItems.SymbolValue);
            ((IObjectParent<Overlay>) this).InsertObject(overlay, null);
            // Second default overlay shows the quote's net percent change with the NetPercent
            // caption as its short name.
            overlay = new Overlay(this);
            OverlayPlugin overlayPlugin = overlay.OverlayPlugin;
            plugin = overlayPlugin as ITextOverlay;
            PSSDK.PluginManager.SetPlugin(plugin, 0, PluginItems.QuoteNetPercentValue);
            overlayPlugin.ShortName = PropertyCaption.NetPercent;
            ((IObjectParent<Overlay>) this).InsertObject(overlay, null);
            ((IObjectParent<SymbolSectionsPage>) this).CreateObject(null);
            // Flags that rows need re-sorting after the reset.
            this.UpdateSort = true;
        }

        /// <summary>
        /// Copies settings and link owners from another quote-sheet cell. bTotal also replaces
        /// every owned collection with a clone, and bSet re-applies selection and links.
        /// </summary>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            QuoteSheetCell cell = o as QuoteSheetCell;
            base.EndDraw();
            base.Copy(cell, bSet, bTotal);
            this.m_clrAlternateBack = cell.m_clrAlternateBack;
            this.m_clrAlternateText = cell.m_clrAlternateText;
            this.m_clrBack = cell.m_clrBack;
            this.m_clrEmpty = cell.m_clrEmpty;
            this.m_clrErrorBack = cell.m_clrErrorBack;
            this.m_clrErrorText = cell.m_clrErrorText;
            this.m_clrGridLines = cell.m_clrGridLines;
            this.m_clrLabelBack = cell.m_clrLabelBack;
            this.m_clrLabelText = cell.m_clrLabelText;
            this.m_clrSelectedBack = cell.m_clrSelectedBack;
            this.m_clrSelectedText = cell.m_clrSelectedText;
            this.m_clrText = cell.m_clrText;
            this.m_clrUpdateBack = cell.m_clrUpdateBack;
            this.m_clrUpdateText = cell.m_clrUpdateText;
            this.m_dataLink.Copy(cell.m_dataLink, bSet, bTotal);
            this.m_internalLink.Copy(cell.m_internalLink, bSet, bTotal);
            this.m_interval = cell.m_interval;
            this.m_nAlternateRows = cell.m_nAlternateRows;
            this.m_nLockedColumns = cell.m_nLockedColumns;
            this.m_nPageIndex = cell.m_nPageIndex;
            this.m_nSortSeconds = cell.m_nSortSeconds;
            this.m_nUpdateSeconds = cell.m_nUpdateSeconds;
            this.m_style = cell.m_style;
            // Clones pass through the property setters, so they are validated and re-parented to
            // this cell.
            if (bTotal)
            {
                this.CellLinkRefList = cell.m_cellLinkRefList.Clone(bSet, true) as CellLinkRefList;
                this.DataLinkRefList = cell.m_dataLinkRefList.Clone(bSet, true) as DataLinkRefList;
                this.ObjectRefList = cell.m_objectRefList.Clone(bSet, true) as ObjectRefList;
                this.Overlays = cell.m_overlays.Clone(bSet, true) as OverlayCollection;
                this.SortOverlays = cell.m_sortOverlays.Clone(bSet, true);
                this.SymbolSectionsPages = cell.m_pages.Clone(bSet, true);
            }
            // Reselects the copied page index, clamped to the page count, without a redraw, then
            // lets the base refresh its base and update links from the self link.
            if (bSet)
            {
                this.SetSelectedPage(this.SelectedPage, this.PageIndex, false);
                base.UpdateBaseDataLink();
                base.SetUpdateDataLink(this.m_dataLink.Link);
            }
        }

        /// <summary>
        /// Every page must be non-null; each is parented here and its Index set to its position
        /// before the list is stored.
        /// </summary>
        [XmlArray("SymbolSectionsPages"), XmlArrayItem("SymbolSectionsPage")]
        public PSList<SymbolSectionsPage> SymbolSectionsPages
        {
            get => 
                this.m_pages;
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                int count = value.Count;
                for (int i = 0; i < count; i++)
                {
                    SymbolSectionsPage page = value[i];
                    if (page == null)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.InternalError);
                    }
                    page.Parent = this;
                    page.Index = i;
                }
                // When a different list replaces the current one, every row of the old pages is
                // removed from index 0 and disposed until none remain.
                if (this.m_pages != null && this.m_pages != value)
                {
                    foreach (SymbolSectionsPage old in this.m_pages)
                    {
                        while (old.Rows.RowCount > 0)
                        {
                            old.Rows.RemoveRow(0).Dispose();
                        }
                    }
                }
                this.m_pages = value;
            }
        }

        public void RefreshPages()
        {
            base.UpdateCell();
        }

        /// <summary>
        /// Returns 0 when no tracker is available.
        /// </summary>
        [XmlIgnore]
        public int Bar
        {
            get
            {
                Tracker tracker = this.Tracker;
                if (tracker != null)
                {
                    return tracker.Bar;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when no tracker is available.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public DateTime BarTime
        {
            get
            {
                Tracker tracker = this.Tracker;
                if (tracker != null)
                {
                    return tracker.BarTime;
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// False whenever no tracker is available.
        /// </summary>
        public bool CanScroll(ScrollType scrollType)
        {
            Tracker tracker = this.Tracker;
            return ((tracker != null) && tracker.CanScroll(scrollType));
        }

        /// <summary>
        /// Throws InvalidOperation when no view, and therefore no tracker, is attached.
        /// </summary>
        public void DoScroll(ScrollType scrollType)
        {
            Tracker tracker = this.Tracker;
            if (tracker != null)
            {
                tracker.DoScroll(scrollType);
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
            }
        }

        /// <summary>
        /// Same rule as DoScroll: without a tracker the call throws instead of being ignored.
        /// </summary>
        public void SetBar(int nBar, DateTime timBar)
        {
            Tracker tracker = this.Tracker;
            if (tracker != null)
            {
                tracker.SetBar(nBar, timBar);
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
            }
        }

        /// <summary>
        /// Read from the attached view; assignment is always refused with NotSupported.
        /// </summary>
        [XmlIgnore]
        public Tracker Tracker
        {
            get
            {
                QuoteSheetView quoteSheetControl = this.QuoteSheetView;
                if (quoteSheetControl != null)
                {
                    return quoteSheetControl.SheetTracker;
                }
                return null;
            }
            set
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
        }

        public bool IsTracking =>
            this.CursorTracking;

        /// <summary>
        /// Returns false when no overlays exist; otherwise the overlays link the tracker items.
        /// </summary>
        public bool LinkTrackerItems(ref TrackerItem item, ref TrackerItem rootItem, TrackerItem topItem)
        {
            return ((this.m_overlays != null) && this.m_overlays.LinkTrackerItems(ref item, ref rootItem, topItem));
        }

        public ICellLink TrackerCellLink =>
            this.TrackerLink;

        /// <summary>
        /// Asks the grid to refresh its tracking display; does nothing without a view.
        /// </summary>
        public void UpdateTracker()
        {
            QuoteSheetView quoteSheetControl = this.QuoteSheetView;
            if (quoteSheetControl != null)
            {
                quoteSheetControl.SheetControl.UpdateTracking();
            }
        }

        /// <summary>
        /// Null checks are needed because PerformDisposeOperation clears both owners.
        /// </summary>
        public override void UpdateAllLinks(bool bInUse)
        {
            if (this.m_dataLink != null)
            {
                this.m_dataLink.InUse = bInUse;
            }
            if (this.m_internalLink != null)
            {
                this.m_internalLink.InUse = bInUse;
            }
        }

        /// <summary>
        /// Checks overlays, then each page, then the object-reference list, and finally the base;
        /// the first match returns true.
        /// </summary>
        public override bool IsObjectUsed(object o, bool bActiveOnly)
        {
            if ((this.m_overlays != null) && this.m_overlays.IsObjectUsed(o, bActiveOnly))
            {
                return true;
            }
            if (this.m_pages != null)
            {
                int count = this.m_pages.Count;
                for (int i = 0; i < count; i++)
                {
                    SymbolSectionsPage page = this.m_pages[i];
                    if (page.UsesObject(o, bActiveOnly))
                    {
                        return true;
                    }
                }
            }
            return ((this.m_objectRefList != null) && this.m_objectRefList.IsObjectUsed(o, bActiveOnly)) || base.IsObjectUsed(o, bActiveOnly);
        }

        /// <summary>
        /// Keeps each page's Index equal to its list position after an insert or removal.
        /// </summary>
        private void UpdatePageIndex()
        {
            int count = this.m_pages.Count;
            for (int i = 0; i < count; i++)
            {
                SymbolSectionsPage page = this.m_pages[i];
                page.Index = i;
            }
        }

        /// <summary>
        /// Picks the index to select: the given page's position if it is still in the list, else n
        /// clamped to range (n of 5 with 3 pages gives 2; n of -1 gives 0), else -1 when there are
        /// no pages.
        /// </summary>
        private void SetSelectedPage(SymbolSectionsPage page, int n, bool bUpdate)
        {
            int index = -1;
            int num3 = this.m_pages.Count;
            if (num3 > 0)
            {
                if (page != null)
                {
                    index = this.m_pages.IndexOf(page);
                }
                if (index < 0)
                {
                    if (n >= 0)
                    {
                        if (n >= num3)
                        {
                            index = num3 - 1;
                        }
                        else
                        {
                            index = n;
                        }
                    }
                    else
                    {
                        index = 0;
                    }
                }
            }
            // Writes and optionally redraws only when the index or the page at it changed; with no
            // pages left it calls EndDraw instead of UpdateCell.
            if ((this.PageIndex != index) || (this.SelectedPage != page))
            {
                this.PageIndex = index;
                if (bUpdate)
                {
                    if (index >= 0)
                    {
                        base.UpdateCell();
                    }
                    else
                    {
                        base.EndDraw();
                    }
                }
            }
        }

        protected override ICellUserControl CreateNewControl() => 
            new QuoteSheetView();

        public override IPluginForm CreateForm() => 
            new QuoteSheetCellForm(this);

        public override int GetMinHeight(Graphics graphics, int nWidth) => 
            40;

        public override int GetMinWidth(Graphics graphics) => 
            40;

        /// <summary>
        /// Sorting marks must be rebuilt before the view redraws, because UpdateRows reads the sort
        /// entries during that update.
        /// </summary>
        public override void UpdateDataLink()
        {
            this.LockSortOverlays();
            QuoteSheetView quoteSheetControl = this.QuoteSheetView;
            if (quoteSheetControl != null)
            {
                quoteSheetControl.UpdateCell();
            }
        }

        /// <summary>
        /// Returns whether the overlay was sorting; if so its sort entry is removed before the
        /// overlay leaves, and the result is passed to OnOverlaySortOrderChanged.
        /// </summary>
        private bool OnOverlaySortOrderChanging(Overlay overlay)
        {
            bool sorting = overlay.Sorting;
            if (sorting)
            {
                this.LockSortOverlay(overlay);
            }
            return sorting;
        }

        /// <summary>
        /// Revalidates the rows of each page.
        /// </summary>
        private void UpdateSymbolRows()
        {
            int count = this.m_pages.Count;
            for (int i = 0; i < count; i++)
            {
                SymbolSectionsPage page = this.m_pages[i];
                SymbolSectionsPageRows rows = page.Rows;
                rows.UpdateValid();
            }
        }

        /// <summary>
        /// Recomputes which overlays sort. Every overlay's Sorting is cleared, then each sort entry
        /// marks its overlay only if the overlay is enabled, the entry is enabled and its order is
        /// not None.
        /// </summary>
        protected void LockSortOverlays()
        {
            bool flag = false;
            try
            {
                int count = this.m_overlays.Count;
                for (int j = 0; j < count; j++)
                {
                    Overlay overlay = this.m_overlays[j];
                    overlay.Sorting = false;
                }
                // Entries whose overlay is null or not sortable are removed in place: with entries
                // [A, missing, C], the missing one is removed, the count drops to 2, and the loop
                // visits C at index 1 without advancing.
                int num3 = this.m_sortOverlays.Count;
                int index = 0;
                while (index < num3)
                {
                    Overlay overlay2;
                    OverlaySort sort = this.m_sortOverlays[index];
                    overlay2 = sort.Overlay;
                    if ((overlay2 != null) && overlay2.Sortable)
                    {
                        if ((overlay2.Enabled && sort.Enabled) && (sort.SortOrder != SortOrder.None))
                        {
                            overlay2.Sorting = true;
                            flag = true;
                        }
                        index++;
                    }
                    else
                    {
                        this.m_sortOverlays.RemoveAt(index);
                        num3--;
                        continue;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The finally block runs whether or not the loop completed: rows are revalidated
                // only when no overlay ended up sorting, and UpdateSort is always set.
                if (!flag)
                {
                    this.UpdateSymbolRows();
                }
                this.UpdateSort = true;
            }
        }

        /// <summary>
        /// Clears the overlay's Sorting and removes only the first sort entry that refers to that
        /// exact overlay instance.
        /// </summary>
        internal void LockSortOverlay(Overlay overlay)
        {
            overlay.Sorting = false;
            int num = this.m_sortOverlays.Count;
            for (int i = 0; i < num; i++)
            {
                OverlaySort sort = this.m_sortOverlays[i];
                if (object.ReferenceEquals(overlay, sort.Overlay))
                {
                    this.m_sortOverlays.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the rows of each page with the current sort list and returns true if any page
        /// reported a change; no page is skipped after the first change. Clears UpdateSort
        /// afterwards.
        /// </summary>
        internal bool UpdateRows(IChartDraw chartDraw)
        {
            bool flag = false;
            int count = this.m_pages.Count;
            for (int i = 0; i < count; i++)
            {
                SymbolSectionsPage page = this.m_pages[i];
                SymbolSectionsPageRows rows = page.Rows;
                if (rows.UpdateGraphics(chartDraw, this.m_sortOverlays))
                {
                    flag = true;
                }
            }
            this.UpdateSort = false;
            return flag;
        }

        /// <summary>
        /// Rebuilding is needed only if the affected overlay had been sorting.
        /// </summary>
        private void OnOverlaySortOrderChanged(bool bSorting)
        {
            if (bSorting)
            {
                this.UpdateDataLink();
            }
        }

        [XmlIgnore]
        public bool AlternateRowColors
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.AlternateRowColors) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.AlternateRowColors, value);
        }

        [XmlIgnore]
        public bool CursorTracking
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.CursorTracking) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.CursorTracking, value);
        }

        [XmlIgnore]
        public bool LockColumns
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.LockColumns) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.LockColumns, value);
        }

        /// <summary>
        /// Reading this property clears the UpdateSort bit in m_style as a side effect, and writing
        /// it clears that bit after storing, so the value seen here never carries UpdateSort.
        /// </summary>
        [ReadOnly(true)]
        public QuoteSheetCellStyle PrivateStyle
        {
            get
            {
                this.SetStyle(QuoteSheetCellStyle.UpdateSort, false);
                return this.m_style;
            }
            set
            {
                this.m_style = value;
                this.SetStyle(QuoteSheetCellStyle.UpdateSort, false);
            }
        }

        /// <summary>
        /// Follows the same rule as PrivateStyle: both get and set strip UpdateSort from the stored
        /// flags.
        /// </summary>
        [DefaultValue((int) 0x1e4)]
        public QuoteSheetCellStyle QuoteSheetStyle
        {
            get
            {
                this.SetStyle(QuoteSheetCellStyle.UpdateSort, false);
                return this.m_style;
            }
            set
            {
                this.m_style = value;
                this.SetStyle(QuoteSheetCellStyle.UpdateSort, false);
            }
        }

        /// <summary>
        /// Sets or clears the given bits without touching others: with ShowCaptions and
        /// ShowGridLines set, SetStyle(ShowGridLines, false) leaves only ShowCaptions.
        /// </summary>
        private void SetStyle(QuoteSheetCellStyle style, bool bSet)
        {
            if (bSet)
            {
                this.m_style |= style;
            }
            else
            {
                this.m_style &= ~style;
            }
        }

        [XmlIgnore]
        public bool ShowCaptions
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.ShowCaptions) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.ShowCaptions, value);
        }

        [XmlIgnore]
        public bool ShowGridLines
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.ShowGridLines) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.ShowGridLines, value);
        }

        [XmlIgnore]
        public bool ShowRowNumbers
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.ShowRowNumbers) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.ShowRowNumbers, value);
        }

        [XmlIgnore]
        public bool ShowUpdates
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.ShowUpdates) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.ShowUpdates, value);
        }

        [XmlIgnore]
        public bool Sort
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.Sort) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.Sort, value);
        }

        /// <summary>
        /// Set by Clear and LockSortOverlays, cleared by UpdateRows and by any access to
        /// QuoteSheetStyle or PrivateStyle.
        /// </summary>
        [XmlIgnore]
        public bool UpdateSort
        {
            get => 
                (this.m_style & QuoteSheetCellStyle.UpdateSort) != 0;
            set => 
                this.SetStyle(QuoteSheetCellStyle.UpdateSort, value);
        }

        /// <summary>
        /// The color properties are plain storage with no validation; their defaults come from
        /// Clear and Copy transfers them.
        /// </summary>
        public Color AlternateBackColor
        {
            get => 
                this.m_clrAlternateBack;
            set => 
                this.m_clrAlternateBack = value;
        }

        public Color AlternateTextColor
        {
            get => 
                this.m_clrAlternateText;
            set => 
                this.m_clrAlternateText = value;
        }

        public Color BackColor
        {
            get => 
                this.m_clrBack;
            set => 
                this.m_clrBack = value;
        }

        public Color EmptyColor
        {
            get => 
                this.m_clrEmpty;
            set => 
                this.m_clrEmpty = value;
        }

        public Color ErrorBackColor
        {
            get => 
                this.m_clrErrorBack;
            set => 
                this.m_clrErrorBack = value;
        }

        public Color ErrorTextColor
        {
            get => 
                this.m_clrErrorText;
            set => 
                this.m_clrErrorText = value;
        }

        public Color GridLinesColor
        {
            get => 
                this.m_clrGridLines;
            set => 
                this.m_clrGridLines = value;
        }

        public Color LabelBackColor
        {
            get => 
                this.m_clrLabelBack;
            set => 
                this.m_clrLabelBack = value;
        }

        public Color LabelTextColor
        {
            get => 
                this.m_clrLabelText;
            set => 
                this.m_clrLabelText = value;
        }

        public Color SelectedBackColor
        {
            get => 
                this.m_clrSelectedBack;
            set => 
                this.m_clrSelectedBack = value;
        }

        public Color SelectedTextColor
        {
            get => 
                this.m_clrSelectedText;
            set => 
                this.m_clrSelectedText = value;
        }

        public Color TextColor
        {
            get => 
                this.m_clrText;
            set => 
                this.m_clrText = value;
        }

        public Color UpdateBackColor
        {
            get => 
                this.m_clrUpdateBack;
            set => 
                this.m_clrUpdateBack = value;
        }

        public Color UpdateTextColor
        {
            get => 
                this.m_clrUpdateText;
            set => 
                this.m_clrUpdateText = value;
        }

        /// <summary>
        /// Defaults to 1 in Clear; any value is accepted.
        /// </summary>
        [DefaultValue(1)]
        public int AlternateRows
        {
            get => 
                this.m_nAlternateRows;
            set => 
                this.m_nAlternateRows = value;
        }

        /// <summary>
        /// Not serialized; the setter also calls base.UpdateBaseDataLink.
        /// </summary>
        [XmlIgnore]
        public override IDataLink BaseDataLink
        {
            get => 
                this.m_baseDataLink;
            set
            {
                this.m_baseDataLink = value;
                base.UpdateBaseDataLink();
            }
        }

        /// <summary>
        /// Rejects null and takes ownership, but does not check the slot count.
        /// </summary>
        public CellLinkRefList CellLinkRefList
        {
            get => 
                this.m_cellLinkRefList;
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                this.m_cellLinkRefList = value;
                this.m_cellLinkRefList.Parent = this;
            }
        }

        /// <summary>
        /// Always 0, matching the provider slot that DataSourceLink uses.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public int DataSourceIndex =>
            0;

        /// <summary>
        /// Reads and writes slot 0 of the data-link list, so the list must exist.
        /// </summary>
        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IDataLink DataSourceLink
        {
            get => 
                this.m_dataLinkRefList[0].Link;
            set
            {
                this.m_dataLinkRefList[0].Link = value;
            }
        }

        /// <summary>
        /// Requires exactly as many entries as DataLinkRefListItems, because DataSourceLink and
        /// IntervalLink address slots 0 and 1 directly.
        /// </summary>
        public DataLinkRefList DataLinkRefList
        {
            get => 
                this.m_dataLinkRefList;
            set
            {
                if ((value == null) || (value.Count != DataLinkRefListItems.Length))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                this.m_dataLinkRefList = value;
                this.m_dataLinkRefList.Parent = this;
            }
        }

        /// <summary>
        /// Accepts only a DataLinkOwner that is not already Linked.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public override IDataLink InternalDataLink
        {
            get => 
                this.m_internalLink;
            set
            {
                DataLinkOwner m_internalLink = value as DataLinkOwner;
                if ((m_internalLink == null) || m_internalLink.Linked)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
                }
                this.m_internalLink = m_internalLink;
                this.m_internalLink.Parent = this;
            }
        }

        /// <summary>
        /// A non-empty interval clears any interval link; setting Interval.Empty leaves the link
        /// untouched.
        /// </summary>
        public Interval Interval
        {
            get => 
                this.m_interval;
            set
            {
                this.m_interval = value;
                if (!this.m_interval.IsEmpty && (this.IntervalLink != null))
                {
                    this.IntervalLink = null;
                }
            }
        }

        /// <summary>
        /// Slot 1 of the data-link list; assigning a non-null link resets the fixed interval to
        /// empty.
        /// </summary>
        [XmlIgnore]
        public IDataLink IntervalLink
        {
            get => 
                this.m_dataLinkRefList[1].Link;
            set
            {
                this.m_dataLinkRefList[1].Link = value;
                if ((value != null) && !this.m_interval.IsEmpty)
                {
                    this.m_interval = Interval.Empty;
                }
            }
        }

        /// <summary>
        /// Defaults to 0; any value is accepted.
        /// </summary>
        [DefaultValue(0)]
        public int LockedColumns
        {
            get => 
                this.m_nLockedColumns;
            set => 
                this.m_nLockedColumns = value;
        }

        /// <summary>
        /// The view's context menu, or null when no view is attached.
        /// </summary>
        public override MenuStrip Menu
        {
            get
            {
                QuoteSheetView quoteSheetControl = this.QuoteSheetView;
                if (quoteSheetControl != null)
                {
                    return quoteSheetControl.ContextMenu;
                }
                return null;
            }
        }

        /// <summary>
        /// No range check here; SelectedPage and SetSelectedPage handle out-of-range values.
        /// </summary>
        [DefaultValue(0)]
        public int PageIndex
        {
            get => 
                this.m_nPageIndex;
            set => 
                this.m_nPageIndex = value;
        }

        internal QuoteSheetView QuoteSheetView =>
            base.Control as QuoteSheetView;

        /// <summary>
        /// The grid inside the attached view, or null without one; callers such as CreateData and
        /// DestroyData skip their work on null.
        /// </summary>
        public QuoteSheet QuoteSheetGrid
        {
            get
            {
                QuoteSheetView control = base.Control as QuoteSheetView;
                if (control != null)
                {
                    return control.SheetControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Null when PageIndex is outside the page list, including when it is -1.
        /// </summary>
        [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SymbolSectionsPage SelectedPage
        {
            get
            {
                if ((this.m_nPageIndex >= 0) && (this.m_nPageIndex < this.m_pages.Count))
                {
                    return this.m_pages[this.m_nPageIndex];
                }
                return null;
            }
            // A page not in the list gives IndexOf -1, which is stored and followed by a redraw;
            // no redraw happens when the index is unchanged.
            set
            {
                int index = this.m_pages.IndexOf(value);
                if (this.PageIndex != index)
                {
                    this.PageIndex = index;
                    base.UpdateCell();
                }
            }
        }

        /// <summary>
        /// Every entry must be non-null and is parented here before the list is stored; unlike the
        /// pages setter, the old list is not touched.
        /// </summary>
        [XmlArray("SortOverlays"), XmlArrayItem("SortOverlay")]
        public PSList<OverlaySort> SortOverlays
        {
            get => 
                this.m_sortOverlays;
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InternalError);
                }
                int count = value.Count;
                for (int i = 0; i < count; i++)
                {
                    OverlaySort sort = value[i];
                    if (sort == null)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.InternalError);
                    }
                    sort.Parent = this;
                }
                this.m_sortOverlays = value;
            }
        }

        /// <summary>
        /// Defaults to 30 in Clear; any value is accepted.
        /// </summary>
        [DefaultValue(30)]
        public int SortSeconds
        {
            get => 
                this.m_nSortSeconds;
            set => 
                this.m_nSortSeconds = value;
        }

        public override int TopicId =>
            0x73a;

        /// <summary>
        /// Slot 0 of the cell-link list, matching the single CellLinkRefListItems entry.
        /// </summary>
        [XmlIgnore]
        public ICellLink TrackerLink
        {
            get => 
                this.m_cellLinkRefList[0].Link;
            set
            {
                this.m_cellLinkRefList[0].Link = value;
            }
        }

        /// <summary>
        /// Defaults to 5 in Clear; any value is accepted.
        /// </summary>
        [DefaultValue(5)]
        public int UpdateSeconds
        {
            get => 
                this.m_nUpdateSeconds;
            set => 
                this.m_nUpdateSeconds = value;
        }

        /// <summary>
        /// Each parent interface receives the base class's link managers, so all of this cell's
        /// link lists share the same managers.
        /// </summary>
        CellLinkManager ICellLinkOwnerParent.CellLinkManager =>
            base.CellLinkManager;

        CellLinkManager ICellLinkRefListParent.CellLinkManager =>
            base.CellLinkManager;

        DataLinkManager IDataLinkOwnerParent.DataLinkManager =>
            base.DataLinkManager;

        DataLinkManager IDataLinkRefListParent.DataLinkManager =>
            base.DataLinkManager;

        void IG.CC()
        {
            base.EndDraw();
        }
    }
}
