/*
 * Inverts a boolean condition series, as a plugin value. Evaluate fills the single Condition child
 * (slot 0) into a temporary BoolSeries with no offset, passes it to TA.Not, and disposes it, while
 * SeriesType reports BoolSeries. GetText wraps the condition's text in the Not format, and
 * SetDefaultSources seeds the condition with a less-than operator.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;


namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// The not operator is a logical operator that evaluates the source series
	/// according to a simple rule: 'True' becomes 'False', 'False' becomes 'True'.
	/// </summary>
	[Serializable]
	public class NotOperator : SourceValue
	{
		/// <summary>
		/// Serves both as the item's style and as the only type style the Condition slot accepts.
		/// </summary>
		public const long LogicalStyleId = 0x08000000;
		public static readonly PluginItem ItemInit = new PluginItem(typeof(NotOperator), PluginType.Value, Properties.Resources.sNotOperator, LogicalStyleId);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
		{
			new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.Required, new TypeStyles(LogicalStyleId))
		};

		public override bool Evaluate(CydaRo.SDK.Analytics.Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			EvaluationPlugin sourcePlugin = plugins[0] as EvaluationPlugin;

			BoolSeries resultSeries = evaluation.Results as BoolSeries;
			BoolSeries sourceSeries = null;
			bool bResult = false;
			try
			{
				// UsageLength minus one plus the evaluation range sets how many condition points
				// are filled; offset 0 keeps source and result aligned.
				int nDefineLength = UsageLength - 1 + evaluation.SeriesLength;
				if (BoolSeries.Fill(ref sourceSeries, evaluation, ref nDefineLength, sourcePlugin, 0))
					bResult = TA.Not(ref resultSeries, sourceSeries);
				else
					resultSeries.Filled = 0;
			}
			catch
			{
				// bResult stays false here, and the result is emptied so that no stale values
				// remain.
				resultSeries.Filled = 0;		// ensure result length is zero
			}
			finally
			{
				if (sourceSeries != null) sourceSeries.Dispose();
			}
			return bResult;
		}

		#region SourceValue Members

		public override System.Type SeriesType
		{
			get { return typeof(BoolSeries); }
		}

		#endregion

		#region Evaluation Members

		public override PluginItem Item
		{
			get { return ItemInit; }
		}
		public override PluginListItem[] ListItems
		{
			get { return ListItemsInit; }
		}
		protected override string TextFormat
		{
			get { return Properties.Resources.sNotFormat; }
		}
		public override int TopicId
		{
			get { return 8600; }
		}

		/// <summary>
		/// Below the total level depth, the condition's text is formatted into TextFormat; at or
		/// beyond it, the shared PSSDK.Condensed text is returned instead.
		/// </summary>
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList plugins = ChildPlugins;
			string strText = string.Empty;
			if (nLevel < nTotalLevels)
			{
				string sourceText = plugins.GetText(0, nLevel, nTotalLevels, true);
				string fmt = this.TextFormat;
				strText = string.Format(fmt, sourceText);
			}
			else
				strText = PSSDK.Condensed;
			return strText;
		}

		#endregion

		#region PluginPlugin Members

		public override void SetDefaultSources()
		{
			PluginList plugins = ChildPlugins;
			// Without this default, the required Condition slot would start empty.
			plugins.SetPlugin(0, PluginItems.LessThanOperator);
		}

		#endregion
	}
}
