using System;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;

namespace CydaRo.Client.Charting
{
	#region public class TimeBarAxisStyle : BarAxisStyle
	/// <summary>
	/// <para>
	/// A bar axis style for time axes.</para>
	/// </summary>
	[Serializable()]
	public class TimeBarAxisStyle : BarAxisStyle
	{
		#region Constructor(s)

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="TimeBarAxisStyle"/> 
		/// class.</para>
		/// </summary>
		public TimeBarAxisStyle()
		{
		}
        #endregion
    }
	#endregion
}
