using System;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using GALNENIA.Cells.Charts.Chart;
namespace GALNENIA.Cells.Charts.Chart
{
	internal sealed class ChartCellPaneItem : ObjectItem
	{
		private ChartPropertyListForm m_PropertyListForm;
		public ChartCellPaneItem()
		{
		}
		public ChartCellPaneItem(ChartPropertyListForm customPropertiesForm)
		{
			this.m_PropertyListForm = customPropertiesForm;
		}
		public override int DefaultColumnIndex
		{
			get
			{
				return 1;
			}
		}
		public CheckboxCellData CheckboxData
		{
			get
			{
				return base.GetCellData(0) as CheckboxCellData;
			}
		}
		public TextCellData DescriptionData
		{
			get
			{
				return base.GetCellData(1) as TextCellData;
			}
		}
		public override bool EditCell(Cell cell)
		{
			ChartCellPane chartCellPane = base.Object as ChartCellPane;
			bool result = ChartDialogForm.Edit(this.m_PropertyListForm, chartCellPane);
			this.m_PropertyListForm.UpdateParent();
			return result;
		}
		public override void UpdateData(bool bSave)
		{
			ChartCellPane chartCellPane = base.Object as ChartCellPane;
			CheckboxCellData checkboxData = this.CheckboxData;
			if (bSave)
			{
				base.Enabled = checkboxData.Checked;
				chartCellPane.Enabled = base.Enabled;
				return;
			}
			base.Enabled = chartCellPane.Enabled;
			checkboxData.Checked = base.Enabled;
			TextCellData descriptionData = this.DescriptionData;
			descriptionData.Text = chartCellPane.GetCaption(true);
		}
	}
}
