using System;
using System.Collections.Generic;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A time zone a market keeps its sessions in, found by its name.
	/// </summary>
	[Serializable]
	public sealed class TimeZoneCode
	{
		private static readonly Dictionary<string, TimeZoneCode> s_codes = new Dictionary<string, TimeZoneCode>(StringComparer.OrdinalIgnoreCase);

		private readonly TimeZoneInfo m_info;

		private TimeZoneCode(TimeZoneInfo info)
		{
			m_info = info;
		}

		private static TimeZoneCode Get(TimeZoneInfo info)
		{
			lock (s_codes)
			{
				TimeZoneCode code;
				if (!s_codes.TryGetValue(info.Id, out code))
				{
					code = new TimeZoneCode(info);
					s_codes.Add(info.Id, code);
				}
				return code;
			}
		}

		public static TimeZoneCode Local
		{
			get { return Get(TimeZoneInfo.Local); }
		}

		public static TimeZoneCode Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			try
			{
				return Get(TimeZoneInfo.FindSystemTimeZoneById(name));
			}
			catch (TimeZoneNotFoundException)
			{
			}
			catch (InvalidTimeZoneException)
			{
			}
			foreach (TimeZoneInfo info in TimeZoneInfo.GetSystemTimeZones())
			{
				if (string.Compare(info.StandardName, name, true) == 0 || string.Compare(info.DisplayName, name, true) == 0)
				{
					return Get(info);
				}
			}
			return null;
		}

		public static DateTime Translate(TimeZoneCode source, TimeZoneCode target, DateTime time)
		{
			return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), source.m_info, target.m_info);
		}

		public string Name
		{
			get { return m_info.Id; }
		}

		public int FieldOffset
		{
			get { return (int)m_info.BaseUtcOffset.TotalMinutes; }
		}

		public override string ToString()
		{
			return m_info.DisplayName;
		}
	}
}
