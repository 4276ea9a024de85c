using System;
using System.Xml.Serialization;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using System.ComponentModel;

namespace CydaRo.Client.Charting
{
	#region public class ChartPaneStyle : ChartAreaStyle
	/// <summary>
	/// <para>
	/// Consumes plug-in ChartArea information from the data store.</para>
	/// </summary>
	[Serializable()]
	public class ChartPaneStyle : ChartAreaStyle
	{
		#region Private Fields

		/// <summary>
		/// Cached brush.
		/// </summary>
		private Brush m_brCursorLabelBack;

		/// <summary>
		/// Cached brush.
		/// </summary>
		private Brush m_brCursorLabelText;

		/// <summary>
		/// Cursor label back color.
		/// </summary>
		private Color m_clrCursorLabelBack = Color.Black;

		/// <summary>
		/// Cursor label text color.
		/// </summary>
		private Color m_clrCursorLabelText = Color.White;

		#endregion

		#region Constructor(s)
		
		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="ChartPaneStyle"/> 
		/// class.</para>
		/// </summary>
		public ChartPaneStyle()
		{
		}

		#endregion

		#region Public Members

		/// <summary>
		/// <para>
		/// Performs custom drawing behavior during scheduled paint 
		/// events.</para>
		/// </summary>
		/// <param name="drawStruct">
		/// <para>
		/// An <see cref="IChartDraw"/> interface that is used to 
		/// request specific information for the drawing.</para>
		/// </param>
		public override void Draw(IChartDraw drawStruct)
		{
			// A Draw call made while a draw is already in progress returns at once and does
			// nothing.
			if (InDraw)
				return;

			try
			{
				// Any failure in the base drawing is not passed on to the paint caller. DestroyAll
				// is called instead, so cached resources can be built again.
				base.Draw(drawStruct);
			}
			catch
			{
				DestroyAll();
			}
		}

		/// <summary>
		/// <para>
		/// Resets the state of the object to its default state.</para>
		/// </summary>
		public override void DestroyAll()
		{
			if (InDraw)
			{
                base.DestroyAll();

                // The brushes are released together with the base resources. Both brush properties
                // pass the field by reference to Canvas.GetBrush with the current color.
                Canvas.DisposeBrush(ref m_brCursorLabelBack);
                Canvas.DisposeBrush(ref m_brCursorLabelText);
			}
		}

		/// <summary>
		/// <para>
		/// Gets the <see cref="Brush"/> used for the back color of a pane
		/// mouse cursor.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Brush"/> value.</para>
		/// </value>
		public Brush CursorLabelBackBrush
		{
			get
			{
				// The cached brush is passed by reference, so one brush is shared across reads
				// until a color change or DestroyAll disposes it.
				return Canvas.GetBrush(ref m_brCursorLabelBack, m_clrCursorLabelBack);
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets the <see cref="Color"/> used for the back color of a 
		/// pane mouse cursor.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Color"/> value.</para>
		/// </value>
		[DefaultValue(typeof(Color), "Gray")]
		public Color CursorLabelBackColor
		{
			get
			{
				return m_clrCursorLabelBack;
			}
			set
			{
				m_clrCursorLabelBack = value;
				// Disposes the brush made with the old color, so the brush property does not keep
				// returning it.
				Canvas.DisposeBrush(ref m_brCursorLabelBack);
			}
		}

		/// <summary>
		/// <para>
		/// Gets the <see cref="Brush"/> used for the text color of a 
		/// pane mouse cursor.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Brush"/> value.</para>
		/// </value>
		public Brush CursorLabelTextBrush
		{
			get
			{
				return Canvas.GetBrush(ref m_brCursorLabelText, m_clrCursorLabelText);
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets the <see cref="Color"/> used for the text color of a pane 
		/// mouse cursor.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// The value.</para>
		/// </value>
		[DefaultValue(typeof(Color), "Black")]
		public Color CursorLabelTextColor
		{
			get
			{
				return m_clrCursorLabelText;
			}
			set
			{
				m_clrCursorLabelText = value;
				// Disposes the brush made with the old text color for the same reason.
				Canvas.DisposeBrush(ref m_brCursorLabelText);
			}
		}

		#endregion
	}
	#endregion
}
