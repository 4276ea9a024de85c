/*
 * Shows a grid with one column per overlay of the attached cell and rows built from the selected
 * page's sections and their symbol lists, drawing cell values through an OverlayDraw held for the
 * length of a draw session. Setting Cell creates a display info and calls UpdateLinks, which
 * configures the internal and self data links and rebuilds the columns, then the rows, to mirror
 * the cell. Data-source callbacks flag rows and ask the host to update. OnPaint then opens or
 * continues the session, recomputes flagged rows, sorts on a timer and paints, while mouse moves
 * drive cursor tracking and the active box chart.
 */
namespace GALNENIA.Cells.Boxes.QuoteSheet
{
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;
using CydaRo.Client.Controls;
using CydaRo.Com.CydaroUI.ObjectViews;
using A;

public class QuoteSheet : CellGrid, IChartParent, IClipTarget, IDataSourceSink, IProviderSink, IMessageHandler
{
	/// <summary>
	/// Layout is suspended while the border and the chart container info are set up, and
	/// ResumeLayout(false) restores it without forcing a layout pass.
	/// </summary>
	public QuoteSheet()
	{
		SuspendLayout();
		BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.chartContainerInfo = new CydaRo.Client.Charting.ChartContainerInfo(this);
		ResumeLayout(false);
	}

	/// <summary>
	/// Returns the new column, or null when constructing or inserting it throws. On failure, a
	/// column that did land at index is removed again so the column list does not keep a partly
	/// added entry. Callers advance their insertion cursor only on a non-null result.
	/// </summary>
	protected OverlayDisplayColumn InsertOverlayDisplayColumn(Overlay overlay, int index)
	{
		OverlayDisplayColumn column = null;
		try
		{
			column = new OverlayDisplayColumn(overlay);
			InsertColumn(index, column);
		}
		catch
		{
			if (column != null)
			{
				if (Columns.GetColumnIndex(column) == index) RemoveColumn(index, false);
				column = null;
			}
		}
		return column;
	}

	/// <summary>
	/// Supplying ColumnCollection here is what lets the other methods cast Columns to
	/// ColumnCollection without a type check.
	/// </summary>
	protected override GridColumnCollection CreateColumns()
	{
		return new ColumnCollection();
	}

	/// <summary>
	/// Adds no grid column itself. It looks up the overlay's existing column and has the row
	/// collection create per-column data at that index. It does nothing when the overlay has no
	/// column.
	/// </summary>
	public void AddColumn(Overlay overlay)
	{
		ColumnCollection columns = Columns as ColumnCollection;
		int index = columns.IndexOf(overlay, 0);
		if (index != -1)
		{
			SymbolSectionsPageRows rows = Rows as SymbolSectionsPageRows;
			rows.CreateColumnData(index);
		}
	}

	/// <summary>
	/// Mirror of AddColumn: the row collection drops its per-column data at the overlay's column
	/// index. The grid column itself stays.
	/// </summary>
	public void RemoveColumn(Overlay overlay)
	{
		ColumnCollection columns = Columns as ColumnCollection;
		int index = columns.IndexOf(overlay, 0);
		if (index != -1)
		{
			SymbolSectionsPageRows rows = Rows as SymbolSectionsPageRows;
			rows.DestroyColumnData(index);
		}
	}

	/// <summary>
	/// Reorders the columns to match the order of cell.Overlays using one cursor, position. Each
	/// overlay is looked up with position as the start index. A match at another index is moved to
	/// position, and a miss gets a new column inserted there. Columns left from position onward
	/// match no overlay and are removed. Example: columns [B, A, X] and overlays [A, B]. A is found
	/// at 1 and moved to 0, B is then found at 1, position ends at 2, and X is removed. Afterwards
	/// column i belongs to overlay i, which TrackMouse relies on.
	/// </summary>
	public void UpdateColumns()
	{
		ColumnCollection columns = Columns as ColumnCollection;
		OverlayCollection overlays = this.cell.Overlays;
		SymbolSectionsPageRows rows = Rows as SymbolSectionsPageRows;
		rows.SetRowColumns(columns);
		int position = 0;
		int found;
		int count = ColumnCount;
		int overlayCount = overlays.Count;
		Overlay overlay;
		for (int i = 0; i < overlayCount; i++)
		{
			overlay = overlays[i];
			found = columns.IndexOf(overlay, position);
			if (found != -1)
			{
				if (position != found)
				{
					MoveColumn(found, position);
				}
				++position;
			}
			else
			{
				if (InsertOverlayDisplayColumn(overlay, position) != null) ++position;
			}
		}
		// The count is read again because the moves and insertions above changed it. Each removal
		// at position shifts the next column into that slot, so position stays fixed while count
		// shrinks.
		count = ColumnCount;
		while (position < count)
		{
			RemoveColumn(position, false);
			--count;
		}
		// The first column becomes active when at least one column survived; otherwise -1 means
		// there is no active column.
		ActiveColumnIndex = position > 0 ? 0 : -1;
		return;
	}

	/// <summary>
	/// Starts a draw session. It marks the host as drawing, builds an OverlayDraw from the cell's
	/// settings, prepares all row and column data, and installs the draw as CellDraw. Any
	/// exception, including a missing display info or data link, runs EndDraw, which clears
	/// host.IsDrawing again. OnPaint reads that flag right after this call to tell success from
	/// failure.
	/// </summary>
	public void DrawAll(Graphics g)
	{
		try
		{
			this.host.IsDrawing = true;
			if (this.displayInfo == null || this.displayInfo.DataLink == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidDataLink);
			OverlayDraw draw = CreateCellDraw(g);
			draw.DisplayInfo = this.displayInfo;
			PrepareData(draw);
			// The draw starts with a window of a single bar at index 0.
			draw.Bar = 0;
			draw.MaxBar = 1;
			SetCellDraw(draw);
		}
		catch
		{
			EndDraw();
		}
		return;
	}

	/// <summary>
	/// No draw is produced by this override; the session's draw is created in DrawAll and installed
	/// through SetCellDraw.
	/// </summary>
	protected override CydaRo.SDK.Plugins.CellDraw GetCellDraw()
	{
		return null;
	}

