/*
 * Produces a two-series statistic by passing both sources and a window length L to TA.RSquared on
 * each evaluation, following the same steps as the correlation plugin. Evaluate fills an x and a y
 * buffer with the same offset and length request, then makes the call. Both buffers are disposed
 * in finally. A non-positive L, a failed fill or any exception sets results.Filled to 0 and
 * returns false.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Statistics
{
	/// <summary> RSquaredValue plugin class.
    /// </summary>
    [Serializable]
    public class RSquaredValue : SourceOffsetLengthValue
	{
		public const Int64 TypeStyles = 2L;
        
		public RSquaredValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(RSquaredValue), PluginType.Value, Properties.Resources.sRSquaredValue, TypeStyles);

        /// <summary>
        /// Length, Source and Source2 in that order; Evaluate takes its sources from positions 1
        /// and 2.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.NotStatic, ValuePlugin.LengthTypes), 
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(15L)),
                new PluginListItem(PluginType.Value, PropertyCaption.Source2, PluginListItemStyle.Indented, new TypeStyles(15L))
            };



        //---- Evaluation ---------------------------------------------

        public override bool Evaluate(Evaluation evaluation)
        {
            PluginList childPlugins = this.ChildPlugins;
            EvaluationPlugin xE = childPlugins[1] as EvaluationPlugin;
            // Position 2 is the second source, paired with position 1 as x.
            EvaluationPlugin yE = childPlugins[2] as EvaluationPlugin;

            DoubleSeries results = evaluation.Results as DoubleSeries;
            bool result = false;

			DoubleSeries x = null; 
            DoubleSeries y = null; 
            try
            {
                int L = this.GetLength(evaluation);
                if (L > 0)
                {
					// Example: GetUsageLength(L) returning 30 with SeriesLength 200 gives
					// getLength = 30 - 1 + 200 = 229.
					int getLength = GetUsageLength(L) - 1 + evaluation.SeriesLength;
					int offset = this.Offset;
                    // The shared getLength variable is passed by ref to both fills, so y is
                    // requested with whatever length the fill of x left. && stops before y if x
                    // fails.
                    if (DoubleSeries.Fill(ref x, evaluation, ref getLength, xE, offset) && DoubleSeries.Fill(ref y, evaluation, ref getLength, yE, offset))
						result = TA.RSquared(ref results, x, y, L);
                    else 
                        results.Filled = 0;
                }
                else 
                    results.Filled = 0;

            }
            catch { results.Filled = 0; }
            finally 
            { 
                // Each buffer is disposed only when it was assigned, since either fill may never
                // have run.
                if (x != null) 
                    x.Dispose(); 
                if (y != null) 
                    y.Dispose();
            }

            // False unless TA.RSquared was reached and returned true.
            return result;
        }
		
        public override PluginItem Item
        {
            get { return RSquaredValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return RSquaredValue.theListItems; }
        }

        protected override string TextFormat
        { get { return Properties.Resources.sRSquaredFormat; } }
		public override int TopicId { get { return 8910; } }	

    }
}
