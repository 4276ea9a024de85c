using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// Colors and font of a chart area, with the brushes cached while it draws.
	/// </summary>
	[Serializable()]
	public class ChartAreaStyle
	{
		#region Private Fields

		[NonSerialized]
		private Brush m_brBack;
		[NonSerialized]
		private Brush m_brText;
		[NonSerialized]
		private bool m_bInDraw;
		[NonSerialized]
		private Font m_font;
		private Color m_clrBack = Color.White;
		private Color m_clrText = Color.Black;
		private FontType m_fontType = FontType.Default;

		#endregion

		#region Constructor(s)

		public ChartAreaStyle()
		{
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Marks the start of a paint; the brushes stay cached until <see cref="EndDraw"/>.
		/// </summary>
		public virtual void Draw(IChartDraw draw)
		{
			m_bInDraw = true;
		}

		/// <summary>
		/// Releases the cached brushes and ends the paint.
		/// </summary>
		public virtual void DestroyAll()
		{
			Canvas.DisposeBrush(ref m_brBack);
			Canvas.DisposeBrush(ref m_brText);
			m_bInDraw = false;
		}

		public void EndDraw()
		{
			DestroyAll();
		}

		public void ClearBackground()
		{
			Canvas.DisposeBrush(ref m_brBack);
		}

		[XmlIgnore]
		public Brush BackBrush
		{
			get { return Canvas.GetBrush(ref m_brBack, m_clrBack); }
		}

		[DefaultValue(typeof(Color), "White")]
		public Color BackColor
		{
			get { return m_clrBack; }
			set
			{
				m_clrBack = value;
				Canvas.DisposeBrush(ref m_brBack);
			}
		}

		[XmlIgnore]
		public Font Font
		{
			get { return m_font != null ? m_font : PSSDK.GetFont(m_fontType); }
			set { m_font = value; }
		}

		[DefaultValue(FontType.Default)]
		public FontType FontType
		{
			get { return m_fontType; }
			set
			{
				m_fontType = value;
				m_font = null;
			}
		}

		[XmlIgnore]
		public bool InDraw
		{
			get { return m_bInDraw; }
		}

		[XmlIgnore]
		public Brush TextBrush
		{
			get { return Canvas.GetBrush(ref m_brText, m_clrText); }
		}

		[DefaultValue(typeof(Color), "Black")]
		public Color TextColor
		{
			get { return m_clrText; }
			set
			{
				m_clrText = value;
				Canvas.DisposeBrush(ref m_brText);
			}
		}

		#endregion
	}
}
