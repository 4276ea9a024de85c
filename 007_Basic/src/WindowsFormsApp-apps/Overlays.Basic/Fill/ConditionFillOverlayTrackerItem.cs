namespace GALNENIA.Overlays.Basic.Fill
{
	using System;
	using System.Drawing;

    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
	using CydaRo.SDK.Charting;
	using CydaRo.SDK.Drawing;
	using CydaRo.SDK.Plugins;

	/// <summary>
	/// ConditionFillOverlayTrackerItem draws the tracking for the ConditionFillOverlay in the pane.
	/// </summary>
	[Serializable]
	public sealed class ConditionFillOverlayTrackerItem : TrackerItem
	{
		private ConditionFillOverlayInstance		m_instance;

		//===================================================================
		// construction
		//-----------------------------------

		public ConditionFillOverlayTrackerItem()
		{
		}

		public ConditionFillOverlayTrackerItem(ConditionFillOverlayInstance instance)
		{
			m_instance = instance;
		}

		//===================================================================
		// public methods
		//-----------------------------------

		public override void Draw(TrackerDraw trackerDraw)
		{
			Rectangle clip = trackerDraw.ClipBounds;
			int		top = trackerDraw.Top;
			if (top >= clip.Bottom)
			{
				return;
			}

			IDisplayInfo dis = trackerDraw.DisplayInfo;
			ConditionFillOverlay plugin = m_instance.OverlayPlugin as ConditionFillOverlay;
			int	values = m_instance.DataIndex;
			int	colorValues = m_instance.ValuesIndex;
			Color	backColor = trackerDraw.ValueBackColor;

			int bar = trackerDraw.Bar;
			bool bUseColorValue = (values != -1 && colorValues != -1);
			if (bUseColorValue)
			{
				IBars bars = dis.Bars(values);
				if (bars != null)
				{
					try
					{
						bars.EnterLock();
						bar = trackerDraw.GetActualBar(bars);
					}
					finally
					{
						bars.ExitLock();
					}
				}
			}

			if (clip.Left < trackerDraw.ValueLeft)
			{
				trackerDraw.DrawOverlayLabel(m_instance, 0, bar, true, string.Empty);
			}

			if (clip.Right > trackerDraw.ValueLeft)
			{
				if (bUseColorValue)
				{
					trackerDraw.Top = top;
					int bottom = top + trackerDraw.DefaultHeight;
					if (bottom > clip.Top)
					{
						Rectangle bounds = Rectangle.FromLTRB(trackerDraw.ValueLeft, top, trackerDraw.CellBounds.Right, bottom);
						BoolSeries criteria = dis.Values(colorValues) as BoolSeries;
						int filled = (criteria != null) ? criteria.Filled : 0;
						Graphics g = trackerDraw.Graphics;
						if (bar < filled && criteria[bar])
						{
							using (FillRenderer renderer = new FillRenderer())
							{
								try
								{
									ChartFillPlugin fill = plugin.Fill;
									FillType fillType = fill.FillType;
									renderer.Type = fillType;
									renderer.FixColor(m_instance.GetColorValue(dis, 1, bar), backColor);
									if (fillType != FillType.Gradient)
									{
										if (fillType == FillType.Solid)
										{
											renderer.RangeMin = bounds.Bottom;
											renderer.RangeMax = bounds.Top;
										}
										else if (fillType == FillType.Hatched)
										{
											renderer.HatchStyle = fill.HatchStyle;
										}
										renderer.FixColor2(m_instance.GetColorValue(dis, 2, bar), backColor);
									}
									if (renderer.IsTransparent)
									{
										g.FillRectangle(trackerDraw.ValueBackBrush, bounds);
									}
									renderer.FillRectangle(g, bounds);
								}
								catch
								{
									g.FillRectangle(trackerDraw.ValueBackBrush, bounds);
								}
							}
						}
						else
						{
							g.FillRectangle(trackerDraw.ValueBackBrush, bounds);
						}
					}
				}
			}
			trackerDraw.Top = top + trackerDraw.DefaultHeight;
		}

		//===================================================================
		// public properties
		//-----------------------------------

		public override bool ShowParent
		{
			set
			{
				base.ShowParent = value;
				OverlayPlugin plugin = m_instance.OverlayPlugin;
				plugin.Hidden = value;
			}
		}

		//===================================================================
		// public methods
		//-----------------------------------

		/// <summary>
		/// Get the width of the label (name) for the overlay tracker.
		/// </summary>
		public override int GetLabelWidth(TrackerDraw trackerDraw)
		{
			return base.GetLabelWidth(trackerDraw, m_instance, 0, true, string.Empty);
		}

		/// <summary>
		/// Remove the tracking information from the tracker
		/// </summary>
		public override void RemoveFromTracker()
		{
			if (m_instance != null)
			{
				m_instance.RemoveTrackerItem(this);
			}
			else
			{
				this.Unlink();
			}
		}

		/// <summary>
		/// Update the status of the tracker item
		/// </summary>
		public override void UpdateStyle()
		{
			DynamicLabel = (m_instance != null && m_instance.IsColorDynamic(1));
		}
	}
}
