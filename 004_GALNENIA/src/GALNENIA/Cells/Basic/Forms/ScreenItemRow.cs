using System;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK;
using CydaRo.Client.Objects;
using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Basic;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Analytics;
using A;

namespace GALNENIA.Cells.Basic.Forms
{
	internal sealed class ScreenItemRow : ObjectItem
	{
		#region Construction
		public ScreenItemRow() { }
		public ScreenItemRow(ScreenItemList grid) { this.grid = grid; }
		#endregion 

		#region Cell data
		public CheckboxCellData CheckData
		{ 
			get { return this.GetCellData(0) as CheckboxCellData; }
		}
		public PluginCellData PluginData
		{ 
			get { return this.GetCellData(1) as PluginCellData; }
		}
		private TypeStyles PluginStyles
		{
			get { return TypeStyles.Full; }
		}
		#endregion 

		#region Default cell
		public override int DefaultColumnIndex
		{ 
			get { return 1; }
		}
		#endregion

		#region CopyCell
		public override void CopyCell(Cell cell)
		{
			ScreenItem item = this.Object as ScreenItem;
			Plugin plugin = item.GetPlugin(0);
			PSSDK.PluginManager.CopyPlugin(plugin);
		}
		#endregion 

		#region EditCell
		public override bool EditCell(Cell cell)
		{
			ScreenItem item = this.Object as ScreenItem;
			return PSSDK.PluginManager.EditPlugin(this.grid, item, 0, true, ScreenItem.ObjectTypeName);
		}
		#endregion 

		#region ParseCell
		public override void ParseCell(Cell cell)
		{
			ScreenItem item = Object as ScreenItem;
			PluginCellData data = this.PluginData;
			PSSDK.PluginManager.ParsePlugin(item, 0, data.Text);
		}
		#endregion 

		#region PasteCell
		public override void PasteCell(Cell cell)
		{
			ScreenItem item = Object as ScreenItem;
			PSSDK.PluginManager.PastePlugin(item, 0);
		}
		#endregion 

		#region UpdateClipState
		public override void UpdateClipState()
		{
			PluginCell cell = grid.ItemCell;
			if (cell != null)
				cell.UpdateClipState(Object as ScreenItem, 0);
		}
		#endregion 

		#region UpdateData
		public override void UpdateData(bool bSave)
		{
			ScreenItem item = Object as ScreenItem;
			CheckboxCellData checkCell = this.CheckData;
			if (bSave)
			{
				this.Enabled = checkCell.Checked;
				item.Enabled = this.Enabled;
			}
			else
			{
				checkCell.Checked = this.Enabled = item.Enabled;
				PluginCellData pluginCell = this.PluginData;
				PluginCell ecell = grid.ItemCell;
				pluginCell.Update(ecell, item, PluginType.ScreenItem, this.PluginStyles);
			}
		}
		#endregion

		private ScreenItemList grid;
	}
}
