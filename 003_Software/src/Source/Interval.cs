/*
 * Represents a bar interval as a unit (seconds through years) plus a scale count, such as 5
 * minutes or 2 weeks, and derives durations, bars-per-day counts, display text and base-interval
 * compatibility from that pair. The Units and Scale setters validate input and mark the cached
 * TimeSpan stale, and the TimeSpan getter recomputes it on demand. CompareTo and BarsPerBase work
 * through that duration. Parse and ToString share the two unit-name tables, indexed by the
 * IntervalUnits ordinal. Default units with scale 0 mark the empty interval.
 */
using System;
using System.ComponentModel;

namespace CydaRo.SDK
{
	///////////////////////////////////////////////////////////////////////
	// Interval

	[Serializable, System.Reflection.Obfuscation(Exclude=true), TypeConverter(typeof(IntervalConverter))]
	public struct Interval : ICloneable, IComparable<Interval>
	{
		///////////////////////////////////////////////////////////////////
		// Constants

		public const uint MaxScale = 9999;
		/// <summary>
		/// The lower bound is checked only once Units is not Default, so scale 0 stays legal for
		/// the Default unit (Empty).
		/// </summary>
		public const uint MinScale = 1;
		/// <summary>
		/// 1440 and 86400 are the divisors MaxBarsPerDay uses for minute and second bars.
		/// </summary>
		public const int MinutesPerDay = 60 * 24;
		public const int SecondsPerDay = 60 * 60 * 24;

		///////////////////////////////////////////////////////////////////
		// Member Variables

		private IntervalUnits	m_units;
		/// <summary>
		/// Count of Units, at most MaxScale; 0 is meaningful only with the Default unit.
		/// </summary>
		private uint			m_uScale;
		/// <summary>
		/// Cached result of the TimeSpan getter; PSTimeSpan.Disabled means it must be recomputed.
		/// </summary>
		private TimeSpan		m_timeSpan;

		///////////////////////////////////////////////////////////////////
		// Construction

		public Interval(IntervalUnits units, uint uScale)
		{
			// A struct constructor must assign every field before it can use the property setters,
			// so placeholders go in first. Units is set before Scale so Scale's range check sees
			// the real unit: (Minutes, 0) throws, while (Default, 0) builds Empty.
			m_units = IntervalUnits.Default;
			m_uScale = 0;
			m_timeSpan = PSTimeSpan.Disabled;

			Units = units;
			Scale = uScale;
		}

		public Interval(IntervalUnits units)
		{
			m_units = IntervalUnits.Default;
			// Only Units is assigned afterwards, so the scale starts at 1 and Interval(Minutes)
			// means one minute.
			m_uScale = 1;
			m_timeSpan = PSTimeSpan.Disabled;

			Units = units;
		}

		public Interval(uint uScale)
		{
			m_units = IntervalUnits.Default;
			// Units stays Default, so the Scale setter accepts anything up to MaxScale, including
			// 0, which makes an empty interval.
			m_uScale = 0;
			m_timeSpan = PSTimeSpan.Disabled;

			Scale = uScale;
		}

		///////////////////////////////////////////////////////////////////
		// Private

		private static readonly string[] m_asUnit = new string[] 
		{ string.Empty, A.OM.sUnitsSecond, A.OM.sUnitsMinute, A.OM.sUnitsDaily, A.OM.sUnitsWeekly,
			A.OM.sUnitsMonthly, A.OM.sUnitsQuarterly, A.OM.sUnitsYearly };

		/// <summary>
		/// Plural names at the same ordinal positions as m_asUnit; ToString uses them when the
		/// scale is above 1.
		/// </summary>
		private static readonly string[] m_asUnits = new string[]
		{ string.Empty, A.OM.sUnitsSeconds, A.OM.sUnitsMinutes, A.OM.sUnitsDays, A.OM.sUnitsWeeks,
			A.OM.sUnitsMonths, A.OM.sUnitsQuarters, A.OM.sUnitsYears };

