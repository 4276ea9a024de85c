using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using A;

namespace GALNENIA.Values.Math.Statistics
{
	/// <summary>
	/// Plugin for Dispersion indicator
	/// </summary>

	[Serializable]
	public class DispersionValue : SourceOffsetLengthValue
	{
		/// <summary>
		/// The types of this plugin
		/// </summary>
		public const long Types = 2L;

		/// <summary>
		/// The plugin item
		/// </summary>
		static public readonly PluginItem TypeItem = new PluginItem(
			typeof(DispersionValue), PluginType.Value,
			Properties.Resources.sDispersionValue, Types);


		/// <summary>
		/// Plugin item properties
		/// </summary>
		static readonly PluginListItem[] PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Length, 0, ValuePlugin.LengthTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.Source, 0, new TypeStyles(15L)),
			};


		/// <summary>
		/// Evaluate the Dispersion
		/// </summary>
		/// <param name="evaluation">The evaluation</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>
		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList list = ChildPlugins;
			// Child 1 is the Source item; child 0 is the Length item in ListItems.
			EvaluationPlugin plugin = list[1] as EvaluationPlugin;
			DoubleSeries destination = evaluation.Results as DoubleSeries;
			bool bSeriesActual = false;
			// The source series
			DoubleSeries source = null;
			try
			{
				int nLength = GetLength(evaluation);
				// A length of zero or less gives an empty result and false, without filling the
				// source.
				if (nLength > 0)
				{
					// If GetUsageLength(20) returns 20 and SeriesLength is 100, nIndex is 20 - 1 +
					// 100 = 119.
					int nIndex = GetUsageLength(nLength)-1 + evaluation.SeriesLength;
					if (DoubleSeries.Fill(ref source, evaluation, ref nIndex, plugin, Offset))
					{
						bSeriesActual = TA.Dispersion(ref destination, source, nLength);
					}
					else
					{
						destination.Filled = 0;
					}
				}
				else
				{
					destination.Filled = 0;
				}
			}
			catch
			{
				// An exception from the length, the fill or TA.Dispersion leaves an empty result
				// and returns false.
				destination.Filled = 0;
			}
			finally
			{
				// Disposed on every path, including after an exception.
				if (source != null)
					source.Dispose();
			}
			return bSeriesActual;
		}

		/// <summary>
		/// The plugin item
		/// </summary>
		public override PluginItem Item { get { return TypeItem; } }

		/// <summary>
		/// Get the plugin type-specific list items
		/// </summary>
		public override PluginListItem[] ListItems
		{
			get { return PluginListItems; }
		}

		/// <summary>
		/// Get the text format for this plugin type
		/// </summary>
		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sDispersionFormat;
			}
		}

		/// <summary>
		/// Get the help topic for this plugin type
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8830;
			}
		}
	}

}
