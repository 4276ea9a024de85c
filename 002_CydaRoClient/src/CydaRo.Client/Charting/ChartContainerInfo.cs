using System;
using CydaRo.SDK.Charting;
using System.Windows.Forms;

namespace CydaRo.Client.Charting
{
	#region public class ChartContainerInfo : IChartContainerInfo
	/// <summary>
	/// <para>
	/// Holds a reference to a parent <see cref="IChartParent"/> to support
	/// any <see cref="IChartDraw"/> requests for informtion about its
	/// parent <see cref="IChartParent"/>.</para>
	/// </summary>
	[Serializable()]
	public class ChartContainerInfo : IChartContainerInfo
	{
		#region Private Data

		/// <summary>
		/// May be null; ParentControl then returns null.
		/// </summary>
		private IChartParent m_parent;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="ChartContainerInfo"/> 
		/// class.</para>
		/// </summary>
		public ChartContainerInfo()
		{
		}

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="ChartContainerInfo"/> 
		/// class.</para>
		/// </summary>
		/// <param name="parent">
		/// <para>
		/// The parent <see cref="IChartParent"/>.</para>
		/// </param>
		public ChartContainerInfo(IChartParent parent)
		{
			// Goes through the property setter, so both construction paths store the parent the
			// same way.
			this.ChartParent = parent;
		}

		#endregion

		#region Public Members

		/// <summary>
		/// <para>
		/// Gets the parent <see cref="IChartParent"/> object.</para>
		/// </summary>
		public IChartParent ChartParent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// <para>
		/// Gets the parent <see cref="Control"/> object corresponding to the
		/// parent <see cref="IChartParent"/> object.</para>
		/// </summary>
		public Control ParentControl
		{
			get
			{
				// Null when no parent is set.
				return m_parent != null ? m_parent.Control : null;
			}
		}

		#endregion
	}
	#endregion
}
