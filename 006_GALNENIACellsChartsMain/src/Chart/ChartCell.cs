using System;
using System.ComponentModel;
using System.Drawing;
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
using CydaRo.Client.Objects;
using A;
using App.Interop;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	///     The <see cref="ChartCell"/> class.
	/// </summary>
	[Serializable()]
	public class ChartCell : CellPlugin, ICellLinkOwnerParent, ICellLinkRefListParent, IChartPaneParent, IChartSymbolPageParent,
		IDataLinkOwnerParent, ILinkOwnerParent, IDataLinkRefListParent, IObjectParent<ChartCellPane>, IObjectParent<ChartSymbolPage>,
		IObjectRefListParent, IOverlayParent, ITimeChartStyle, ITrackerTarget, ITrackerOwner
	{
		#region Constants

		public const CellPluginStyle StyleActive			= CellPluginStyle.HasDisplayInfo;

		/// <summary>
		/// ShowValuesOnLeft is not part of the default, so values appear only on the right until it
		/// is set.
		/// </summary>
		public const ChartCellStyle  DefaultChartStyle		= ChartCellStyle.CursorTracking |
															  ChartCellStyle.ShowGrid |
															  ChartCellStyle.ShowCrosshairs |
															  ChartCellStyle.ShowLegend |
															  ChartCellStyle.ShowTimeArea |
															  ChartCellStyle.ShowValuesOnRight |
															  ChartCellStyle.ShowValueLabels |
															  ChartCellStyle.ShowCursorLabel |
															  ChartCellStyle.ShowPaneDividers |
															  ChartCellStyle.ShowSessionBreaks;
		#endregion

		#region Fields

		private IDataLink				m_baseDataLink;
		private CellLinkRefList			m_cellLinkRefList;
		private Color					m_clrBack;
		private Color					m_clrCursorLabelBack;
		private Color					m_clrCursorLabelText;
		private Color					m_clrGrid;
		private Color					m_clrSessionBreaks;
		private Color					m_clrText;
		private Color					m_clrTimeAreaBack;
		private Color					m_clrTimeAreaLines;
		private Color					m_clrTimeAreaText;
		private Color					m_clrValueAreaBack;
		private Color					m_clrValueAreaLines;
		private Color					m_clrValueAreaText;
		private DataLinkOwner			m_dataLink;
	 	private DataLinkRefList			m_dataLinkRefList;
		private Interval				m_interval;
		private int						m_nBarPad;
		private int						m_nBarScale;
		private int						m_nPageIndex;
		private ObjectRefList			m_objectRefList;
		private PSList<ChartSymbolPage>	m_pages;
		private PSList<ChartCellPane>	m_panes;
		private ChartCellStyle			m_style;
		private string					m_sSymbolText			= String.Empty;
		private ISymbol					m_symbol;
		/// <summary>
		/// Kept only so older saved charts that stored overlays on the cell can still be read.
		/// _OnDeserialized moves them into the first pane.
		/// </summary>
		private OverlayCollection		m_overlays;			// para que pueda leer las versiones antiguas
		private int[]					m_paneHeights;		// para que pueda leer las versiones antiguas.
		private ToolStripRegistry	m_toolStrips		= new ToolStripRegistry(1);

		#endregion

		#region Constructors

		/// <summary>
		///	Standard constructor.
		/// </summary>
		public ChartCell() : base()
		{
			this.SelfDataLink = new DataLinkOwner(this);
		}

		#endregion

		#region Statics

		private static readonly CellLinkRefListItem[] s_linkCellListItems =
			new CellLinkRefListItem[1] { new CellLinkRefListItem() };
		
		private static readonly DataLinkRefListItem[] s_dataLinkRefListItems =
			new DataLinkRefListItem[3]
			{
				new DataLinkRefListItem( LinkResolution.Provider ),
				new DataLinkRefListItem( LinkResolution.Symbol ),
				new DataLinkRefListItem( LinkResolution.Interval )
			};

		private static readonly ObjectRefListItem[] s_objectRefListItems =
			new ObjectRefListItem[1]
			{
				new ObjectRefListItem( ObjectType.Provider, 
									   new TypeStyles( (long)DataProviderStyle.Active, 
													   TypeStyles.NoTypes, 
													   (long)DataProviderStyle.Active ), 
									   LinkResolution.Provider )
			};

		/// <summary>
		///	ChartCell <see cref="PluginItem"/> object.
		/// </summary>
		public static readonly PluginItem BarChartPlugin = new PluginItem
		(
			typeof( ChartCell ),
			PluginType.Cell,
			PluginNames.ChartCell,
			(long)HelpContext.ChartCell
		);

		#endregion

		#region Properties [inline]

		/// <summary>
		///	Gets or sets the array of <see cref="CellLink"/> objects.
		/// </summary>
		/// <value>
		///	Array of <see cref="CellLink"/> objects.
		/// </value>
		public CellLinkRefList CellLinkRefList
		{ 
			get { return m_cellLinkRefList; }
			set
			{
				if( value == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				m_cellLinkRefList = value;
				m_cellLinkRefList.Parent = this;
			}
		}

		/// <summary>
		/// 	Queries whether the given <see cref="ICellLink"/> is used by this cell.
		/// </summary>
		/// <param name="link">
		/// 	An <see cref="ICellLink"/> to query.
		/// </param>
		/// <returns>
		/// 	Whether or not this cell uses the link.
		/// </returns>
		public bool IsCellLinkUsed( ICellLink link )
		{
 			return (link != null)
				&& (m_cellLinkRefList != null)
				&& m_cellLinkRefList.IsLinkUsed( link );
		}

		CellLinkRefListItem[] ICellLinkRefListParent.ListItems
		{
			get { return s_linkCellListItems; }
		}

		/// <summary>
		///	Gets or sets the array of <see cref="ChartCellPane"/> objects.
		/// </summary>
		/// <value>
		///	Array of <see cref="ChartCellPane"/> objects.
		/// </value>
		[XmlArray("ChartPanes")]
		[XmlArrayItem("ChartPanes")]
		public PSList<ChartCellPane> ChartPanes
		{
			get { return m_panes; }
			set
			{
				// Each pane is reparented and numbered by position as it is checked. A null entry
				// throws, leaving m_panes unchanged, but entries before it have already been
				// reparented.
				PSList<ChartCellPane> panes = value;

				if( panes == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				for( int n = 0, nCount = panes.Count; n < nCount; ++n )
				{
					ChartCellPane pane = panes[n];
					if( pane == null )
						throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

					pane.Parent = this;
					pane.Index = n;
				}

				m_panes = panes;
			}
		}

		/// <summary>
		///	Tells whether this cell has an overlay.
		/// </summary>
		/// <value>
		///	This cell has an overlay.
		/// </value>
		public bool HasOverlay
		{
			get
			{
				// True only when the first pane already holds at least one object. Later panes are
				// not consulted.
				return ( m_panes != null )
					&& ( m_panes.Count > 0 )
					&& ( m_panes[0].ObjectCount > 0 );
			}
		}

		/// <summary>
		///	Gets or sets the <see cref="DataLinkOwner"/> object.
		/// </summary>
		/// <value>
		///	<see cref="DataLinkOwner"/> object.
		/// </value>
		public override IDataLink SelfDataLink
		{
			get { return m_dataLink; }
			set
			{
				// Only a DataLinkOwner is accepted. Any other IDataLink implementation throws.
				DataLinkOwner link = value as DataLinkOwner;
				if( link == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				m_dataLink = link;
				m_dataLink.Parent = this;
			}
		}

		/// <summary>
		///	Gets or sets the array of <see cref="ChartSymbolPage"/> objects.
		/// </summary>
		/// <value>
		///	Array of <see cref="ChartSymbolPage"/> objects.
		/// </value>
		[XmlArray("ChartSymbolPages")]
 		[XmlArrayItem("ChartSymbolPage")]
		public PSList<ChartSymbolPage> ChartSymbolPages
		{
			get { return m_pages; }
			set
			{
				// Same rule as ChartPanes: entries are reparented and numbered in order, and a
				// null entry throws before m_pages is replaced.
				PSList<ChartSymbolPage> pages = value;

				if( pages == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				for( int n = 0, nCount = pages.Count; n < nCount; ++n )
				{
					ChartSymbolPage page = pages[n];

					if( page == null )
						throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

					page.Parent = this;
					page.Index = n;
				}

				m_pages = pages;
			}
		}
		
		/// <summary>
		///	Gets or sets the array of <see cref="DataLink"/> objects.
		/// </summary>
		/// <value>
		///	Array of <see cref="DataLink"/> objects.
		/// </value>
		public DataLinkRefList DataLinkRefList
		{ 
			get { return m_dataLinkRefList; }
			set
			{
				// Exactly one entry per slot in s_dataLinkRefListItems is required: provider,
				// symbol, interval. DataSourceLink, SymbolLink and IntervalLink index it as 0, 1
				// and 2.
				if( (value == null) || (value.Count != s_dataLinkRefListItems.Length) )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				m_dataLinkRefList = value;
				m_dataLinkRefList.Parent = this;
			}
		}

		/// <summary>
		/// 	Queries whether the given <see cref="IDataLink"/> is used by this cell.
		/// </summary>
		/// <param name="link">
		/// 	An <see cref="IDataLink"/> to query.
		/// </param>
		/// <returns>
		/// 	Whether or not this cell uses the link.
		/// </returns>
		public bool IsDataLinkUsed( IDataLink link )
		{
			// The cell's own owner link, and the link it wraps, are never reported as used. Only
			// links held by the ref list, a page or a pane count.
			if(	( link != null )
				&& ( link != m_dataLink )
				&& ( link != (m_dataLink as WrappedDataLink).Link ) )
			{
				if( (m_dataLinkRefList != null) && m_dataLinkRefList.IsLinkUsed( link ) )
				{
					return true;
				}

				if( m_pages != null )
				{
					for( int n = 0, nCount = m_pages.Count; n < nCount; ++n )
					{
						ChartSymbolPage page = m_pages[n];
						if( page.IsDataLinkUsed( link ) )
						{
							return true;
						}
					}
				}

				if( m_panes != null )
				{
					for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
					{
						ChartCellPane pane = m_panes[n];
						if( pane.HasDataLink( link ) )
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		DataLinkRefListItem[] IDataLinkRefListParent.ListItems
		{
			get { return s_dataLinkRefListItems; }
		}

		/// <summary>
		///	Retrieve analytics usage.
		/// </summary>
		/// <param name="usage">
		///	<see cref="Usage"/> object to which to add usage.
		/// </param>
		/// <remarks>
		///	Adds the usage of the enabled panes and the self results.
		/// </remarks>
		public override void GetUsage( Usage usage )
		{
			// Disabled panes add no usage. The cell itself always counts as one result.
			if( m_panes != null )
			{
				for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
				{
					ChartCellPane pane = m_panes[n];
					if( pane.Enabled )
						pane.GetUsage( usage );
				}
			}
			usage.SelfResults = 1;
			usage.AddTotalResults( 1 );
		}

		public string OwnerName
		{
			get { return this.Name; }
		}

		/// <summary>
		///	Message handler.
		/// </summary>
		/// <param name="code">
		///	<see cref="MessageCode"/> enumeration, defining the message.
		/// </param>
		/// <param name="args">
		///	<see cref="MessageArgs"/> arguments, parameterizing the message.
		/// </param>
		/// <returns>
		///	A <see cref="MessageResult"/> object or null.
		/// </returns>
		public override MessageResult OnMessage( MessageCode code, MessageArgs args )
		{
			MessageResult result = null;

			switch( code )
			{
				case MessageCode.ObjectRenamed:
				{
					ObjectRenamedMessageArgs renamedArgs = args as ObjectRenamedMessageArgs;
					INamedObject changedObject = renamedArgs.Object as INamedObject;
					if( (changedObject != null) && (m_objectRefList != null) )
					{
						m_objectRefList.UpdateObjectName( changedObject, renamedArgs.OldName );
					}
				}
				break;

				case MessageCode.RemoveCellLink:
				{
					ObjectMessageArgs objectArgs = args as ObjectMessageArgs;
					ICellLink link = objectArgs.Object as ICellLink;
					if( m_cellLinkRefList.RemoveLink( link ) )
					{
						this.UpdateTracker();
					}
				}
				break;

				case MessageCode.RemoveDataLink:
				{
					ObjectMessageArgs objectArgs = args as ObjectMessageArgs;
					IDataLink link = objectArgs.Object as IDataLink;
					// Short-circuits: when the ref list removes the link, the pages are not
					// queried. Either way the cell is redrawn.
					if( m_dataLinkRefList.RemoveLink( link ) || HasDataLink( link ) )
					{
						this.UpdateCell();
					}
				}
				break;

				case MessageCode.SwapCellLink:
				{
					SwapObjectMessageArgs swapArgs = args as SwapObjectMessageArgs;
					ICellLink       newLink = swapArgs.NewObject as ICellLink;
					ICellLink       oldLink = swapArgs.OldObject as ICellLink;
					m_cellLinkRefList.SwapLink( oldLink, newLink );
				}
				break;

				case MessageCode.SwapDataLink:
				{
					SwapObjectMessageArgs swapArgs  = args as SwapObjectMessageArgs;
					IDataLink       newLink  = swapArgs.NewObject as IDataLink;
					IDataLink       oldLink  = swapArgs.OldObject as IDataLink;
					// The base link is swapped before the ref list and the pages, so a swap of the
					// current base link keeps it pointing at the replacement.
					if( m_baseDataLink == oldLink )
					{
						m_baseDataLink = newLink;
					}
					m_dataLinkRefList.SwapLink( oldLink, newLink );
					SwapDataLink( oldLink, newLink );
				}
				break;
			}

			// Every message, handled above or not, is also offered to the enabled panes in order.
			// The first pane returning a non-null result ends dispatch, and the base handler runs
			// only if none did.
			if( m_panes != null )
			{
				for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
				{
					ChartCellPane pane = m_panes[n];
					if( pane.Enabled )
					{
						result = pane.OnMessage( code, args );
						if( result != null )
						{
							return result;
						}
					}
				}
			}
			return base.OnMessage( code, args );
		}

		protected override void _OnDeserialized( StreamingContext context )
		{
			base._OnDeserialized( context );

			// Rejects a deserialized cell that has no symbol source (object, link or text), no
			// interval source (value or link), a link list or owner not parented to this cell, or
			// no page or pane list.
			if(
			   ( (m_symbol == null) && (SymbolLink == null) && String.IsNullOrEmpty( m_sSymbolText ) )
			   ||
			   ( (m_interval.IsEmpty) && (IntervalLink == null) )
			   ||
			   ( (m_cellLinkRefList == null) || (m_cellLinkRefList.Parent != this) )
			   ||
			   ( (m_dataLink == null) || (m_dataLink.Parent != this) )
			   ||
			   ( (m_dataLinkRefList == null) || (m_dataLinkRefList.Parent != this) )
			   ||
			   ( (m_objectRefList == null) || (m_objectRefList.Parent != this) )
			   ||
			   ( (m_pages == null) )
			   ||
			   ( m_panes == null )
			  )
			{
				throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );
			}

			// At least one pane is required. Clear always creates one, and the overlay migration
			// below writes into m_panes[0].
			int nPaneCount = m_panes.Count;
			if( nPaneCount < 1 )
			{
				throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );
			}

			// La migración del overlay no puede ir en OnMigrated, porque en ese caso hay que llamar a los overlays
			// OnMigrated también , pero estos aún tienen obsoletos los posibles plugins hijos.
			if( m_overlays != null )
			{
				if( nPaneCount > 1 )
				{
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );
				}

				// Stored heights are applied in order. The first goes to the existing pane and
				// each further one adds a new pane, so heights {200, 80, 80} end with three panes.
				if( m_paneHeights != null )
				{
					int nHeights = m_paneHeights.Length;
					if( nHeights > 0 )
					{
						ChartCellPane pane = m_panes[0];
						pane.Height = m_paneHeights[0];

						for( int n = 1; n < nHeights; ++n )
						{
							pane = new ChartCellPane( this );
							InsertObject( pane, null );
							pane.Height = m_paneHeights[n];
						}

						nPaneCount = m_panes.Count; // porque se pudo aumentar
					}

					// Cleared once applied, so the heights are not applied again and new panes are
					// not added twice.
					m_paneHeights = null;
				}

				// Pasa los overlays a la cell pane, con el FIFO.
				ChartCellPane onlyPane = m_panes[0];
				// Overlays move in collection order, index 0 first. The source collection is then
				// emptied and nulled, so the migration branch is skipped from then on.
				for( int n = m_overlays.Count, i = 0; i < n; ++i )
				{
					Overlay overlay = m_overlays[i];
					onlyPane.InsertObject( overlay, null );
				}
				m_overlays.Clear();
				m_overlays = null;
			}

			int nPageCount = m_pages.Count;
			if( nPageCount < 1 )
			{
				throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );
			}

			// Clamps a stored page index into range. With 3 pages, -2 becomes 0 and 5 becomes 2.
			if( m_nPageIndex < 0 )
			{
				m_nPageIndex = 0;
			}
			else if( m_nPageIndex >= nPageCount )
			{
				m_nPageIndex = nPageCount - 1;
			}

			// Runs after the checks and migration, so symbol text is resolved against a complete
			// set of pages and panes.
			UpdateDataLink();
		}

		protected override bool PerformDisposeOperation()
		{
			// The data link owner is dropped only when the base reports the dispose operation was
			// performed.
			bool bMigrated = base.PerformDisposeOperation();
			if( bMigrated )
			{
				m_dataLink = null;
			}
			return bMigrated;
		}

		internal void SetSymbolText()
		{
			// Only used when neither a symbol object nor a symbol link is set and there is saved
			// text. A link whose name matches is preferred; otherwise the text is looked up as a
			// symbol.
			if( ( m_symbol == null )
				&& ( SymbolLink == null )
				&& ( ! String.IsNullOrEmpty( m_sSymbolText ) ) )
			{
				IDataLink link = m_dataLink.FindSymbolLink( m_sSymbolText );
				if( link != null )
				{
					SymbolLink = link;
				}
				else
				{
					this.Symbol = m_dataLink.FindSymbol( m_sSymbolText );
				}
			}
		}

		// ChartCellPane collection	methods

		/// <summary>
		///	Create collection item.
		/// </summary>
		/// <returns>
		///	New collection item.
		/// </returns>
		public ChartCellPane CreateObject( ChartCellPane nextObject )
		{
			ChartCellPane pane = new ChartCellPane( this );
			InsertObject( pane, nextObject );

			pane.InsertObject( pane.CreateOverlay(), null );
			return pane;
		}

		/// <summary>
		///	Visit each collection item.
		/// </summary>
		/// <param name="action">
		///	Per item callback.
		/// </param>
		public void ForEachObject( Action<ChartCellPane> action )
		{
			m_panes.ForEach( action );
		}

		ChartCellPane IObjectParent<ChartCellPane>.GetObject( int n )
		{
			return m_panes[n];
		}

		/// <summary>
		///	Get collection item index.
		/// </summary>
		/// <param name="pane">
		///	Collection item.
		/// </param>
		/// <returns>
		///	Collection item index.
		/// </returns>
		public int GetObjectIndex( ChartCellPane pane )
		{
			return m_panes.IndexOf( pane );
		}

		/// <summary>
		///	Insert collection item.
		/// </summary>
		/// <param name="pane">
		///	Item to be inserted.
		/// </param>
		/// <param name="nextPane">
		///	Item after which to insert item, or null for insert at front.
		/// </param>
		public void InsertObject( ChartCellPane pane, ChartCellPane nextPane )
		{
			m_panes.Insert( pane, nextPane );
			pane.Parent = this;

			ResetPaneIndex();
		}

		/// <summary>
		///	Move a collection item.
		/// </summary>
		/// <param name="pane">
		///	Item to be inserted.
		/// </param>
		/// <param name="nextPane">
		///	Item after which to insert item, or null for insert at front.
		/// </param>
		public void MoveObject( ChartCellPane pane, ChartCellPane nextPane )
		{
			// Removed first so the pane is never in the list twice. Both steps renumber Index to
			// match list position.
			RemoveObject( pane );
			InsertObject( pane, nextPane );
		}

		int IObjectParent<ChartCellPane>.ObjectCount
		{
			get { return m_panes.Count; }
		}

		/// <summary>
		///	Remove collection item.
		/// </summary>
		/// <param name="pane">
		///	Item to be removed.
		/// </param>
		public void RemoveObject( ChartCellPane pane )
		{
			m_panes.Remove( pane );
			pane.Parent = null;

			ResetPaneIndex();
		}

		/// <summary>
		///	Replace a collection item.
		/// </summary>
		/// <param name="newPane">
		///	Item with which to replace.
		/// </param>
		/// <param name="oldPane">
		///	Item to be replaced.
		/// </param>
		public void ReplaceObject( ChartCellPane newPane, ChartCellPane oldPane )
		{
			// Insert comes first because oldPane is the anchor for the insertion.
			InsertObject( newPane, oldPane );
			RemoveObject( oldPane );
		}

		/// <summary>
		///	Set whether or not a collection item is enabled.
		/// </summary>
		/// <param name="pane">
		///	The object to be changed.
		/// </param>
		/// <param name="bEnabled">
		///	Whether or not the item is to be enabled.
		/// </param>
		public void SetObjectEnabled( ChartCellPane pane, bool bEnabled )
		{
			pane.Enabled = bEnabled;
		}

		// ChartSymbolPage collection	methods

		/// <summary>
		///	Create collection item.
		/// </summary>
		/// <returns>
		///	New collection item.
		/// </returns>
		public ChartSymbolPage CreateObject( ChartSymbolPage nextObject )
		{
			// InsertObject reselects too. This keeps the page selected before the call selected
			// afterwards, rather than the new page.
			ChartSymbolPage oldPage = this.SelectedPage;
			int nOldPageIndex = this.PageIndex;

			ChartSymbolPage page = new ChartSymbolPage( this );
			InsertObject( page, nextObject );
			SelectPage( oldPage, nOldPageIndex, true );

			return page;
		}

		/// <summary>
		///	Visit each collection item.
		/// </summary>
		/// <param name="action">
		///	Per item callback.
		/// </param>
		public void ForEachObject( Action<ChartSymbolPage> action )
		{
			m_pages.ForEach( action );
		}

		ChartSymbolPage IObjectParent<ChartSymbolPage>.GetObject( int n )
		{
			return m_pages[n];
		}

		/// <summary>
		///	Get collection item index.
		/// </summary>
		/// <param name="page">
		///	Collection item.
		/// </param>
		/// <returns>
		///	Collection item index.
		/// </returns>
		public int GetObjectIndex( ChartSymbolPage page )
		{
			return m_pages.IndexOf( page );
		}

		/// <summary>
		///	Insert collection item.
		/// </summary>
		/// <param name="page">
		///	Item to be inserted.
		/// </param>
		/// <param name="nextPage">
		///	Item after which to insert item, or null for insert at front.
		/// </param>
		public void InsertObject( ChartSymbolPage page, ChartSymbolPage nextPage )
		{
			// Selection is captured before inserting, because the insert shifts indices. The same
			// page object stays selected, not the same position.
			ChartSymbolPage selectedPage = this.SelectedPage;
			int nPageIndex = this.PageIndex;

			m_pages.Insert( page, nextPage );
			page.Parent = this;

			ResetPageIndex();

			SelectPage( selectedPage, nPageIndex, true );
		}

		/// <summary>
		///	Move a collection item.
		/// </summary>
		/// <param name="page">
		///	Item to be inserted.
		/// </param>
		/// <param name="nextPage">
		///	Item after which to insert item, or null for insert at front.
		/// </param>
		public void MoveObject( ChartSymbolPage page, ChartSymbolPage nextPage )
		{
			// Captured before the remove and insert, whose own reselection would otherwise see the
			// page missing for a moment.
			ChartSymbolPage selectedPage = this.SelectedPage;
			int nPageIndex = this.PageIndex;

			this.RemoveObject( page );
			InsertObject( page, nextPage );

			SelectPage( selectedPage, nPageIndex, true );
		}

		int IObjectParent<ChartSymbolPage>.ObjectCount
		{
			get { return m_pages.Count; }
		}

		/// <summary>
		///	Remove collection item.
		/// </summary>
		/// <param name="page">
		///	Item to be removed.
		/// </param>
		public void RemoveObject( ChartSymbolPage page )
		{
			ChartSymbolPage selectedPage = this.SelectedPage;
			int nPageIndex = this.PageIndex;

			m_pages.Remove( page );
			page.Parent = null;

			ResetPageIndex();

			SelectPage( selectedPage, nPageIndex, true );
		}

		/// <summary>
		///	Replace a collection item.
		/// </summary>
		/// <param name="newPage">
		///	Item with which to replace.
		/// </param>
		/// <param name="oldPage">
		///	Item to be replaced.
		/// </param>
		public void ReplaceObject( ChartSymbolPage newPage, ChartSymbolPage oldPage )
		{
			// The old page is the insertion anchor, so the new page must be inserted before the
			// old one is removed.
			ChartSymbolPage selectedPage = this.SelectedPage;
			int nPageIndex = this.PageIndex;

			InsertObject( newPage, oldPage );
			RemoveObject( oldPage );

			SelectPage( selectedPage, nPageIndex, true );
		}

		/// <summary>
		///	Set whether or not a collection item is enabled.
		/// </summary>
		/// <param name="page">
		///	The object to be changed.
		/// </param>
		/// <param name="bEnabled">
		///	Whether or not the item is to be enabled.
		/// </param>
		public void SetObjectEnabled( ChartSymbolPage page, bool bEnabled )
		{
			page.Enabled = bEnabled;
		}

		public ObjectRefListItem[] ListItems
		{
			get { return s_objectRefListItems; }
		}

		/// <summary>
		///	Gets or sets the array of <see cref="ObjectRefList"/> objects.
		/// </summary>
		/// <value>
		///	Array of <see cref="ObjectRefList"/> objects.
		/// </value>
		public ObjectRefList ObjectRefList
		{ 
			get{ return m_objectRefList; }
			set
			{
				// Exactly one entry is required, matching the single provider slot in
				// s_objectRefListItems.
				if( value == null || value.Count != s_objectRefListItems.Length )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				m_objectRefList = value;
				m_objectRefList.Parent = this;
			}
		}

		// IOverlayParent members -------------------------------------------------
	
		/// <summary>
		/// Whether to allow inserting hidden Indicators.
		/// </summary>
		public bool AllowHidden
		{
			get { return true; }
		}

		public void CreateData( Overlay overlay ) {}

		/// <summary>
		/// Create an overlay object.
		/// </summary>
		/// <returns>
		/// 	A new <see cref="Overlay"/> object.
		/// </returns>
		public Overlay CreateOverlay()
		{
			return new Overlay( this );
		}

		/// <summary>
		/// The <see cref="PluginItem"/> object corresponding to the default
		/// plugins for this parent.
		/// </summary>
		public PluginItem DefaultPluginItem
		{ 
			get
			{
				// The first overlay of an empty chart defaults to candlesticks. Once the first
				// pane holds objects, further defaults are lines.
				if( this.HasOverlay )
				{
					return PluginItems.LineOverlay;
				}
				return  PluginItems.CandlestickOverlay;
			} 
		}

		/// <summary>
		/// The default style of a histogram in this chart pane.
		/// </summary>
		/// <value>
		/// 	<see cref="OverlayPluginStyle"/> enumeration.
		/// </value>
		public OverlayPluginStyle DefaultOverlayStyle { get { return OverlayPlugin.DefaultOverlayStyle; } }

		public void DestroyData( Overlay overlay ) {}

		/// <summary>
		/// Gets the <see cref="IDisplayInfo"/> used for formatting.
		/// </summary>
		public IDisplayInfo DisplayInfo
		{
			get
			{
				Tracker tracker = Tracker;
				return (tracker != null) ? tracker.DisplayInfo : null;
			}
		}

		/// <summary>
		/// Whether this overlay provider has a viewable instance.
		/// </summary>
		public bool HasInstance { get { return true; } }

		/// <summary>
		/// The human-readable name of this object.
		/// </summary>
		public string OverlayObjectName { get { return Overlay.ObjectTypeName; } }

		/// <summary>
		///	Gets or sets the <see cref="OverlayCollection"/>.
		/// </summary>
		[XmlArray("Overlays")]
		[XmlArrayItem("Overlay")]
		[ReadOnly( true )]
 		public OverlayCollection Overlays
		{
			get { return m_overlays; }
			set
			{
				if( value == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidParameter );

				m_overlays = value;
			}
		}

		/// <summary>
		/// The kind of Charts associated with this IOverlayParent.
		/// </summary>
		public ChartPaneType PaneType { get { return ChartPaneType.Chart; } }

		/// <summary>
		///	The static <see cref="PluginItem"/> object describing this plugin.
		/// </summary>
		/// <value>
		///	The static <see cref="PluginItem"/> object describing this plugin.
		/// </value>
		public override PluginItem Item { get { return ChartCell.BarChartPlugin; } }

		/// <summary>
		/// Clear the properties of an instance.
		/// </summary>
		/// <remarks>
		///	Provides a way to restore an instance to its default construction state.
		/// </remarks>
		public override void Clear()
		{
			// The lists are created first, because they are cleared and refilled further down and
			// the setters require non-null values.
			if( m_cellLinkRefList == null )
				this.CellLinkRefList = new CellLinkRefList( this );

			if( m_dataLinkRefList == null )
				this.DataLinkRefList = new DataLinkRefList( this );
			
			if( m_objectRefList == null )
				this.ObjectRefList = new ObjectRefList( this );

			if( m_pages == null )
				this.ChartSymbolPages = new PSList<ChartSymbolPage>();

			if( m_panes == null )
				this.ChartPanes = new PSList<ChartCellPane>();

			EndDraw();

			base.Clear();

			m_clrBack				= Color.Black;
			m_clrCursorLabelBack	= Color.Gray;
			m_clrCursorLabelText	= Color.Black;
			m_clrGrid				= Color.Gray;
			m_clrSessionBreaks		= Color.Gray;
			m_clrText				= Color.White;
			m_clrTimeAreaBack		= Color.Black;
			m_clrTimeAreaLines		= Color.White;
			m_clrTimeAreaText		= Color.White;
			m_clrValueAreaBack		= Color.Black;
			m_clrValueAreaLines		= Color.White;
			m_clrValueAreaText		= Color.White;

			m_interval				= Interval.Empty;			
			m_nBarPad				= 1;
			m_nBarScale				= 3;
			m_nPageIndex			= 0;

			m_sSymbolText			= String.Empty;

			m_style					= ChartCell.DefaultChartStyle;
			
			m_symbol				= null;

			m_cellLinkRefList.Clear();

			m_dataLink.Clear();
			m_dataLinkRefList.Clear();
			m_objectRefList.Clear();

			// Emptied before recreating, so a cleared cell holds exactly one page and one pane, as
			// _OnDeserialized requires.
			m_pages.SetCapacity( 0 );
			m_panes.SetCapacity( 0 );

			// Symbol page
			this.CreateObject( (ChartSymbolPage)null );

			// Chart pane with its overlay
			this.CreateObject( (ChartCellPane)null );
		}
	
		/// <summary>
		/// Copy data.
		/// </summary>
		/// <param name="o">
		///	Object to copy.
		/// </param>
		/// <param name="bSet">
		///	True to copy to this parent, false to create
		///	a copy for the new instance.
		/// </param>
		/// <param name="bTotal">
		///	True to copy the link lists, pages and panes too.
		/// </param>
		public override void Copy( object o, bool bSet, bool bTotal )
		{
			ChartCell chart = o as ChartCell;

			EndDraw();

			base.Copy( chart, bSet, bTotal );
			
			m_clrBack				= chart.m_clrBack;
			m_clrCursorLabelBack	= chart.m_clrCursorLabelBack;
			m_clrCursorLabelText	= chart.m_clrCursorLabelText;
			m_clrGrid				= chart.m_clrGrid;
			m_clrSessionBreaks		= chart.m_clrSessionBreaks;
			m_clrText				= chart.m_clrText;
			m_clrTimeAreaBack		= chart.m_clrTimeAreaBack;
			m_clrTimeAreaLines		= chart.m_clrTimeAreaLines;
			m_clrTimeAreaText		= chart.m_clrTimeAreaText;
			m_clrValueAreaBack		= chart.m_clrValueAreaBack;
			m_clrValueAreaLines		= chart.m_clrValueAreaLines;
			m_clrValueAreaText		= chart.m_clrValueAreaText;

			m_dataLink.Copy( chart.m_dataLink, bSet, bTotal );
			
			m_interval				= chart.m_interval;
			m_nBarPad				= chart.m_nBarPad;
			m_nBarScale				= chart.m_nBarScale;
			m_nPageIndex			= chart.m_nPageIndex;

			m_sSymbolText			= chart.m_sSymbolText;

			m_style					= chart.m_style;
			
			m_symbol				= chart.m_symbol;

			// The lists are cloned and passed through the setters, so each clone is reparented to
			// this cell and pages and panes are renumbered.
			if( bTotal )
			{
				CellLinkRefList = chart.m_cellLinkRefList.Clone( bSet, true ) as CellLinkRefList;
				
				DataLinkRefList = chart.m_dataLinkRefList.Clone( bSet, true ) as DataLinkRefList;
				
				ObjectRefList = chart.m_objectRefList.Clone( bSet, true ) as ObjectRefList;
				
				ChartSymbolPages = chart.m_pages.Clone( bSet, true );
				
				ChartPanes = chart.m_panes.Clone( bSet, true );
			}

			// When copying into this instance, the page index from the source is reconciled with
			// the copied pages without redrawing, and the base and update data links are
			// refreshed.
			if( bSet )
			{
				SelectPage( this.SelectedPage, this.PageIndex, false );
				UpdateBaseDataLink();
				base.SetUpdateDataLink( (m_dataLink as WrappedDataLink).Link );
			}
		}	
	
		#endregion

		#region Properties [methodless]

		// Properties visible in the Properties window --------------------------------------

		[DefaultValue( 1 )]
		public int BarPad
		{
			get { return m_nBarPad; }
			// Clamped to 0..20: -3 becomes 0, 7 stays 7, 25 becomes 20.
			set { if( value > 0 ){ if( value < 20) m_nBarPad = value; else m_nBarPad = 20; } else m_nBarPad = 0; }
		}

		[DefaultValue( 3 )]
		public int BarScale
		{
			get { return m_nBarScale; }
			// Clamped to 1..20: 0 becomes 1, 5 stays 5, 30 becomes 20.
			set { if( value > 1 ){ if( value < 20) m_nBarScale = value; else m_nBarScale = 20; } else m_nBarScale = 1; }
		}

		/// <summary>
		/// Color of the cursor label background.
		/// </summary>
		[DefaultValue( typeof( Color ), "Gray" )]
		public Color CursorLabelBackColor
		{
			get { return m_clrCursorLabelBack; }
			set { m_clrCursorLabelBack = value; }
		}

		/// <summary>
		/// Color of the cursor label text.
		/// </summary>
		[DefaultValue( typeof( Color ), "Black" )]
		public Color CursorLabelTextColor
		{
			get { return m_clrCursorLabelText; }
			set { m_clrCursorLabelText = value; }
		}

		[DefaultValue( typeof( Color ), "Gray" )]
		public Color GridColor
		{
			get { return m_clrGrid; }
			set { m_clrGrid = value; }
		}

		[DefaultValue( typeof( Color ), "Gray" )]
		public Color SessionBreaksColor
		{
			get { return m_clrSessionBreaks; }
			set { m_clrSessionBreaks = value; }
		}

		// ChartCellStyle.ShowCrosshairs ----------------------------------------------------

		[XmlIgnore]
		public bool ShowCrosshairs
		{
			get { return (m_style & ChartCellStyle.ShowCrosshairs) != 0; }
			set { SetBit( ChartCellStyle.ShowCrosshairs, value ); }
		}

		// ChartCellStyle.ShowGrid ----------------------------------------------------------

		[XmlIgnore]
		public bool ShowGrid
		{
			get { return (m_style & ChartCellStyle.ShowGrid) != 0; }
			set { SetBit( ChartCellStyle.ShowGrid, value ); }
		}

		// ChartCellStyle.ShowLegend --------------------------------------------------------

		[XmlIgnore]
		public bool ShowLegend
		{
			get { return (m_style & ChartCellStyle.ShowLegend) != 0; }
			set { SetBit( ChartCellStyle.ShowLegend, value ); }
		}

		// ChartCellStyle.ShowSessionBreaks --------------------------------------------------------
		
		[XmlIgnore]
		public bool ShowSessionBreaks
		{
			get { return (m_style & ChartCellStyle.ShowSessionBreaks) != 0; }
			set { SetBit( ChartCellStyle.ShowSessionBreaks, value ); }
		}

		// ChartCellStyle.ShowTimeArea ------------------------------------------------------

		[XmlIgnore]
		public bool ShowTimeArea
		{
			get { return (m_style & ChartCellStyle.ShowTimeArea) != 0; }
			set { SetBit( ChartCellStyle.ShowTimeArea, value ); }
		}

		// ChartCellStyle.ShowValueLabels ---------------------------------------------------

		[XmlIgnore]
		public bool ShowValueLabels
		{
			get { return (m_style & ChartCellStyle.ShowValueLabels) != 0; }
			set { SetBit( ChartCellStyle.ShowValueLabels, value ); }
		}

		// ChartCellStyle.ShowValuesOnLeft --------------------------------------------------

		[XmlIgnore]
		public bool ShowValuesOnLeft
		{
			get { return (m_style & ChartCellStyle.ShowValuesOnLeft) != 0; }
			set { SetBit( ChartCellStyle.ShowValuesOnLeft, value ); }
		}

		// ChartCellStyle.ShowValuesOnRight -------------------------------------------------

		[XmlIgnore]
		public bool ShowValuesOnRight
		{
			get { return (m_style & ChartCellStyle.ShowValuesOnRight) != 0; }
			set { SetBit( ChartCellStyle.ShowValuesOnRight, value ); }
		}

		[DefaultValue( typeof( Color ), "Black" )]
		public Color TimeAreaBackColor
		{
			get { return m_clrTimeAreaBack; }
			set { m_clrTimeAreaBack = value; }
		}

		[DefaultValue( typeof( Color ), "White" )]
		public Color TimeAreaLinesColor
		{
			get { return m_clrTimeAreaLines; }
			set { m_clrTimeAreaLines = value; }
		}

		[DefaultValue( typeof( Color ), "White" )]
		public Color TimeAreaTextColor
		{
			get { return m_clrTimeAreaText; }
			set { m_clrTimeAreaText = value; }
		}

		[DefaultValue( typeof( Color ), "Black" )]
		public Color ValueAreaBackColor
		{
			get { return m_clrValueAreaBack; }
			set { m_clrValueAreaBack = value; }
		}

		[DefaultValue( typeof( Color ), "White" )]
		public Color ValueAreaLinesColor
		{
			get { return m_clrValueAreaLines; }
			set { m_clrValueAreaLines = value; }
		}

		[DefaultValue( typeof( Color ), "White" )]
		public Color ValueAreaTextColor
		{
			get { return m_clrValueAreaText; }
			set { m_clrValueAreaText = value; }
		}

		// Properties visible in the Cydaro Formula Language -----------------------------------

		[XmlIgnore]
		public int Bar
		{
			// Without a chart control there is no tracker, so Bar reads 0 and BarTime reads
			// DateTime.MinValue.
			get
			{
				Tracker tracker = Tracker;
				return (tracker != null) ? tracker.Bar : 0;
			}
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DateTime BarTime
		{
			get
			{
				Tracker tracker = Tracker;
				return (tracker != null) ? tracker.BarTime : DateTime.MinValue;
			}
		}

		public bool CanScroll( ScrollType scrollType )
		{
			Tracker tracker = Tracker;
			return (tracker != null) && tracker.CanScroll( scrollType );
		}

		public void DoScroll( ScrollType scrollType )
		{
			// Scrolling and SetBar need a live tracker and throw NotSupported when the cell has no
			// chart control.
			Tracker tracker = Tracker;
			if( tracker != null ) 
			{
				tracker.DoScroll( scrollType );
			}
			else
			{
				throw new PSSDKException( PSSDKExceptionCode.NotSupported );
			}
		}

		public void SetBar( int nBar, DateTime timBar )
		{
			Tracker tracker = Tracker;
			if( tracker != null ) 
			{
				tracker.SetBar( nBar, timBar );
			}
			else
			{
				throw new PSSDKException( PSSDKExceptionCode.NotSupported );
			}
		}

		[XmlIgnore]
		public Tracker Tracker
		{
			get
			{
				// The tracker belongs to the control's plot info, so it is null until a
				// ChartCellUserControl exists.
				var controlInfo = this.ChartControl;
				return (controlInfo != null) ? controlInfo.PlotInfo.Tracker : null;
			}

			// Read-only. Assigning throws ReadOnlyProperty.
			set { throw new PSSDKException( PSSDKExceptionCode.ReadOnlyProperty ); }
		}

		public bool IsTracking
		{
			get { return this.CursorTracking; }
		}

		/// <summary>
		/// Enables or disables TrackerItem objects for this tracker target.
		/// </summary>
		/// <param name="item">
		/// TrackerItem object.
		/// </param>
		/// <param name="rootItem">
		/// Root TrackerItem object.
		/// </param>
		/// <param name="topItem">
		/// Parent TrackerItem object.
		/// </param>
		/// <returns>
		/// Returns true if changes have been made.
		/// </returns>
		public bool LinkTrackerItems
		(
			ref TrackerItem item,
			ref TrackerItem rootItem,
			TrackerItem     topItem
		)
		{
			bool bChanged = false;
			if( m_panes != null )
			{
				// Every enabled pane is visited even after one reports a change, so all overlays
				// get linked.
				for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
				{
					ChartCellPane pane = m_panes[ n ];
					if( pane.Enabled )
					{
						OverlayCollection overlays = pane.Overlays;
						if( (overlays != null) && overlays.LinkTrackerItems( ref item, ref rootItem, topItem ) )
						{
							bChanged = true;
						}
					}
				}
			}

			return bChanged;
		}

		public ICellLink TrackerCellLink
		{
			get { return this.TrackerLink; }
		}

		public void UpdateTracker()
		{
			ChartCellUserControl controlInfo = this.ChartControl;
			if( controlInfo != null )
			{
				controlInfo.UpdateTracker();
			}
		}
		
		// public methods ---------------------------------------------------------

		public override void UpdateAllLinks( bool bInUse )
		{
			// Only the owner data link's in-use flag is changed. Page and pane links are left
			// alone.
			if( m_dataLink != null )
			{
				m_dataLink.InUse = bInUse;
			}
		}

		public override bool IsObjectUsed( object o, bool bActiveOnly )
		{
			// The cell's own object list is checked first, then pages, then panes, and the base
			// class last.
			if( (m_objectRefList != null) && m_objectRefList.IsObjectUsed( o, bActiveOnly ) )
				return true;

			if( m_pages != null )
			{
				for( int n = 0, nCount = m_pages.Count; n < nCount; ++n )
				{
					ChartSymbolPage page = m_pages[n];
					if( page.IsObjectUsed( o, bActiveOnly ) )
						return true;
				}
			}

			if( m_panes != null )
			{
				for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
				{
					ChartCellPane pane = m_panes[n];
					if( pane.IsObjectUsed( o, bActiveOnly ) )
						return true;
				}
			}

			return base.IsObjectUsed( o, bActiveOnly );
		}

		// private methods --------------------------------------------------------

		/// <summary> 
		///	Resets page index.	
		/// </summary>
		private void ResetPageIndex()
		{
			for( int n = 0, nCount = m_pages.Count; n < nCount; ++n )
			{
				ChartSymbolPage page = m_pages[n];
				page.Index = n;
			}
		}

		/// <summary>
		/// Tells whether a data link is used by this cell.
		/// </summary>
		/// <param name="link">
		/// Data Link used by and object of this cell.
		/// </param>
		/// <returns>
		/// True if link is used by the cell.
		/// </returns>
		private bool HasDataLink( IDataLink link )
		{
			// True if any page reports the link. The loop does not stop at the first match.
			bool bHasLink = false;
			for( int n = 0, nCount = m_pages.Count; n < nCount; ++n )
			{
				ChartSymbolPage page = m_pages[n];
				if( page.HasDataLink( link ) )
				{
					bHasLink = true;
				}
			}
			return bHasLink;
		}

		private void SwapDataLink( IDataLink oldLink, IDataLink newLink )
		{
			for( int n = 0, nCount = m_pages.Count; n < nCount; ++n )
			{
				ChartSymbolPage page = m_pages[n];
				page.SwapDataLinks( oldLink, newLink );
			}
		}

		/// <summary>
		/// Selects active page.
		/// </summary>
		/// <param name="page">
		/// Active page object.
		/// </param>
		/// <param name="nPageIndex">
		/// Active page index.
		/// </param>
		/// <param name="bFresh">
		/// Refresh selection.
		/// </param>
		private void SelectPage( ChartSymbolPage page, int nPageIndex, bool bFresh )
		{
			// Resolves the selection by object identity first. If the page is gone, it falls back
			// to the old index clamped to the count: with 3 pages left and old index 3, page 2 is
			// selected. With no pages the index becomes -1.
			int nPageCount = m_pages.Count;
			int nSelect = -1;
			if( nPageCount > 0 )
			{
				if( page != null )
				{
					nSelect = m_pages.IndexOf( page );
				}
				if( nSelect < 0 )
				{
					if( nPageIndex >= 0 )
					{
						if( nPageIndex >= nPageCount )
						{
							nSelect = nPageCount - 1;
						}
						else
						{
							nSelect = nPageIndex;
						}
					}
					else
					{
						nSelect = 0;
					}
				}
			}

			// Writes the index and redraws only when the selection actually changed. With bFresh
			// false (as Copy uses), the index is updated without redrawing.
			if( (this.PageIndex != nSelect) || (this.SelectedPage != page) )
			{
				this.PageIndex = nSelect;

				if( bFresh )
				{
					// A valid selection triggers a redraw. An empty page list (-1) only ends
					// drawing.
					if( nSelect >= 0 )
					{
						UpdateCell();
					}
					else
					{
						EndDraw();
					}
				}
			}
		}

		/// <summary>
		///	Resets pane index.
		/// </summary>
		private void ResetPaneIndex()
		{
			for( int n = 0, nCount = m_panes.Count; n < nCount; ++n )
			{
				ChartCellPane pane = m_panes[n];
				pane.Index = n;
			}
		}

		[XmlIgnore]
		public ToolStripSettings DataToolSettings
		{
			get
			{
				// With no control, settings are kept in slot 0 of m_toolStrips. The same registry
				// is handed to the control in CreateNewControl.
				var controlInfo = ChartControl;
				return (controlInfo != null) ? controlInfo.ToolSettings : this.m_toolStrips.GetSettings( 0 );
			}

			set
			{
				var controlInfo = ChartControl;
				if( controlInfo != null )
				{
					controlInfo.ToolSettings = value;
				}
				else
				{
					this.m_toolStrips.SetSettings( 0, value );
				}
			}
		}
		
		/// <summary>	
		///	Gets the text of the symbol.
		/// </summary>
		/// <value>
		///	The text of the symbol.
		/// </value>
		public string ActiveSymbolText
		{
			get
			{
				// Precedence is link name, then symbol ticker, then the raw saved text.
				IDataLink symbolLink = this.SymbolLink;
				if( symbolLink != null )
				{
					return symbolLink.Name;
				}

				if( m_symbol != null )
				{
					return m_symbol.Ticker;
				}

				return m_sSymbolText; 
			}
		}

		// properties visible in the Properties window ----------------------------

		[DefaultValue( typeof( Color ), "Black" )]
		public Color BackColor
		{
			get { return m_clrBack; }
			set { m_clrBack = value; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[XmlIgnore]
		public override IDataLink BaseDataLink
		{
			get { return m_baseDataLink; }
			set
			{
				m_baseDataLink = value;
				// Assigning the base link also refreshes whatever depends on it.
				UpdateBaseDataLink();
			}
		}

		internal ChartCellUserControl ChartControl
		{
			get { return Control as ChartCellUserControl; }
		}

		[Browsable(false)]
        [XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int DataSourceIndex
		{
			get { return 0; }
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IDataLink DataSourceLink
		{
			get { return m_dataLinkRefList[0].Link; }
			set { m_dataLinkRefList[0].Link = value; }
		}

		public Interval Interval
		{
			get { return m_interval; }
			set
			{
				// A fixed interval and an interval link are mutually exclusive. Setting a
				// non-empty interval clears the link, while setting Empty leaves the link alone.
				m_interval = value;
				if(	! m_interval.IsEmpty )
				{
					if( this.IntervalLink != null )
					{
						this.IntervalLink = null;
					}
				}
			}
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IDataLink IntervalLink
		{
			get
			{
				return m_dataLinkRefList[2].Link;
			}
			set
			{
				// Assigning a non-null link empties the fixed interval. Assigning null keeps it.
				m_dataLinkRefList[2].Link = value;
				if( (value != null) && ( ! m_interval.IsEmpty ) )
				{
					m_interval = Interval.Empty;
				}
			}
		}

		public override MenuStrip Menu
		{
			get
			{
				var controlInfo = this.ChartControl;
				return (controlInfo != null) ? controlInfo.Menu : null;
			}
		}

		[DefaultValue( 0 )]
		public int PageIndex
		{
			get { return m_nPageIndex; }
			set { m_nPageIndex = value; }
		}

		[DefaultValue( null )]
		[ReadOnly( true )]
		[XmlArray("PaneHeights")]
		[XmlArrayItem("PaneHeight")]
		public int[] PaneHeights
		{ 
			get { return m_paneHeights; }
			set { m_paneHeights = value; }
		}

		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public ChartSymbolPage SelectedPage
		{
			get
			{
				// An index outside 0..Count-1, including -1 after all pages are removed, yields
				// null.
				if( (m_nPageIndex >= 0) && (m_nPageIndex < m_pages.Count) )
				{
					return m_pages[m_nPageIndex];
				}
				return null;
			}

			set
			{
				// A page not in the list gives IndexOf -1, so SelectedPage then reads null. A
				// redraw happens only when the index changes.
				int nIndex = m_pages.IndexOf( value );
				if( this.PageIndex != nIndex )
				{
					this.PageIndex = nIndex;
					UpdateCell();
				}
			}
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ISymbol Symbol
		{
			get { return m_symbol; }
			set
			{
				// The symbol object and the symbol link are mutually exclusive. A non-null symbol
				// clears the link.
				m_symbol = value;
				if( m_symbol != null )
				{
					if( this.SymbolLink != null )
					{
						this.SymbolLink = null;
					}
				}
			}
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IDataLink SymbolLink
		{
			get { return m_dataLinkRefList[1].Link; }
			set
			{
				// A non-null link drops the symbol object. Assigning null keeps it.
				m_dataLinkRefList[1].Link = value;
				if( (value != null) && (m_symbol != null) )
				{
					m_symbol = null;
				}
			}
		}

		/// <summary>
		///	Gets or sets the symbol text.
		/// </summary>
		/// <value>
		///	The symbol text.
		/// </value>
		[DefaultValue( "" )]
		public string SymbolText
		{
			get { return m_sSymbolText; }
			set { m_sSymbolText = value; }
		}

		[DefaultValue( typeof( Color ), "White" )]
		public Color TextColor
		{
			get { return m_clrText; }
			set { m_clrText = value; }
		}

		public override int TopicId
		{
			get { return 1740; }
		}

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ICellLink TrackerLink
		{
			get { return m_cellLinkRefList[0].Link; }
			set { m_cellLinkRefList[0].Link = value; }
		}

		// hide from Properties window, but not serialization ----------------------------

		[DefaultValue( ChartCell.DefaultChartStyle )]
		public ChartCellStyle ChartStyle
		{
			get { return m_style; }
			set { m_style = value; }
		}

		[XmlIgnore]
		public bool CursorTracking
		{
			get { return (m_style & ChartCellStyle.CursorTracking) != 0; }
			set { SetBit( ChartCellStyle.CursorTracking, value ); }
		}

		/// <summary>
		/// Shares m_style with ChartStyle. The per-flag bool properties are XmlIgnore, so style is
		/// persisted only through these whole-value properties.
		/// </summary>
		[ReadOnly( true )]
		public ChartCellStyle PrivateStyle
		{
			get { return m_style; }
			set { m_style = value; }
		}

		#endregion 

		#region Non-Overriden instance methods

		// extensions -------------------------------------------------------

		private void SetBit( ChartCellStyle nBit, bool bSet )
		{
			// Sets or clears one flag and leaves the other style bits as they were.
			if( bSet )
			{
				m_style |= nBit;
			}
			else
			{
				m_style &= ~nBit;
			}
		}

		[XmlIgnore]
		public bool ShowCursorLabel
		{
			get { return (m_style & ChartCellStyle.ShowCursorLabel) != 0; }
			set { SetBit( ChartCellStyle.ShowCursorLabel, value ); }
		}

		[XmlIgnore]
		public bool ShowPaneDividers
		{
			get { return (m_style & ChartCellStyle.ShowPaneDividers) != 0; }
			set { SetBit( ChartCellStyle.ShowPaneDividers, value ); }
		}
		#endregion
		
		#region Overrides

		// overridables -----------------------------------------------------------

		protected override ICellUserControl CreateNewControl()
		{
			// Passes the registry holding settings stored while no control existed.
			return new ChartCellUserControl( m_toolStrips );
		}

		/// <summary>
		///	Gets the Settings form for this plugin.
		/// </summary>
		/// <returns>
		/// <see cref="IPluginForm">IPluginForm object</see> 
		/// for the plugin.
		/// </returns>
		public override IPluginForm CreateForm()
		{
			return new OS( this );
		}

		/// <summary>
		/// Gets the minimum desired height.
		/// </summary>
		/// <param name="graphics">
		///	Base <see cref="Graphics"/> object.
		/// </param>
		/// <param name="nWidth">
		///	The width possibly constraining the height.
		/// </param>
		/// <returns>
		///	The minimum desired height.
		/// </returns>
        public override int GetMinHeight( Graphics graphics, int nWidth )
		{
			return 40;
		}

		/// <summary>
		/// Gets the minimum desired width.
		/// </summary>
		/// <param name="graphics">
		///	Base <see cref="Graphics"/> object.
		/// </param>
		/// <returns>
		///	The minimum desired width.
		/// </returns>
		public override int GetMinWidth( Graphics graphics )
		{
			return 40;
		}

		/// <summary>
		/// Size the cell.
		/// </summary>
		/// <param name="rcBounds">
		///	Boundary structure.
		/// </param>
        public override void Size( Rectangle rcBounds )
		{
            base.Size(  rcBounds );
		}

		/// <summary>
		/// Update data
		/// </summary>
		public override void UpdateDataLink()
		{
			// Cell-level symbol text is resolved before each page links its own symbol text, and
			// the control is updated last.
			SetSymbolText();
			m_pages.ForEach( page => page.ChartSymbol.LinkSymbolText() );
			var controlInfo = this.ChartControl;
			if( controlInfo != null )
			{
				controlInfo.UpdateDataLink();
			}
		}
		#endregion

		#region Implemented interfaces

		[Browsable( false )]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		CellLinkManager ICellLinkOwnerParent.CellLinkManager   { get { return base.CellLinkManager; } }

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		CellLinkManager ICellLinkRefListParent.CellLinkManager { get { return base.CellLinkManager; }  }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[XmlIgnore]
		CellLinkManager IChartPaneParent.CellLinkManager       { get { return base.CellLinkManager; } }

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DataLinkManager IChartPaneParent.DataLinkManager       { get { return base.DataLinkManager; } }

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DataLinkManager IChartSymbolPageParent.DataLinkManager      { get { return base.DataLinkManager; } }

		void IChartSymbolPageParent.EndDraw()
		{
			this.EndDraw();
		}

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DataLinkManager IDataLinkOwnerParent.DataLinkManager   { get { return base.DataLinkManager; } }

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DataLinkManager IDataLinkRefListParent.DataLinkManager { get { return base.DataLinkManager; } }

		// IOverlayParent members -------------------------------------------------

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		CellLinkManager IOverlayParent.CellLinkManager { get { return base.CellLinkManager; } }

		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DataLinkManager IOverlayParent.DataLinkManager { get { return base.DataLinkManager; } }

		#endregion
	}
}
