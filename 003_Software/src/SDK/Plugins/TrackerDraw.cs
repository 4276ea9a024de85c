using System;
using System.Drawing;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Represents a Tracker drawing area.
	/// </summary>
	public sealed class TrackerDraw : DisposableObject
	{
		#region Fields

		private Color mclrBackColor = SystemColors.Control;
		private Color mclrTextColor = SystemColors.ControlText;
		private Color mclrValueBackColor = SystemColors.Control;
		private Color mclrValueTextColor = SystemColors.ControlText;
		private Brush mbrhDrawBack = null;
		private Brush mbrhDrawText = null;
		private Brush mbrhValBack = null;
		private Brush mbrhValText = null;

		private int mintBar = 0;

		private ClipRegion mrgClip = null;
		private Rectangle mrectCell = Rectangle.Empty;
		private Rectangle mrectClip = Rectangle.Empty;

		private IDisplayInfo mdiDisplay;
		private DateTime mtimBar = DateTime.MinValue;

		private Font mfnt = null;
		private int mintRowHeight = 0;
		private int mintValueWidth = 0;
		private int mintIndentLevel = 0;
		private int mintRowTop = 0;
		private int mintValueLeft = 0;

		#endregion
		#region Construction

		/// <summary>
		/// Initializes an instance of the Tracker.Draw class.
		/// </summary>
		public TrackerDraw() : base()
		{
		}
		
		#endregion
		#region Methods

		/// <summary>
		/// Draws a label in a value cell.
		/// </summary>
		/// <param name="sLabel"></param>
		public void DrawLabel(string sLabel)
		{
			if(mintRowTop >= mrectClip.Bottom)
				return;
				
			int row_bottom = mintRowTop + mintRowHeight;

			// Below the top of the clip and left of the value column?
			if(row_bottom > mrectClip.Top && mrectClip.Left < mintValueLeft)
			{
				// Cell rect
				Rectangle cell = Rectangle.FromLTRB(mrectCell.Left, mintRowTop, mintValueLeft, row_bottom);

				// Somewhere in clip?
				if(cell.IntersectsWith(mrectClip))
				{
					Graphics g = Graphics;
					int text_left = mintRowHeight + 2;
					int text_x = mintIndentLevel * text_left;
					
					Canvas.DrawText(g, sLabel, mfnt, cell, new Point(text_x, 0), Canvas.TopLeftFormat, LabelTextBrush, LabelBackBrush);
				}
			}
			
			mintRowTop = row_bottom;
		}
		
		/// <summary>
		/// Draws an overlay label in a value cell.
		/// </summary>
		public void DrawOverlayLabel(OverlayInstance instance, int nIndex, int nBar, bool bLegendSquare, string sNameSuffix)
		{
			if(mintRowTop >= mrectClip.Bottom)
				return;
				
			string s = GetOverlayLabel(instance, nIndex, sNameSuffix);
			if(string.IsNullOrEmpty(s))
				return;
				
			int row_bottom = mintRowTop + mintRowHeight;

			// Below the top of the clip and left of the value column?
			if(row_bottom > mrectClip.Top && mrectClip.Left < mintValueLeft)
			{
				// Cell rect
				Rectangle cell = Rectangle.FromLTRB(mrectCell.Left, mintRowTop, mintValueLeft, row_bottom);

				// Somewhere in clip?
				if(cell.IntersectsWith(mrectClip))
				{
					Graphics g = Graphics;
					int text_left = mintRowHeight + 2;
					int text_x = mintIndentLevel * text_left;
					if(bLegendSquare)
					{
						text_x += 2; // Gap between indent and square
						Rectangle rect = new Rectangle(cell.Left, cell.Top, text_x, mintRowHeight);
						g.FillRectangle(LabelBackBrush, rect);
						
						rect.X = rect.Right;
						rect.Width = mintRowHeight;
						
						OverlayPlugin plg = instance.OverlayPlugin;
						plg.DrawLegendSquare(g, mdiDisplay, rect, instance, nIndex, nBar, LabelTextColor, LabelBackBrush);
						
						cell.Width -= rect.Right - cell.Left;
						cell.X = rect.Right;
						
						text_x = 0;
					}
					
					Canvas.DrawText(g, s, mfnt, cell, new Point(text_x, 0), Canvas.TopLeftFormat, LabelTextBrush, LabelBackBrush);
				}
			}
			
			mintRowTop = row_bottom;
		}
		
		/// <summary>
		/// Draws the value from a source series.
		/// </summary>
		public void DrawSourceValue(int nIndex, int nBar)
		{
			if(mintRowTop >= mrectClip.Bottom)
				return;

			DoubleSeries v = mdiDisplay.Values(nIndex) as DoubleSeries;
            
			if(v != null && nBar < v.Filled)
				DrawValue(v[nBar], 2);
			else
				DrawValue(double.NaN, 0);
		}

		/// <summary>
		/// Draws a floating-point value.
		/// </summary>
		public void DrawValue(double dValue, int nDecimalPlaces)
		{
			if(mintRowTop >= mrectClip.Bottom)
				return;
				
			string valueStr = PSString.FormatShortDecimal(dValue, nDecimalPlaces);
			DrawValue(valueStr);
		}

		/// <summary>
		/// Draws a floating-point value with a specific color.
		/// </summary>
		public void DrawValue(double dValue, int nDecimalPlaces, Color clrText, Color clrBack)
		{
			if(mintRowTop >= mrectClip.Bottom)
				return;
				
			string valueStr = PSString.FormatShortDecimal(dValue, nDecimalPlaces);
			DrawValue(valueStr, clrText, clrBack);
		}
		
		/// <summary>
		/// Draws a string.
		/// </summary>
		public void DrawValue(string sValue)
		{
			// Entirely below?
			if(mintRowTop >= mrectClip.Bottom)
				return;

			int row_bottom = mintRowTop + mintRowHeight;

			// Below the top of the clip and reaching into the value column?
			if(row_bottom > mrectClip.Top && mrectClip.Right > mintValueLeft)
			{
				// Cell rect
				Rectangle cell = Rectangle.FromLTRB(mintValueLeft, mintRowTop, mrectCell.Right, row_bottom);

				// Somewhere in clip?
				if(cell.IntersectsWith(mrectClip))
				{
					Graphics g = Graphics;

					Canvas.DrawText(g, sValue, mfnt, cell, new Point(1, 0), Canvas.TopLeftFormat, ValueTextBrush, ValueBackBrush);
				}
			}

			mintRowTop = row_bottom;
		}
		
		/// <summary>
		/// Draws a string.
		/// </summary>
		public void DrawValue(string sValue, Color clrText, Color clrBack)
		{
			// Entirely below?
			if(mintRowTop >= mrectClip.Bottom)
				return;

			int row_bottom = mintRowTop + mintRowHeight;

			// Below the top of the clip and reaching into the value column?
			if(row_bottom > mrectClip.Top && mrectClip.Right > mintValueLeft)
			{
				// Cell rect
				Rectangle cell = Rectangle.FromLTRB(mintValueLeft, mintRowTop, mrectCell.Right, row_bottom);

				// Somewhere in clip?
				if(cell.IntersectsWith(mrectClip))
				{
					Graphics g = Graphics;

					Canvas.DrawText(g, sValue, mfnt, cell, new Point(1, 0), Canvas.TopLeftFormat, clrText, clrBack);
				}
			}

			mintRowTop = row_bottom;
		}
		
		public int GetActualBar(IBars bars)
		{
			int bar = mintBar;
			
			if(bars != null && mtimBar != DateTime.MinValue)
			{
				if(bars.ValueSize(BarValue.DateTime) > bar)
				{
					DateTime time = bars.DateTime(bar);
					if(time != mtimBar)
					{
						bar = bars.BarIndexForTime(mtimBar);
						time = bars.DateTime(bar);
						if (time > mtimBar)
							bar = 0; // No bar will be correct
					}
				}
				else 
					bar = 0;
			}
			
			return bar;
		}
		
		/// <summary>
		/// Gets the name of an overlay
		/// </summary>
		public string GetOverlayLabel(OverlayInstance instance, int nIndex, string sNameSuffix)
		{
			string sName = string.Empty;
			OverlayPlugin plg = instance.OverlayPlugin;
			
			if(plg != null)
			{
				sName = plg.ShortName;
				if(string.IsNullOrEmpty(sName))
				{
					sName = GetValuePluginText(plg, nIndex);
				}
				else if(!string.IsNullOrEmpty(sNameSuffix))
				{
					sName = PSString.JoinSpace(sName, sNameSuffix);
				}
			}

			return sName;
		}

		/// <summary>
		/// Gets the displayed string for a plugin's value.
		/// </summary>
		public string GetValuePluginText(IPluginParent parent, int nIndex)
		{
			string sName = string.Empty;
			if(parent != null && nIndex >= 0)
			{
				Plugin plg = parent.GetPlugin(nIndex);
				if(plg != null)
				{
					sName = plg.ShortName;
					if(string.IsNullOrEmpty(sName))
						// Draw the expression of the value
						sName = plg.GetText(0, ExprLevels, false);
				}
			}

			return sName;
		}

		/// <summary>
		/// Indents by one level.
		/// </summary>
		public void Indent()
		{
			mintIndentLevel++;
		}

		/// <summary>
		/// Unindents by one level.
		/// </summary>
		public void Unindent()
		{
			mintIndentLevel--;
		}

		/// <summary>
		/// Determines the width required to draw a string.
		/// </summary>
		public int MeasureLabelWidth(string s)
		{
			return MeasureLabelWidth(s, false);
		}
		
		/// <summary>
		/// Determines the width required to draw a string.
		/// </summary>
		public int MeasureLabelWidth(string s, bool bColor)
		{
			if(!string.IsNullOrEmpty(s))
			{
				Graphics g = Graphics;

				Size size = Canvas.MeasureText(g, s, Font);
				int text_left = mintRowHeight + 2;
				int w = size.Width + mintIndentLevel * text_left;
				if(bColor)
					w = w + text_left; // Legend square
				return w;
			}
			return 0;
		}

		/// <summary>
		/// Determines the width required to draw a string.
		/// </summary>
		public int MeasureValueWidth(string s)
		{
			if(!string.IsNullOrEmpty(s))
			{
				Graphics g = Graphics;
				return Canvas.MeasureText(g, s, Font).Width + 2;
			}
			return 0;
		}
		
		#endregion
		#region Overrides

		public override string LockName
		{
			get
			{
				return "Tracker.Draw";
			}
		}
		
		protected override bool PerformDisposeOperation()
		{
			bool b = base.PerformDisposeOperation();
			if(b)
			{
				Canvas.DisposeBrush(ref mbrhDrawBack);
				Canvas.DisposeBrush(ref mbrhDrawText);
				Canvas.DisposeBrush(ref mbrhValBack);
				Canvas.DisposeBrush(ref mbrhValText);

				if(mrgClip != null)
					mrgClip.Dispose();
			}
			return b;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets/sets the label back color.
		/// </summary>
		public Color LabelBackColor
		{
			get
			{
				return mclrBackColor;
			}
			set
			{
				mclrBackColor = value;
				Canvas.DisposeBrush(ref mbrhDrawBack);
			}
		}
		
		/// <summary>
		/// Gets/sets the label text color.
		/// </summary>
		public Color LabelTextColor
		{
			get
			{
				return mclrTextColor;
			}
			set
			{
				mclrTextColor = value;
				Canvas.DisposeBrush(ref mbrhDrawText);
			}
		}

		/// <summary>
		/// Gets/sets the value back color.
		/// </summary>
		public Color ValueBackColor
		{
			get
			{
				return mclrValueBackColor;
			}
			set
			{
				mclrValueBackColor = value;
				Canvas.DisposeBrush(ref mbrhValBack);
			}
		}
		
		/// <summary>
		/// Gets/sets the value text color.
		/// </summary>
		public Color ValueTextColor
		{
			get
			{
				return mclrValueTextColor;
			}
			set
			{
				mclrValueTextColor = value;
				Canvas.DisposeBrush(ref mbrhValText);
			}
		}

		/// <summary>
		/// Gets the label back color brush.
		/// </summary>
		public Brush LabelBackBrush
		{
			get
			{
				return Canvas.GetBrush(ref mbrhDrawBack, mclrBackColor);
			}
		}

		/// <summary>
		/// Gets the label text color brush.
		/// </summary>
		public Brush LabelTextBrush
		{
			get
			{
				return Canvas.GetBrush(ref mbrhDrawText, mclrTextColor);
			}
		}

		/// <summary>
		/// Gets the value back color brush.
		/// </summary>
		public Brush ValueBackBrush
		{
			get
			{
				return Canvas.GetBrush(ref mbrhValBack, mclrValueBackColor);
			}
		}

		/// <summary>
		/// Gets the value text color brush.
		/// </summary>
		public Brush ValueTextBrush
		{
			get
			{
				return Canvas.GetBrush(ref mbrhValText, mclrValueTextColor);
			}
		}

		/// <summary>
		/// Gets/sets the current bar being displayed.
		/// </summary>
		public int Bar
		{
			get
			{
				return mintBar;
			}
			set
			{
				mintBar = value;
			}
		}

		public DateTime BarTime
		{
			get
			{
				return mtimBar;
			}
			set
			{
				mtimBar = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the bounds of the Tracker cell to draw.
		/// </summary>
		public Rectangle CellBounds
		{
			get
			{
				return mrectCell;
			}
			set
			{
				mrectCell = value;
			}
		}

		/// <summary>
		/// Gets/sets the clipping bounds.
		/// </summary>
		public Rectangle ClipBounds
		{
			get
			{
				if (mrgClip != null)
					return mrgClip.Bounds;
				else
					return mrectClip;
			}
			set
			{
				mrectClip = value;
				if(mrgClip != null)
					mrgClip.Bounds = value;
			}
		}

		/// <summary>
		/// Gets/sets the Clip.
		/// </summary>
		private ClipRegion Clip
		{
			get
			{
				return mrgClip;
			}
			set
			{
				mrgClip = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the default height of text.
		/// </summary>
		public int DefaultHeight
		{
			get
			{
				return mintRowHeight;
			}
			set
			{
				mintRowHeight = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the default width of a value cell.
		/// </summary>
		public int DefaultValueWidth
		{
			get
			{
				return mintValueWidth;
			}
			set
			{
				mintValueWidth = value;
			}
		}

		public IDisplayInfo DisplayInfo
		{
			get
			{
				return mdiDisplay;
			}
			set
			{
				mdiDisplay = value;
			}
		}
		
		public static int ExprLevels
		{
		 get
			{
				int level = PSSDK.ExprLevels;
				if(level > 2)
					level = 2;
				return level;
			}
		}
		
		/// <summary>
		/// Gets/sets the font.
		/// </summary>
		public Font Font
		{
			get
			{
				return mfnt;
			}
			set
			{
				mfnt = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the graphics object.
		/// </summary>
		public Graphics Graphics
		{
			get
			{
				if(mrgClip != null)
					return mrgClip.Graphics;
				else
					return null;
			}
			set
			{
				if(value != null)
				{
					if(mrgClip == null)
						mrgClip = new ClipRegion(value);
					else
						mrgClip.Graphics = value;
				}
				else if(mrgClip != null)
					mrgClip.Graphics = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the indentation level.
		/// </summary>
		public int IndentLevel
		{
			get
			{
				return mintIndentLevel;
			}
			set
			{
				mintIndentLevel = value;
			}
		}
		
		/// <summary>
		/// Gets the label cell width.
		/// </summary>
		public int LabelWidth
		{
			get
			{
				return mintValueLeft - mrectCell.Left;
			}
		}
		
		/// <summary>
		/// Gets/sets the top row of the current draw position.
		/// </summary>
		public int Top
		{
			get
			{
				return mintRowTop;
			}
			set
			{
				mintRowTop = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the left value of the current draw position.
		/// </summary>
		public int ValueLeft
		{
			get
			{
				return mintValueLeft;
			}
			set
			{
				mintValueLeft = value;
			}
		}
		
		/// <summary>
		/// Gets the value cell width.
		/// </summary>
		public int ValueWidth
		{
			get
			{
				return mrectCell.Right - mintValueLeft;
			}
		}

		#endregion
	}
}
