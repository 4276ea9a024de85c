using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using A;

namespace CydaRo.SDK.Plugins
{
	#region ChartLinePlugin Class
	/// <summary>
	/// This class implements the common ChartLine properties.
	/// </summary>
	public abstract class ChartLinePlugin : Plugin, IConstant
	{
		/// <summary>
		/// Bit set of ChartLineFlags. Clear resets it, and Copy carries it over.
		/// </summary>
		private ChartLineFlags _eFlags;

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ChartLinePlugin"/> class.
		/// </summary>
		public ChartLinePlugin() { }

		#endregion
		#region Abstract Properties

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public abstract Color Color { get; set; }

		/// <summary>
		/// Gets or sets the color value.
		/// </summary>
		/// <value>The color value.</value>
		public abstract ValuePlugin ColorValue { get; set; }

		/// <summary>
		/// Gets or sets the dash style.
		/// </summary>
		/// <value>The dash style.</value>
		public abstract DashStyle DashStyle { get; set; }

		/// <summary>
		/// Gets or sets the thickness.
		/// </summary>
		/// <value>The thickness.</value>
		public abstract float Thickness { get; set; }

		#endregion

		#region IConstant Members

		/// <summary>
		/// Determines whether this instance is constant.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is constant; otherwise, <c>false</c>.
		/// </returns>
		public bool IsConstant
		{
			get
			{
				ValuePlugin colorValue = ColorValue;
				// ColorValue must be non-null. Constancy depends on the color value alone.
				return colorValue.IsConstant;
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			_eFlags = ChartLineFlags.None;
		}

		/// <summary>
		/// Copies the specified object.
		/// </summary>
		/// <param name="o">The object to copy to this instance.</param>
		/// <param name="bSet">if set to <c>true</c>copy all properties.</param>
		/// <param name="bTotal">if set to <c>true</c>copy all properties and child objects.</param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			var chartLine = o as ChartLinePlugin;
			// o must be a ChartLinePlugin. Any other object makes chartLine null, and the flag
			// copy then throws after base.Copy has already run.
			base.Copy(o, bSet, bTotal);
			_eFlags = chartLine._eFlags;
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets a value indicating whether allow thickness.
		/// </summary>
		/// <value><c>true</c> if allow thickness; otherwise, <c>false</c>.</value>
		[XmlIgnore()]
		public bool AllowThickness
		{
			get
			{
				return ((_eFlags & ChartLineFlags.AllowThickness) != 0);
			}
			set
			{
				SetFlag(ChartLineFlags.AllowThickness, value);
			}
		}

		#endregion
		#region Private Methods

		// Set or clear a ChartLine flag.
		/// <summary>
		/// Sets or clears the specified flag.
		/// </summary>
		/// <param name="eFlag">The flag.</param>
		/// <param name="bSet">if set to <c>true</c> the flag is set; otherwise it is cleared.</param>
		private void SetFlag(ChartLineFlags eFlag, bool bSet)
		{
			if (bSet)
			{
				_eFlags |= eFlag;
			}
			else
			{
				// Clears only the given bits. With flags 1, clearing 1 gives 1 & ~1 = 0, and any
				// other bits are left unchanged.
				_eFlags = (ChartLineFlags)((int)_eFlags & ~(int)eFlag);
			}
		}

		#endregion
	}

	#endregion
}
