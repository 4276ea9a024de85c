/*
 * Selects, point by point, between two source series according to a boolean condition, as a plugin
 * value. Evaluate fills the condition as a BoolSeries and both branch sources as the series type
 * of the Then child, then passes all three to TA.IfThenElse. The Then child also drives SeriesType
 * and InstanceStyle, so the operator takes on the type and style of its second slot.
 * SetDefaultSources chooses default branch plugins by the type styles allowed in that slot.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// The IfThenElse Operator is a comparison operator 
	/// that compares the value in its left-sided Left <em>condition</em> series.
	/// If the <em>condition</em> series is 'True', then the value in the middle <em>object</em> series is
	/// used as the result of the comparison.
	/// otherwise the value in the right-sided object series is used as the result of the comparison.
	/// The <em>middle</em> values and <em>result</em> values must have same type to be valid.
	/// </summary>
	[Serializable]
	public class IfThenElseOperator : SourceValue
	{
		public const long IfThenElseStyles = 0xFF80000F;
		/// <summary>
		/// Equals IfThenElseStyles with the 0x2000000000000000 bit added, the same bit
		/// InstanceStyle clears when RequiresConstant is false.
		/// </summary>
		public const long IfThenElseItemStyles = 0x20000000FF80000F;
		public static readonly PluginItem ItemInit = new PluginItem(typeof(IfThenElseOperator), PluginType.Value, PluginNames.IfThenElseOperator, IfThenElseItemStyles);
		/// <summary>
		/// Slot 0 takes ValuePlugin.BoolTypes, slot 1 is Required and Suspended, and slot 2 is
		/// Optional; Evaluate, SeriesType and InstanceStyle read these slots by index.
		/// </summary>
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, Properties.Resources.sIfCondition, PluginListItemStyle.Required, ValuePlugin.BoolTypes),
				new PluginListItem(PluginType.Value, Properties.Resources.sThenSource, PluginListItemStyle.Required | PluginListItemStyle.Suspended, new TypeStyles(IfThenElseStyles)),
				new PluginListItem(PluginType.Value, Properties.Resources.sElseSource, PluginListItemStyle.Optional, new TypeStyles(IfThenElseStyles))
			};
	
		#region Evaluation Members

		public override bool Evaluate(CydaRo.SDK.Analytics.Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			EvaluationPlugin testSourcePlugin = plugins[0] as EvaluationPlugin;
			EvaluationPlugin thenSourcePlugin = plugins[1] as EvaluationPlugin;
			EvaluationPlugin elseSourcePlugin = plugins[2] as EvaluationPlugin;

			// Both branches are filled as this type, so the Else series is read in the Then series
			// type and the result matches what the Then child produces.
			System.Type resultSeriesType = thenSourcePlugin.SeriesType; // result type based on the 2nd element
			ISeries resultSeries = evaluation.Results;
			bool bResult = false;
			BoolSeries testSeries = null;
			ISeries thenSeries = null;
			ISeries elseSeries = null;
			try
			{
				int nDefineLength = UsageLength - 1 + evaluation.SeriesLength;
				// The three fills run in order and share nDefineLength by ref; && stops at the
				// first failure, leaving later series null for finally to skip.
				if (BoolSeries.Fill(ref testSeries, evaluation, ref nDefineLength, testSourcePlugin, 0) &&
					Series.Fill(ref thenSeries, resultSeriesType, evaluation, ref nDefineLength, thenSourcePlugin, 0) &&
					Series.Fill(ref elseSeries, resultSeriesType, evaluation, ref nDefineLength, elseSourcePlugin, 0))
					bResult = TA.IfThenElse(ref resultSeries, testSeries, thenSeries, elseSeries);
				else
					resultSeries.Filled = 0;
			}
			catch
			{
				resultSeries.Filled = 0;		// ensure result length is zero
			}
			finally
			{
				if (testSeries != null) testSeries.Dispose();
				if (thenSeries != null) thenSeries.Dispose();
				if (elseSeries != null) elseSeries.Dispose();
			}
			return bResult;
		}

		public override System.Type SeriesType
		{
			get
			{
				PluginList plugins = ChildPlugins;
				ValuePlugin thenValuePlugin = plugins[1] as ValuePlugin;
				if (thenValuePlugin != null)
					return thenValuePlugin.SeriesType;
				// Null when slot 1 is empty or does not hold a ValuePlugin.
				return null;
			}
		}

		#endregion

		#region PluginPlugin Members

		public override void SetDefaultSources()
		{
			PluginList plugin = ChildPlugins;
			plugin.SetPlugin(0, PluginItems.LessThanOperator);

			// establish sources for the then- value based on available values...
			TypeStyles allowedStyles = plugin.GetAllowedTypeStyles(1);
			// Branch defaults depend on what slot 1 may take: numeric constants of 10.0 for both
			// when the 0x2000000000000000 style is required, Open and Close plugins otherwise,
			// green and red color plugins in the 0x40000000 case, and SetDefaultPlugin entries 0
			// and 1 as the fallback.
			if (allowedStyles.IsPartialStyleAllowed(0x0FL))
			{
				if (allowedStyles.IsStyleRequired(0x2000000000000000L))
				{ // default to real-number source...
					plugin.SetNumericPlugin(1, 10.0);
					plugin.SetNumericPlugin(2, 10.0);
				}
				else
				{ // default to integer-source
					plugin.SetPlugin(1, PluginItems.OpenValue);
					plugin.SetPlugin(2, PluginItems.CloseValue);
				}
			}
			else if (allowedStyles.IsPartialStyleAllowed(0x40000000L))
			{
				plugin.SetColorPlugin(1, System.Drawing.Color.Green);
				plugin.SetColorPlugin(2, System.Drawing.Color.Red);
			}
			else
			{
				plugin.SetDefaultPlugin(1, 0);
				plugin.SetDefaultPlugin(2, 1);
			}
		}

		/// <summary>
		/// XmlSerializer skips this property; the getter derives its value from the Then child,
		/// while the setter stores into the base.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override long InstanceStyle
		{
			get
			{
				long nResult = base.InstanceStyle;
				PluginList plugins = ChildPlugins;
				if (plugins != null)
				{
					ValuePlugin plugin = plugins[1] as ValuePlugin;
					if (plugin != null)
						nResult = plugin.InstanceStyle;
				}
				// For example, a Then child style of 0x2000000000000002 with RequiresConstant
				// false yields 0x0000000000000002.
				if (!RequiresConstant)
					nResult &= ~0x2000000000000000L;
				return nResult;
			}
			set { base.InstanceStyle = value; }
		}

		#endregion

		#region Evaluation Members

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sIfThenElseFormat; } }
		public override int TopicId { get { return 8550; } }

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList plugins = ChildPlugins;
			string strResult = string.Empty;
			// All three child texts fill TextFormat in slot order; at or beyond the level limit,
			// PSSDK.Condensed is returned.
			if (nLevel < nTotalLevels)
			{
				string subText0 = plugins.GetText(0, nLevel, nTotalLevels, true);
				string subText1 = plugins.GetText(1, nLevel, nTotalLevels, true);
				string subText2 = plugins.GetText(2, nLevel, nTotalLevels, true);
				string fmt = TextFormat;
				strResult = string.Format(fmt, subText0, subText1, subText2);
			}
			else
				strResult = PSSDK.Condensed;
			return strResult;
		}

		#endregion
	}
}
