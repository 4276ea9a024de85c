using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using A;
using SDK = CydaRo.SDK;
using Charts = CydaRo.SDK.Charting;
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
			Charts.FillRenderer fillRenderer = null;

			try
			{
				fillRenderer = new Charts.FillRenderer();
				fillRenderer.HatchStyle = hatchStyle;
				fillRenderer.Color = backColor;
				fillRenderer.Color2 = color2;
				fillRenderer.Type = Charts.FillType.Hatched;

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

		[System.Reflection.Obfuscation(Exclude=true)]
		public override string ToString()
		{
			return this.Text;
		}

		[System.Reflection.Obfuscation(Exclude=true)]
		public HatchStyle HatchStyle { get { return m_hatchStyle; } }

		public static int ItemHeight { get { return Charts.ChartManager.TotalThumbHeight; } }

		public string Text { get { return string.Empty; } }
	}
	
	internal class FillTypeCell : Controls.EnumCell<Charts.FillType>
	{
		public FillTypeCell() {}
		public FillTypeCell(Controls.CellStyle cellStyle) : base(cellStyle) {}

		public override string FormatValue(Charts.FillType value)
		{
			return FormatFillType(value);
		}

		public static string FormatFillType(Charts.FillType fillType)
		{
			switch (fillType)
			{
				case Charts.FillType.Gradient:
					return Strings.sFillTypeGradient;
				
				case Charts.FillType.Hatched:
					return Strings.sFillTypeHatched;
				
				case Charts.FillType.Solid:
					return Strings.sFillTypeSolid;

				default:
					throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.Generic);
			}
		}

		public override string MaxDisplayText
		{
			get { return FormatFillType(Charts.FillType.Gradient); }
		}
	}
}
