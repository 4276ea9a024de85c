// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using System.ComponentModel;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// A value that gives the same thing on every bar
	/// </summary>
	[Serializable]
	public abstract class ConstantValue : ValuePlugin
	{
		protected abstract void SetResult(ISeries results, int nIndex);

		public override bool Evaluate(Evaluation evaluation)
		{
			ISeries results = evaluation.Results;
			int nLength = evaluation.SeriesLength;
			if (results == null || nLength <= 0)
				return false;
			if (results.Length < nLength)
				results.Length = nLength;
			for (int i = 0; i < nLength; i++)
				SetResult(results, i);
			results.Filled = nLength;
			return true;
		}

		public override void GetUsage(Usage usage)
		{
			usage.SetUsage(BadIndex, UsageStyle.None, 1, 1, 1);
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		/// <summary>
		/// The value editor's page: one row that edits the constant's value
		/// </summary>
		protected static IPluginForm ValueForm(PropertyItem item)
		{
			PluginPropertyListForm form = new PluginPropertyListForm();
			form.PropertyList.AddPropertyItems(new PropertyItem[] { item });
			return form;
		}
	}

	/// <summary>
	/// Edits a date, time, date and time or time span property as text, shown in the format given
	/// </summary>
	internal class TextValuePropertyItem<T> : PropertyItem where T : IFormattable
	{
		readonly string m_sFormat;

		public TextValuePropertyItem(string sProperty, string sCaption, string sFormat)
			: base(sProperty, string.Empty, sCaption)
		{
			m_sFormat = sFormat;
			Cell = new TextCell(CellStyle.SingleLine | CellStyle.AllowParse, 32);
		}

		public override void OnParse()
		{
			UpdateData(true);
		}

		public override void UpdateData(bool bSave)
		{
			TextCellData data = (TextCellData)CellData;
			if (bSave)
				PSReflection.SetProperty<T>(ParentObject, Property, (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(data.Text));
			else
				data.Text = PSReflection.GetProperty<T>(ParentObject, Property).ToString(m_sFormat, null);
		}
	}

	internal class DayOfWeekPropertyItem : EnumPropertyItem<DayOfWeek>
	{
		public DayOfWeekPropertyItem(string sProperty, string sName, string sCaption)
			: base(sProperty, sName, sCaption)
		{
			Cell = new DayOfWeekCell();
		}

		protected override DayOfWeek default_value
		{
			get { return DayOfWeek.Monday; }
		}
	}

	[Serializable]
	public class NumberValue : ConstantValue, INumericValuePlugin
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(NumberValue), PluginType.Value, PluginNames.Number, 0x2100000000000003L);
		double m_dValue;

		public override PluginItem Item { get { return TheItem; } }

		public double Value
		{
			get { return m_dValue; }
			set { m_dValue = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((DoubleSeries)results)[nIndex] = m_dValue;
		}

		public override void Clear()
		{
			base.Clear();
			m_dValue = 0.0;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_dValue = ((NumberValue)o).m_dValue;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return m_dValue.ToString();
		}
	}

	[Serializable]
	public class ColorValue : ConstantValue, IColorValuePlugin
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(ColorValue), PluginType.Value, PluginNames.Color, 0x2000000040000000L);
		Color m_color;
		int m_nAlphaLevel = 255;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(ColorSeries); } }

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		[DefaultValue(255)]
		public int AlphaLevel
		{
			get { return m_nAlphaLevel; }
			set
			{
				if (value < 0 || value > 255)
					throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
				m_nAlphaLevel = value;
			}
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((ColorSeries)results)[nIndex] = Color.FromArgb(m_nAlphaLevel, m_color);
		}

		public override void Clear()
		{
			base.Clear();
			m_color = Color.Blue;
			m_nAlphaLevel = 255;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ColorValue source = (ColorValue)o;
			base.Copy(o, bSet, bTotal);
			m_color = source.m_color;
			m_nAlphaLevel = source.m_nAlphaLevel;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return m_color.IsNamedColor ? m_color.Name : string.Format("{0}, {1}, {2}", m_color.R, m_color.G, m_color.B);
		}
	}

	/// <summary>
	/// No colour of its own: the cell draws with its default colours
	/// </summary>
	[Serializable]
	public class DefaultColorValue : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(DefaultColorValue), PluginType.Value, PluginNames.DefaultColor, 0x0800000040000000L);

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(ColorSeries); } }

		protected override void SetResult(ISeries results, int nIndex)
		{
			((ColorSeries)results)[nIndex] = Color.Empty;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return Name;
		}
	}

	[Serializable]
	public class TrueFalseConstant : ConstantValue, IConditionValuePlugin
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(TrueFalseConstant), PluginType.Value, PluginNames.TrueFalseConstant, 0x2000000008000000L);
		bool m_bCondition;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(BoolSeries); } }

		public bool Condition
		{
			get { return m_bCondition; }
			set { m_bCondition = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((BoolSeries)results)[nIndex] = m_bCondition;
		}

		public override void Clear()
		{
			base.Clear();
			m_bCondition = false;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_bCondition = ((TrueFalseConstant)o).m_bCondition;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return m_bCondition.ToString();
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new CheckboxPropertyItem(nameof(Condition), string.Empty, PropertyCaption.Condition));
		}
	}

	[Serializable]
	public class DateConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(DateConstant), PluginType.Value, PluginNames.DateConstant, 0x2000000010000000L);
		DateTime m_date;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(DateTimeSeries); } }

		public DateTime Date
		{
			get { return m_date; }
			set { m_date = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((DateTimeSeries)results)[nIndex] = m_date;
		}

		public override void Clear()
		{
			base.Clear();
			m_date = DateTime.Today;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_date = ((DateConstant)o).m_date;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return PSDateTime.FormatShortDate(m_date);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new TextValuePropertyItem<DateTime>(nameof(Date), PropertyCaption.Date, "d"));
		}
	}

	/// <summary>
	/// A time of day: the time of its date and time
	/// </summary>
	[Serializable]
	public class TimeConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(TimeConstant), PluginType.Value, PluginNames.TimeConstant, 0x2000000020000000L);
		DateTime m_time;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(DateTimeSeries); } }

		public DateTime Time
		{
			get { return m_time; }
			set { m_time = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((DateTimeSeries)results)[nIndex] = m_time;
		}

		public override void Clear()
		{
			base.Clear();
			m_time = DateTime.Today;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_time = ((TimeConstant)o).m_time;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return PSDateTime.FormatShortTime(m_time);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new TextValuePropertyItem<DateTime>(nameof(Time), PropertyCaption.Time, "t"));
		}
	}

	[Serializable]
	public class DateTimeConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(DateTimeConstant), PluginType.Value, PluginNames.DateTimeConstant, 0x2000000030000000L);
		DateTime m_dateTime;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(DateTimeSeries); } }

		public DateTime DateTime
		{
			get { return m_dateTime; }
			set { m_dateTime = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((DateTimeSeries)results)[nIndex] = m_dateTime;
		}

		public override void Clear()
		{
			base.Clear();
			m_dateTime = DateTime.Today;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_dateTime = ((DateTimeConstant)o).m_dateTime;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return PSDateTime.FormatShortDateTime(m_dateTime);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new TextValuePropertyItem<DateTime>(nameof(DateTime), Name, "g"));
		}
	}

	[Serializable]
	public class TimeSpanConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(TimeSpanConstant), PluginType.Value, PluginNames.TimeSpanConstant, 0x2000000080000000L);
		TimeSpan m_timeSpan;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(TimeSpanSeries); } }

		public TimeSpan TimeSpan
		{
			get { return m_timeSpan; }
			set { m_timeSpan = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((TimeSpanSeries)results)[nIndex] = m_timeSpan;
		}

		public override void Clear()
		{
			base.Clear();
			m_timeSpan = TimeSpan.Zero;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_timeSpan = ((TimeSpanConstant)o).m_timeSpan;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return PSDateTime.FormatTime(m_timeSpan);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new TextValuePropertyItem<TimeSpan>(nameof(TimeSpan), Name, "g"));
		}
	}

	[Serializable]
	public class DayOfWeekConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(DayOfWeekConstant), PluginType.Value, PluginNames.DayOfWeekConstant, 0x2000000000800000L);
		DayOfWeek m_dayOfWeek;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(IntSeries); } }

		public DayOfWeek DayOfWeek
		{
			get { return m_dayOfWeek; }
			set { m_dayOfWeek = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((IntSeries)results)[nIndex] = (int)m_dayOfWeek;
		}

		public override void Clear()
		{
			base.Clear();
			m_dayOfWeek = DayOfWeek.Monday;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_dayOfWeek = ((DayOfWeekConstant)o).m_dayOfWeek;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return PSDateTime.GetDayOfWeekName(m_dayOfWeek);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new DayOfWeekPropertyItem(nameof(DayOfWeek), string.Empty, Name));
		}
	}

	[Serializable]
	public class MonthConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(MonthConstant), PluginType.Value, PluginNames.MonthConstant, 0x2000000001000000L);
		Month m_month;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(IntSeries); } }

		public Month Month
		{
			get { return m_month; }
			set { m_month = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((IntSeries)results)[nIndex] = (int)m_month;
		}

		public override void Clear()
		{
			base.Clear();
			m_month = Month.January;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_month = ((MonthConstant)o).m_month;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return MonthCell.GetTypeString(m_month);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new MonthPropertyItem(nameof(Month), string.Empty, Name));
		}
	}

	[Serializable]
	public class MarketSessionConstant : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(MarketSessionConstant), PluginType.Value, PluginNames.MarketSessionConstant, 0x2000000002000000L);
		MarketSession m_session;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(IntSeries); } }

		public MarketSession Session
		{
			get { return m_session; }
			set { m_session = value; }
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((IntSeries)results)[nIndex] = (int)m_session;
		}

		public override void Clear()
		{
			base.Clear();
			m_session = MarketSession.Regular;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_session = ((MarketSessionConstant)o).m_session;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return MarketSessionCell.GetTypeString(m_session);
		}

		public override IPluginForm CreateForm()
		{
			return ValueForm(new MarketSessionPropertyItem(nameof(Session), string.Empty, Name));
		}
	}
}
