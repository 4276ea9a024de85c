using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A control showing a color cell.
	/// </summary>
	public class ColorCellControl : CellControl
	{
		public ColorCellControl()
		{
			m_cell = new ColorCell();
			Init();
		}

		public ColorCellControl(CellStyle style)
		{
			m_cell = new ColorCell(style);
			Init();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public ColorCell ColorCell
		{
			get { return m_cell as ColorCell; }
		}

		public Color Color
		{
			get { return ColorCell.Color; }
			set
			{
				ColorCell.Color = value;
				Invalidate();
			}
		}

		public bool AllowTransparent
		{
			get { return ColorCell.AllowTransparent; }
			set { ColorCell.AllowTransparent = value; }
		}
	}
}
