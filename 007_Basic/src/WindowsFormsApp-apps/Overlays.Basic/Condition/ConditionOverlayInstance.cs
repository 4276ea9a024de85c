namespace GALNENIA.Overlays.Basic.Condition
{
	using System;

    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Plugins;

	[Serializable]
	public sealed class ConditionOverlayInstance : OverlayInstance
	{
		//===================================================================
		// class members
		//-----------------------------------

		private int					m_nStackedValue;
		private ConditionOverlayTrackerItem m_trackerItem;

		//===================================================================
		// construction/destruction
		//-----------------------------------

		/// <summary>
		/// Default constructor
		/// </summary>
		public ConditionOverlayInstance()
		{
			this.InitMembers();
		}

		/// <summary>
		/// Constructor with the owning overlay plugin
		/// </summary>
		/// <param name="other">The overlay plugin</param>
		public ConditionOverlayInstance(OverlayPlugin other) : base(other)
		{
			this.InitMembers();
		}

		/// <summary>
		/// Common constructor
		/// </summary>
		private void InitMembers()
		{
			m_trackerItem = new ConditionOverlayTrackerItem(this);
		}

		/// <summary>
		/// Clear members
		/// </summary>
		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Copy members from the passed object
		/// </summary>
		/// <param name="o">The object to copy</param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
		}

		//===================================================================
		// properties
		//-----------------------------------

		/// <summary>
		/// Index of value stack for value calculations.
		/// This value is only relative for stacked overlay.
		/// </summary>
		public int							ValueStackIndex
		{
			get { return  m_nStackedValue; }
			set { m_nStackedValue = value; }
		}

		//===================================================================
		// methods
		//-----------------------------------

		/// <summary>
		/// Link to the pane tracker.
		/// </summary>
		public override void LinkTrackerItems(ref TrackerItem lastItem)
		{
			this.AppendTrackerItem(ref lastItem, m_trackerItem);
		}
	}
}
