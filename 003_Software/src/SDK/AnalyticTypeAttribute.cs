using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Marks a type the analytics formula engine should not declare.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, Inherited = false)]
	public sealed class AnalyticTypeAttribute : Attribute
	{
		private bool m_exclude;

		public bool Exclude
		{
			get { return m_exclude; }
			set { m_exclude = value; }
		}
	}
}
