/*
 * Draws a gauge strip of per-bar colors on a chart pane. In a Box pane the strip fills the whole
 * range area, drawn from right to left; in other panes it fills one row of the overlay area's
 * stacked value region. GetOverlaySize reserves that row and stores its index on the instance, and
 * Draw and HitTest then use the index to find the row. The child plugin list supplies legend text,
 * value counts and scroll or update handling, so Clear or the ChildPlugins setter must run before
 * those members are used. Draw and GetBarFromPoint split the width the same way when SizeToFit is
 * set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;

namespace GALNENIA.Overlays.Basic.ValueGauge
{
	[Serializable]
	public sealed class ValueGaugeOverlay : OverlayPlugin, IValueGaugeOverlay
	{
		/// <summary>
		/// Style that Clear restores. It matches the DefaultValue(true) on SizeToFit.
		/// </summary>
		private const ValueGaugeOverlayStyle _DEFAULT_STYLE = ValueGaugeOverlayStyle.SizeToFit;

		public const long CURRENT_VERSION	= 274435;

		/// <summary>
		/// Registration item returned by Item.
		/// </summary>
		public static readonly PluginItem StaticInfo = new	PluginItem(
															typeof(ValueGaugeOverlay), 
															PluginType.Overlay, 
															PluginNames.ValueGaugeOverlay, 
															274435 );

		/// <summary>
		/// Stays null until Clear or the ChildPlugins setter runs. ValuesCount, GetUsage, the text
		/// methods and the scroll and update methods dereference it.
		/// </summary>
		private ValueGaugeOverlayPluginList	m_pluginList;
		private ValueGaugeOverlayStyle m_style;

		public ValueGaugeOverlay()
		{
		}

		/// <summary>
		/// Paints the strip in runs: consecutive bars of the same color are merged into one
		/// rectangle, which keeps fill calls few. Bars are locked for the whole pass, and the
		/// legend is drawn before the strip.
		/// </summary>
		public override void Draw(IChartDraw draw)
		{
			ValueGaugeOverlayInstance	instance = draw.Instance as ValueGaugeOverlayInstance;

			// Instances that are not currently drawing produce nothing.
			if( instance == null || instance.InDraw == false )
				return;

			Rectangle	rectPaneClip = draw.PaneClip;

			if( rectPaneClip.IsEmpty )
				return;

			Graphics graphics = draw.Graphics;

			IChartPane			pane = draw.Pane;

			IOverlayArea		area = pane.OverlayArea;

			Rectangle			rangeRect = area.RangeArea;

			IBarAxis			barAxis = pane.GetAxis( this.BarAxisType ) as IBarAxis;

			if( barAxis == null )
				return;

			IBars				bars = draw.Bars;
			// Series 0 holds the values and series 1 the colors. If either is missing, or there
			// are no bars, the pass runs in noData mode.
			DoubleSeries		values = draw.GetValues( 0 ) as DoubleSeries;
			ColorSeries			valColors = draw.GetValues( 1 ) as ColorSeries;

			DoubleSeries		unitValues = null;
			ColorSeries			unitColors = null;


			int					barsFilled = bars == null ? 0 : bars.BarsFilled;
			int					valuesFilled = values == null ? 0 : values.Filled;

			bool				noData = barsFilled == 0 || valuesFilled == 0 || valColors == null;

			bool				valuesWide = pane.PaneType == ChartPaneType.Box;

			int					nStackIndex, nStackHeight, nStackY, nSlots;

			int					barSize = barAxis.TotalBarSize;
			int					topBarSize;

			int					nEntityX, nEntityY;

			Rectangle			valueRect, stackRect;

			#region Get drawing rectangles and information.
			
			// In wide mode the first bar ends at the range's right edge and spans the full height.
			// Otherwise one bar width is kept free at the right, and the row sits at the stack
			// index times the row height, for example stack top 200, index 2, height 14 gives Y
			// 228.
			if( valuesWide )
			{
				nEntityX = rangeRect.Right;

				nStackHeight = rangeRect.Height;
				nStackY = rangeRect.Top;

				valueRect = rangeRect;
			}
			else
			{
				nEntityX = rangeRect.Right - barSize;

				nStackHeight = area.StackedValueY;

				nStackIndex = instance.ValueStackIndex;

				stackRect = area.ValueStack;
				
				nStackY = stackRect.Y + nStackIndex * nStackHeight;

				valueRect = Rectangle.Intersect( stackRect, new Rectangle( rangeRect.X, nStackY, rangeRect.Width, nStackHeight ) );
			}

			#endregion
			

			bool		sizeToFit = this.SizeToFit;
			int			remainder = 0;

			#region Calculate the number of bars/values to visible and adjust barSize (width) if sizeToFit is set

			if( noData )
			{
				nSlots = 0;
				barSize = 0;
			}
			else
			{
				if( valuesWide )
				{
					// Wide mode always lays out MaxBars slots. Other panes are limited by the
					// visible bars and by whichever of bars or values is filled less.
					nSlots = this.MaxBars;
					
				}
				else
					nSlots = PSMath.Min( draw.MaxBar, barsFilled, valuesFilled );	// and not sizeToFit

				// The range width is shared so the first `remainder` bars from the right are one
				// pixel wider. For example, 103 px over 10 slots gives barSize 11 for 3 bars and
				// 10 for the remaining 7, which totals 103.
				if( valuesWide && sizeToFit && nSlots > 0 )
				{
					int				size = rangeRect.Width;
					
					barSize = size / nSlots;			//nSlots is max for valueWide mode

					if( barSize >= 1 )
					{
						remainder = size - barSize * nSlots;

						if( remainder > 0 )
							barSize++;
					}
					else
					{
						// With fewer pixels than slots, each slot gets one pixel, so only as many
						// slots as pixels are drawn.
						barSize = 1;
						nSlots = size;
					}
				}

			}

			#endregion

			// Half-sizes used to center selection handles on a bar and within the row.
			int						unitBarOffset = barSize / 2,
									offset = nStackHeight / 2;
			bool					drawAll = draw.DrawAll;
			bool					drawLabels = draw.DrawLabels && this.ShowValueLabels;
			bool					drawLegend = draw.DrawLegends && this.ShowInLegend;
			bool					drawSelection = draw.DrawSelection && instance.Selected;
			string					text = string.Empty;

			Brush					valBrush = null;

			try
			{
				if( bars != null )
				{
					bars.EnterLock();
					string		prov = ((IProviderChild)bars).Ticker;
				}
				
				IDisplayInfo		displayInfo = draw.DisplayInfo;
				int					leftOffset = draw.Bar;
				int					rightOffset = leftOffset + nSlots;

				int					barTimeOffset, unitTimeOffset, nextTimeOffset;

				if( noData )
				{
					barTimeOffset = -1;
					unitTimeOffset = -1;
					nextTimeOffset = -1;
				}
				else
				{
					// The bar range is mapped to time bars for this data index. If the start
					// moves, the first bar shifts left by that many bar widths.
					unitTimeOffset = barTimeOffset = leftOffset;
					nextTimeOffset = rightOffset;

					if( displayInfo.MapTimeBarRangeToBars( instance.DataIndex, ref barTimeOffset, ref nextTimeOffset, out leftOffset, out rightOffset ) )
					{
						if( barTimeOffset != unitTimeOffset )
							nEntityX -= (barTimeOffset - unitTimeOffset) * barSize;
					}

					// Keeps the loop inside the filled values by trimming slots from the right
					// end.
					if( rightOffset > valuesFilled )
					{
						nSlots -= rightOffset - valuesFilled;
						rightOffset = valuesFilled;
					}
				}

				Brush			barBackBrush = draw.BackBrush;
				Brush			barBrush = draw.TextBrush;
				bool			varColor;
				Color			activeErrorBackColor = draw.ActiveErrorBackColor;
				Color			barColor;

				if( noData )
				{
				
					// When there is no data, a Box pane is backed with the error brush.
					if( valuesWide )
						barBackBrush = draw.ErrorBackBrush;
					varColor = false;
					barColor = Color.Empty;
				}
				else
				{
					// varColor tells the loop whether to read a color from series 1 for each bar
					// instead of keeping this single color.
					barColor = PrepColor( valColors, ref rightOffset, out varColor, activeErrorBackColor );
					valBrush = new SolidBrush( barColor );
				}

				if( drawLegend )
				{
					ILegendArea		legendArea = pane.LegendArea;

					if( legendArea != null && legendArea.Show )
					{
						text = GetLegend( instance, displayInfo );

						if( !string.IsNullOrEmpty( text ) )
						{
							// The legend is drawn even when this pass draws neither the strip nor
							// a selection.
							legendArea.DrawLegend( draw, text, barBrush, barBackBrush, 1, 0, leftOffset );
						}
					}
				}


				// Leaving here still runs the outer finally, which unlocks the bars and disposes
				// the brush.
				if( drawAll == false && drawSelection == false )
					return;

				ClipState		clip = draw.BeginClip( Rectangle.Intersect( valueRect, rectPaneClip ) );

				try
				{
					Color		tempColor = barColor;
					int			barX, barLength;
					
					barX = nEntityX;

					barLength = 0;

					// barX marks the right edge of the current run. Here it starts at the range's
					// right edge because nEntityX was set one bar to its left.
					if( !valuesWide )
					{
						if( drawAll )
							graphics.FillRectangle( barBackBrush, valueRect );
						barX += barSize;
					}

					int			nOffset = area.SelectionSpacing;

					// Each pass handles one value index, moving leftward on screen.
					while( leftOffset < rightOffset )
					{
						if( valuesWide )
							nEntityX -= barSize;

						if( drawAll )
						{
							if( varColor )
								tempColor = valColors[leftOffset];

							// A color change first flushes the run built so far. barX then moves
							// to the right edge of the current bar, which starts the new run.
							if( barColor != tempColor )
							{
								if( barLength > 0 )
								{
									graphics.FillRectangle( valBrush, barX - barLength, nStackY, barLength, nStackHeight );

									barX = nEntityX + barSize;
									barLength = 0;
								}

								// The new color and brush reach valBrush and barColor through ref
								// arguments.
								Canvas.FixBrush( ref valBrush, ref barColor, tempColor, activeErrorBackColor );
							}

							barLength += barSize;
						}

						// Selection handles are drawn only on every SelectionSpacing-th bar index,
						// so they do not crowd together.
						if( drawSelection && leftOffset % nOffset == 0 )
							area.DrawSelectionHandle( draw, nEntityX + unitBarOffset, nStackY + offset );

						leftOffset++;
						

						if( valuesWide )
						{
							// After the wider bars are used up, barSize drops by one pixel and the
							// handle offset is re-centered.
							if( remainder > 0 )
							{
								if( remainder == 1 )
								{
									barSize--;
									unitBarOffset = barSize / 2;
									remainder = 0;
								}
								else
									remainder--;
							}
						}
						else
						{
							// The next bar is mapped to its time slot. The position steps left by
							// the number of slots crossed, so time gaps show as empty space. The
							// loop stops once the mapped slot reaches the end of the range.
							unitTimeOffset = barTimeOffset;

							if( bars != null )
								barTimeOffset = displayInfo.MapBarToTimeBar( bars, leftOffset, unitTimeOffset );
							else
								barTimeOffset = leftOffset;

							if( barTimeOffset < nextTimeOffset )
							{
								nEntityX -= (barTimeOffset - unitTimeOffset) * barSize;
							}
							else
							{
								leftOffset = rightOffset;
								break;
							}
						}
					}

					// Flushes the last open run.
					if( barLength > 0 )
						graphics.FillRectangle( valBrush, barX - barLength, nStackY, barLength, nStackHeight );

					if( valuesWide )
					{
						//fill up rest in background color
						int		right = valueRect.Left;

						// In wide mode, any space left of the last bar is filled with the
						// background brush.
						if( nEntityX > right )
						{
							graphics.FillRectangle( barBackBrush, right, valueRect.Top, nEntityX - right, valueRect.Height );
						}
						
						if( this.ShowTicker )
							area.DrawTicker( draw, rangeRect );
					}
				}
				finally
				{
					draw.EndClip( clip );
				}
			}
			finally
			{
				if( bars != null )
				{
					bars.ExitLock();
				}

				// The brush is created only when data exists; it is released here on every path.
				Canvas.DisposeBrush( ref valBrush );
			}
		}

		/// <summary>
		/// When this overlay needs a stacked row, the row index is the count of rows reserved so
		/// far. For example, with two rows already reserved the index is 2. Box panes store -1.
		/// </summary>
		public override bool GetOverlaySize( OverlaySize size, IChartDraw draw )
		{
			bool		result = base.GetOverlaySize( size, draw );

			if( result )
			{
				ValueGaugeOverlayInstance		inst = draw.Instance as ValueGaugeOverlayInstance;

				int		valueStackIndex;

				int		valueCount = StackedValueCount;

				if( valueCount > 0 )
				{
					valueStackIndex = size.StackedValues;

					size.AddStackedValues( valueCount );
				}
				else
					valueStackIndex = -1;

				inst.ValueStackIndex = valueStackIndex;
			}

			return result;
		}

		public override HitTestMatch HitTest( IChartDraw draw, Point pt )
		{
			HitTestMatch			result = HitTestMatch.None;

			result = base.HitTest( draw, pt );

			// Outside Box panes, a base hit counts only inside this overlay's own row of the value
			// stack.
			if( result != HitTestMatch.None && this.PaneType != ChartPaneType.Box )
			{
				result = HitTestMatch.None;
				
				IChartPane		pane = draw.Pane;

				IOverlayArea	area = pane.OverlayArea;

				Rectangle		rect = area.ValueStack;

				if( rect.Contains( pt ) )
				{
					IBarAxis		barAxis = pane.GetAxis( this.BarAxisType ) as IBarAxis;

					if( barAxis != null )
					{
						ValueGaugeOverlayInstance		inst = draw.Instance as ValueGaugeOverlayInstance;

						int		barHeight = area.StackedValueY;
						int		valueIndex = inst.ValueStackIndex;

						rect.Y += valueIndex * barHeight;
						rect.Height = barHeight;

						result = draw.HitTestRect( pt, rect );
					}
				}
			}

			return result;
		}

		public override void GetUsage( Usage usage )
		{
			base.GetUsage( usage );
			m_pluginList.GetUsage( usage );
		}

		public override ObjectInstanceData CreateData()
		{
			return new ValueGaugeOverlayInstance( this );
		}

		/// <summary>
		/// Only index 0 exists; any other index throws. The swatch uses series 1's color at nBar,
		/// or clrDefault when that color is empty.
		/// </summary>
		public override void DrawLegendSquare(
										Graphics g,
										IDisplayInfo displayInfo,
										Rectangle rcSquare,
										OverlayInstance instance,
										int nIndex,
										int nBar,
										Color clrDefault,
										Brush brBack )
		{
			if( nIndex == 0 )
			{
				Color		color = instance.GetColorValue( displayInfo, 1, nBar );

				if( color.IsEmpty )
					color = clrDefault;

				Canvas.FillRectangle( g, color, rcSquare );
			}
			else throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );
		}



		public override bool HasValueAxis
		{
			get
			{
				return false;
			}
		}

		public override PluginItem Item
		{
			get
			{
				return StaticInfo;
			}
		}

		public PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			// Rejects null and re-parents the assigned list to this overlay.
			set
			{
				if( value == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidObject );

				m_pluginList = value as ValueGaugeOverlayPluginList;

				m_pluginList.Parent = this;
			}
		}

		public PluginListItem[] ListItems
		{
			get
			{
				return ValueGaugeOverlayPluginList.g_listItems;
			}
		}

		/// <summary>
		/// Creates the child list once and keeps it on later calls, then resets the style and the
		/// list's defaults.
		/// </summary>
		public override void Clear()
		{
			if( m_pluginList == null )
				m_pluginList = new ValueGaugeOverlayPluginList( this );

			base.Clear();

			m_style = _DEFAULT_STYLE;
			

			m_pluginList.InitDefaults();
		}

		public override void Copy( object o, bool bSet, bool bTotal )
		{
			ValueGaugeOverlay value = o as ValueGaugeOverlay;

			base.Copy( o, bSet, bTotal );

			m_style = value.m_style;

			// Only a total copy replaces the child list, with a clone that is assigned through the
			// setter so its parent is reset.
			if( bTotal )
				ChildPlugins = value.m_pluginList.Clone( bSet, true ) as ValueGaugeOverlayPluginList;
		}

		[DefaultValue( true )]
		public bool SizeToFit
		{
			get
			{
				return (m_style & ValueGaugeOverlayStyle.SizeToFit) != 0;
			}
			set
			{
				SetStyle( ValueGaugeOverlayStyle.SizeToFit, value );
			}
		}

		public override SortValueType SortType
		{
			get
			{
				if( this.PaneType == ChartPaneType.Box )
					return SortValueType.Numeric;

				return base.SortType;
			}
		}

		/// <summary>
		/// Box panes draw across the whole range and need no stacked row.
		/// </summary>
		public int StackedValueCount
		{
			get
			{
				if( this.PaneType == ChartPaneType.Box )
					return 0;

				return 1;
			}
		}

		public override int TopicId
		{
			get
			{
				return 1080;
			}
		}

		public override int ValuesCount
		{
			get
			{
				return m_pluginList.Count;
			}
		}

		public override void UpdateSortValue( IChartDraw draw )
		{
			ValueGaugeOverlayInstance		inst = draw.Instance as ValueGaugeOverlayInstance;

			OverlayData		data = inst.Data as OverlayData;

			if( data != null )
				data.UpdateValueSortValue( draw, 0 );
		}

		[ReadOnly( true )]
		public ValueGaugeOverlayStyle PrivateStyle
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

		/// <summary>
		/// Sets or clears a single flag and leaves the other flags unchanged.
		/// </summary>
		void SetStyle( ValueGaugeOverlayStyle flag, bool onOff )
		{
			if( onOff )
				m_style |= flag;
			else
				m_style &= ~flag;
		}

		[ReadOnly( true )]
		public ValueGaugeOverlayStyle ValueGaugeBoxStyle
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

		public override string GetExtendedText( OverlayInstance instance, IDisplayInfo displayInfo )
		{
			return m_pluginList.GetExtendedText( instance, displayInfo );
		}
		
		public override string GetLegend( OverlayInstance instance, IDisplayInfo displayInfo )
		{
			return m_pluginList.GetLegend( instance, displayInfo );
		}

		public override string GetText()
		{
			return m_pluginList.GetText();
		}

		/// <summary>
		/// Uses the same width split as Draw, counted from the right edge. For example, with 103 px
		/// and 10 bars, the 3 wide bars cover distances 0 to 32, so distance 40 gives (40-33)/10+3
		/// = 3. Offsets at or past the bar count return 0.
		/// </summary>
		public override int GetBarFromPoint(Point pt, Rectangle rcBounds)
		{
			if( this.PaneType == ChartPaneType.Box && this.SizeToFit )
			{
				int			maxBars = this.MaxBars;

				if( maxBars > 0 )
				{
					int		rangeWidth = rcBounds.Width,
							distance = rcBounds.Right - 1 - pt.X;
					
					int		barOffset;

                    int		barWidth = rangeWidth / maxBars;


					if( barWidth >= 1 )
					{
						int			excess = rangeWidth - barWidth * maxBars;

						if( excess > 0 )
						{
							int		buffer = excess * (barWidth + 1);

							if( distance < buffer )
								barOffset = distance / (barWidth + 1);
							else
								barOffset = (distance-buffer) / barWidth + excess;
						}
						else
							barOffset = distance / barWidth;
					}
					else
					{
						// Matches Draw's one-pixel-per-slot case.
						barOffset = distance;
						maxBars = rangeWidth;
					}
					
					if( barOffset < maxBars )
					{
						return barOffset;
					}
				}

				return 0;
			}
			return base.GetBarFromPoint(pt, rcBounds);
		}

		/// <summary>
		/// Box and Chart panes get different hosts for the same dialog; other pane types get no
		/// form.
		/// </summary>
		public override IPluginForm CreateForm()
		{
			ChartPaneType		paneType = this.PaneType;
			
			switch( paneType )
			{
				case ChartPaneType.Box:
					return new CydaRo.Client.FEZAV.EditControl(new A.ValueRangeFillOverlayDialog(paneType, m_pluginList));
				case ChartPaneType.Chart:
					return new A.ChartOverlaySettings(new A.ValueRangeFillOverlayDialog(paneType, m_pluginList));
			}
			return null;
		}

		public override void ScrollBars( OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars )
		{
			// Scrolling and updates go to the child list, which owns the computed values.
			m_pluginList.ScrollValues( instance, displayInfo, barScroll, nNewBars );
		}

		public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			m_pluginList.UpdateValues( instance, displayInfo, nChangedBars );
		}
	}
}
