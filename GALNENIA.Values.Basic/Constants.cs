// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using System.ComponentModel;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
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
	}
}