		///////////////////////////////////////////////////////////////////
		// Public static Members

		public static Interval Daily = new Interval(IntervalUnits.Days, 1);
		/// <summary>
		/// Matches IsEmpty; Parse returns it for null or empty text.
		/// </summary>
		public static Interval Empty = new Interval(IntervalUnits.Default, 0);

		///////////////////////////////////////////////////////////////////
		// ICloneable implementation

		public object Clone()
		{
			// Rebuilds from units and scale through the validating constructor; the duration is
			// recomputed on first use.
			return new Interval(m_units, m_uScale);
		}

		///////////////////////////////////////////////////////////////////
		// IComparable<Interval> implementation

		public int CompareTo(Interval other)
		{
			// Ordering is by duration, not by units, so 7 Days and 1 Week compare as equal (both 7
			// days).
			TimeSpan ts1 = PSTimeSpan.Safe(this.TimeSpan);
			TimeSpan ts2 = PSTimeSpan.Safe(other.TimeSpan);
			return ts1.CompareTo(ts2);
		}

		/// <summary>
		/// Deserialized field values bypass the setters, so the scale rule is rechecked here and
		/// the cached duration is marked stale.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// Check values
			if (m_units != IntervalUnits.Default && m_uScale < 1)
			    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);

			// Reset time span
			m_timeSpan = PSTimeSpan.Disabled;
		}

		///////////////////////////////////////////////////////////////////
		// Public Member Functions

		public int BarsPerDay(TimeSpan timSession)
		{
			// A zero or negative session yields 0 bars.
			if (timSession <= TimeSpan.Zero)
			    return 0;

			// Sort out units
			switch (m_units)
			{
			case IntervalUnits.Seconds :
			    // Partial bars count as whole ones: a 390-minute session with 60-minute bars gives
			    // ceil(6.5) = 7.
			    return (int)Math.Ceiling(timSession.TotalSeconds / m_uScale);
			case IntervalUnits.Minutes :
			    return (int)Math.Ceiling(timSession.TotalMinutes / m_uScale);
			case IntervalUnits.Days :
			    return 1;
			case IntervalUnits.Weeks:
			case IntervalUnits.Months:
			case IntervalUnits.Quarters:
			case IntervalUnits.Years :
			    // Units of a week or longer give 0 bars per day.
			    return 0;
			default:
			    throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public override string ToString()
		{
			string s;

			if (!IsEmpty)
			{
				// The unit ordinal indexes both name tables.
				int n = (int)m_units;

				// A scale above 1 gives the number joined to the plural name, e.g. "5" plus the
				// minutes name. Scale 1 gives the singular name alone.
				if (m_uScale > 1)
				    s = PSString.JoinSpace(m_uScale.ToString(), m_asUnits[n]);
				else
				    s = m_asUnit[n];
			}
			else
			    s = string.Empty;

			return s;
		}

		/// <summary>
		/// Returns this duration divided by the base duration in seconds, truncated. For example, 5
		/// Minutes over a 30 Seconds base gives 300 / 30 = 10. Equal durations return 1 at once.
		/// Either side spanning a whole day or more throws NotSupported, including minute intervals
		/// of 1440 or more.
		/// </summary>
		public int BarsPerBase(Interval baseInterval)
		{
			// If the intervals are the same, return 1
			if (CompareTo(baseInterval) == 0)
			    return 1;

			// Get this timespan
			TimeSpan ts = TimeSpan;

			// This not support days
			if (ts.Days > 0) throw new PSSDKException(PSSDKExceptionCode.NotSupported);

			// Convert to doubles
			double myts = ts.TotalSeconds;

			// Get base timespan
			TimeSpan tsBase = baseInterval.TimeSpan;

			// Base does not support days
			if (tsBase.Days > 0) throw new PSSDKException(PSSDKExceptionCode.NotSupported);

			// Convert to doubles
			double myBts = tsBase.TotalSeconds;

			// Find bars per base interval
			double bpd = myts / myBts;

			// The cast truncates: 90 seconds over a 60-second base gives 1.
			return (int)bpd;
		}

		/// <summary>
		/// Checks whether this interval is accepted on top of bars of baseInterval. For the same
		/// unit, the scale must be a multiple of the base scale: 15 Minutes on 5 Minutes is valid,
		/// 10 on 15 is not. Coarser units get caps on this scale that depend on the base scale.
		/// Units finer than the base, and a Default unit on either side, reach a default branch and
		/// throw InvalidType.
		/// </summary>
		public bool IsValidBase(Interval baseInterval)
		{
			bool is_valid = false;

			// Base members
			IntervalUnits uBaseUnits = baseInterval.Units;
			uint uBaseScale = baseInterval.Scale;

			// This members
			IntervalUnits uUnits = this.Units;
			uint uScale = this.Scale;

			// This code is not very elegant, but thats the nature of the beast...
			switch (uBaseUnits)
			{
				case IntervalUnits.Seconds:
					switch (uUnits)
					{
						case IntervalUnits.Days:
						case IntervalUnits.Weeks:
						case IntervalUnits.Months:
						case IntervalUnits.Quarters:
						case IntervalUnits.Years:
							// These units are never valid over a seconds base.
							break;
                        case IntervalUnits.Seconds:
							is_valid = ((uScale % uBaseScale) == 0);
							break;
                        case IntervalUnits.Minutes:
                            // The cap depends on the base scale: a base below 5 allows up to 5
                            // minutes, a base of 5–60 allows up to 30, and a larger base allows up
                            // to 90. For example, a 10-second base with 20 Minutes is valid.
                            if (uBaseScale < 5)
                                is_valid = uScale <= 5;
                            else if (uBaseScale <= 60)
                                is_valid = uScale <= 30;
                            else
                                is_valid = uScale <= 90;
							break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Minutes:
					switch (uUnits)
					{
						case IntervalUnits.Quarters:
						case IntervalUnits.Years:
						    // Quarters and years are never valid over a minutes base.
						    break;
						case IntervalUnits.Minutes:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						case IntervalUnits.Days:
    						if (uBaseScale < 5)
							    is_valid = uScale <= 5;
						    else if (uBaseScale <= 60)
							    is_valid = uScale <= 30;
						    else
							    is_valid = uScale <= 90;
						    break;
						case IntervalUnits.Weeks:
							// Week caps follow the same three base tiers, but they limit this
							// scale to 1, 4 or 12.
							if (uBaseScale < 5)
							    is_valid = uScale == 1;
						    else if (uBaseScale <= 60)
							    is_valid = uScale <= 4;
						    else
							    is_valid = uScale <= 12;
						    break;
						case IntervalUnits.Months:
							// Months are valid only as a single month over a base of at least 60
							// minutes.
							if (uBaseScale >= 60 && uScale == 1)
							    is_valid = true;
						    break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Days:
					switch (uUnits)
					{
						case IntervalUnits.Days:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						case IntervalUnits.Weeks:
							// A day base above 5 matches neither branch, so weeks stay invalid: 1
							// Week on a 7 Days base returns false.
							if (uBaseScale == 1)
							    is_valid = uScale <= 8;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 16;
						    break;
						case IntervalUnits.Months:
							if (uBaseScale <= 5)
							    is_valid = uScale <= 2;
						    else if (uBaseScale <= 10)
							    is_valid = uScale <= 4;
						    break;
						case IntervalUnits.Quarters:
							if (uBaseScale <= 5)
							    is_valid = uScale == 1;
						    else if (uBaseScale <= 10)
							    is_valid = uScale <= 2;
						    break;
						case IntervalUnits.Years:
							// A day base above 10 never validates years.
							if (uBaseScale <= 10)
							    is_valid = uScale == 1;
						    break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Weeks:
					switch (uUnits)
					{
						case IntervalUnits.Weeks:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						case IntervalUnits.Months:
							// A week base above 5 leaves every coarser unit invalid.
							if (uBaseScale == 1)
							    is_valid = uScale <= 8;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 16;
						    break;
						case IntervalUnits.Quarters:
							if (uBaseScale == 1)
							    is_valid = uScale <= 2;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 4;
						    break;
						case IntervalUnits.Years:
							if (uBaseScale == 1)
							    is_valid = uScale == 1;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 2;
						    break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Months:
					switch (uUnits)
					{
						case IntervalUnits.Months:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						case IntervalUnits.Quarters:
							if (uBaseScale == 1)
							    is_valid = uScale <= 2;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 4;
						    break;
						case IntervalUnits.Years:
							if (uBaseScale == 1)
							    is_valid = uScale == 1;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 2;
						    break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Quarters:
					switch (uUnits)
					{
						case IntervalUnits.Quarters:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						case IntervalUnits.Years:
							if (uBaseScale == 1)
							    is_valid = uScale <= 2;
						    else if (uBaseScale <= 5)
							    is_valid = uScale <= 4;
						    break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				case IntervalUnits.Years:
					switch (uUnits)
					{
						case IntervalUnits.Years:
						    is_valid = ((uScale % uBaseScale) == 0);
						    break;
						// A years base accepts only years; any other unit throws.
						default:
							throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
					break;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}

			return is_valid;
		}

		///////////////////////////////////////////////////////////////////
		// Public static Functions

		public static Interval Parse(string sInterval)
		{
			// Empty sInterval returns Interval.Empty
			if (string.IsNullOrEmpty(sInterval))
			    return Empty;

			// Split string
			char[] aDelim = new char[] { ' ' };
			// The text splits on single spaces. "5 Minutes" gives two parts, while a doubled space
			// adds an empty part and makes the count 3, which throws InvalidString.
			string[] asInterval = sInterval.Split(aDelim);

			IntervalUnits uUnits;
			uint uScale;

			// Parse the return value
			switch (asInterval.Length)
		    {
		    case 1:
			    // A single word is a unit name with an implied scale of 1.
			    uUnits = ParseUnits(asInterval[0]);
			    uScale = 1;
			    break;
		    case 2:
			    uUnits = ParseUnits(asInterval[1]);
			    // A non-numeric or out-of-range number throws from uint.Parse. After that, the
			    // constructor rejects 0 for a real unit and anything above MaxScale.
			    uScale = uint.Parse(asInterval[0]);
			    break;
		    default:
			    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
		    }

			// Return result
			return new Interval(uUnits, uScale);
		}

		///////////////////////////////////////////////////////////////////
		// Private static Functions

		private static IntervalUnits ParseUnits(string sUnits)
		{
			// Blank input throws rather than matching anything in the tables.
			if (string.IsNullOrEmpty(sUnits))
			    throw new PSSDKException(PSSDKExceptionCode.InvalidString);

			// Loop through units
			int n = m_asUnit.Length;
			// Each index is tried against its singular and plural names without case sensitivity,
			// and the first match wins. The index is cast straight to IntervalUnits, so the table
			// order must follow the enum's values.
			for (int i = 0; i < n; i++)
			{
				// Check to see if this is our units
				if (string.Compare(m_asUnit[i], sUnits, true) == 0 ||
					string.Compare(m_asUnits[i], sUnits, true) == 0)
				    return (IntervalUnits)i;
			}

			// Invalid units
			throw new PSSDKException(PSSDKExceptionCode.InvalidString);
		}

		///////////////////////////////////////////////////////////////////
		// Public Properties

		public bool EndOfDay
		{ get { return m_units == IntervalUnits.Days || m_units == IntervalUnits.Weeks || m_units == IntervalUnits.Months || m_units == IntervalUnits.Quarters || m_units == IntervalUnits.Years; } }

		/// <summary>
		/// Default units are neither Intraday nor EndOfDay.
		/// </summary>
		public bool Intraday
		{ get { return m_units == IntervalUnits.Seconds || m_units == IntervalUnits.Minutes; } }

		/// <summary>
		/// Both fields are required, so Interval(0) from the uint constructor is empty too.
		/// </summary>
		public bool IsEmpty
		{ get { return m_units == IntervalUnits.Default && m_uScale == 0; } }

		/// <summary>
		/// Bars in a full 24-hour day, rounded up: 7 Minutes gives ceil(1440 / 7) = ceil(205.7) =
		/// 206.
		/// </summary>
		public int MaxBarsPerDay
		{
			get
			{
				// Sort out units
				switch (m_units)
				{
				case IntervalUnits.Seconds:
					  return (int)Math.Ceiling((double)Interval.SecondsPerDay / m_uScale);
				case IntervalUnits.Minutes:
					  return (int)Math.Ceiling((double)Interval.MinutesPerDay / m_uScale);
				case IntervalUnits.Days :
					  return 1;
				case IntervalUnits.Weeks:
				case IntervalUnits.Months:
				case IntervalUnits.Quarters:
				case IntervalUnits.Years :
					  return 0;
				default:
					  throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			}
		}
	
		[DefaultValue(0)]
		public uint Scale
		{
			get { return m_uScale; }
			// Every accepted value marks the cache stale, so the next TimeSpan read recomputes the
			// duration.
			set
			{
				// Check range
				if (m_units != IntervalUnits.Default && value < MinScale || value > MaxScale)
				    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);

				// Set Scale
				m_uScale = value;

				// Disable cached timespan
				m_timeSpan = PSTimeSpan.Disabled;
			}
		}

		/// <summary>
		/// Computed on demand and cached until Units or Scale changes. Months, quarters and years
		/// use average lengths truncated to whole days: 3 Months gives 91 days and 1 Year gives
		/// 365.
		/// </summary>
		public TimeSpan TimeSpan
		{
			get
			{
				// See if we need to calculate our timespan
				if (m_timeSpan == PSTimeSpan.Disabled)
				{
					// Zero scale returns timespan of zero
					if (m_uScale == 0)
					    m_timeSpan = TimeSpan.Zero;
					else
					{
						// Create timespan based on units
						switch (m_units)
						{
						case IntervalUnits.Seconds  : m_timeSpan = new TimeSpan(0, 0, 0, (int)m_uScale); break;
						case IntervalUnits.Minutes  : m_timeSpan = new TimeSpan(0, 0, (int)m_uScale, 0); break;
						case IntervalUnits.Days		: m_timeSpan = new TimeSpan((int)m_uScale, 0, 0, 0); break;
						case IntervalUnits.Weeks	: m_timeSpan = new TimeSpan((int)m_uScale * 7, 0, 0, 0); break;
						// 2 Months gives 60.875, which truncates to 60 days.
						case IntervalUnits.Months	: m_timeSpan = new TimeSpan((int)(m_uScale * 30.4375), 0, 0, 0); break;
						case IntervalUnits.Quarters : m_timeSpan = new TimeSpan((int)(m_uScale * 91.3125), 0, 0, 0); break;
						case IntervalUnits.Years	: m_timeSpan = new TimeSpan((int)(m_uScale * 365.25), 0, 0, 0); break;
						// A Default unit with a nonzero scale gives TimeSpan.MinValue.
						default						: m_timeSpan = TimeSpan.MinValue; break;
						}
					}
				}

				return m_timeSpan;
			}
		}

		[DefaultValue(typeof(IntervalUnits), "Default")]
		public IntervalUnits Units
		{
			get { return m_units; } 
			// The setter accepts any value from Default through Years by numeric order. It does
			// not recheck the current scale, which is why the constructors set Units before Scale.
			set
			{
				// Check range
				if (value < IntervalUnits.Default || value > IntervalUnits.Years)
				    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);

				// Set units
				m_units = value; 

				// Disable cached timespan
				m_timeSpan = PSTimeSpan.Disabled;
			}
		}
	}
}
