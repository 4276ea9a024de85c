/*
 * A tracker row for one value of an overlay instance. Draw maps the bar through the instance's
 * data series. It then draws the overlay label in the left area and the source value at
 * ValuesIndex plus the value index in the right area. Then it moves Top down one row. The color
 * index decides, through the instance, whether the label is dynamic.
 */
using System;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	[Serializable]
	public class ValueOverlayTrackerItem : TrackerItem
	{
		#region Construct

		public ValueOverlayTrackerItem() : base( )
		{
		}


		public ValueOverlayTrackerItem( OverlayInstance instance, int nValue,
			int nColor, string sSuffix ) :
			base( )
		{	
			m_instance = instance;
			m_nValue = nValue;
			m_nColor = nColor;
			m_sSuffix = sSuffix;
		}


		#endregion

		#region MemberVariables

		OverlayInstance				m_instance;
		int							m_nColor = -1;
		/// <summary>
		/// The -1 defaults stay unless the full constructor or the setters change them.
		/// </summary>
		int							m_nValue = -1;
		string						m_sSuffix = string.Empty;

		#endregion

		#region Methods

		#region Instance

		public override int GetLabelWidth ( TrackerDraw trackerDraw )
		{
			 return this.GetLabelWidth ( trackerDraw, m_instance, m_nValue, true, m_sSuffix );
		}

		public override void		RemoveFromTracker( )
		{
			// Removed through the instance when there is one; otherwise the item just unlinks
			// itself.
			if ( m_instance != null )
				m_instance.RemoveTrackerItem( this );
			else
				Unlink( );
		}

		public override void Draw ( TrackerDraw trackerDraw )
		{
			// Skipped once the drawing position is below the clip area.
			if ( trackerDraw.Top >= trackerDraw.ClipBounds.Bottom )
				return;

			System.Drawing.Rectangle rcClip = trackerDraw.ClipBounds;
			int saveTop = trackerDraw.Top;	   

			IDisplayInfo d = trackerDraw.DisplayInfo;

			int dataIndex = m_instance.DataIndex;
			int valuesIndex = m_instance.ValuesIndex;
			int bar = trackerDraw.Bar;

			// The bar is remapped only when both indices are valid and the data series exists. The
			// series lock is held around GetActualBar and released in finally.
			if ( dataIndex != -1 && valuesIndex != -1 )
			{
				IBars bars = d.Bars ( dataIndex );
				if ( bars != null )
				{
					try
					{
						bars.EnterLock ( );
						bar = trackerDraw.GetActualBar ( bars );
					}
					finally
					{
						bars.ExitLock ( );
					}
				}
			}

			// The label is drawn when the clip reaches left of the value column, and the value
			// when it reaches right of it.
			if ( rcClip.Left < trackerDraw.ValueLeft )
				trackerDraw.DrawOverlayLabel ( m_instance, m_nValue, bar, true, m_sSuffix );

			if ( rcClip.Right > trackerDraw.ValueLeft )
			{
				//Draw the value
				if ( valuesIndex != -1 )
				{
					trackerDraw.Top = saveTop;
					// Example: ValuesIndex 10 and value index 2 draw source value 12 at the saved
					// top.
					trackerDraw.DrawSourceValue ( valuesIndex + m_nValue, bar );
				}
			}
			// Top moves one default row below the saved start whatever was drawn, so the next item
			// begins below this one.
			trackerDraw.Top = saveTop + trackerDraw.DefaultHeight;
		}

		/// <summary>
		/// Color Index
		/// </summary>
		public int ColorIndex
		{
			get
			{
				return( m_nColor );
			}
			set
			{
				m_nColor = value;
			}
		}
		#endregion
		public override bool ShowParent
		{
			set
			{
				base.ShowParent = value;
				// The overlay plugin's Hidden flag is set to the same value as ShowParent; this
				// needs a non-null instance.
				OverlayPlugin op = m_instance.OverlayPlugin;
				op.Hidden = value;
			}
		}

		public string Suffix
		{
			get
			{
				return( m_sSuffix );
			}
			set
			{
				m_sSuffix = value;
			}
		}

		/// <summary>
		/// Value Index
		/// </summary>
		public int ValueIndex
		{
			get
			{
				return( m_nValue );
			}
			set
			{
				m_nValue = value;
			}
		}

		public override void	UpdateStyle( )
		{
			// The label is dynamic only when there is an instance and it reports this color index
			// as dynamic.
			bool bDynamic = ( null != m_instance
				&& m_instance.IsColorDynamic( m_nColor ) );
			
			this.DynamicLabel = bDynamic;
		}
		#endregion
	}
}