	/// <summary>
	/// Ends a draw session. Each column whose overlay instance has a box chart tells that chart to
	/// end drawing. The OverlayDraw is then disposed and detached, and the host's drawing flag is
	/// cleared. When no OverlayDraw is installed, only the chart and flag steps take effect.
	/// </summary>
	public void EndDraw()
	{
		IBoxChart chart;
		OverlayDisplayColumn column;
		ColumnCollection columns = Columns as ColumnCollection;
		OverlayInstance instance;
		int count = columns.Count;
		for (int i = 0; i < count; i++)
		{
			// Every column is cast and used without a null check, so the collection is expected to
			// hold only OverlayDisplayColumn entries.
			column = columns[i] as OverlayDisplayColumn;
			instance = column.OverlayInstance;
			if (instance != null)
			{
				chart = instance.BoxChart;
				if (chart != null)
				{
					chart.EndDraw();
				}
			}
		}
		OverlayDraw draw = CellDraw as OverlayDraw;
		if (draw != null)
		{
			draw.Dispose();
			SetCellDraw(null);
		}
		if (this.host != null) this.host.IsDrawing = false;
	}

	/// <summary>
	/// Copies the cell's colors and update settings into a new draw. UpdateSeconds is converted to
	/// milliseconds, so 3 seconds gives UpdateTicks 3000. If any step throws, the partly built draw
	/// is disposed before the exception is rethrown.
	/// </summary>
	private OverlayDraw CreateCellDraw(Graphics g)
	{
		OverlayDraw draw = null;
		try
		{
			draw = new OverlayDraw();
			draw.Graphics = g;
			draw.Font = Font;
			draw.Action = CellDrawAction.Paint;
			draw.Selected = false;
			draw.ShowErrors = true;
			draw.ShowUpdates = this.cell.ShowUpdates;
			draw.UpdateTicks = this.cell.UpdateSeconds * 1000;
			draw.AlternateBackColor = this.cell.AlternateBackColor;
			draw.AlternateTextColor = this.cell.AlternateTextColor;
			draw.BackColor = this.cell.BackColor;
			draw.ErrorBackColor = this.cell.ErrorBackColor;
			draw.ErrorTextColor = this.cell.ErrorTextColor;
			draw.SelectedBackColor = this.cell.SelectedBackColor;
			draw.SelectedTextColor = this.cell.SelectedTextColor;
			draw.TextColor = this.cell.TextColor;
			draw.UpdateBackColor = this.cell.UpdateBackColor;
			draw.UpdateTextColor = this.cell.UpdateTextColor;
		}
		catch (Exception ex)
		{
			if (draw != null) draw.Dispose();
			throw ex;
		}
		return draw;
	}

	/// <summary>
	/// Marks every symbol row for a full recompute and numbers the overlays' data sources starting
	/// at 1. It then passes one values counter by reference from each enabled overlay to the next,
	/// so each overlay's assignment starts where the previous one ended; disabled overlays get
	/// none. Finally it scrolls every row to the newest bar, refreshes scrolling, and lets the
	/// columns update their data for this draw and the chart container.
	/// </summary>
	private void PrepareData(OverlayDraw draw)
	{
		OverlayCollection overlays = this.cell.Overlays;
		InvalidateData();
		int count = overlays.Count;
		overlays.AssignDataSourceIndex(1);
		Overlay overlay;
		OverlayUsage usage = new OverlayUsage();
		overlays.GetOverlayUsage(0, usage);
		int valuesIndex = 0;
		for (int i = 0; i < count; i++)
		{
			overlay = overlays[i];
			if (overlay.Enabled)
			{
				overlay.AssignValuesIndex(ref valuesIndex);
			}
		}
		ScrollRows(BarScroll.Newest, 0);
		UpdateScroll();
		ColumnCollection columns = Columns as ColumnCollection;
		columns.UpdateData(draw, this.chartContainerInfo);
		return;
	}

	/// <summary>
	/// Invalidate(true) also invalidates child controls. With update set, Update paints the invalid
	/// region at once instead of waiting for the message loop.
	/// </summary>
	public void InvalidateAll(bool update)
	{
		Invalidate(true);
		if (update) Update();
		return;
	}

	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		// Without a cell or host nothing is drawn. Because OnPaintBackground is empty, the area
		// keeps whatever it showed before.
		if (this.cell == null || this.host == null) return;
		this.host.PaintPending = false;
		Rectangle clientBounds = ClientRectangle;
		Rectangle displayBounds = DisplayRectangle;
		Rectangle clipBounds = e.ClipRectangle;
		// An empty clip rectangle is treated as a request to repaint the whole display area and
		// also resets the host's paint state.
		if (clipBounds.IsEmpty)
		{
			clipBounds = displayBounds;
			this.host.ResetPaint();
		}
		// The client rectangle takes the display rectangle's top, so the intersection below is
		// measured in the display's scrolled coordinates.
		clientBounds.Y = displayBounds.Y;
		Rectangle visibleBounds = Rectangle.Intersect(clientBounds, clipBounds);
		if (visibleBounds.IsEmpty) return;
		bool painted = false;
		OverlayDraw draw = CellDraw as OverlayDraw;
		Graphics g = e.Graphics;
		// The draw's earlier Graphics is saved and put back in finally, because e.Graphics belongs
		// to this paint event only.
		Graphics savedGraphics = (draw != null) ? draw.Graphics : null;
		// The cursor position is read once, before drawing, and used both for tracking after a
		// sort and for the chart mouse update in finally.
		Point mousePoint = PointToClient(System.Windows.Forms.Cursor.Position);
		try
		{
			// With no session open, DrawAll opens one. IsDrawing is checked again because DrawAll
			// clears it on failure, in which case only the scroll state is refreshed.
			if (!this.host.IsDrawing)
			{
				DrawAll(g);
				if (this.host.IsDrawing)
				{
					draw = CellDraw as OverlayDraw;
					UpdateData(draw);
				}
				else
				{
					UpdateScroll();
				}
			}
			else
			{
				// An open session is reused with this event's Graphics.
				draw = CellDraw as OverlayDraw;
				draw.Graphics = g;
				UpdateData(draw);
			}
			if (draw != null)
			{
				draw.ClearUpdates();
				// The data-invalid flag is read before SortRows because SortRows can clear it. The
				// mouse is re-tracked only when data changed or the rows were reordered, so the
				// row under a still cursor is picked again.
				bool dataChanged = IsDataInvalid;
				bool sorted = SortRows(draw);
				bool track = (this.cell.CursorTracking && (dataChanged || sorted));
				base.OnPaint(e);
				if (track)
				{
					TrackMouse(mousePoint, false);
				}
				painted = true;
			}
		}
		catch (Exception ex)
		{
			// An exception is drawn as a text message across the client area instead of leaving
			// the paint handler.
			CydaRo.SDK.Drawing.Canvas.DrawMessage(g, ex.Message, this.host.Font, clientBounds, this.cell.TextColor, this.cell.BackColor);
			painted = true;
		}
		finally
		{
			// Nothing was painted when no draw was available, so the area is filled with the
			// cell's back color in place of the suppressed background paint.
			if (!painted)
			{
				CydaRo.SDK.Drawing.Canvas.FillRectangle(g, this.cell.BackColor, clientBounds);
			}
			if (draw != null)
			{
				// While the pointer is over an active chart, the chart redraws its mouse feedback
				// on top. A clip equal to the whole display is passed as empty. The chart bounds
				// stay empty unless the pointer is over a column of the active symbol row.
				if (this.chartMouseActive)
				{
					draw.Graphics = g;
					if (clipBounds == displayBounds) clipBounds = Rectangle.Empty;
					Rectangle chartBounds = Rectangle.Empty;
					SymbolRow row = ActiveRow as SymbolRow;
					if (row != null)
					{
						Rectangle columnBounds;
						int column = GetColumnFromPoint(mousePoint, out columnBounds);
						if (column != -1)
						{
							Rectangle rowBounds = row.Bounds;
							chartBounds = new Rectangle(columnBounds.Left, rowBounds.Top, columnBounds.Width, rowBounds.Height);
						}
					}
					this.activeChart.UpdateMouse(draw, clipBounds, mousePoint, chartBounds);
				}
				draw.Graphics = savedGraphics;
			}
		}
		return;
	}

