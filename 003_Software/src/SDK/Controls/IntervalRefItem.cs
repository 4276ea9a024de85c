/*
 * Wraps an Interval as a pickable list item, built from a data link, an interval or parsed text;
 * sorting uses interval order only when neither item carries a data link.
 */
using System;
using CydaRo.SDK;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A pickable item that carries an interval
	/// </summary>
	internal class IntervalRefItem : DataLinkItem
	{
		private Interval m_interval = Interval.Empty;

		public IntervalRefItem(IDataLink link) : base(link)
		{
			m_interval = Interval.Empty;
		}

		public IntervalRefItem(Interval interval) : base(interval.ToString())
		{
			m_interval = interval;
		}

		public IntervalRefItem(string text) : base(text)
		{
			m_interval = Interval.Parse(text);
		}

		public override int CompareTo(DataLinkItem other)
		{
			IntervalRefItem item = other as IntervalRefItem;
			// A data link on either side makes the base ordering apply instead of interval order.
			if (this.DataLink != null || other.DataLink != null)
			{
				return base.CompareTo(other);
			}
			return m_interval.CompareTo(item.m_interval);
		}

		public Interval Interval
		{
			get { return m_interval; }
			set { m_interval = value; }
		}
	}
}
