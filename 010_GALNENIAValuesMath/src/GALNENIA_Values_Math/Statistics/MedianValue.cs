/*
 * Produces a one-series statistic by passing a fetched source and a window length L to TA.Median
 * on each evaluation. Evaluate reads L, fetches the source shifted by Offset into a temporary
 * DoubleSeries, makes the call, and disposes the buffer in finally. A non-positive L, a failed
 * fill or an exception sets results.Filled to 0 and returns false. Otherwise TA.Median's result is
 * returned.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Statistics
{
    /// <summary> MedianValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8890; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Statistics; Groupname=GALNENIA.Values.Math.Statistics; </PRE>
    /// </summary>
    [Serializable]
    public class MedianValue : SourceOffsetLengthValue
    {
        public const Int64 TypeStyles = 2L;
        

        public MedianValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(MedianValue), PluginType.Value, Properties.Resources.sMedianValue, TypeStyles);

        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.NotStatic, ValuePlugin.LengthTypes), 
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(15L))
            };

 
        //---- Evaluation ---------------------------------------------

        public override bool Evaluate(Evaluation evaluation)
        {
            PluginList childPlugins = this.ChildPlugins;
            // Only the child at position 1 is read as the source; the window comes from GetLength.
            EvaluationPlugin xE = childPlugins[1] as EvaluationPlugin;
            DoubleSeries results = evaluation.Results as DoubleSeries;
            bool result = false;

            DoubleSeries x = null;
            try
            {
                int L = this.GetLength(evaluation);
                // Zero or a negative length skips fetching and sets Filled to 0.
                if (L > 0)
                {
                    // Example: for GetUsageLength(L) returning 10 and SeriesLength 50, getLength =
                    // 10 - 1 + 50 = 59.
                    int getLength = GetUsageLength(L) - 1 + evaluation.SeriesLength;

                    // Offset is read from the property at fill time, so the fetched data is
                    // shifted before TA.Median sees it.
                    if (DoubleSeries.Fill(ref x, evaluation, ref getLength, xE, this.Offset))
                        result = TA.Median(ref results, x, L);
                    else
                        results.Filled = 0;
                }
                else 
                    results.Filled = 0;

            }
            catch { results.Filled = 0; }
            finally 
            { 
                // x can still be null here when GetLength threw or L was not positive.
                if (x != null) 
                    x.Dispose(); 
            }

            return result;
        }
		
        public override PluginItem Item
        {
            get { return MedianValue.TheItem; }
        }
        public override PluginListItem[] ListItems
        {
            get { return MedianValue.theListItems; }
        }

        protected override string TextFormat
        { get { return Properties.Resources.sMedianFormat; } }
		public override int TopicId { get { return 8890; } }	
    }
}
