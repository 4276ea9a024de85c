using System.Reflection;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for BarScroll.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public enum					BarScroll
	{
		/// <summary>
		/// Explicit values 0 to 4, with None as the default.
		/// </summary>
		None = 0,
		Oldest = 1,
		Back = 2,
		Forward = 3,
		Newest = 4,
	}
}
