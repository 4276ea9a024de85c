using System;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IBarReference.
	/// </summary>
	public interface IBarReference
	{
		int				Bar
		{
			get;
		}
		DateTime		DateTime
		{
			get;
		}
	}
}
