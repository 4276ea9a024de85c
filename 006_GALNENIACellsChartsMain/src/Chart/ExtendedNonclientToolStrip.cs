using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK.Links;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A tool strip in the frame of a cell view, showing the data source of its cell.
	/// </summary>
	public class ExtendedNonclientToolStrip : ToolStrip
	{
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public CellView Cell { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public IDataLink DataSource { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public DataLinkManager LinkManager { get; set; }
	}
}
