using System;
using System.Runtime.Serialization;

namespace CydaRo.Base
{
	/// <summary>
	/// A time zone a market keeps its sessions in; one instance per zone, found by name.
	/// </summary>
	[Serializable]
	public sealed class TimeZoneCode : IObjectReference
	{
		private static readonly object s_lock = new object();
		private static System.Collections.Generic.Dictionary<string, TimeZoneCode> s_zones =
			new System.Collections.Generic.Dictionary<string, TimeZoneCode>(StringComparer.OrdinalIgnoreCase);

		private readonly string m_sName;
		[NonSerialized]
		private TimeZoneInfo m_info;

		private TimeZoneCode(TimeZoneInfo info)
		{
			m_sName = info.Id;
			m_info = info;
		}

		/// <summary>
		/// The zone by its id, standard name or display name; null if the system has no such zone.
		/// </summary>
		public static TimeZoneCode Find(string sName)
		{
			if (string.IsNullOrEmpty(sName))
				return null;
			lock (s_lock)
			{
				TimeZoneCode zone;
				if (s_zones.TryGetValue(sName, out zone))
					return zone;

				TimeZoneInfo info = null;
				try
				{
					info = TimeZoneInfo.FindSystemTimeZoneById(sName);
				}
				catch (TimeZoneNotFoundException)
				{
				}
				catch (InvalidTimeZoneException)
				{
				}
				if (info == null)
				{
					foreach (TimeZoneInfo other in TimeZoneInfo.GetSystemTimeZones())
					{
						if (string.Equals(other.StandardName, sName, StringComparison.OrdinalIgnoreCase) ||
							string.Equals(other.DisplayName, sName, StringComparison.OrdinalIgnoreCase))
						{
							info = other;
							break;
						}
					}
				}
				if (info == null)
					return null;
				return Get(info, sName);
			}
		}

		private static TimeZoneCode Get(TimeZoneInfo info, string sName)
		{
			TimeZoneCode zone;
			if (!s_zones.TryGetValue(info.Id, out zone))
			{
				zone = new TimeZoneCode(info);
				s_zones[info.Id] = zone;
			}
			if (sName != null)
				s_zones[sName] = zone;
			return zone;
		}

		/// <summary>
		/// Converts a time from one zone to another.
		/// </summary>
		public static DateTime Translate(TimeZoneCode from, TimeZoneCode to, DateTime time)
		{
			if (from == to || time == DateTime.MinValue || time == DateTime.MaxValue)
				return time;
			DateTime unspecified = DateTime.SpecifyKind(time, DateTimeKind.Unspecified);
			try
			{
				return DateTime.SpecifyKind(TimeZoneInfo.ConvertTime(unspecified, from.Info, to.Info), DateTimeKind.Unspecified);
			}
			catch (ArgumentException)
			{
				// a time skipped by a daylight saving change: shift by the zones' offsets
				TimeSpan offset = to.Info.GetUtcOffset(unspecified) - from.Info.BaseUtcOffset;
				return unspecified + offset;
			}
		}

		public object GetRealObject(StreamingContext context)
		{
			TimeZoneCode zone = Find(m_sName);
			return zone ?? this;
		}

		public override string ToString()
		{
			return Info.DisplayName;
		}

		/// <summary>
		/// The zone's offset from UTC in minutes, without daylight saving.
		/// </summary>
		public int FieldOffset
		{
			get { return (int)Info.BaseUtcOffset.TotalMinutes; }
		}

		public static TimeZoneCode Local
		{
			get
			{
				lock (s_lock)
				{
					return Get(TimeZoneInfo.Local, null);
				}
			}
		}

		public string Name
		{
			get { return m_sName; }
		}

		private TimeZoneInfo Info
		{
			get
			{
				if (m_info == null)
					m_info = TimeZoneInfo.FindSystemTimeZoneById(m_sName);
				return m_info;
			}
		}
	}
}
