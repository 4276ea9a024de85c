/*
 * SymbolRow is a grid row bound to one symbol, with drawing and data done through a display info
 * object that the row creates and owns. The constructor gets the display info from the client
 * manager, points it back at this row and hands it the data link and data source sink. Each draw
 * or sort call first puts that display info on the shared OverlayDraw, so the cells read this
 * row's data. SetUsage sizes the bars and value count from analytics usage, and a flags word
 * records dirty, recalc and usage state. Disposing releases the display info, after which the
 * properties that read it return null, empty or false.
 */
namespace A
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using CydaRo.SDK;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using CydaRo.Client.Objects;
    using CydaRo.Client.Plugins;
    
    public class SymbolRow : CellRow
    {
        
        /// <summary>
        /// Created in the constructor and disposed and set to null by PerformDisposeOperation,
        /// which is why every member that reads it checks for null first.
        /// </summary>
        private IDisplayInfo m_displayInfo;
        
        /// <summary>
        /// Bit set of SymbolRowFlags values, changed only through SetFlag.
        /// </summary>
        private SymbolRowFlags m_flags;
        
        private ISymbol m_symbol;
        
        public SymbolRow(ISymbol symbol, IMarketObject marketObject, IDataLink dataLink, IDataSourceSink dataSourceSink)
        {
            ClientManager clientManager = ClientEnvironment.ClientManager;
            this.m_displayInfo = clientManager.CreateDisplayInfo(true, false, false);
            ((IProviderChildClient)this.m_displayInfo).ClientObject = this;
            this.m_displayInfo.DataLink = dataLink;
            ((IProviderChildClient)this.m_displayInfo).DataSourceSink = dataSourceSink;
            // The symbol must be a CydaRo.Client.Symbol; any other ISymbol makes the cast give
            // null and the next line throw.
            CydaRo.Client.Symbol clientSymbol = (symbol as CydaRo.Client.Symbol);
            clientSymbol.MarketObject = marketObject;
            this.m_symbol = symbol;
        }
        
        public override void Draw(CydaRo.SDK.Plugins.CellDraw cellDraw)
        {
            // The draw object is shared across rows, so it has to be pointed at this row's display
            // info before each base draw; cellDraw must be an OverlayDraw.
            OverlayDraw bi = (cellDraw as OverlayDraw);
            bi.DisplayInfo = this.m_displayInfo;
            base.Draw(cellDraw);
        }
        
        public override void DrawColumn(CydaRo.SDK.Plugins.CellDraw cellDraw, GridColumn column)
        {
            OverlayDraw bi = (cellDraw as OverlayDraw);
            bi.DisplayInfo = this.m_displayInfo;
            base.DrawColumn(cellDraw, column);
        }
        
        public void SetUsage(CydaRo.SDK.Plugins.OverlayUsage overlayUsage, CydaRo.SDK.Analytics.Usage usage)
        {
            // A null usage clears both flags, since null compared with true is false.
            this.UsesFundamentals = (usage?.UsesFundamentals == true);
            this.UsesQuotes = (usage?.UsesQuotes == true);
            if (this.m_displayInfo != null)
            {
                this.m_displayInfo.SetBars(usage, BarScroll.Newest);
                // A null overlayUsage gives a value count of zero; the values are then recomputed
                // for the new bar and value settings.
                this.m_displayInfo.ValuesCount = ((overlayUsage != null) ? overlayUsage.Values : 0);
                this.m_displayInfo.RefreshValues();
            }
        }

		protected override bool PerformDisposeOperation()
		{
			// Fields are cleared only when the base call returns true, and that result is passed
			// back unchanged.
			bool flag = base.PerformDisposeOperation();
			if (flag)
			{
				if (this.m_displayInfo != null)
				{
					((IDisposable)this.m_displayInfo).Dispose();
					this.m_displayInfo = null;
				}
				this.m_symbol = null;
			}
			return flag;
		}
		
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataLink DataLink
        {
            // Forwards to the display info; after dispose the getter gives null and the setter
            // does nothing.
            get
            {
                IDataLink result;
                if (this.m_displayInfo != null)
                {
                    result = this.m_displayInfo.DataLink;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.m_displayInfo != null)
                {
                    this.m_displayInfo.DataLink = value;
                }
            }
        }
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		[Browsable(false)]
        public IDataSourceSink DataSourceSink
        {
            get
            {
                IDataSourceSink result;
                if (this.m_displayInfo != null)
                {
                    result = ((IProviderChildClient)this.m_displayInfo).DataSourceSink;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.m_displayInfo != null)
                {
                    ((IProviderChildClient)this.m_displayInfo).DataSourceSink = value;
                }
            }
        }
        
        public override IDisplayInfo DisplayInfo
        {
            get
            {
                return this.m_displayInfo;
            }
        }
        
        public ISymbol Symbol
        {
            get
            {
                return this.m_symbol;
            }
        }
        
        public string Ticker
        {
            get
            {
                string result;
                // Gives an empty string once the row is disposed.
                if (this.m_symbol != null)
                {
                    result = this.m_symbol.Ticker;
                }
                else
                {
                    result = String.Empty;
                }
                return result;
            }
        }
        
        public void UpdateSorting(IChartDraw chartDraw)
        {
            // The draw object is pointed at this row and the row activated, so the data link holds
            // this symbol before each sorting column takes its sort value.
            OverlayDraw bi = (chartDraw as OverlayDraw);
            GridColumnCollection columns = this.Columns;
            bi.DisplayInfo = this.m_displayInfo;
            this.Activate();
            for (int i = 0; i < columns.ColumnCount; ++i)
            {
                GridColumn gridColumn = columns.GetColumn(i);
                if (gridColumn.Sorting)
                {
                    gridColumn.UpdateSorting(bi);
                }
            }
        }
        
        /// <summary>
        /// Sets or clears one bit and keeps the others; for example, clearing 0b0100 from 0b0101
        /// leaves 0b0001.
        /// </summary>
        private void SetFlag(SymbolRowFlags flag, bool value)
        {
            if (value)
            {
                this.m_flags |= flag;
            }
            else
            {
                this.m_flags &= ~flag;
            }
        }
        
        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return (this.m_flags & SymbolRowFlags.Dirty) != 0;
            }
            set
            {
                this.SetFlag(SymbolRowFlags.Dirty, value);
            }
        }
        
        [XmlIgnore]
        public bool NeedsRecalc
        {
            get
            {
                return (this.m_flags & SymbolRowFlags.NeedsRecalc) != 0;
            }
            set
            {
                this.SetFlag(SymbolRowFlags.NeedsRecalc, value);
            }
        }
        
        [XmlIgnore]
        public bool UsesFundamentals
        {
            get
            {
                return (this.m_flags & SymbolRowFlags.UsesFundamentals) != 0;
            }
            protected set
            {
                this.SetFlag(SymbolRowFlags.UsesFundamentals, value);
            }
        }
        
        [XmlIgnore]
        public bool UsesQuotes
        {
            get
            {
                return (this.m_flags & SymbolRowFlags.UsesQuotes) != 0;
            }
            protected set
            {
                this.SetFlag(SymbolRowFlags.UsesQuotes, value);
            }
        }
        
		/// <summary>
		/// After the base activation, the symbol goes into slot 0 of the data link and slot 0's
		/// symbol link is cleared; this is skipped when there is no link or the row has been
		/// disposed.
		/// </summary>
		public override void Activate()
		{
			base.Activate();
			IDataLink iDataLink = this.DataLink;
			if (iDataLink != null)
			{
				if (this.m_symbol != null)
				{
					iDataLink.SetSymbol(0, this.m_symbol);
					iDataLink.SetSymbolLink(0, null);
				}
			}
		}
		
		public bool HasBars(int index)
		{
			bool result;
			if (this.m_displayInfo != null)
			{
				IBars bars = this.m_displayInfo.Bars(index);
				// True only when the bars at that index exist and at least one bar is filled.
				result = (bars != null && bars.BarsFilled > 0);
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		public override void UpdateData(bool bSave)
		{
			base.UpdateData(bSave);
			// Saving marks the row dirty and needing a recalc; loading leaves both flags as they
			// are.
			if (bSave)
			{
				this.IsDirty = true;
				this.NeedsRecalc = true;
			}
		}
    }
}
