using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A control hosting a cell link cell that edits a cell link property of an object.
	/// </summary>
	[ToolboxItem(false)]
	public class CellLinkCellControl : CellControl
	{
		public CellLinkCellControl()
		{
			m_cell = new CellLinkCell();
			Init();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public CellLinkCell CellLinkCell
		{
			get { return Cell as CellLinkCell; }
		}

		public void UpdateData(bool bSave, object parentObject, string sProperty, CellLinkManager linkManager)
		{
			CellLinkCellData data = CellData as CellLinkCellData;
			data.LinkManager = linkManager;
			if (bSave)
				PSReflection.SetProperty<ICellLink>(parentObject, sProperty, data.CellLink);
			else
				data.CellLink = PSReflection.GetProperty<ICellLink>(parentObject, sProperty);
			Invalidate();
		}
	}
}