	/// <summary>
	/// Background painting is left to OnPaint, which either draws the grid, draws an error message,
	/// or fills the area with the cell's back color.
	/// </summary>
	protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
	{
	}

	/// <summary>
	/// Walks every symbol row. It rebuilds usage when NeedsRecalc is set, reloads values when
	/// IsDirty is set, and then lets the columns update for that row. The Usage object is built
	/// under the evaluation lock for the first row that needs recalculation. Later rows reuse it by
	/// changing its DefaultSymbol, so they also share overlayUsage. A row whose update throws gets
	/// both flags cleared, so it is not retried on every paint. ActiveRow is switched to each row
	/// in turn and restored in finally.
	/// </summary>
	public void UpdateData(OverlayDraw draw)
	{
		GridRow savedRow = ActiveRow;
		try
		{
			ColumnCollection columns = Columns as ColumnCollection;
			OverlayCollection overlays = this.cell.Overlays;
			SymbolRow row;
			DataLinkOwner owner = this.cell.InternalDataLink as DataLinkOwner;
			IDataLink link = owner.Link;
			Interval interval = link.GetInterval(DataLink.DefaultIndex, true);
			bool forceUpdate = false;
			bool needsUpdate = false;
			bool valuesInvalid, usageInvalid;
			IDisplayInfo info;
			OverlayUsage overlayUsage = null;
			ISymbol symbol;
			OverlaySize size = new OverlaySize(0, 1, 1, 1);
			Usage usage = null;
			int firstRow = FirstRow;
			int lastRow = LastRow;
			// With no visible rows, the method returns before StartDataUpdate, so no EndDataUpdate
			// is owed. The finally block still restores ActiveRow.
			if (firstRow == -1 || lastRow == -1) return;
			columns.StartDataUpdate();
			int rowCount = RowCount;
			for (int i = 0; i < rowCount; i++)
			{
				row = GetRow(i) as SymbolRow;
				if (row == null) continue;
				valuesInvalid = row.IsDirty;
				usageInvalid = row.NeedsRecalc;
				if (usageInvalid) needsUpdate = true;
				try
				{
					info = row.DisplayInfo;
					draw.DisplayInfo = info;
					ActiveRow = row;
					if (usageInvalid)
					{
						symbol = row.Symbol;
						if (usage == null)
						{
							Evaluation evaluation = info.Evaluation;
							try
							{
								// ExitLock runs in finally, so the evaluation lock is released
								// even when building the usage throws. That exception is
								// swallowed.
								evaluation.EnterLock();
								usage = new Usage(symbol, interval, evaluation);
								this.cell.GetUsage(usage);
								overlays.UpdateDataIndex(usage);
								overlayUsage = new OverlayUsage();
								overlays.GetOverlayUsage(0, overlayUsage);
							}
							catch
							{
							}
							finally
							{
								evaluation.ExitLock();
							}
						}
						else
						{
							usage.DefaultSymbol = symbol;
							overlays.UpdateDataIndex(usage);
						}
						row.SetUsage(overlayUsage, usage);
						row.NeedsRecalc = false;
					}
					if (valuesInvalid)
					{
						overlays.UpdateValues(info, 1);
						size.TotalHeight = row.Height;
					}
					columns.UpdateData(draw, valuesInvalid, size);
					if (valuesInvalid)
					{
						row.IsDirty = false;
					}
				}
				catch
				{
					row.NeedsRecalc = false;
					row.IsDirty = false;
				}
			}
			// EndDataUpdate reporting true forces a full forced update even when no row needed
			// recalculation.
			if (columns.EndDataUpdate())
			{
				forceUpdate = true;
				needsUpdate = true;
			}
			if (needsUpdate)
			{
				UpdateAll(draw.Graphics, forceUpdate);
			}
			return;
		}
		catch
		{
		}
		finally
		{
			ActiveRow = savedRow;
		}
	}

	/// <summary>
	/// Copies the cell's colors and layout options onto the grid. It then flags the data as
	/// invalid, so the next sort check treats it as changed.
	/// </summary>
	private void UpdateColors()
	{
		if (this.cell != null)
		{
			BackColor = this.cell.BackColor;
			EmptyColor = this.cell.EmptyColor;
			ForeColor = this.cell.TextColor;
			GridLinesColor = this.cell.GridLinesColor;
			LabelBackColor = this.cell.LabelBackColor;
			LabelTextColor = this.cell.LabelTextColor;
			AlternateRowColors = this.cell.AlternateRowColors;
			AlternateRows = this.cell.AlternateRows;
			LockColumns = this.cell.LockColumns;
			LockedColumns = this.cell.LockedColumns;
			ShowColumnHeader = this.cell.ShowCaptions;
			ShowGridLines = this.cell.ShowGridLines;
			ShowRowHeader = this.cell.ShowRowNumbers;
			IsDataInvalid = true;
		}
		return;
	}

	/// <summary>
	/// Clipboard operations are not supported. Copy, cut and paste throw NotImplemented, delete and
	/// UpdateClipState do nothing, every Can* property is false and the menu texts are empty.
	/// </summary>
	public bool CanClipCopy
	{
		get
		{
			return false;
		}
	}

