namespace A
{
	using CydaRo.SDK;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Links;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using GALNENIA.Cells.Charts;
	using GALNENIA.Cells.Charts.Chart;

	internal class ChartDataToolStrip : CellToolStrip, ICellParent
	{
		private IDataLink dataLink;
		private IntervalDataCell cellInterval;
		private ChartSymbolBox cellSymbol;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChartDataToolStrip" /> class.
		/// </summary>
		public ChartDataToolStrip()
		{
		}

		/// <summary>
		/// Determines whether the tools control can be docked to the specified <see cref="DockStyle" />.
		/// </summary>
		/// <param name="dockStyle">
		/// A <see cref="DockStyle" /> option.
		/// </param>
		/// <returns>
		/// true if the tools control can be docked to the specified <see cref="DockStyle" />; otherwise, false.
		/// </returns>
		public override Boolean K(DockStyle dockStyle)
		{
			return ((((dockStyle == System.Windows.Forms.DockStyle.Top) || (dockStyle == System.Windows.Forms.DockStyle.Bottom))));
		}

		/// <summary>
		/// Notifies the control that the cell's contents have changed.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <param name="change">
		/// A <see cref="CellChangeStyle" />.
		/// </param>
		public void CellChanged(Cell cell, CellChangeStyle change)
		{

			try
			{
				if (change != CellChangeStyle.None)
				{
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
				}
				if (cell == this.cellSymbol.SymbolBox)
				{
					this.cellSymbol.UpdateData(true);
				}
				else
				{
					if (cell == this.cellInterval.IntervalCell)
					{
						this.cellInterval.UpdateData(true);
					}
					else
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					}
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		/// <summary>
		/// Gets the cells parent control.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <returns>
		/// The <see cref="Control" />.
		/// </returns>
		public Control CellParentControl(Cell cell)
		{
			if (cell == this.cellSymbol.SymbolBox)
			{
				return this.cellSymbol.SymbolBoxControl;
			}
			if (cell == this.cellInterval.IntervalCell)
			{
				return this.cellInterval.ICC;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		/// <summary>
		/// Gets the style of the drop down list.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <returns>
		/// A <see cref="CellDropStyle" /> option.
		/// </returns>
		public CellDropStyle CellDropDownStyle(Cell cell)
		{
			return CellDropStyle.None;
		}

		/// <summary>
		/// Gets the font for the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <param name="bBold">
		/// true to get the cell's bold font; otherwise, false.
		/// </param>
		/// <returns>
		/// The <see cref="Font" />.
		/// </returns>
		public Font CellFont(Cell cell, Boolean bBold)
		{
			return this.CellParentControl(cell).Font;
		}

		/// <summary>
		/// Gets the IDataLink associated with the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <returns>
		/// The <see cref="IDataLink" />.
		/// </returns>
		public IDataLink CellSelfLink(Cell cell)
		{
			return this.dataLink;
		}

		/// <summary>
		/// Copies the cell specified.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <exception cref="CydaRo.SDK.PSSDKException">
		///   <list type="bullet">
		///     <item>
		/// The method is not supported.
		///         </item>
		///   </list>
		/// </exception>
		public void CopyCell(Cell cell)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Fires an "edit" operation on the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <returns>
		/// true if successful; otherwise, false.
		/// </returns>
		/// <exception cref="CydaRo.SDK.PSSDKException">
		///   <list type="bullet">
		///     <item>
		/// The method is not supported.
		///         </item>
		///   </list>
		/// </exception>
		public Boolean EditCell(Cell cell)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Returns whether the cell is enabled.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <returns>
		/// true if enabled; otherwise, false.
		/// </returns>
		public Boolean IsCellEnabled(Cell cell)
		{
			return this.CellParentControl(cell).Enabled;
		}

		/// <summary>
		/// Parses the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		public void ParseCell(Cell cell)
		{

			try
			{
				if (cell == this.cellSymbol.SymbolBox)
				{
					this.cellSymbol.ParseSymbol();
				}
				else if (cell == this.cellInterval.IntervalCell)
				{
					this.cellInterval.UpdateData(true);
				}
				else
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		/// <summary>
		/// Fires a "paste" operation on the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <exception cref="CydaRo.SDK.PSSDKException">
		///   <list type="bullet">
		///     <item>
		/// The method is not supported.
		///         </item>
		///   </list>
		/// </exception>
		public void PasteCell(Cell cell)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Fires a "pick" operation on the cell.
		/// </summary>
		/// <param name="cell">
		/// The <see cref="Cell" />.
		/// </param>
		/// <exception cref="CydaRo.SDK.PSSDKException">
		///   <list type="bullet">
		///     <item>
		/// The method is not supported.
		///         </item>
		///   </list>
		/// </exception>
		public void PickCell(Cell cell)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Initializes the object.
		/// </summary>
		protected override void L()
		{
			this.cellSymbol = new ChartSymbolBox(CellStyle.SingleLine | CellStyle.ReadOnly);
			this.cellInterval = new IntervalDataCell(CellStyle.SingleLine | CellStyle.AllowParse | CellStyle.NotifyChange);
			this.SuspendLayout();
			base.L();
			this.Items.AddRange(new ToolStripItem[] {this.cellSymbol, this.cellInterval});
			base.Name = "CustomChartTools";
			base.Size = new Size(340, 25);
			this.Text = GALNENIA.Cells.Charts.Resources.sChartDataTools;
			this.cellSymbol.BackColor = SystemColors.Window;
			this.cellSymbol.ForeColor = SystemColors.WindowText;
			this.cellSymbol.Name = "cellCursorSymbol";
			this.cellSymbol.Size = new Size(0xa3, 0x16);
			this.cellSymbol.Text = GALNENIA.Cells.Charts.Resources.sSymbol;
			PSSDK.InitializeToolStripItem(this.cellSymbol, GALNENIA.Cells.Charts.Resources.sChartSymbolTip);
			this.cellInterval.BackColor = SystemColors.Window;
			this.cellInterval.ForeColor = SystemColors.WindowText;
			this.cellInterval.Name = "cellCursorInterval";
			this.cellInterval.Size = new Size(0x8f, 0x16);
			this.cellInterval.Text = GALNENIA.Cells.Charts.Resources.sInterval;
			PSSDK.InitializeToolStripItem(this.cellInterval, GALNENIA.Cells.Charts.Resources.sChartIntervalTip);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Gets or sets the IDataLink associated with the display.
		/// </summary>
		/// <value>
		/// The <see cref="IDataLink" />.
		/// </value>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink DataLink
		{
			get
			{
				return this.dataLink;
			}
			set
			{
				try
				{
					this.dataLink = value;
					this.cellSymbol.DataLink = this.dataLink;
					this.cellInterval.DataLink = this.dataLink;
				}
				catch
				{
					if (value != null)
					{
						this.DataLink = null;
					}
				}

			}
		}

		/// <summary>
		/// Gets or sets the DataLinkManager.
		/// </summary>
		/// <value>
		/// The <see cref="DataLinkManager" />.
		/// </value>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataLinkManager DataLinkManager
		{
			get
			{
				return this.cellSymbol.LinkManager;
			}
			set
			{
				this.cellSymbol.LinkManager = value;
				this.cellInterval.DataLinkManager = value;
			}
		}
	}
}
