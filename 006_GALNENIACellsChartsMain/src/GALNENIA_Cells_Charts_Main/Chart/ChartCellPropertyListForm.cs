using System.ComponentModel;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using GALNENIA.Cells.Charts.Chart;
namespace GALNENIA.Cells.Charts.Chart
{
	public class ChartCellPropertyListForm : PluginPropertyListForm
	{
		private System.ComponentModel.IContainer components;
		public ChartCellPropertyListForm()
		{
			this.InitializeComponent();
			base.SuspendLayout();
			PropertyItem[] propertyItems = new PropertyItem[]
			{
				new ObjectRefPropertyItem(PropertyName.DataSourceIndex, PropertyName.DataSourceLink, PropertyCaption.DataSource, string.Empty, CellStyle.SingleLine),
				new SymbolPropertyItem(PropertyName.SymbolText, PropertyName.Symbol, PropertyName.SymbolLink, PropertyCaption.Symbol, CellStyle.SingleLine),
				new IntervalPropertyItem(PropertyName.Interval, PropertyName.IntervalLink, PropertyCaption.Interval, CellStyle.SingleLine)
			};
			PropertyList propertyList = base.PropertyList;
			propertyList.AddPropertyItems(propertyItems);
			base.ResumeLayout(true);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
		}
		public override IDataLink CellSelfLink(Cell cell)
		{
			ChartCell chartCell = this.Plugin as ChartCell;
			if (chartCell != null)
			{
				return chartCell.SelfDataLink;
			}
			return null;
		}
		public override void EnableControls()
		{
			ChartCell chartCell = this.Plugin as ChartCell;
			PropertyList propertyList = base.PropertyList;
			bool enabled = chartCell != null;
			propertyList.SetItemEnabled(0, enabled);
			propertyList.SetItemEnabled(1, enabled);
			propertyList.SetItemEnabled(2, enabled);
		}
		public override void UpdateData(bool bSave)
		{
			base.UpdateData(bSave);
			ChartCell chartCell = this.Plugin as ChartCell;
			PropertyList propertyList = base.PropertyList;
			SymbolPropertyItem symbolPropertyItem = propertyList.GetItem(1) as SymbolPropertyItem;
			SymbolCellData symbolCellData = symbolPropertyItem.Data as SymbolCellData;
			if (symbolCellData != null)
			{
				DataLinkManager linkManager = (chartCell != null) ? chartCell.DataLinkManager : null;
				symbolCellData.LinkManager = linkManager;
			}
		}
	}
}
