using System;
using System.Reflection;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for BarValue.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public enum					BarValue
	{
		/// <summary>
		/// Close is 0 and the default; the rest follow in alphabetical order as 1 to 7. Adding a
		/// member in that order renumbers those after it.
		/// </summary>
		Close=0,
		DateTime,
		High,
		Low,
		Offset,
		Open,
		OpenInterest,
		Volume,
	}
}
