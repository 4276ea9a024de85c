using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using GALNENIA.Cells.Charts.Chart;

namespace A
{
	/// <summary>
	/// The dialog that edits the symbol and interval of a symbol page.
	/// </summary>
	internal static class SymbolPageDialog
	{
		internal static bool A(Control owner, ChartSymbolPage page)
		{
			ChartSymbolPage editPage = page.Clone(true, true) as ChartSymbolPage;
			using (Form form = new Form())
			{
				PropertyListForm settings = new PageSettings();
				settings.ParentObject = editPage.ChartSymbol;
				settings.PropertyList.AddPropertyItems(new PropertyItem[]
				{
					new SymbolPropertyItem(PropertyName.SymbolText, PropertyName.Symbol, PropertyName.SymbolLink, PropertyCaption.Symbol, CellStyle.SingleLine),
					new IntervalPropertyItem(PropertyName.Interval, PropertyName.IntervalLink, PropertyCaption.Interval, CellStyle.SingleLine)
				});
				settings.SetBounds(8, 8, 280, 60);
				settings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				Button okButton = new Button();
				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				okButton.SetBounds(132, 76, 75, 23);
				okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				Button cancelButton = new Button();
				cancelButton.Text = "Cancel";
				cancelButton.DialogResult = DialogResult.Cancel;
				cancelButton.SetBounds(213, 76, 75, 23);
				cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				form.Text = page.GetText(true);
				form.ClientSize = new Size(296, 107);
				form.Controls.AddRange(new Control[] { settings, okButton, cancelButton });
				form.AcceptButton = okButton;
				form.CancelButton = cancelButton;
				form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				form.StartPosition = FormStartPosition.CenterParent;
				if (PSSDK.ShowDialog(form, owner) != DialogResult.OK)
					return false;
				settings.UpdateData(true);
				page.Copy(editPage, true, true);
				return true;
			}
		}

		private sealed class PageSettings : PropertyListForm
		{
			public override IDataLink CellSelfLink(Cell cell)
			{
				ChartCell chart = ((ChartSymbol)ParentObject).Parent as ChartCell;
				return (chart != null) ? chart.SelfDataLink : null;
			}
		}
	}
}
