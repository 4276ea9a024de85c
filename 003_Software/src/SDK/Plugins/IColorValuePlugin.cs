/*
 * Declares a value plugin holding a Color and a separate integer AlphaLevel, both settable.
 */
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IColorValuePlugin.
	/// </summary>
	public interface IColorValuePlugin : IValuePlugin
	{
		int					AlphaLevel
		{
			get;
			set;
		}
		System.Drawing.Color	Color
		{
			get;
			set;
		}
	}
}
