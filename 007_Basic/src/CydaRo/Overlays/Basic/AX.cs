using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using A;
using SDK = CydaRo.SDK;
using Charting = CydaRo.SDK.Charting;
using Controls = CydaRo.SDK.Controls;
using Drawing2 = CydaRo.SDK.Drawing;
using Plugins = CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic
{
	internal class HatchStyleItem : IComparable<HatchStyleItem>
	{
		private HatchStyle m_hatchStyle = HatchStyle.Cross;

		public HatchStyleItem(HatchStyle hatchStyle)
		{
			m_hatchStyle = hatchStyle;
		}
	
		public static void DrawItem(Graphics graphics, HatchStyle hatchStyle, Rectangle rectBounds, Color backColor, Color color2, bool bSelected, bool bShowFocus)
		{
			Charting.FillRenderer fillRenderer = null;

			try
			{
				fillRenderer = new Charting.FillRenderer();
				fillRenderer.HatchStyle = hatchStyle;
				fillRenderer.Color = backColor;
				fillRenderer.Color2 = color2;
				fillRenderer.Type = Charting.FillType.Hatched;

				Drawing2.Canvas.FillRectangle(graphics, color2, rectBounds, !bSelected);
				Rectangle rcSquare = Rectangle.Inflate(rectBounds, -2, -2);
				fillRenderer.FillRectangle(graphics, rcSquare);	

				if (bShowFocus)
					Drawing2.Canvas.DrawFocus(graphics, rectBounds);
			}
			finally
			{
				if (fillRenderer != null)
				{
					fillRenderer.Dispose();
				}
			}
		}

		public int CompareTo(HatchStyleItem other)
		{
			return m_hatchStyle.CompareTo(other.m_hatchStyle);
		}

		[QL(Exclude=true)]
		public override string ToString()
		{
			return this.Text;
		}

		[QL(Exclude=true)]
		public HatchStyle HatchStyle { get { return m_hatchStyle; } }

		public static int ItemHeight { get { return Charting.ChartManager.TotalThumbHeight; } }

		public string Text { get { return string.Empty; } }
	}
	
	internal class FillTypeCell : Controls.EnumCell<Charting.FillType>
	{
		public FillTypeCell() {}
		public FillTypeCell(Controls.CellStyle cellStyle) : base(cellStyle) {}

		public override string FormatValue(Charting.FillType value)
		{
			return FormatFillType(value);
		}

		public static string FormatFillType(Charting.FillType fillType)
		{
			switch (fillType)
			{
				case Charting.FillType.Gradient:
					return NW.sFillTypeGradient;
				
				case Charting.FillType.Hatched:
					return NW.sFillTypeHatched;
				
				case Charting.FillType.Solid:
					return NW.sFillTypeSolid;

				default:
					throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.General);
			}
		}

		public override string MaxDisplayText
		{
			get { return FormatFillType(Charting.FillType.Gradient); }
		}
	}
}
