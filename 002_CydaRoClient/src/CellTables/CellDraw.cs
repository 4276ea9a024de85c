using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;
using CydaRo.SDK;

namespace A
{
	/// <summary>
	/// Client-side cell drawer that carries display information.
	/// </summary>
	public sealed class CellDraw : CydaRo.SDK.Plugins.CellDraw
	{
		/// <summary>
		/// Null until a caller sets it; this class never fills it itself.
		/// </summary>
		private IDisplayInfo m_displayInfo;

		/// <summary>
		/// Construct a client side CellDrawer.
		/// </summary>
		public CellDraw()
		{
		}

		/// <summary>
		/// Gets or sets the display information interface associated with a cell.
		/// </summary>
		public IDisplayInfo DisplayInfo
		{
			get
			{
				return m_displayInfo;
			}
			set
			{
				m_displayInfo = value;
			}
		}
	}
}
