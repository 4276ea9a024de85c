using System.Drawing;

namespace CydaRo.SDK.Plugins
{
	using CydaRo.SDK.Charting;

	/// <summary>
	/// Represents a plugin that supports chart point specifications.
	/// </summary>
	public abstract class ChartPointPlugin : Plugin, IConstant
	{
		public abstract Color FillColor { set; get; }
		public abstract Color FrameColor { set; get; }

		/// <summary>
		/// The constructor.
		/// </summary>
		public ChartPointPlugin()
		{
		}

		/// <summary>
		/// Is the point constant? ("IConstant" interface.)
		/// </summary>
		public bool IsConstant
		{
			get
			{
				// A Framed point uses only the frame color, a Filled point only the fill color,
				// and any other fill uses both; the point is constant only if every color it uses
				// is constant.
				PointFill fill = PointFill;
				if (fill != PointFill.Framed)
				{
					ValuePlugin valuePlugin = FillColorValue;
					if (!valuePlugin.IsConstant)
					{
						return (false);
					}
				}
				if (fill != PointFill.Filled)
				{
					ValuePlugin valuePlugin = FrameColorValue;
					if (!valuePlugin.IsConstant)
					{
						return (false);
					}
				}
				return (true);
			}
		}

		public abstract ValuePlugin FillColorValue { set; get; }
		public abstract ValuePlugin FrameColorValue { set; get; }
		public abstract PointFill PointFill { set; get; }
		public abstract PointType PointType { set; get; }
	}
}