	public bool CanClipDelete
	{
		get
		{
			return false;
		}
	}

	public bool CanClipPaste
	{
		get
		{
			return false;
		}
	}

	public void ClipCopy()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
	}

	public string ClipCopyMenuText
	{
		get
		{
			return string.Empty;
		}
	}

	public void ClipCut()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
	}

	public void ClipDelete()
	{
		return;
	}

	public void ClipPaste()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
	}

	public string ClipPasteMenuText
	{
		get
		{
			return string.Empty;
		}
	}

	public void UpdateClipState()
	{
		return;
	}

	/// <summary>
	/// The grid reports no single chart area.
	/// </summary>
	public Rectangle ChartBounds
	{
		get
		{
			return Rectangle.Empty;
		}
	}

	/// <summary>
	/// Yields the current session's draw, or null when no session is open.
	/// </summary>
	public IChartDraw ChartDraw
	{
		get
		{
			return CellDraw as OverlayDraw;
		}
	}

	/// <summary>
	/// Always false. Assignments are ignored, and the property is excluded from XML serialization.
	/// </summary>
	[XmlIgnore]
	public bool ChartNeedsFixing
	{
		get
		{
			return false;
		}
		set { }
	}

	public System.Windows.Forms.Control Control
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Flags the row for a full recompute. Only a visible row triggers host.BeginUpdate; a hidden
	/// row keeps its flags until UpdateData next reaches it.
	/// </summary>
	public void OnRequestAborted(IProviderPlugin provider, object clientObject, IProviderChild child)
	{
		if (this.host == null) return;
		SymbolRow row = clientObject as SymbolRow;
		if (row == null) return;
		IsDataInvalid = true;
		row.IsDirty = true;
		row.NeedsRecalc = true;
		if (IsVisibleRow(row))
		{
			this.host.BeginUpdate(row);
		}
		return;
	}

	public void OnBarsChanged(IDataSourcePlugin dataSource, object clientObject, IBars bars, BarScroll barScroll, int nBars)
	{
		// Returns early when nothing changed (BarScroll.None with no bars), when the control is
		// disposed, or when there is no host.
		if ((barScroll == BarScroll.None && nBars <= 0) || IsDisposed || this.host == null) return;
		SymbolRow row = clientObject as SymbolRow;
		if (row == null) return;
		// This flag can be set on the calling thread before marshalling, which is why
		// IsDataInvalid is guarded by a lock.
		IsDataInvalid = true;
		GridRow savedRow;
		OverlayCollection overlays;
		IDisplayInfo info;
		// Off the UI thread, the call re-posts itself through BeginInvoke with the same arguments
		// and returns. If BeginInvoke throws, for example when no window handle exists, the update
		// is dropped.
		if (InvokeRequired)
		{
			try
			{
				base.BeginInvoke(new DSSinkOnBarsChangedCallback(OnBarsChanged), dataSource, clientObject,
				bars, barScroll, nBars);
			}
			catch
			{
				return;
			}
			return;
		}
		savedRow = ActiveRow;
		try
		{
			ActiveRow = row;
			overlays = this.cell.Overlays;
			info = row.DisplayInfo;
			if (overlays != null && info != null)
			{
				// BarScroll.None refreshes the last nBars values in place. Any other value shifts
				// the values by nBars in that direction, which also requires the row's usage to be
				// recomputed.
				if (barScroll == BarScroll.None)
				{
					overlays.UpdateValues(info, nBars);
				}
				else
				{
					overlays.ScrollValues(info, barScroll, nBars);
				}
			}
			row.IsDirty = true;
			if (barScroll != BarScroll.None)
			{
				row.NeedsRecalc = true;
			}
			if (IsVisibleRow(row))
			{
				this.host.BeginUpdate(row);
			}
		}
		finally
		{
			ActiveRow = savedRow;
		}
		return;
	}

	/// <summary>
	/// Only rows that use fundamentals react. Unlike bar changes, the row's flags are left
	/// unchanged here.
	/// </summary>
	public void OnFundamentalsChanged(IDataSourcePlugin dataSource, object clientObject, IFundamentals fundamentals)
	{
		if (this.host == null) return;
		SymbolRow row = clientObject as SymbolRow;
		if (row == null || !row.UsesFundamentals) return;
		IsDataInvalid = true;
		if (IsVisibleRow(row))
		{
			this.host.BeginUpdate(row);
		}
		return;
	}

	/// <summary>
	/// Only rows that use quotes react. As with fundamentals, the row's flags are left unchanged.
	/// </summary>
	public void OnTick(IDataSourcePlugin dataSource, object clientObject, ITick tick)
	{
		if (this.host == null) return;
		SymbolRow row = clientObject as SymbolRow;
		if (row == null || !row.UsesQuotes) return;
		IsDataInvalid = true;
		if (IsVisibleRow(row))
		{
			this.host.BeginUpdate(row);
		}
		return;
	}

	public override bool ForceButtonHeight
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Returns null for every message except IntervalChanged received while this sheet's self link
	/// is the active link. In that case the result is true when the interval or interval link
	/// changed and false otherwise.
	/// </summary>
	public MessageResult OnMessage(MessageCode code, MessageArgs m)
	{
		MessageResult result = null;
		switch (code)
		{
			case MessageCode.Deactivated:
			{
				ReleaseChart(true);
				break;
			}
			// Entering a form drops the active chart and suspends tracking until LeaveForm.
			case MessageCode.EnterForm:
			{
				ReleaseChart(true);
				this.host.TrackingSuspended = true;
				break;
			}
			case MessageCode.UpdateDataLink:
			{
				// Refreshes only when this sheet's link is a different link whose default interval
				// is linked to the changed one, and the changed link is not itself interval-linked
				// to the active link.
				ObjectMessageArgs args = m as ObjectMessageArgs;
				IDataLink changedLink = args.Object as IDataLink;
				DataLinkOwner owner = this.cell.SelfDataLink as DataLinkOwner;
				IDataLink link = owner.Link;
				if (link != null && link != changedLink && link.IsIntervalLinkedTo(DataLink.DefaultIndex, changedLink))
				{
					bool linkedToActive = (changedLink != null) && changedLink.IsIntervalLinkedTo(DataLink.DefaultIndex, DataLink.Active);
					if (!linkedToActive)
					{
						this.host.UpdateCell();
					}
				}
				break;
			}
			case MessageCode.LeaveForm:
			{
				this.host.TrackingSuspended = false;
				break;
			}
			case MessageCode.ObjectChanged:
			{
				ObjectChangedMessageArgs args = m as ObjectChangedMessageArgs;
				INamedObject namedObject = args.Object as INamedObject;
				if (this.host.ReferencesObject(namedObject, false))
				{
					this.host.UpdateCell();
				}
				break;
			}
			case MessageCode.IntervalChanged:
			{
				DataLinkOwner owner = this.cell.SelfDataLink as DataLinkOwner;
				IDataLink link = owner.Link;
				// The new interval and link are adopted and the cell is refreshed. UpdateDataLink
				// is then broadcast for this sheet's own link so that cells linked to it follow.
				if (link != null && DataLink.ActiveLink == owner)
				{
					IntervalMessageArgs args = m as IntervalMessageArgs;
					Interval interval = args.Interval;
					IDataLink intervalLink = args.Link;
					if (this.cell.Interval.CompareTo(interval) != 0 || this.cell.IntervalLink != intervalLink)
					{
						this.cell.Interval = interval;
						this.cell.IntervalLink = intervalLink;
						this.host.UpdateCell();
						PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(link));
						result = PSSDK.TrueResult;
					}
					else
					{
						result = PSSDK.FalseResult;
					}
				}
				break;
			}
			case MessageCode.SymbolListChanged:
			{
				ObjectMessageArgs args = m as ObjectMessageArgs;
				object target = args.Object;
				IDataLink link = target as IDataLink;
				if (this.cell.IsDataLinkUsed(link))
				{
					this.host.UpdateCell();
				}
				break;
			}
			// These three messages always refresh the cell.
			case MessageCode.SetInterval:
			case MessageCode.SettingsChanged:
			case MessageCode.DisplayInfoChanged:
			{
				this.host.UpdateCell();
				break;
			}
		}
		return result;
	}

	[Browsable(false)]
	[XmlIgnore]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public QuoteSheetCell Cell
	{
		get
		{
			return this.cell;
		}
		// Assigning a cell retargets the tracker. The first assignment creates a display info
		// bound to the internal data link, with this grid as its data sink, and UpdateLinks then
		// builds the columns and rows. Replacing one cell with another keeps the existing display
		// info and skips UpdateLinks. Assigning null disposes the display info and deletes all
		// rows.
		set
		{
			this.cell = value;
			this.tracker.Target = this.cell;
			if (this.cell != null)
			{
				if (this.displayInfo == null)
				{
					IClientManager manager = PSSDK.ClientManager;
					this.displayInfo = manager.CreateDisplayInfo(true, false, false);
					this.displayInfo.ClientObject = null;
					this.displayInfo.DataLink = this.cell.InternalDataLink;
					this.displayInfo.DataSourceSink = this;
					this.tracker.DisplayInfo = null;
					UpdateLinks();
				}
			}
			else if (this.displayInfo != null)
			{
				this.tracker.DisplayInfo = null;
				this.displayInfo.Dispose();
				this.displayInfo = null;
				DeleteAllRows();
			}
			return;
		}
	}

	internal QuoteSheetView Host
	{
		get
		{
			return this.host;
		}
		set
		{
			this.host = value;
		}
	}

	[XmlIgnore]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	internal bool IsDataInvalid
	{
		get
		{
			bool invalid;
			lock (dataLock)
			{
				invalid = this.dataInvalid;
			}
			return invalid;
		}
		set
		{
			lock (dataLock)
			{
				this.dataInvalid = value;
			}
			return;
		}
	}

	public IDisplayInfo SheetDisplayInfo
	{
		get
		{
			return this.displayInfo;
		}
	}

	/// <summary>
	/// Holds the tick value at which the next timed sort is due, within 0..int.MaxValue;
	/// int.MaxValue means no sort is scheduled.
	/// </summary>
	public int NextSortTicks
	{
		get
		{
			return this.nextSortTicks;
		}
		set
		{
			this.nextSortTicks = value;
			return;
		}
	}

	public CydaRo.SDK.Plugins.Tracker Tracker
	{
		get
		{
			return this.tracker;
		}
	}

	/// <summary>
	/// Returns null when building or inserting the row throws, disposing the row in that case.
	/// UpdateRows advances its cursor only on success.
	/// </summary>
	protected SymbolSectionRow InsertSymbolSectionRow(SymbolSection section, int index)
	{
		SymbolSectionRow row = null;
		try
		{
			row = new SymbolSectionRow();
			row.Section = section;
			InsertRow(index, row, false);
		}
		catch
		{
			if (row != null)
			{
				row.Dispose();
				row = null;
			}
		}
		return row;
	}

	/// <summary>
	/// The columns are set on the row before insertion, so the row is inserted with the grid's
	/// current column collection. A failure disposes the row and returns null.
	/// </summary>
	protected SymbolRow InsertSymbolRow(ISymbol symbol, IMarketObject market, GridColumnCollection columns, IDataLink link, IDataSourceSink sink,
	int index)
	{
		SymbolRow row = null;
		try
		{
			row = new SymbolRow(symbol, market, link, sink);
			row.Columns = columns;
			InsertRow(index, row, false);
		}
		catch
		{
			if (row != null)
			{
				row.Dispose();
				row = null;
			}
		}
		return row;
	}

	protected override GridRowCollection CreateRows()
	{
		return new SymbolSectionsPageRows();
	}

	/// <summary>
	/// Flags every symbol row for a full recompute; section rows are skipped.
	/// </summary>
	public void InvalidateData()
	{
		int i;
		int n = RowCount;
		for (i = 0; i < n; i++)
		{
			SymbolRow row = GetRow(i) as SymbolRow;
			if (row == null) continue;
			row.IsDirty = true;
			row.NeedsRecalc = true;
		}
		return;
	}

	/// <summary>
	/// Installs the selected page's row collection as the grid's rows, then orders it with one
	/// cursor as UpdateColumns does. Each enabled section's row is placed first, followed by one
	/// row per symbol of its active symbol list when both the market and the list are set. Each row
	/// is moved or inserted at position, and rows past position are removed. Example: S1 with
	/// symbols a and b, then S2 with no list, gives S1, a, b, S2, with position ending at 4. Rows
	/// of disabled sections end up removed.
	/// </summary>
	public void UpdateRows(IDataLink link)
	{
		SymbolSectionsPage page = this.cell.SelectedPage;
		SymbolSectionsPageRows rows = page.Rows;
		rows.UpdateValid();
		Rows = rows;
		PSList<SymbolSection> sections = page.SymbolSections;
		GridRow savedRow = ActiveRow;
		int position = 0;
		int rowCount = RowCount;
		try
		{
			GridColumnCollection columns = Columns;
			int found;
			int sectionCount = sections.Count;
			for (int i = 0; i < sectionCount; i++)
			{
				SymbolSection section = sections[i];
				if (section.Enabled)
				{
					found = rows.IndexOf(section, position);
					if (found != -1)
					{
						if (position != found)
						{
							MoveRow(found, position, false);
						}
						++position;
					}
					else
					{
						if (InsertSymbolSectionRow(section, position) != null) ++position;
					}
					IMarketObject market = section.ActiveMarket;
					ISymbolListObject symbolList = section.ActiveSymbolList;
					if (market != null && symbolList != null)
					{
						int symbolCount = symbolList.ObjectCount;
						for (int j = 0; j < symbolCount; j++)
						{
							ISymbol symbol = symbolList.GetObject(j);
							found = rows.IndexOf(symbol, market, position);
							if (found != -1)
							{
								if (position != found)
								{
									MoveRow(found, position, false);
								}
								++position;
							}
							else
							{
								if (InsertSymbolRow(symbol, market, columns, link, this, position) != null) ++position;
							}
						}
					}
				}
			}
			rowCount = RowCount;
			while (position < rowCount)
			{
				RemoveRow(position, false);
				--rowCount;
			}
			// Setting UpdateSort makes IsSortDue report true at once, so the next paint's SortRows
			// sorts the rebuilt rows.
			this.cell.UpdateSort = true;
		}
		finally
		{
			// The previously active row stays active if it is still within the row count;
			// otherwise the first row becomes active, or -1 when no row was placed.
			int activeIndex = rows.GetRowIndex(savedRow);
			if (activeIndex < 0 || activeIndex >= rowCount)
			{
				activeIndex = position > 0 ? 0 : -1;
			}
			ActiveRowIndex = activeIndex;
		}
		return;
	}

	/// <summary>
	/// Returns true at once when a sort was requested. Otherwise the 31-bit tick count is compared
	/// with the schedule: a masked difference in the upper half of the range means the due time is
	/// still ahead. With next 1000 and now 900 the difference is 2147483548, so the sort is not
	/// due; with now 1100 it is 100, so it is due. Once due, invalid data starts a sort and clears
	/// the flag, while unchanged data only reschedules.
	/// </summary>
	public bool IsSortDue
	{
		get
		{
			if (!this.cell.UpdateSort)
			{
				int now = Environment.TickCount & int.MaxValue;
				if (this.nextSortTicks != int.MaxValue)
				{
					if (((now - this.nextSortTicks) & int.MaxValue) > int.MaxValue / 2) return false;
				}
				if (IsDataInvalid)
				{
					IsDataInvalid = false;
					this.cell.UpdateSort = true;
				}
				else
				{
					ScheduleSort();
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The + operator binds before &amp;, so the sum wraps into the 31-bit range. With SortSeconds
	/// 5 and now 2147480000, the sum overflows to -2147482296 in unchecked arithmetic and masks to
	/// 1352.
	/// </summary>
	private void ScheduleSort()
	{
		int delay = this.cell.SortSeconds * 1000;
		int now = Environment.TickCount & int.MaxValue;
		this.nextSortTicks = now + delay & int.MaxValue;
		return;
	}

	/// <summary>
	/// Runs only while sorting is on and a draw session is open; otherwise any pending request and
	/// schedule are cancelled. When a sort is due, only the columns of enabled sort overlays with a
	/// real order are marked as sorting, and the cell reorders the rows. A change triggers a full
	/// update and returns true, which OnPaint uses to re-track the mouse. The next sort is
	/// scheduled whether or not the rows changed.
	/// </summary>
	private bool SortRows(OverlayDraw draw)
	{
		bool sorted = false;
		if (this.cell.Sort && this.host != null && this.host.IsDrawing)
		{
			if (IsSortDue)
			{
				IsDataInvalid = false;
				ColumnCollection columns = Columns as ColumnCollection;
				OverlayDisplayColumn column;
				int index;
				int count = columns.Count;
				for (index = 0; index < count; index++)
				{
					column = columns[index] as OverlayDisplayColumn;
					column.Sorting = false;
				}
				Overlay overlay;
				PSList<OverlaySort> sortOverlays = this.cell.SortOverlays;
				{
					OverlaySort sort;
					int sortCount = sortOverlays.Count;
					for (int i = 0; i < sortCount; i++)
					{
						sort = sortOverlays[i];
						if (sort.Enabled && sort.SortOrder != System.Windows.Forms.SortOrder.None)
						{
							overlay = sort.Overlay;
							index = columns.IndexOf(overlay, 0);
							column = columns[index] as OverlayDisplayColumn;
							column.Sorting = true;
						}
					}
				}
				if (this.cell.UpdateRows(draw))
				{
					sorted = true;
					base.UpdateAll(true);
				}
				ScheduleSort();
			}
		}
		else
		{
			this.cell.UpdateSort = false;
			this.nextSortTicks = int.MaxValue;
		}
		return sorted;
	}

	/// <summary>
	/// With notify set and the mouse over the chart, the chart is first moved to an empty point and
	/// bounds, then dropped.
	/// </summary>
	private void ReleaseChart(bool notify)
	{
		if (this.activeChart != null)
		{
			if (this.chartMouseActive)
			{
				if (notify)
					this.activeChart.MoveMouse(Point.Empty, Rectangle.Empty);
			}
			this.activeChart = null;
			this.chartMouseActive = false;
		}
		return;
	}

	public void UpdateClock(int bar, DateTime time)
	{
		if (this.cell.CursorTracking && this.tracker != null)
		{
			this.tracker.SetBar(bar, time);
		}
		return;
	}

	/// <summary>
	/// Requires the base link and both owners' links. Both links are set to one interval, one
	/// provider and one symbol, and the cell's interval and interval link go into that single slot.
	/// Columns are rebuilt before rows so new symbol rows receive the current column collection.
	/// Rows get the internal link only when its default interval is non-empty; missing links detach
	/// the display info. Exceptions are swallowed, and ActiveRow is restored in finally.
	/// </summary>
	public void UpdateLinks()
	{
		GridRow savedRow = ActiveRow;
		try
		{
			DataLinkOwner internalOwner = this.cell.InternalDataLink as DataLinkOwner;
			DataLinkOwner selfOwner = this.cell.SelfDataLink as DataLinkOwner;
			IDataLink baseLink = this.cell.BaseDataLink;
			IDataLink internalLink = internalOwner.Link;
			IDataLink selfLink = selfOwner.Link;
			if (baseLink != null && internalLink != null && selfLink != null)
			{
				OverlayCollection overlays = this.cell.Overlays;
				int intervalCount = 1;
				int providerCount = 1;
				int symbolCount = 1;
				internalLink.IntervalCount = intervalCount;
				selfLink.IntervalCount = intervalCount;
				internalLink.ProviderCount = providerCount;
				selfLink.ProviderCount = providerCount;
				internalLink.SymbolCount = symbolCount;
				selfLink.SymbolCount = symbolCount;
				DataLinkRefList linkRefs = this.cell.DataLinkRefList;
				linkRefs.UpdateLink(internalLink);
				linkRefs.UpdateLink(selfLink);
				ObjectRefList objectRefs = this.cell.ObjectRefList;
				objectRefs.UpdateLink(internalLink);
				objectRefs.UpdateLink(selfLink);
				Interval interval = this.cell.Interval;
				IDataLink intervalLink = this.cell.IntervalLink;
				for (int i = 0; i < intervalCount; i++)
				{
					internalLink.SetInterval(i, interval);
					internalLink.SetIntervalLink(i, intervalLink);
					selfLink.SetInterval(i, interval);
					selfLink.SetIntervalLink(i, intervalLink);
				}
				UpdateColumns();
				UpdateRows(internalLink);
				overlays.UpdateInstances();
				// The data-source index uses the same count of one symbol that PrepareData passes.
				overlays.AssignDataSourceIndex(symbolCount);
				if (this.displayInfo != null)
				{
					this.displayInfo.DataLink = internalLink;
					interval = internalLink.GetInterval(DataLink.DefaultIndex, true);
					if (!interval.IsEmpty)
					{
						SymbolRow row;
						int rowCount = RowCount;
						for (int i = 0; i < rowCount; i++)
						{
							row = GetRow(i) as SymbolRow;
							if (row != null) row.DataLink = internalLink;
						}
					}
				}
			}
			else if (this.displayInfo != null)
			{
				this.displayInfo.DataLink = null;
			}
			this.tracker.RootItem = null;
			this.tracker.TopItem = null;
			UpdateColors();
			UpdateAll(false);
		}
		catch
		{
		}
		finally
		{
			ActiveRow = savedRow;
		}
		return;
	}

	/// <summary>
	/// Tracking runs only when the tracker, cell and host exist, the cell tracks the cursor, and
	/// the host has tracking enabled and not suspended.
	/// </summary>
	public void UpdateTracking()
	{
		if (this.tracker != null && this.cell != null && this.host != null && this.cell.CursorTracking && this.host.TrackingEnabled && !this.host.TrackingSuspended)
		{
			this.tracker.UpdateTracking();
		}
		return;
	}

	/// <summary>
	/// In the first phase, when tracking is enabled and the point is new (or the call is not a
	/// move), the row under the point becomes active and feeds the tracker its display info. The
	/// overlay column under the point supplies the bar and time for UpdateClock. A chart counts as
	/// active only if the overlay instance has a box chart and the row has bars for its data index.
	/// If no cell was resolved, the active row and the column under the point are used, but only
	/// when no chart is active or the active row changed.
	/// </summary>
	private void TrackMouse(Point point, bool moving)
	{
		bool tracked = false;
		bool chartActive = false;
		IBoxChart chart = null;
		int column = -1;
		int rowIndex = -1;
		SymbolRow previousRow = ActiveRow as SymbolRow;
		Rectangle chartBounds = Rectangle.Empty;
		Rectangle columnBounds = Rectangle.Empty;
		Rectangle rowBounds = Rectangle.Empty;
		IDisplayInfo info;
		SymbolRow hoverRow;
		int bar;
		DateTime barTime;
		OverlayCollection overlays;
		Overlay overlay;
		Rectangle cellBounds;
		OverlayInstance instance;
		if (this.cell != null && this.cell.CursorTracking && this.host != null && this.tracker != null && this.host.TrackingEnabled &&
		    !this.host.TrackingSuspended)
		{
			if (!moving || this.lastMousePoint != point)
			{
				this.lastMousePoint = point;
				rowIndex = GetRowFromPoint(point, out rowBounds);
				info = null;
				hoverRow = null;
				if (rowIndex != -1)
				{
					hoverRow = GetRow(rowIndex) as SymbolRow;
					if (hoverRow != null)
					{
						ActiveRow = hoverRow;
						info = hoverRow.DisplayInfo;
					}
				}
				bar = 0;
				barTime = DateTime.MinValue;
				if (info != null)
				{
					if (!moving || !object.ReferenceEquals(this.tracker.DisplayInfo, info))
					{
						this.tracker.DisplayInfo = info;
						UpdateTracking();
					}
					if (hoverRow != null)
					{
						column = GetColumnFromPoint(point, out columnBounds);
						if (column != -1)
						{
							overlays = this.cell.Overlays;
							// Indexing overlays by column number relies on UpdateColumns keeping
							// column i bound to overlay i.
							overlay = overlays[column];
							cellBounds = new Rectangle(columnBounds.Left, rowBounds.Top, columnBounds.Width, rowBounds.Height);
							bar = overlay.GetBarFromPoint(point, cellBounds);
							barTime = overlay.GetBarTime(bar, info);
							instance = overlay.Instance;
							if (instance != null)
							{
								chart = instance.BoxChart;
								if (chart != null)
								{
									chartActive = hoverRow.HasBars(instance.DataIndex);
								}
								chartBounds = cellBounds;
							}
							tracked = true;
						}
					}
				}
				// Called even when no cell was hit, in which case it receives bar 0 and
				// DateTime.MinValue.
				UpdateClock(bar, barTime);
			}
		}
		SymbolRow activeRow = ActiveRow as SymbolRow;
		if (activeRow != null && !tracked)
		{
			if (this.activeChart == null || (activeRow != previousRow))
			{
				column = GetColumnFromPoint(point, out columnBounds);
				if (column != -1)
				{
					OverlayCollection activeOverlays = this.cell.Overlays;
					Overlay activeOverlay = activeOverlays[column];
					OverlayInstance activeInstance = activeOverlay.Instance;
					if (activeInstance != null)
					{
						chart = activeInstance.BoxChart;
						if (chart != null)
						{
							chartActive = activeRow.HasBars(activeInstance.DataIndex);
						}
						rowBounds = activeRow.Bounds;
						chartBounds = new Rectangle(columnBounds.Left, rowBounds.Top, columnBounds.Width, rowBounds.Height);
					}
				}
			}
		}
		if (this.chartMouseActive != chartActive || (this.activeChart != chart))
		{
			// During a move, a change of chart or activity releases the old chart with
			// notification. On other calls the chart is replaced silently.
			if (moving)
			{
				ReleaseChart(true);
			}
			this.activeChart = chart;
			this.chartMouseActive = chartActive;
		}
		if (this.chartMouseActive)
		{
			if (moving)
			{
				// If this call computed no bounds, they are rebuilt from the active row and
				// columnBounds, which may still be empty.
				if (chartBounds.IsEmpty)
				{
					rowBounds = activeRow.Bounds;
					chartBounds = new Rectangle(columnBounds.Left, rowBounds.Top, columnBounds.Width, rowBounds.Height);
				}
				if (!chartBounds.IsEmpty)
				{
					this.activeChart.MoveMouse(point, chartBounds);
				}
			}
		}
		return;
	}

	/// <summary>
	/// Return is claimed as an input key, so OnKeyDown receives it instead of the form's dialog
	/// handling.
	/// </summary>
	protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
	{
		System.Windows.Forms.Keys key = keyData;
		if (key == System.Windows.Forms.Keys.Return)
		{
			return true;
		}
		return base.IsInputKey(keyData);
	}

	/// <summary>
	/// Puts the active row's symbol into slot 0 of the self link and broadcasts UpdateDataLink.
	/// Both steps are skipped when that symbol is already set, so repeated activation sends
	/// nothing.
	/// </summary>
	private void ActivateSymbol()
	{
		SymbolRow row = ActiveRow as SymbolRow;
		if (row != null)
		{
			DataLinkOwner owner = this.cell.SelfDataLink as DataLinkOwner;
			IDataLink link = owner.Link;
			ISymbol symbol = row.Symbol;
			if (symbol != null && symbol != link.GetSymbol(0, false))
			{
				link.SetSymbol(0, symbol);
				PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(link));
			}
		}
		return;
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		if (this.host != null)
		{
			this.host.OnGridGotFocus(e);
		}
		return;
	}

	/// <summary>
	/// Return on an active row activates its symbol and ends handling. Other keys go to the host,
	/// and exceptions are shown through ShowError.
	/// </summary>
	protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
	{
		try
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			if (e.KeyCode == System.Windows.Forms.Keys.Return && ActiveRowIndex != BadIndex)
			{
				ActivateSymbol();
				e.Handled = true;
				return;
			}
			if (this.host != null)
			{
				this.host.OnGridKeyDown(e);
			}
		}
		catch (Exception ex)
		{
			PSSDK.ShowError(ex);
		}
		return;
	}

	protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseClick(e);
		if (this.host != null)
		{
			this.host.OnGridMouseClick(e);
		}
		return;
	}

	protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		if (this.host != null)
		{
			this.host.OnGridMouseDoubleClick(e);
		}
		return;
	}

	protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
	{
		// Records whether the grid already had focus before this click, so a click on the same row
		// in a focused grid also reactivates its symbol.
		bool reselect = Focused;
		Capture = false;
		Focus();
		int previousRow = ActiveRowIndex;
		base.OnMouseDown(e);
		if (e.Button == System.Windows.Forms.MouseButtons.Left)
		{
			int currentRow = ActiveRowIndex;
			if (currentRow != -1)
			{
				if (currentRow != previousRow || reselect)
				{
					ActivateSymbol();
				}
			}
		}
		Focus();
		if (this.host != null)
		{
			this.host.OnGridMouseDown(e);
		}
		return;
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		try
		{
			base.OnMouseEnter(e);
			if (this.host != null)
			{
				this.host.OnGridMouseEnter(e);
			}
			UpdateTracking();
		}
		catch
		{
		}
		return;
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		try
		{
			base.OnMouseLeave(e);
			ReleaseChart(true);
			if (this.host != null)
			{
				this.host.OnGridMouseLeave(e);
			}
		}
		catch
		{
		}
		return;
	}

	/// <summary>
	/// Tracking only runs while no capture is held, a draw session is open, and the point differs
	/// from the last one tracked.
	/// </summary>
	protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
	{
		try
		{
			base.OnMouseMove(e);
			if (this.host == null) return;
			this.host.OnGridMouseMove(e);
			if (Capture) return;
			if (!this.host.IsDrawing) return;
			Point mousePoint = e.Location;
			if (this.lastMousePoint == mousePoint) return;
			TrackMouse(mousePoint, true);
		}
		catch
		{
		}
		return;
	}

	protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (this.host != null)
		{
			this.host.OnGridMouseUp(e);
		}
		return;
	}

	/// <summary>
	/// Scrolls the values of every symbol row that has a display info, making each row active in
	/// turn and restoring the original active row afterwards.
	/// </summary>
	protected void ScrollRows(BarScroll scroll, int bars)
	{
		GridRow savedRow = ActiveRow;
		try
		{
			OverlayCollection overlays = this.cell.Overlays;
			SymbolRow row;
			IDisplayInfo info;
			int rowCount = RowCount;
			for (int i = 0; i < rowCount; i++)
			{
				row = GetRow(i) as SymbolRow;
				if (row != null)
				{
					info = row.DisplayInfo;
					if (info != null)
					{
						ActiveRow = row;
						overlays.ScrollValues(info, scroll, bars);
					}
				}
			}
		}
		finally
		{
			ActiveRow = savedRow;
		}
		return;
	}

	/// <summary>
	/// A single static lock guards the data-invalid flag for every QuoteSheet instance.
	/// </summary>
	private static NamedLock dataLock = new NamedLock("SORT_QUOTES");

	/// <summary>
	/// True while the pointer is over activeChart's cell and that row has bars for the chart's data
	/// index.
	/// </summary>
	private bool chartMouseActive;

	private bool dataInvalid;

	private QuoteSheetCell cell;

	private QuoteSheetView host;

	private IBoxChart activeChart;

	private CydaRo.Client.Charting.ChartContainerInfo chartContainerInfo;

	private IDisplayInfo displayInfo;

	private int nextSortTicks = int.MaxValue;

	/// <summary>
	/// The last point TrackMouse handled, used by OnMouseMove and TrackMouse to skip repeated
	/// positions.
	/// </summary>
	private Point lastMousePoint = Point.Empty;

	private CydaRo.SDK.Plugins.Tracker tracker = new CydaRo.SDK.Plugins.Tracker(true);
}
}
