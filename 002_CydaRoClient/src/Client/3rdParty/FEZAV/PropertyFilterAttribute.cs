using System;

namespace CydaRo.Client.FEZAV
{
	/// <summary>
	/// Marks a property that property lists leave out when Exclude is set.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PropertyFilterAttribute : Attribute
	{
		private bool m_bExclude;

		public bool Exclude
		{
			get { return m_bExclude; }
			set { m_bExclude = value; }
		}
	}
}
