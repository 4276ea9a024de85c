/*
 * Shows one ChartCell as a scrollable, double-buffered stack of chart panes, and moves its window
 * of visible bars in response to keys, the mouse, the scroll bars and data that arrives from
 * providers. LinkChanged builds the data link, display range, usage and tracker from the owner
 * cell. A paint while the window is not drawing then creates the OverlayDraw and lays out the
 * ChartStack through CreateDrawingObjects and InitializeChartStack, and later paints go through
 * UpdateVisible. DestroyDrawingObjects throws that drawing state away and raises the update flags,
 * so the next paint rebuilds it; scroll, drag and overlay-edit paths rely on this. A Newest scroll
 * lands on start 0 and an Oldest scroll on the largest start, so larger starts show older bars.
 * RequestScroll asks the display info for more bars and records where to return to; OnBarsChanged
 * runs on the UI thread through BeginInvoke, uses those records to pick the new start, then clears
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client.Charting;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using CydaRo.Client.Plugins;
using A;

namespace GALNENIA.Cells.Charts.Chart
{
    /// <summary>
    /// The ChartCanvas class is the window created for a ChartCell
    /// class object.
    /// </summary>
    public class ChartCanvas : CustomUserControl, IChartParent, IClipTarget,
        IMessageHandler, IDataSourceSink, IProviderSink
    {
        /// <summary>
        /// Floor for MaxVisibleBars, which LinkChanged hands to the usage as the bar count to load.
        /// Only a wide canvas with narrow bars can raise the count above it.
        /// </summary>
        public const int MinColumnsPerPage = 500;

        /// <summary>
        /// Set when the start moves or drawing objects are destroyed. SetStart invalidates only
        /// when this flag is still clear, so a burst of start changes causes one invalidate.
        /// UpdateVisible clears it, but only once the stack has panes.
        /// </summary>
        private bool m_bUpdateVisible;
        /// <summary>
        /// Set by DestroyDrawingObjects and by OnBarsChanged. UpdateVisible runs UpdateContent on
        /// the stack once for it, then clears it.
        /// </summary>
        private bool m_bUpdateContent;
        /// <summary>
        /// Copied from the usage built in LinkChanged. When false, OnFundamentalsChanged returns at
        /// once and does not refresh the canvas.
        /// </summary>
        private bool m_bUpdateFundamentals;
        /// <summary>
        /// Copied from the usage built in LinkChanged. When false, OnTick ignores incoming ticks.
        /// </summary>
        private bool m_bUpdateTicks;
        /// <summary>
        /// Pane container that does the layout, drawing, hit testing, dragging and bar counting;
        /// the canvas mostly passes its state and events on to it.
        /// </summary>
        private ChartStack m_chartStack = new ChartStack(null);
        /// <summary>
        /// Holds Start, the visible offset in bars, and the current symbol range. It is initialised
        /// in LinkChanged and reset with nulls when Owner is set to null.
        /// </summary>
        private DisplayRangeList m_displayRange = new DisplayRangeList();
        private ChartCell m_owner;
        private ChartCellUserControl m_window;
        /// <summary>
        /// Drawing context, null whenever the canvas is not drawing. Paint and mouse handlers swap
        /// its Graphics for a temporary one and put the old one back afterward.
        /// </summary>
        private OverlayDraw m_chartDraw;
        /// <summary>
        /// Total stack height when the stack is taller than the client area, otherwise 0. Repaint
        /// writes it and MaxHeight reports it.
        /// </summary>
        private int m_nMaxHeight;
        /// <summary>
        /// Most bars any analytic needs, taken from usage.GetMaxBars(-1). ScrollTo adds it to the
        /// visible count when it decides whether more data must be requested.
        /// </summary>
        private int m_nMaxAnalyticVisible;
        /// <summary>
        /// Bar index recorded by RequestScroll, with Int32.MinValue meaning none. OnBarsChanged
        /// reads it for Back scrolls and always resets it when it runs on the UI thread.
        /// </summary>
        private int m_LastMappedBar = Int32.MinValue;
        /// <summary>
        /// Time of the bar recorded by RequestScroll, with DateTime.MinValue meaning none. When it
        /// is unset, OnBarsChanged picks the new start from the scroll type alone.
        /// </summary>
        private DateTime m_refreshTime = DateTime.MinValue;
        /// <summary>
        /// Cursor tracker. Its Target follows Owner and its DisplayInfo is set by LinkChanged.
        /// </summary>
        private Tracker m_tracker = new Tracker(true);
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Constructor for the ChartCanvas class.
        /// </summary>
        public ChartCanvas()
        {
            // Layout is suspended so the designer setup and the font change lead to a single
            // layout pass at ResumeLayout.
            this.SuspendLayout();
            InitializeComponent();
            this.Font = PSSDK.GetFont(FontType.Default);
            // The stack reaches back to this canvas through a container info built on the canvas's
            // IChartParent side.
            IChartParent canvas = (IChartParent)this;
            m_chartStack.ContainerInfo = new ChartContainerInfo(canvas);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Changes the owner's bar scale as one property undo step. Only a value from 1 to 20 that
        /// differs from the current scale is applied, so Up at 20 or Down at 1 does nothing. If the
        /// setter throws, changed stays false and FinishPropertyUndo is told nothing changed; the
        /// error is then shown instead of leaving the key handler.
        /// </summary>
        private void SetBarScale(int barScale)
        {
            try
            {
                if (m_owner.BarScale != barScale && barScale >= 1 && barScale <= 20)
                {
                    IUndo undo = m_window.StartPropertyUndo(m_owner, Resources.sBarScale);
                    bool changed = false;
                    try
                    {
                        m_owner.BarScale = barScale;
                        changed = true;
                    }
                    finally
                    {
                        m_window.FinishPropertyUndo(undo, changed, false);
                    }
                }
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        /// <summary>
        /// Runs at the end of Repaint. When the stack reports no fully visible bars while a current
        /// range exists, a non-zero start is written straight to 0, bypassing SetStart, and the
        /// tracker is moved to bar 0.
        /// </summary>
        private void CheckVisibleStart()
        {
            if (m_chartStack.FullVisibleBars == 0 && m_displayRange != null &&
                m_displayRange.CurrentRange != null && m_displayRange.Start != 0)
            {
                m_displayRange.Start = 0;
                TrackerInfoChanged(0);
            }
        }

        /// <summary>
        /// Copies the stack's visible bar span into the draw context. GetVisibleBars may adjust the
        /// start passed by reference; when it reports a change, the adjusted start goes through
        /// SetStart so the range and the tracker follow it.
        /// </summary>
        private void UpdateDrawBars()
        {
            int bar = m_displayRange.Start;
            int maxBar;
            bool changed = m_chartStack.GetVisibleBars(ref bar, out maxBar);
            m_chartDraw.Bar = bar;
            m_chartDraw.MaxBar = maxBar;
            if (changed)
                SetStart(bar, false);
        }

        /// <summary>
        /// Lets the stack work out the bar under client x, starting from the current start passed
        /// by reference. A changed start is stored through SetStart. The value returned is whatever
        /// start holds afterward, and callers hand it to the tracker.
        /// </summary>
        private int TrackBarAt(int x)
        {
            int start = m_displayRange.Start;
            if (m_chartStack.GetBarAt(x, ref start))
                SetStart(start, false);
            return start;
        }

        /// <summary>
        /// The stack adjusts x against the current start before crosshairs are drawn at the result.
        /// </summary>
        private int ClipCursorX(int x)
        {
            return m_chartStack.ClipCursorX(x, m_displayRange.Start);
        }

        /// <summary>
        /// The tracker moves only while the owner has cursor tracking on. The time passed is
        /// DateTime.MinValue, so only the bar index is supplied.
        /// </summary>
        private void TrackerInfoChanged(int barIndex)
        {
            if (m_owner.CursorTracking && m_tracker != null)
                m_tracker.SetBar(barIndex, DateTime.MinValue);
        }

        #region Public - Interface to owner

        /// <summary>
        /// public field <c>ChartDraw</c> object <c>ChartDraw</c>.
        /// This field gets  <c>ChartDraw</c> .
        /// </summary>
        public IChartDraw ChartDraw
        {
            get { return m_chartDraw; }
        }
        public System.Drawing.Rectangle ChartBounds
        {
            get
            {
                return m_chartStack.Bounds;
            }
        }
        [XmlIgnore()]
        public bool ChartNeedsFixing
        {
            get { return false; }
            set { }
        }
        /// <summary>
        /// public Unit <c>Control</c>.
        /// This Unit gets  <c>Control</c>.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Copy and paste always report false, and their methods throw NotSupported. Delete is
        /// offered only while the stack has an overlay selected.
        /// </summary>
        public bool CanClipCopy
        {
            get { return false; }
        }
        
        public bool CanClipDelete
        {
            get { return m_chartStack.IsOverlaySelected;  }
        }

        public bool CanClipPaste
        {
            get { return false;}
        }


        public void ClipCopy()
        {
            throw new PSSDKException(
                PSSDKExceptionCode.NotSupported);
        }

        public string ClipCopyMenuText
        {
            get
            {
                return String.Empty;
            }
        }

        public void ClipCut()
        {
            throw new PSSDKException(
                PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Removes the selected overlay. The cell is updated only when the stack reports that
        /// something was deleted.
        /// </summary>
        public void ClipDelete()
        {
            if (m_chartStack.OnDelete())
                m_window.UpdateCell();
        }

        public void ClipPaste()
        {
            throw new PSSDKException(
                PSSDKExceptionCode.NotSupported);
        }

        public string ClipPasteMenuText
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Nothing is cached here; the clipboard state is read straight from the properties above.
        /// </summary>
        public void UpdateClipState()
        {
        }

        #endregion

        /// <summary>
        /// One small horizontal scroll step is one bar width in pixels, and never less than 1.
        /// </summary>
        public override int GetHSmallChange(int nWidth)
        {
            return Math.Max(1, m_chartStack.TotalBarSize);
        }

        //XmlIgnore attribute means ignore this member during serialization
        [Browsable(false)]
        [XmlIgnore()]
        [DesignerSerializationVisibility(
             DesignerSerializationVisibility.Hidden)]

        /// <summary>
        /// public field  <c>Owner</c> object <c>ChartCell</c>.
        /// This field gets  <c>Owner</c> .
        /// </summary>
        public ChartCell Owner
        {
            get { return m_owner; }
            // Setting an owner with no display info on the tracker yet asks the owner to update
            // its base data link. Clearing the owner drops the tracker's display info and empties
            // the display range, so nothing keeps pointing at the old cell.
            set
            {
                m_owner = value;
                m_tracker.Target = m_owner;
                if (m_owner != null)
                {
                    if (m_tracker.DisplayInfo == null)
                        m_owner.UpdateBaseDataLink();
                }
                else
                {
                    m_tracker.DisplayInfo = null;
                    m_displayRange.Initialize(null, null, null);
                }
            }
        }



        /// <summary>
        /// internal field <c>CellWindow</c> object <c>ChartCellWindow</c>.
        /// This field gets and sets the <c>CellWindow</c>.
        /// </summary>
        internal ChartCellUserControl CellWindow
        {
            get { return m_window; }
            set { m_window = value; }
        }

        /// <summary>
        /// Twice the number of bar columns that fit the client width, rounded up, with
        /// MinColumnsPerPage as a floor. For example, a width of 800 and a bar size of 6 give (805
        /// / 6) * 2 = 268, so 500 is returned. A bar size of 1 at width 1000 gives 2000.
        /// </summary>
        public int MaxVisibleBars
        {
            get
            {
                int barWidth = m_chartStack.TotalBarSize;
                if (barWidth > 0)
                {
                    int max = (ClientSize.Width + barWidth - 1) / barWidth * 2;
                    return Math.Max(MinColumnsPerPage, max);
                }
                return MinColumnsPerPage;
            }
        }

        /// <summary>
        /// Set in Repaint; 0 means the stack fits vertically.
        /// </summary>
        public override int MaxHeight
        {
            get
            {
                return m_nMaxHeight;
            }
        }

        /// <summary>
        /// The horizontal scroll extent is the client width plus the width the stack reports for
        /// its extra bars.
        /// </summary>
        public override int MaxWidth
        {
            get
            {
                return ClientRectangle.Width + m_chartStack.ExtraBarsWidth;
            }
        }

        /// <summary>
        /// The current start, but only when not all bars fit and the start still leaves a full page
        /// before the end. For example, with 50 visible bars and 200 in total, start 100 returns
        /// 100, while start 180 returns 0 because 180 + 50 is more than 200.
        /// </summary>
        internal int VisibleOffset
        {
            get
            {
                if (m_chartStack != null && m_displayRange != null)
                {
                    int count = m_chartStack.FullVisibleBars;
                    int totalBars = m_chartStack.TotalBars;
                    if (count < totalBars)
                    {
                        int offset = m_displayRange.Start;
                        if (offset + count <= totalBars)
                            return offset;
                    }
                }
                return 0;
            }
        }

        public Tracker Tracker
        {
            get { return m_tracker; }
        }

        /// <summary>
        /// Moves the start without forcing a redraw when the clamped value is unchanged.
        /// </summary>
        public bool SetStart(int index)
        {
            return this.SetStart(index, false);
        }

        /// <summary>
        /// The stack first clamps the index to a valid start. The range is written, the tracker
        /// told and the canvas invalidated only when the value changes or forceUpdate is set. The
        /// return value tells callers such as OnBarsChanged whether a redraw is due.
        /// </summary>
        public bool SetStart(int index, bool forceUpdate)
        {
            index = m_chartStack.GetValidVisibleStart(index);
            if (m_displayRange.Start != index || forceUpdate)
            {
                m_displayRange.Start = index;
                TrackerInfoChanged(index);
                if (!m_bUpdateVisible)
                {
                    m_bUpdateVisible = true;
                    InvalidateCanvas(false);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Invalidate(true) includes child controls. With updateNow, Update paints straight away
        /// instead of waiting for the message loop.
        /// </summary>
        internal void InvalidateCanvas(bool updateNow)
        {
            this.Invalidate(true);
            if (updateNow)
                this.Update();
        }

        #region Protected methods

        /// <summary>
        /// Does nothing until the window is drawing. Up raises the start toward older bars and Down
        /// lowers it. Page moves by half the full visible count, so with start 40 and 60 visible
        /// bars, a page up calls ScrollTo(70). End does not touch the start; it asks the data for
        /// the oldest or newest bars through RequestScroll.
        /// </summary>
        protected void ScrollCanvas(ScrollType scrollType)
        {
            // Don't do anything if we are not yet drawing.
            if (m_window == null || !m_window.Drawing)
                return;

            // Get the current start value.
            int startIndex = m_displayRange.Start;

            if ((scrollType & ScrollType.Up) != 0)
            {
                if ((scrollType & ScrollType.Page) != 0)
                {
                    // Scroll up one page.
                    int visibleCount = m_chartStack.FullVisibleBars;
                    this.ScrollTo(startIndex + visibleCount/2);
                }
                else if ((scrollType & ScrollType.End) != 0)
                {
                    this.RequestScroll(BarScroll.Oldest, Int32.MinValue);
                }
                else
                {
                    // Scroll up one row.
                    this.ScrollTo(startIndex + 1);
                }
            }
            else if ((scrollType & ScrollType.Down)!= 0)
            {
                if ((scrollType & ScrollType.Page) != 0)
                {
                    // Scroll down one page.
                    int visibleCount = m_chartStack.FullVisibleBars;
                    this.ScrollTo(startIndex - visibleCount/2);
                }
                else if ((scrollType & ScrollType.End) != 0)
                {
                    this.RequestScroll(BarScroll.Newest, Int32.MinValue);
                }
                else
                {
                    // Scroll down one row.
                    this.ScrollTo(startIndex - 1);
                }
            }
        }

        /// <summary>
        /// Turns a horizontal scroll position into a bar start. When no bar fits, or when all bars
        /// fit, the base result is returned unchanged. The position is the negated new value. For
        /// example, with MaximumHScroll 1000, NewValue -400 and a bar size of 6, (1000 - 400 + 5) /
        /// 6 gives start 100.
        /// </summary>
        public override bool OnHScrollPositionChanged(ScrollEventArgs e)
        {
            bool handled = base.OnHScrollPositionChanged(e);
            int visibleCount = m_chartStack.FullVisibleBars;
            int totalCount = m_chartStack.TotalBars;
            if (visibleCount <= 0 || visibleCount >= totalCount)
                return handled;

            int newIndex;
            int newValue = e.NewValue;
            int oldValue = e.OldValue;
            if (newValue != oldValue)
            {
                int pos = -newValue;
                int maxPos = this.MaximumHScroll;
                int unitSize = m_chartStack.TotalBarSize;
                double newStart = (double)(maxPos - pos + unitSize - 1) / unitSize;
                newIndex = (int)newStart;
            }
            else
                newIndex = m_displayRange.Start;
            // Start 0 is turned into -1, so ScrollTo asks the data source for a Forward scroll
            // instead of just setting the start to 0.
            if (newIndex == 0)
                newIndex--;

            // When ScrollTo has asked for more data, the event is reported as not handled.
            if (this.ScrollTo(newIndex))
                handled = false;

            return handled;
        }

        /// <summary>
        /// A vertical scroll drops the drawing objects so the next paint rebuilds them at the new
        /// offset.
        /// </summary>
        public override bool OnVScrollPositionChanged(ScrollEventArgs e)
        {
            this.DestroyDrawingObjects();
            return base.OnVScrollPositionChanged(e);
        }

        /// <summary>
        /// Asks the display info to load or shift bars. It skips the request while another one is
        /// pending, so repeated key presses do not stack up requests. The time of the given index
        /// and the index itself are kept for OnBarsChanged to restore the position.
        /// </summary>
        protected void RequestScroll(BarScroll type, int index)
        {
            IDisplayInfo info = m_tracker.DisplayInfo;
            if (info != null && !info.IsRequestPending)
            {
                try
                {
                    // Only an index inside the loaded bars can be mapped to a time. Int32.MinValue
                    // or an index past the end leaves the time unset, so OnBarsChanged falls back
                    // on the scroll type.
                    if (index != Int32.MinValue && index < info.TotalBars)
                    {
                        m_refreshTime = info.MappedTime(index);
                    }
                    else
                        m_refreshTime = DateTime.MinValue;
                    m_LastMappedBar = index;
                    info.Scroll(type);
                }
                catch
                {
                    // A failed mapping or scroll clears both records, so a later OnBarsChanged
                    // does not act on stale values.
                    m_refreshTime = DateTime.MinValue;
                    m_LastMappedBar = Int32.MinValue;
                }
            }
        }

        /// <summary>
        /// Returns true when a data request was made instead of a local move. A negative index asks
        /// for a Forward scroll. Moving to older bars requests a Back scroll once the index plus
        /// the visible bars plus the analytic look-back reaches the total. For example, with 50
        /// visible bars, 30 analytic bars and 100 in total, index 20 gives 100, so index 19 is
        /// requested. With 200 bars in total, the start simply becomes 20.
        /// </summary>
        protected bool ScrollTo(int barIndex)
        {
            bool handled = false;
            if (barIndex < 0)
            {
                this.RequestScroll(BarScroll.Forward, 0);
                handled = true;
            }
            else
            {
                int start = m_displayRange.Start;
                if (barIndex > start)
                {
                    int nextEnd = barIndex + this.m_chartStack.FullVisibleBars +
                        m_nMaxAnalyticVisible;
                    int totalBars = this.m_chartStack.TotalBars;
                    if (nextEnd >= totalBars)
                    {
                        if (nextEnd == totalBars)
                            barIndex--;
                        this.RequestScroll(BarScroll.Back, barIndex);
                        handled = true;
                    }
                    else
                        this.SetStart(barIndex);
                }
                else
                    this.SetStart(barIndex);
            }
            return handled;
        }

        /// <summary>
        /// Refreshes the scroll bars and sets the horizontal position from the visible offset,
        /// pulling it back half a bar once it is at least one bar. For example, offset 10 with a
        /// bar size of 6 gives 60 - 3 = 57, and the position becomes MaximumHScroll - 57. Returns
        /// the result of UpdateScroll, which the UpdateVisible loop repeats on.
        /// </summary>
        public bool DoVScrollPositionChanged()
        {
            bool visible = this.UpdateScroll(false);
            int barWidth = m_chartStack.TotalBarSize;
            int visibleOffset = VisibleOffset * m_chartStack.TotalBarSize;
            if (visibleOffset >= barWidth)
                visibleOffset -= barWidth / 2;
            int maxPos = this.MaximumHScroll - visibleOffset;
            this.UpdateHScroll(false, maxPos);
            return visible;
        }

        /// <summary>
        /// Draws the stack into bounds at least as large as the owner's minimum size, so a small
        /// window still gets a full layout. The vertical offset is the client top minus the scroll
        /// bar value. The pass also records the scroll height and the tracker's value width, and
        /// checks the start.
        /// </summary>
        private void Repaint()
        {
            System.Drawing.Graphics graphics = m_chartDraw.Graphics;
            Rectangle rect = this.ClientRectangle;
            int width = rect.Width;
            int height = rect.Height;
            int childWidth = m_owner.GetMinWidth(graphics);
            if (width < childWidth)
                width = childWidth;
            int childHeight = m_owner.GetMinHeight(graphics, width);
            if (height < childHeight)
                height = childHeight;
            Rectangle cellBounds = new Rectangle(rect.Left, rect.Top,
                width, height);

            int yOffset = rect.Y - ((this.VScrollBar != null) ?
                this.VScrollBar.Value : 0);
            m_chartStack.Draw(m_chartDraw, cellBounds, this.VisibleOffset,
                yOffset);

            Size totalSize = m_chartStack.TotalSize;
            if (totalSize.Height > rect.Height)
                m_nMaxHeight = totalSize.Height;
            else
                m_nMaxHeight = 0;

            m_tracker.DefaultValueWidth = m_chartStack.TrackerValueWidth;
            CheckVisibleStart();
        }

        /// <summary>
        /// private method <c>BroadcastActive</c>.
        /// This method broadcasts the data link of this chart.
        /// </summary>
        private void BroadcastActive()
        {
            // Announces this chart's link with UpdateDataLink. Other canvases receive it in
            // OnMessage and update if their links are symbol-linked to it.
            DataLinkOwner link = m_owner.SelfDataLink as DataLinkOwner;
            IDataLink dataLink = link.Link;
            PSSDK.BroadcastMessage(MessageCode.UpdateDataLink,
                new ObjectMessageArgs(dataLink));
        }

        /// <summary>
        /// This method updates the data link, the display range and the
        /// tracker from the ChartCell and its selected page.
        /// </summary>
        public void LinkChanged()
        {
            try
            {
                // Drawing state is discarded first, so the next paint rebuilds it against the new
                // link.
                DestroyDrawingObjects();
                m_nMaxAnalyticVisible = 0;

                ChartSymbolPage activePage = m_owner.SelectedPage;
                ChartSymbol chartSymbol = activePage.ChartSymbol;
                IDisplayInfo displayInfo = null;
                DataLinkOwner selfLink = m_owner.SelfDataLink as DataLinkOwner;
                IDataLink baseLink = m_owner.BaseDataLink;
                IDataLink dataLink = selfLink.Link;
                if (baseLink != null && dataLink != null)
                {
                    // The bar total is zeroed until OnDisplayInfoChanged reads the real total from
                    // the new display info.
                    m_chartStack.TotalBars = 0;
                    int intervals = 1;
                    int providers = 1;
                    int symbols = 1;

                    // This canvas always shows one interval, one provider and one symbol. The same
                    // count of 1 is used below as the data source index for the overlays.
                    dataLink.IntervalCount = intervals;
                    dataLink.ProviderCount = providers;
                    dataLink.SymbolCount = symbols;

                    m_owner.DataLinkRefList.UpdateLink(dataLink);
                    m_owner.ObjectRefList.UpdateLink(dataLink);

                    // The bars come in on the provider's thread: the handle
                    // lets OnBarsChanged hand them on to this one.
                    if (!IsHandleCreated)
                    {
                        CreateHandle();
                    }

                    // Update the DisplayRange
                    m_displayRange.Initialize(m_owner, dataLink, this);

                    // The display range is found for the selected page's symbol, and its display
                    // info becomes the source of bars for the tracker and for drawing.
                    int index = m_displayRange.GetIndex(chartSymbol, 0);
                    ChartSymbolDisplay range = m_displayRange[index];
                    m_displayRange.CurrentRange = range;
                    displayInfo = range.Display;

                    PSList<ChartCellPane> panes = m_owner.ChartPanes;
                    int numPanes = panes.Count;
                    if (numPanes > 0)
                    {
                        // Update the instances of all the overlays in all
                        // the panes
                        int paneIndex;
                        OverlayCollection col;
                        ChartCellPane page;
                        // Every overlay in every pane refreshes its instances and data source
                        // index before the usage is gathered.
                        for (paneIndex = 0; paneIndex < numPanes; paneIndex++)
                        {
                            page = panes[paneIndex];
                            col = page.Overlays;
                            col.UpdateInstances();
                            col.AssignDataSourceIndex(symbols);
                        }

                        if (displayInfo != null)
                        {
                            displayInfo.DataLink = dataLink;
                            range.ChangeDataLinksFromChartCell(m_owner);

                            // Usage is only gathered when the link has a non-empty interval and a
                            // symbol for its first entry; otherwise the display info keeps its old
                            // bars.
                            Interval interval = dataLink.GetInterval
                                (0, true);
                            if (!interval.IsEmpty)
                            {
                                ISymbol symbol = dataLink.GetSymbol(0, true);
                                if (symbol != null)
                                {
                                    Evaluation eval = displayInfo.Evaluation;
                                    Usage usage = new Usage(symbol, interval, eval);
                                    // The owner fills the usage while the evaluation is locked.
                                    // ExitLock sits in finally, so an exception in GetUsage does
                                    // not leave the lock held.
                                    try
                                    {
                                        eval.EnterLock();
                                        usage.VisibleBars = MaxVisibleBars;
                                        m_owner.GetUsage(usage);
                                    }
                                    finally
                                    {
                                        eval.ExitLock();
                                    }
                                    // These flags decide whether fundamentals and tick callbacks
                                    // refresh the canvas, and the analytic bar count widens
                                    // ScrollTo's look-ahead.
                                    m_bUpdateFundamentals = usage.UsesFundamentals;
                                    m_bUpdateTicks = usage.UsesQuotes;
                                    m_nMaxAnalyticVisible = usage.GetMaxBars(-1);

                                    // Now find out how many values we need
                                    OverlayUsage ovrUsage = new OverlayUsage();
                                    // ovrUsage sums what each pane's overlays report through the
                                    // reused overlayUsage object. The sum sets how many values the
                                    // display info computes.
                                    ovrUsage.Clear();
                                    OverlayUsage overlayUsage =
                                            new OverlayUsage();
                                    for (paneIndex = 0;
                                        paneIndex < numPanes; paneIndex++)
                                    {
                                        page = panes[paneIndex];
                                        col = page.Overlays;
                                        col.UpdateDataIndex(usage);
                                        col.GetOverlayUsage(paneIndex,
                                            overlayUsage);
                                        ovrUsage.Add(overlayUsage);
                                    }

                                    // Bars are requested to the size the usage asks for, starting
                                    // from the newest end.
                                    displayInfo.SetBars(usage,
                                        BarScroll.Newest);

                                    displayInfo.ValuesCount = ovrUsage.Values;
                                    displayInfo.RefreshValues();
                                }
                            }
                        }
                    }
                    // The window gets the owner's link manager and the new link; with no link,
                    // both are cleared.
                    m_window.DataLinkManager = m_owner.DataLinkManager;
                    m_window.BaseDataLink = dataLink;
                }
                else
                {
                    if (displayInfo != null)
                        displayInfo.DataLink = null;
                    m_window.DataLinkManager = null;
                    m_window.BaseDataLink = null;
                }
                // The tracker always takes the display info found here, and its root and top items
                // are cleared so they are rebuilt on demand.
                m_tracker.DisplayInfo = displayInfo;
                m_tracker.RootItem = null;
                m_tracker.TopItem = null;
                this.InvalidateCanvas(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// public method <c>UpdateVisible</c>. This method updates the
        /// content and the visible range of the chart stack until the
        /// scroll range no longer changes, then updates the tracking.
        /// </summary>
        public void UpdateVisible()
        {
            try
            {
                bool delayRepaint = false;
                bool hasPanes = true;
                do
                {
                    // With no panes in the stack, the loop stops without clearing
                    // m_bUpdateVisible, so the next pass tries again.
                    int childCount = m_chartStack.ChildCount;
                    if (childCount <= 0)
                    {
                        hasPanes = false;
                        break;
                    }

                    if (m_bUpdateContent)
                    {
                        // Content is updated once per flag raise. InitializeChartStack then runs
                        // again within the same pass through delayRepaint.
                        m_chartStack.UpdateContent(m_chartDraw);
                        m_bUpdateContent = false;
                        delayRepaint = true;
                    }
                    // Repaint the canvas graph
                    if (m_bUpdateVisible)
                    {
                        // The start is set to the visible offset, which becomes 0 when the start
                        // would overrun the end. The stack's draw may then ask for a re-layout by
                        // returning true.
                        this.SetStart(VisibleOffset);
                        if (m_chartStack.Draw(m_chartDraw, this.ClientRectangle, this.VisibleOffset))
                            delayRepaint = true;
                    }
                    // Re-initialising the stack draws it again through Repaint, which can change
                    // the scroll range, so the loop checks DoVScrollPositionChanged once more.
                    if (delayRepaint)
                    {
                        this.InitializeChartStack();
                        delayRepaint = false;
                    }
                } while (this.DoVScrollPositionChanged());

                if (hasPanes)
                    m_bUpdateVisible = false;
                UpdateTracking(false);
            }
            catch
            {
                // Any failure drops the drawing state, leaving the next paint to start over.
                this.DestroyDrawingObjects();
            }
        }

        /// <summary>
        /// private method <c>CreateDrawingObjects</c>. This method creates
        /// the drawing object for the given graphics and initializes
        /// the chart stack from the owner cell.
        /// </summary>
        private void CreateDrawingObjects(Graphics graphics)
        {
            try
            {
                // Drawing is marked on before the checks. If anything throws,
                // DestroyDrawingObjects marks it off again, which OnPaint reads to choose its
                // path.
                m_window.Drawing = true;
                IDisplayInfo displayInfo = m_tracker.DisplayInfo;
                if (displayInfo == null || displayInfo.DataLink == null)
                {
                    // Without display info or a data link there is nothing to draw, so creation is
                    // abandoned through the catch.
                    throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
                }
                m_chartDraw = new OverlayDraw();
                m_chartDraw.Graphics = graphics;
                m_chartDraw.BackColor = m_owner.BackColor;
                m_chartDraw.DisplayInfo = displayInfo;
                m_chartDraw.Enabled = this.Enabled;
                m_chartDraw.Font = this.Font;
                m_chartDraw.LabelBackColor = m_owner.CursorLabelBackColor;
                m_chartDraw.LabelTextColor = m_owner.CursorLabelTextColor;
                m_chartDraw.TextColor = m_owner.TextColor;
                // Colours and options are copied into the draw context first, because
                // InitializeChartStack copies some of them from the context into the stack.
                InitializeChartStack();
                UpdateDrawBars();
                // With tracking on, the cursor's current position is applied at once instead of
                // waiting for the mouse to move.
                if (m_owner.CursorTracking)
                    OnSetCursor(PointToClient(Cursor.Position), true);
            }
            catch
            {
                DestroyDrawingObjects();
            }
        }

        /// <summary>
        /// Ends drawing on the stack, disposes the draw context and raises both update flags, so
        /// the next paint recreates and fully refreshes everything. The window, when present, is
        /// marked as not drawing.
        /// </summary>
        internal void DestroyDrawingObjects()
        {
            m_chartStack.EndDraw();
            if (m_chartDraw != null)
            {
                m_chartDraw.Dispose();
                m_chartDraw = null;
            }
            m_bUpdateVisible = true;
            m_bUpdateContent = true;
            if (m_window != null)
                m_window.Drawing = false;
        }

        private void InitializeChartStack()
        {
            // Every display setting is copied from the owner into the stack before UpdateLayout,
            // so a changed option takes effect on the next rebuild.
            m_chartStack.BarPad = m_owner.BarPad;
            m_chartStack.BarScale = m_owner.BarScale;
            m_chartStack.DividerType = m_owner.ShowPaneDividers ?
                DividerType.Raised : DividerType.None;
            m_chartStack.ShowCursorLabel = m_owner.ShowCursorLabel;
            m_chartStack.ShowCrosshairs = m_owner.ShowCrosshairs;
            m_chartStack.ShowGrid = m_owner.ShowGrid;
            m_chartStack.ShowLegend = m_owner.ShowLegend;
            m_chartStack.ShowSessionBreaks = m_owner.ShowSessionBreaks;
            m_chartStack.ShowTimeArea = m_owner.ShowTimeArea;
            m_chartStack.ShowValueLabels = m_owner.ShowValueLabels;
            m_chartStack.ShowValuesOnLeft = m_owner.ShowValuesOnLeft;
            m_chartStack.ShowValuesOnRight = m_owner.ShowValuesOnRight;
            m_chartStack.BackColor = m_chartDraw.BackColor;
            m_chartStack.CursorLabelBackColor = m_owner.CursorLabelBackColor;
            m_chartStack.CursorLabelTextColor = m_owner.CursorLabelTextColor;
            m_chartStack.GridColor = m_owner.GridColor;
            m_chartStack.SessionBreaksColor = m_owner.SessionBreaksColor;
            m_chartStack.TextColor = m_chartDraw.TextColor;
            m_chartStack.TimeAreaBackColor = m_owner.TimeAreaBackColor;
            m_chartStack.TimeAreaLinesColor = m_owner.TimeAreaLinesColor;
            m_chartStack.TimeAreaTextColor = m_owner.TimeAreaTextColor;
            m_chartStack.ValueAreaBackColor = m_owner.ValueAreaBackColor;
            m_chartStack.ValueAreaLinesColor = m_owner.ValueAreaLinesColor;
            m_chartStack.ValueAreaTextColor = m_owner.ValueAreaTextColor;
            m_chartStack.UpdateLayout();

            IDisplayInfo displayInfo = m_chartDraw.DisplayInfo;
            // Reading the display info here rebuilds the time map and sets the stack's bar total
            // before panes are laid out.
            OnDisplayInfoChanged(displayInfo);

            PSList<ChartCellPane> panes = m_owner.ChartPanes;
            int numPanes = panes.Count;
            ChartCellPane chartPage;
            OverlayCollection col;
            OverlayUsage overlayUsage = new OverlayUsage();
            // Each pane's overlays get data source index 1 and report their usage before the panes
            // are matched to stack children.
            for (int i = 0; i < numPanes; i++)
            {
                chartPage = panes[i];
                col = chartPage.Overlays;
                col.AssignDataSourceIndex(1);
                col.GetOverlayUsage(i, overlayUsage);
            }

            // Check which existing panes are unused and create all the
            // panes the chart cell will need.
            int paneCount = m_chartStack.ChildCount;
            int paneIndex = 0;
            ChartPane pane;
            ChartPane oldPane;

            // Matches usable pages, in order, to stack slots. Slot paneIndex takes the page's
            // existing pane, swapped in if needed, or a new pane inserted there. For example, with
            // three pages, the middle one unusable, and three existing children, two slots are
            // filled and the third child is disabled.
            for (int i = 0; i < numPanes; i++)
            {
                chartPage = panes[i];
                // An unusable page gets no pane and takes no slot.
                if (!chartPage.IsUsable)
                {
                    chartPage.Pane = null;
                    continue;
                }

                // First search for a chart for the i'th page
                if (paneIndex < paneCount)
                    oldPane = m_chartStack[paneIndex] as ChartPane;
                else
                    oldPane = null;

                // Second search for a chart for the i'th page
                pane = chartPage.Pane;
                if (pane != null)
                {
                    // Move the i'th pane into its new destination
                    // position.
                    if (pane != oldPane)
                        m_chartStack.Swap(pane, oldPane);
                }
                else
                {
                    // Create a new chart and move it into the required place
                    pane = new ChartPane(m_chartStack,
                        ChartPaneType.Chart);
                    // Inserting makes the stack one child longer, so the count is raised to keep
                    // the later slots and the disable loop in step.
                    m_chartStack.Insert(pane, oldPane);
                    paneCount++;
                }

                // Associate the created chart with the i'th page
                chartPage.Pane = pane;
                m_chartStack.Enable(pane);

                paneIndex++;
            }

            // Mark extra (now unused) charts as not being visible
            while (paneIndex < paneCount)
            {
                // Leftover children are disabled, not removed, so a page that becomes usable again
                // can reuse them.
                paneCount--;
                pane = m_chartStack[paneCount] as ChartPane;
                m_chartStack.Disable(pane);
            }

            // Perform Layout operation on the chart stack
            m_chartStack.PerformLayout();

            // Start drawing
            m_chartStack.BeginDraw(m_chartDraw);

            // Overlay and value updates run after BeginDraw and layout, and
            // DoVScrollPositionChanged and Repaint follow to size the scroll bars and draw.
            int index = 0;
            m_chartStack.UpdateOverlays(ref index);
            m_chartStack.UpdateValues(displayInfo,
                BarScroll.Forward, 0);

            DoVScrollPositionChanged();
            Repaint();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing can be drawn until both the owner cell and its window are attached.
            if (m_owner == null || m_window == null)
                return;

            Rectangle clipRect = e.ClipRectangle;
            Rectangle clientRect = this.ClientRectangle;
            // The client rectangle takes the display rectangle's Y, so drawing follows the
            // vertical scroll.
            clientRect.Y = this.DisplayRectangle.Y;
            m_window.InvalidatePending = false;
            Rectangle drawRect;
            // An empty clip means a full paint, and the window is told to prepare for one.
            // Otherwise only the visible part of the clip is drawn, and a clip outside the client
            // area returns early.
            if (clipRect.IsEmpty)
            {
                drawRect = clientRect;
                m_window.PrepareFullPaint();
            }
            else
            {
                drawRect = Rectangle.Intersect(clientRect, clipRect);
                if (drawRect.IsEmpty)
                    return;
            }

            Graphics graphics = e.Graphics;
            // Drawing goes into the graphics from StartOffscreenDraw. It is passed back with the
            // screen graphics to FinishOffscreenDraw in the finally block, which runs whatever
            // happens.
            Graphics offscreen = PSSDK.StartOffscreenDraw(graphics, clientRect);
            Graphics oldGraphics = (m_chartDraw != null) ? m_chartDraw.Graphics : null;
            bool painted = false;
            bool drawCrosshairs = false;
            try
            {
                try
                {
                    // The first paint creates the drawing objects. If that failed, only the scroll
                    // bars are refreshed, and the finally block fills the background.
                    if (!m_window.Drawing)
                    {
                        CreateDrawingObjects(offscreen);
                        if (m_window.Drawing)
                            this.UpdateVisible();
                        else
                            DoVScrollPositionChanged();
                    }
                    else
                    {
                        // Later paints point the existing context at this paint's offscreen
                        // graphics before updating.
                        m_chartDraw.Graphics = offscreen;
                        this.UpdateVisible();
                        UpdateDrawBars();
                    }
                    if (m_window.Drawing)
                    {
                        m_chartDraw.CellBounds = clientRect;
                        m_chartDraw.ClipBounds = drawRect;
                        // Crosshairs are only drawn while the owner shows them and no freeze
                        // request is active.
                        drawCrosshairs = m_owner.ShowCrosshairs && !m_window.HaveFreezeRequest;
                        m_chartStack.Draw(m_chartDraw);
                        painted = true;
                    }
                }
                catch (Exception err)
                {
                    // A failure is drawn as a message on the canvas in the grid and back colours,
                    // and counts as painted, so the background fill is skipped.
                    Canvas.DrawMessage(offscreen, err.Message, m_window.Font,
                        clientRect, m_owner.GridColor, m_owner.BackColor);
                    painted = true;
                }
            }
            finally
            {
                if (!painted)
                    Canvas.FillRectangle(offscreen, m_owner.BackColor, clientRect);
                PSSDK.FinishOffscreenDraw(graphics, clientRect, offscreen);
                if (m_chartDraw != null)
                {
                    // Crosshairs are drawn on the screen graphics after the buffer is shown, at
                    // the clipped cursor position. A clip equal to the whole client area is passed
                    // as Rectangle.Empty.
                    if (drawCrosshairs)
                    {
                        m_chartDraw.Graphics = graphics;
                        Point p = PointToClient(Cursor.Position);
                        if (clipRect == clientRect)
                            clipRect = Rectangle.Empty;
                        m_chartStack.DrawCrosshairs(m_chartDraw, clipRect,
                            new Point(ClipCursorX(p.X), p.Y));
                    }
                    // The context's earlier graphics is restored, so no handler keeps this paint's
                    // graphics.
                    m_chartDraw.Graphics = oldGraphics;
                }
            }
        }

        /// <summary>
        /// Left empty so the base background erase is skipped. OnPaint covers the client area
        /// itself, through the buffer or the back colour fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// public method <c>OnDisplayInfoChanged</c> . This method
        /// updates the time map of the display info and the total
        /// number of bars of the chart stack.
        /// </summary>
        public void OnDisplayInfoChanged(IDisplayInfo displayInfo)
        {
            // Rebuilds the time map from the time of bar 0, then copies the total bar count into
            // the stack. Errors are swallowed, so a display info that throws leaves the previous
            // total in place.
            if (displayInfo != null)
            {
                try
                {
                    displayInfo.UpdateTimeMap(displayInfo.MappedTime(0));
                    m_chartStack.TotalBars = displayInfo.TotalBars;
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// public method <c>UpdateTracking</c> . This method updates the
        /// tracker values and displays it
        /// </summary>
        public void UpdateTracking(bool forceUpdate)
        {
            // Does nothing unless the tracker, owner and window exist and the owner tracks the
            // cursor. forceUpdate skips the CanTrack and freeze checks, which mouse enter and
            // symbol changes rely on.
            if (m_tracker != null && m_owner != null && m_window != null &&
                m_owner.CursorTracking)
            {
                if (forceUpdate || (m_window.CanTrack && !m_window.HaveFreezeRequest))
                {
                    m_tracker.UpdateTracking();
                    Point p = PointToClient(Cursor.Position);
                    OnSetCursor(p, true);
                }
            }
        }

        /// <summary>
        /// Works only when refresh is asked for or the cursor's x differs from the stack's last
        /// cursor, so vertical moves alone do not re-track. When the window cannot track, bar 0 is
        /// given to the tracker.
        /// </summary>
        private void OnSetCursor(Point p, bool refresh)
        {
                int x = p.X;
                int barIndex;
                if (refresh ||  m_chartStack.LastCursor.X != x)
                {
                    if (m_window != null && m_window.CanTrack)
                        barIndex = TrackBarAt(x);
                    else
                        barIndex = 0;
                    TrackerInfoChanged(barIndex);
                }
        }

        /// <summary>
        /// Sends a no-button mouse move at the current cursor position, so the tracking and
        /// crosshair code runs without real mouse input.
        /// </summary>
        protected void DoMouseMove()
        {
                Point p = PointToClient(Cursor.Position);

                MouseEventArgs mouseEvent = new MouseEventArgs(
                    MouseButtons.None, 0, p.X, p.Y, 0);

                this.OnMouseMove(mouseEvent);
        }

        /// <summary>
        /// The stack may claim keys first. The arrow, Home and End keys are also marked as input
        /// keys, so they reach OnKeyDown instead of moving focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (this.m_chartStack.IsInputKey(keyData))
                return true;
            switch (keyData)
            {
            case Keys.End:
            case Keys.Home:
            case Keys.Left:
            case Keys.Up:
            case Keys.Right:
            case Keys.Down:
                return true;
            default:
                return base.IsInputKey(keyData);
            }
        }
        /// <summary>
        /// protected method <c>OnKeyDown</c>. This method is called
        /// when a key is pressed. The Up and Down keys change the bar
        /// scale; the other keys, with the SHIFT and CONTROL modifiers,
        /// call the function <c>ScrollCanvas</c> to scroll the chart graph.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // While the stack is dragging, keys only go to the base handler, so scrolling
                // cannot move the chart under a drag.
                if (m_chartStack.IsDragging)
                {
                    base.OnKeyDown(e);
                    return;
                }

                // Modifiers are read from the keyboard state, not from the event.
                Keys mods = Control.ModifierKeys;

                ScrollType scrollType = ScrollType.None;
                switch (e.KeyCode)
                {
                case Keys.Down:
                    this.SetBarScale(m_owner.BarScale - 1);
                    e.Handled = true;
                    break;
                case Keys.Up:
                    this.SetBarScale(m_owner.BarScale + 1);
                    e.Handled = true;
                    break;
                case Keys.End:
                    scrollType = ScrollType.Down | ScrollType.End;
                    break;
                case Keys.Home:
                    scrollType = ScrollType.Up | ScrollType.End;
                    break;
                // With Left or Right, Control pages and wins over Shift, which jumps to the oldest
                // or newest end.
                case Keys.Left:
                    scrollType = ScrollType.Up;
                    if ((mods & Keys.Control) == Keys.Control)
                        scrollType |= ScrollType.Page;
                    else if ((mods & Keys.Shift) == Keys.Shift)
                        scrollType |= ScrollType.End;
                    break;
                case Keys.Right:
                    scrollType = ScrollType.Down;
                    if ((mods & Keys.Control) == Keys.Control)
                        scrollType |= ScrollType.Page;
                    else if ((mods & Keys.Shift) == Keys.Shift)
                        scrollType |= ScrollType.End;
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
                }

                // Alt cancels keyboard scrolling, leaving the key unhandled.
                if (scrollType != ScrollType.None &&
                    (mods & Keys.Alt) != Keys.Alt)
                {
                    ScrollCanvas(scrollType);
                    e.Handled = true;
                }
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The click is forwarded to the window after the control's own handling.
            base.OnMouseClick(e);
            if (m_window != null)
                m_window.OnCanvasMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // A temporary graphics is attached to the draw context for hit testing, then released
            // in finally with the old graphics restored.
            Graphics graphics = null;
            Graphics oldGraphics = (m_chartDraw != null) ? m_chartDraw.Graphics : null;
            try
            {
                bool bHandled = true;
                if (m_window.Drawing)
                {
                    graphics = this.CreateGraphics();
                    m_chartDraw.Graphics = graphics;
                    Overlay overlay;
                    this.m_chartStack.OnDoubleClick(m_chartDraw, e.Location,
                        out overlay);
                    if (overlay != null)
                    {
                        // Double-clicking an overlay opens its plugin editor inside one plugin
                        // undo step. The editor's result tells FinishPropertyUndo whether anything
                        // changed.
                        bHandled = false;
                        IUndo undo = null;
                        bool changed = false;
                        try
                        {
                            // Set CydaRoFlag so that there is only
                            // one undopoint created 
                            m_window.CydaRoFlag = true;
                            undo = m_window.StartPluginUndo(overlay, PropertyCaption.Overlay, PluginType.Overlay, 0);

                            changed = PSSDK.PluginManager.EditPlugin(m_window,
                                 overlay, 0, true, overlay.Name);
                            // After an edit, the drawing objects are dropped so the overlay is
                            // rebuilt on the next paint.
                            DestroyDrawingObjects();
                        }
                        finally
                        {
                            m_window.FinishPropertyUndo(undo, changed, true);
                            m_window.CydaRoFlag = false;
                        }
                    }
                }
                // The window sees the double click only when no overlay was hit.
                if (bHandled)
                    m_window.OnCanvasDoubleClick(e);
            }
            catch(Exception err)
            {
                PSSDK.ShowError(err);
            }
            finally
            {
                if (graphics != null)
                {
                    if (m_chartDraw != null)
                        m_chartDraw.Graphics = oldGraphics;
                    graphics.Dispose();
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Graphics graphics = null;
            Graphics oldGraphics = (m_chartDraw != null) ? m_chartDraw.Graphics : null;

            try
            {
                // The link flag is read before the base handler runs, and the broadcast lets
                // linked charts follow this one.
                bool LinkTarget = this.AllowLink;

                // Releasing capture and taking focus lets this canvas receive the keys that
                // follow.
                this.Capture = false;
                base.Focus();
                base.OnMouseDown(e);

                if (LinkTarget)
                    BroadcastActive();

                if (m_window.Drawing)
                {
                    Point p = e.Location;
                    // A press on a resizeable pane border resizes the panel. A synthetic move then
                    // refreshes the display at the press point straight away.
                    int paneIndex = this.m_chartStack.PaneIndexAt(p);
                    if (paneIndex != -1 &&
                        m_chartStack.IsPanelResizeable(paneIndex))
                    {
                        // Resize the panel
                        if (this.m_chartStack.ResizePanel(paneIndex))
                        {
                            // To make things responsive:
                            System.Windows.Forms.MouseEventArgs mouseEvent = new MouseEventArgs(
                                MouseButtons.None, 0, p.X, p.Y, 0);

                            this.OnMouseMove(mouseEvent);
                        }
                    }
                    else
                    {
                        // Any other press starts a drag on the stack; holding Control makes it a
                        // copy drag.
                        graphics = this.CreateGraphics();

                        m_chartDraw.Graphics = graphics;
                        bool copy = ((Control.ModifierKeys &
                            Keys.Control) == Keys.Control);
                        m_chartStack.InitiateDragging(m_chartDraw, p, copy);
                    }
                }
            }
            catch(Exception err)
            {
                PSSDK.ShowError(err);
            }
            finally
            {
                if (graphics != null)
                {
                    if (m_chartDraw != null)
                        m_chartDraw.Graphics = oldGraphics;
                    graphics.Dispose();
                }
            }

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                // Entering forces a tracking update, even when the window cannot track or is
                // frozen.
                base.OnMouseEnter(e);
                if (m_window != null)
                    m_window.OnCanvasMouseEnter(e);
                UpdateTracking(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaving the canvas ends the stack's hover state and puts the tracker back on the start
        /// bar.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                base.OnMouseLeave(e);
                m_chartStack.OnMouseLeave(e);
                TrackerInfoChanged(m_displayRange.Start);
                if (m_window != null)
                    m_window.OnCanvasMouseLeave(e);
            }
            catch
            {
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                if (m_window == null)
                    return;
                Point p = e.Location;
                // An active drag takes every move. Otherwise tracking, crosshairs and cursor
                // labels are updated only while drawing.
                if (m_chartStack.IsDragging)
                {
                    m_chartStack.ContinueDragging(p);
                }
                else if (m_window.Drawing)
                {
                    // Update the chart stack tracking index
                    if (m_owner.CursorTracking)
                        OnSetCursor(p ,false);
                    if (m_owner.ShowCrosshairs && !m_window.HaveFreezeRequest)
                    {
                        int x = this.ClipCursorX(p.X);
                        this.m_chartStack.DrawCrosshairs(new Point(x, p.Y));
                    }

                    // Draw the values labels if required
                    if (m_owner.ShowValuesOnRight || m_owner.ShowValuesOnLeft)
                    {
                        if (m_owner.ShowCursorLabel)
                            m_chartStack.DoMouseMove(p);
                    }
                    m_chartStack.DontAutoHideTrackerItems(p);
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// protected method <c>OnMouseUp</c>.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends a drag at the release point after one last move. Only a drag that
            // ContinueDragging reports as a change marks the document modified. The drawing
            // objects are then rebuilt and painted at once.
            try
            {
                base.OnMouseUp(e);

                if (Enabled && m_chartStack.IsDragging)
                {
                    // Make sure that we are tracking to the last mouse
                    // position before doing anything.
                    OnMouseMove(e);
                    if (m_chartStack.ContinueDragging(e.Location))
                        PSSDK.Modified = true;
                    DestroyDrawingObjects();

                    this.InvalidateCanvas(true);
                }
            }
            catch (Exception exc)
            {
                PSSDK.ShowError(exc);
            }
        }


        #region IDataSourceSink Members

        /// <summary>
        /// Runs itself again on the UI thread when called from another thread. There it refreshes
        /// the canvas and clears the recorded scroll time and bar, since the request will not
        /// answer.
        /// </summary>
        public void OnRequestAborted(IProviderPlugin provider, object clientObject, IProviderChild child)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    PSinkOnRequestAbortedCallback callback = OnRequestAborted;
                    object[] arrgs = {
                        provider,
                        clientObject,
                        child};
                    this.BeginInvoke(callback, arrgs);
                }
                catch
                {
                }
            }
            else
            {
                m_window.RefreshCanvas(this);
                m_refreshTime = DateTime.MinValue;
                m_LastMappedBar = Int32.MinValue;
            }
        }

        public void OnBarsChanged(IDataSourcePlugin dataSource, object clientObject, IBars bars,
            BarScroll barScroll, int nBars)
        {
            // Exit if this call is the result of a 'Clear' call,
            // or if we are already destroyed.
            if (barScroll == BarScroll.None && nBars <= 0 ||
                IsDisposed)
            {
                // The || binds loosest, so a disposed control returns whatever the scroll type,
                // and a None call returns when no bars were given.
                return;
            }

            if (this.InvokeRequired)
            {
                // Since GUI objects are created in a specific thread
                // accessing methods on those objects from another thread
                // can have hazardous consequences (crashing without
                // exceptions etc.). Therefore, all calls from non-GUI
                // threads to GUI threads must go through the methods
                // InvokeRequired and Invoke/BeginInvoke defined in the
                // Control class.
                try
                {
                    DSSinkOnBarsChangedCallback callback = OnBarsChanged;
                    object[] args = { dataSource, clientObject,
                        bars, barScroll, nBars };
                    // BeginInvoke queues the call without waiting, and the recorded scroll time
                    // and bar stay set until the UI-thread pass.
                    this.BeginInvoke(callback, args);
                }
                catch
                {
                }
                return;
            }

            try
            {
                int start = m_displayRange.Start;
                int shownBars = m_chartStack.FullVisibleBars;
                int totalBars = m_chartStack.TotalBars;
                // Largest start that still fills the view, never below 0. For example, 300 bars
                // with 100 shown gives 200.
                int maxStart = totalBars - shownBars;
                if (maxStart < 0)
                    maxStart = 0;

                // Bars for a known symbol range use that range's display info, while others use
                // the tracker's.
                ChartSymbolDisplay range = clientObject as ChartSymbolDisplay;
                IDisplayInfo info;
                if (range != null)
                    info = range.Display;
                else
                    info = m_tracker.DisplayInfo;

                bool visible = false;
                int newStart = start;
                // BarScroll.None means new bars were created. The totals are refreshed while
                // drawing, and the canvas is always redrawn without moving the start.
                if (barScroll == BarScroll.None)
                {
                    // New bars are being created
                    if (m_window.Drawing)
                    {
                        if (nBars > 1)
                            OnDisplayInfoChanged(info);
                        m_chartStack.UpdateTotalBars(info, nBars);
                    }
                    visible = true;
                }
                else
                {
                    // Bars are being scrolled
                    if (nBars > 0 && m_window.Drawing)
                    {
                        this.OnDisplayInfoChanged(info);
                        m_chartStack.UpdateTotalBars(info, barScroll, nBars);
                    }

                    // With no recorded time, the start comes from the scroll type. Forward steps
                    // back one bar toward the newest, so start 5 becomes 4, and start 0 stays 0.
                    // Newest goes to 0, Oldest to maxStart, and Back to the recorded bar if it
                    // still fits, else to maxStart.
                    if (m_refreshTime == DateTime.MinValue)
                    {
                        // No time has been specified as a sentinel.
                        switch (barScroll)
                        {
                        case BarScroll.Forward:
                            // Scroll the first new bar to the start
                            if (start > 0 && maxStart >= start)
                                newStart = start - 1;
                            else
                                newStart = 0;
                            break;
                        case BarScroll.Newest:
                            // Scroll to the very end.
                            newStart = 0;
                            break;
                        case BarScroll.Oldest:
                            newStart = maxStart;
                            break;
                        case BarScroll.Back:
                            if (m_LastMappedBar >= 0 && maxStart >= m_LastMappedBar)
                                newStart = m_LastMappedBar;
                            else
                                newStart = maxStart;
                            break;
                        default:
                            break;
                        }
                    }
                    else
                    {
                        // Find the mapped index.
                        newStart = info.BarIndexForTime(m_refreshTime);
                        // With a recorded time, the bar now at that time is the anchor.
                        // Int32.MinValue means no bar matched. Forward then keeps the start if it
                        // still fits, and otherwise steps one bar before the anchor, stopping at
                        // 0. Back clamps the anchor to maxStart.
                        switch (barScroll)
                        {
                        case BarScroll.Forward:
                            if (newStart == Int32.MinValue)
                            {
                                // We couldn't find any refresh bar therefore
                                // maintain the current position unless
                                // we are scrolled past the end.
                                if (start >= 0 && maxStart >= start)
                                    newStart = start;
                                else
                                    newStart = maxStart;
                            }
                            else if (newStart > 0)
                            {
                                // This is the mapped index of the refresh bar.
                                // We need to scroll a little past that bar.
                                newStart--;
                            }
                            else
                            {
                                // Otherwise if it is 0 it means that even
                                // setting newStart to newStart - 1 will give you
                                // errors
                                newStart = 0;
                            }
                            break;
                        case BarScroll.Newest:
                            if (start >= 0 && maxStart >= start)
                                newStart = start;
                            else
                                newStart = 0;
                            break;
                        case BarScroll.Oldest:
                            // Maintain the current position unless
                            // we are scrolled past the end.
                            if (start >= 0 && maxStart >= start)
                                newStart = start;
                            else
                                newStart = maxStart;
                            break;
                        case BarScroll.Back:
                            if (newStart == Int32.MinValue)
                            {
                                // We couldn't find any refresh bar therefore
                                // scroll the first new bar to the start.
                                if (m_LastMappedBar >= 0 && maxStart >= m_LastMappedBar)
                                    newStart = m_LastMappedBar;
                                else
                                    newStart = maxStart;
                            }
                            else if (newStart >= maxStart)
                            {
                                // Scroll past the end.
                                newStart = maxStart;
                            }
                            break;
                        default:
                            break;
                        }
                    }
                    // A start below the bar count forces a redraw even if the clamped start is
                    // unchanged; a start at or past the count redraws only if it moves.
                    bool restart = start >= nBars;
                    visible = this.SetStart(newStart, !restart);
                }

                // Both update flags are raised, so the next paint refreshes content and the
                // visible range.
                if (visible)
                {
                    m_bUpdateVisible = true;
                    m_bUpdateContent = true;
                    m_window.RefreshCanvas(this);
                }
            }
            catch
            {
            }
            // Reached on each UI-thread pass, even after a swallowed error, so a recorded scroll
            // position applies to one arrival only.
            m_refreshTime = DateTime.MinValue;
            m_LastMappedBar = Int32.MinValue;
        }

        /// <summary>
        /// Refreshes a drawing canvas when fundamentals arrive, but only for charts whose usage
        /// needs them. Calls from other threads are re-queued on the UI thread.
        /// </summary>
        public void OnFundamentalsChanged(IDataSourcePlugin dataSource, object clientObject,
            IFundamentals fundamentals)
        {
            if (!m_bUpdateFundamentals)
                return;
            if (this.InvokeRequired)
            {
                try
                {
                    DSSinkOnFundamentalsChangedCallback callback = OnFundamentalsChanged;
                    object[] args = { dataSource, clientObject, fundamentals };
                    this.BeginInvoke(callback, args);
                }
                catch
                {
                }
                return;
            }
            if (m_window != null && m_window.Drawing)
                m_window.RefreshCanvas(this);
        }

        /// <summary>
        /// Same pattern as fundamentals, gated on whether the usage needs quotes.
        /// </summary>
        public void OnTick(IDataSourcePlugin dataSource, object clientObject, ITick tick)
        {
            if (!m_bUpdateTicks)
                return;
            if (this.InvokeRequired)
            {
                try
                {
                    DSSinkOnTickCallback callback = OnTick;
                    object[] args = { dataSource, clientObject, tick };
                    this.BeginInvoke(callback, args);
                }
                catch
                {
                }
                return;
            }
            if (m_window != null && m_window.Drawing)
                m_window.RefreshCanvas(this);
        }
        #endregion

        public MessageResult OnMessage(MessageCode code, MessageArgs args)
        {
            // Codes that are not handled, and requests not meant for this chart, return null.
            // Symbol and interval requests return true or false results.
            MessageResult result = null;
            switch (code)
            {
                // Deactivation clears the crosshairs and cursor labels by passing an empty point.
                case MessageCode.Deactivated:
                    m_chartStack.DrawCrosshairs(Point.Empty);
                    m_chartStack.DoMouseMove(Point.Empty);
                    break;
                // Entering a form also freezes tracking and crosshairs until LeaveForm clears the
                // request.
                case MessageCode.EnterForm:
                    m_chartStack.DrawCrosshairs(Point.Empty);
                    m_chartStack.DoMouseMove(Point.Empty);
                    m_window.HaveFreezeRequest = true;
                    break;
                // Reloads when this chart's interval is linked to the announced link, unless that
                // link is itself linked to the active one. The start is then reset to the newest
                // bars.
                case MessageCode.IntervalChanged:
                    ObjectMessageArgs freezeArgs = args as ObjectMessageArgs;
                    IDataLink link = freezeArgs.Object as IDataLink;
                    DataLinkOwner selfLink = m_owner.SelfDataLink as DataLinkOwner;
                    IDataLink old = selfLink.Link;
                    if (old != null && old != link)
                    {
                        if (old.IsIntervalLinkedTo(DataLink.DefaultIndex, link))
                        {
                            if (link == null || !link.IsIntervalLinkedTo
                                (DataLink.DefaultIndex, DataLink.Active))
                            {
                                m_window.UpdateCell();
                                SetStart(0, true);
                            }
                        }
                    }
                    break;
                case MessageCode.LeaveForm:
                    m_window.HaveFreezeRequest = false;
                    break;
                case MessageCode.ObjectChanged:
                    ObjectChangedMessageArgs changedArgs =
                        args as ObjectChangedMessageArgs;
                    INamedObject obj = changedArgs.Object as INamedObject;
                    if (m_window.IsObjectReferenced(obj, false))
                        m_window.UpdateCell();
                    break;
                // Only the chart whose own link is the active link takes a SetInterval request. A
                // differing interval or interval link updates the page, reloads at the newest bars
                // and announces IntervalChanged with this chart's link.
                case MessageCode.SetInterval:
                    DataLinkOwner activeLink = m_owner.SelfDataLink
                        as DataLinkOwner;
                    IDataLink current = activeLink.Link;
                    if (current != null && DataLink.ActiveLink == activeLink)
                    {
                        IntervalMessageArgs intervalArgs =
                            args as IntervalMessageArgs;
                        Interval interval = intervalArgs.Interval;
                        IDataLink newLink = intervalArgs.Link;
                        ChartSymbolPage intervalPage = m_owner.SelectedPage;
                        if (intervalPage.Interval.CompareTo(interval) != 0 ||
                            intervalPage.IntervalLink != newLink)
                        {
                            intervalPage.Interval = interval;
                            intervalPage.IntervalLink = newLink;
                            m_window.UpdateCell();
                            SetStart(0, true);

                            PSSDK.BroadcastMessage(MessageCode.IntervalChanged,
                                new ObjectMessageArgs(current));
                            result = PSSDK.TrueResult;
                        }
                        else
                        {
                            result = PSSDK.FalseResult;
                        }
                    }
                    break;
                // Same rule as SetInterval, applied to the symbol. A null old or new symbol always
                // counts as a change.
                case MessageCode.SetSymbol:
                    DataLinkOwner activeLink2 = m_owner.SelfDataLink
                        as DataLinkOwner;
                    IDataLink current2 = activeLink2.Link;
                    if (current2 != null && DataLink.ActiveLink == activeLink2)
                    {
                        ObjectMessageArgs2 symbolArgs =
                            args as ObjectMessageArgs2;
                        ISymbol symbol = symbolArgs.Object as ISymbol;
                        IDataLink symbolLink = symbolArgs.Object2 as IDataLink;
                        ChartSymbolPage symbolPage = m_owner.SelectedPage;
                        ISymbol oldSymbol = symbolPage.Symbol;
                        if (oldSymbol == null || symbol == null ||
                            oldSymbol.CompareTo(symbol) != 0 ||
                            symbolPage.SymbolLink != symbolLink)
                        {
                            // A symbol with no market object is given one through the current link
                            // before the page takes it.
                            if (symbol != null && symbol.MarketObject == null)
                                current2.FixSymbolMarket(symbol);
                            symbolPage.Symbol = symbol;
                            symbolPage.SymbolLink = symbolLink;
                            m_window.UpdateCell();
                            SetStart(0, true);
                            // Tracking is forced and the new link is broadcast, so linked charts
                            // follow the new symbol.
                            UpdateTracking(true);
                            BroadcastActive();
                            result = PSSDK.TrueResult;
                        }
                        else
                        {
                            result = PSSDK.FalseResult;
                        }
                    }
                    break;

                // Only the active chart passes a symbol list and its link on to the default entry
                // of its data link.
                case MessageCode.SetSymbolList:
                    DataLinkOwner activeLink1 = m_owner.SelfDataLink as DataLinkOwner;
                    IDataLink current1 = activeLink1.Link;
                    if (current1 != null && DataLink.ActiveLink == activeLink1)
                    {
                        ObjectMessageArgs2 listArgs =
                            args as ObjectMessageArgs2;
                        ISymbolListObject symbolList = listArgs.Object as ISymbolListObject;
                        IDataLink listLink = listArgs.Object2 as IDataLink;
                        current1.SetSymbolList(DataLink.DefaultIndex, symbolList);
                        current1.SetSymbolListLink(DataLink.DefaultIndex, listLink);
                    }
                    break;
                // Reacts to another chart's link when this chart's link, or the selected page's
                // symbol link, is symbol-linked to it. The reload is skipped when the announced
                // link is interval-linked to the active one.
                case MessageCode.UpdateDataLink:
                    ObjectMessageArgs linkArgs = args as ObjectMessageArgs;
                    IDataLink argsLink = linkArgs.Object as IDataLink;
                    DataLinkOwner selfLink1 = m_owner.SelfDataLink as DataLinkOwner;
                    IDataLink currentLink = selfLink1.Link;
                    ChartSymbolPage freezePage = m_owner.SelectedPage;
                    IDataLink pageLink = freezePage.SymbolLink;
                    if (currentLink != null && currentLink != argsLink)
                    {
                        if (argsLink == null || !argsLink.IsIntervalLinkedTo
                            (DataLink.DefaultIndex, DataLink.Active))
                        {
                            // Check whether the link being targeted is the
                            // chart link or the symbol link of the
                            // selected page
                            bool symbolLinked = currentLink.IsSymbolLinkedTo
                                (DataLink.DefaultIndex, argsLink);
                            bool pageLinked = pageLink != null &&
                                pageLink != argsLink && pageLink.IsSymbolLinkedTo
                                (DataLink.DefaultIndex, argsLink);
                            if (symbolLinked || pageLinked)
                            {
                                m_window.UpdateCell();
                                SetStart(0, true);
                            }
                        }
                    }
                    break;
                // Reloads only when the owner uses the link whose display info changed.
                case MessageCode.DisplayInfoChanged:
                    ObjectMessageArgs usedArgs = args as ObjectMessageArgs;
                    object usedObject = usedArgs.Object;
                    IDataLink usedLink = usedObject as IDataLink;
                    if (m_owner.IsDataLinkUsed(usedLink))
                        m_window.UpdateCell();
                    break;
                // Link, settings and system colour changes always reload the cell.
                case MessageCode.UpdateCellLink:
                case MessageCode.SettingsChanged:
                case MessageCode.SystemColorChanged:
                    m_window.UpdateCell();
                    break;
               
            }
            return result;
        }

        /// <summary>
        /// Disposes the designer component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Font-based auto scaling with a 6 by 13 base size, plus the container that Dispose
        /// releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
