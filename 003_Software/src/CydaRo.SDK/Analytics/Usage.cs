/*
 * Records what an evaluation needs from its data sources: a deduplicated list of symbol and
 * interval pairs, each with bar counts and style flags, plus counts of evaluation values and
 * results. Sources come in through AddSource, which reuses an existing entry when the symbol
 * reference and the interval compare equal, and the first source added becomes the default. Most
 * per-source methods take an index where -1 stands for that default, resolved by GetSource, and
 * they do nothing or return zero or None when the index does not resolve. Add folds another Usage
 * into this one, raising bar and result counts to the larger value rather than summing them.
 */
namespace CydaRo.SDK.Analytics
{
    using System;

    public class Usage
    {
        public const int DefaultIndex = -1;
        private Interval m_DefaultInterval;
        private Evaluation m_Evaluation;
        private int m_EvaluationValues;
        /// <summary>
        /// Stays -1 until the first source is added; AddSource then sets it to 0.
        /// </summary>
        private int m_nDefaultSource = -1;
        private int m_nSelfResults;
        private int m_TotalResults;
        /// <summary>
        /// Added to the other usage's MaxBars in Add when working out how many bars a source must
        /// request.
        /// </summary>
        private int m_VisibleBars = 1;
        private PSList<SourceUsage> m_Sources = new PSList<SourceUsage>();

        /// <summary>
        /// The DefaultInterval setter runs first, so an empty interval throws before any source
        /// exists; AddSource then creates source 0 and makes it the default.
        /// </summary>
        public Usage(ISymbol symbol, Interval defaultInterval, Evaluation evaluation)
        {
            this.DefaultInterval = defaultInterval;
            this.m_Evaluation = evaluation;
            this.AddSource(symbol, defaultInterval);
        }

        /// <summary>
        /// Copies the parent's default index before re-adding its sources, so AddSource keeps that
        /// index instead of resetting it to 0. Only symbol and interval are carried over: styles,
        /// bar counts, result counts and VisibleBars start fresh.
        /// </summary>
        public Usage(Usage parent)
        {
            this.DefaultInterval = parent.DefaultInterval;
            this.m_nDefaultSource = parent.DefaultSource;
            this.m_Evaluation = parent.Evaluation;
            int count = parent.m_Sources.Count;
            for (int i = 0; i < count; i++)
            {
                SourceUsage usage = parent.m_Sources[i];
                this.AddSource(usage.Symbol, usage.Interval);
            }
        }

        public Interval DefaultInterval
        {
            get
            {
                return this.m_DefaultInterval;
            }
            set
            {
                if (value.IsEmpty)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                }
                this.m_DefaultInterval = value;
            }
        }

        public int DefaultSource
        {
            get
            {
                return this.m_nDefaultSource;
            }
            set
            {
                // Accepts -1 or an existing index; with three sources, -1 and 0 to 2 are stored
                // and anything else throws.
                if ((value == -1) || ((value >= 0) && (value < this.SourceCount)))
                {
                    this.m_nDefaultSource = value;
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                }
            }
        }

        public ISymbol DefaultSymbol
        {
            get
            {
                if (this.m_nDefaultSource != -1)
                {
                    return this.m_Sources[this.m_nDefaultSource].Symbol;
                }
                return null;
            }
            // Renames by symbol reference: every source holding the default source's symbol gets
            // the new one, whatever its interval. Throws when there is no default source.
            set
            {
                if (this.m_nDefaultSource == -1)
                {
                    throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
                }
                ISymbol symbol = this.m_Sources[this.m_nDefaultSource].Symbol;
                int count = this.m_Sources.Count;
                for (int i = 0; i < count; i++)
                {
                    SourceUsage usage = this.m_Sources[i];
                    if (usage.Symbol == symbol)
                    {
                        usage.Symbol = value;
                    }
                }
            }
        }

        public Evaluation Evaluation
        {
            get
            {
                return this.m_Evaluation;
            }
            set
            {
                this.m_Evaluation = value;
            }
        }

        public int EvaluationValues
        {
            get
            {
                return this.m_EvaluationValues;
            }
            set
            {
                this.m_EvaluationValues = value;
            }
        }

        /// <summary>
        /// Write-only and only ever raises the value: with a current value of 10, assigning 7 keeps
        /// 10 and assigning 12 stores 12. MaxTotalResults below works the same way.
        /// </summary>
        public int MaxEvaluationValues
        {
            set
            {
                if (this.m_EvaluationValues < value)
                {
                    this.m_EvaluationValues = value;
                }
            }
        }

        public int MaxTotalResults
        {
            set
            {
                if (this.m_TotalResults < value)
                {
                    this.m_TotalResults = value;
                }
            }
        }

        public int SelfResults
        {
            get
            {
                return this.m_nSelfResults;
            }
            set
            {
                this.m_nSelfResults = value;
            }
        }

        public int SourceCount
        {
            get
            {
                return this.m_Sources.Count;
            }
        }

        public PSList<SourceUsage> Sources
        {
            get
            {
                return this.m_Sources;
            }
        }

        public int TotalResults
        {
            get
            {
                return this.m_TotalResults;
            }
            set
            {
                this.m_TotalResults = value;
            }
        }

        /// <summary>
        /// True as soon as any source has the DateTime style flag; false when there are no sources.
        /// </summary>
        public bool UsesFundamentals
        {
            get
            {
                int count = this.m_Sources.Count;
                for (int i = 0; i < count; i++)
                {
                    SourceUsage usage = this.m_Sources[i];
                    if (usage.IsStyle(UsageStyle.DateTime))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool UsesQuotes
        {
            get
            {
                int count = this.m_Sources.Count;
                for (int i = 0; i < count; i++)
                {
                    SourceUsage usage = this.m_Sources[i];
                    if (usage.IsStyle(UsageStyle.Quotes))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public int VisibleBars
        {
            get
            {
                return this.m_VisibleBars;
            }
            set
            {
                this.m_VisibleBars = value;
            }
        }

        /// <summary>
        /// The other's source 0 is always merged into this source 0 without matching, so this
        /// instance must already hold a source; the remaining sources are matched or added through
        /// AddSource. Per source, style flags are ORed, MaxBars takes the larger value, and
        /// RequestBars rises to at least the other's MaxBars plus this VisibleBars. With MaxBars
        /// 20, RequestBars 15 and VisibleBars 1, the target is max(15, 21) = 21.
        /// </summary>
        public void Add(Usage other)
        {
            int num;
            int num2;
            int count = other.m_Sources.Count;
            for (int i = 0; i < count; i++)
            {
                SourceUsage usage = other.m_Sources[i];
                if (i > 0)
                {
                    ISymbol symbol = usage.Symbol;
                    num = this.AddSource(symbol, usage.Interval);
                }
                else
                {
                    num = 0;
                }
                this.m_Sources[num].SetStyle(usage.Style, true);
                num2 = usage.MaxBars;
                if (this.m_Sources[num].MaxBars < num2)
                {
                    this.m_Sources[num].MaxBars = num2;
                }
                int a = Math.Max(usage.RequestBars, num2 + this.m_VisibleBars);
                if (this.m_Sources[num].RequestBars < a)
                {
                    this.m_Sources[num].RequestBars = a;
                }
            }
            this.MaxEvaluationValues = other.EvaluationValues;
            // Whichever is larger of the other's self and total results is the value that can
            // raise this total.
            this.MaxTotalResults = Math.Max(other.SelfResults, other.TotalResults);
        }

        /// <summary>
        /// Unlike AddOverlapMaxBars, adds the full count; a zero or negative count, or an unknown
        /// source, changes nothing.
        /// </summary>
        public void AddMaxBars(int nSource, int nMaxBars)
        {
            if (nMaxBars > 0)
            {
                SourceUsage source = this.GetSource(nSource);
                if (source != null)
                {
                    source.MaxBars += nMaxBars;
                }
            }
        }

        /// <summary>
        /// Joins a new window onto the existing one so that they share one bar: 10 existing bars
        /// plus 5 give 14, while a source with no bars simply takes 5. Non-positive counts and
        /// unknown sources are ignored.
        /// </summary>
        public void AddOverlapMaxBars(int nSource, int nMaxBars)
        {
            if (nMaxBars > 0)
            {
                SourceUsage source = this.GetSource(nSource);
                if (source != null)
                {
                    int num2 = source.MaxBars;
                    if (num2 > 0)
                    {
                        num2 = (num2 + nMaxBars) - 1;
                    }
                    else
                    {
                        num2 = nMaxBars;
                    }
                    source.MaxBars = num2;
                }
            }
        }

        /// <summary>
        /// Linear search by symbol reference and interval comparison; a match returns its index and
        /// adds nothing, so calling twice with the same pair yields the same index.
        /// </summary>
        public int AddSource(ISymbol symbol, Interval interval)
        {
            int count = this.m_Sources.Count;
            for (int i = 0; i < count; i++)
            {
                SourceUsage usage = this.m_Sources[i];
                if ((usage.Symbol == symbol) && (usage.Interval.CompareTo(interval) == 0))
                {
                    return i;
                }
            }
            this.m_Sources.Add(new SourceUsage(symbol, interval));
            if (this.m_nDefaultSource == -1)
            {
                this.m_nDefaultSource = 0;
            }
            return (this.m_Sources.Count - 1);
        }

        public void AddTotalResults(int nResults)
        {
            this.m_TotalResults += nResults;
        }

        /// <summary>
        /// Keeps the sources themselves, the default index, VisibleBars and Evaluation; only each
        /// source's own state and the three counters are reset.
        /// </summary>
        public void Clear()
        {
            int count = this.m_Sources.Count;
            for (int i = 0; i < count; i++)
            {
                SourceUsage usage = this.m_Sources[i];
                usage.Clear();
            }
            this.m_EvaluationValues = 0;
            this.m_nSelfResults = 0;
            this.m_TotalResults = 0;
        }

        public int GetMaxBars(int nSource)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                return source.MaxBars;
            }
            return 0;
        }

        /// <summary>
        /// -1 maps to the default source; an index outside the list, or -1 when no default exists,
        /// yields null.
        /// </summary>
        public SourceUsage GetSource(int nSource)
        {
            if (nSource == -1)
            {
                nSource = this.m_nDefaultSource;
            }
            if ((nSource >= 0) && (nSource < this.SourceCount))
            {
                return this.m_Sources[nSource];
            }
            return null;
        }

        public SourceUsage GetSource(ISymbol symbol, Interval interval)
        {
            int sourceIndex = this.GetSourceIndex(symbol, interval);
            if (sourceIndex >= 0)
            {
                return this.m_Sources[sourceIndex];
            }
            return null;
        }

        /// <summary>
        /// Fills gaps from the default source. A null symbol with default interval units returns
        /// the default index at once; otherwise a null symbol or an interval in default units is
        /// replaced by the default source's value before the search. Without a default source the
        /// arguments are searched as given, and -1 comes back when nothing matches.
        /// </summary>
        public int GetSourceIndex(ISymbol symbol, Interval interval)
        {
            if (this.m_nDefaultSource != -1)
            {
                if (symbol == null)
                {
                    if (interval.Units == IntervalUnits.Default)
                    {
                        return this.m_nDefaultSource;
                    }
                    symbol = this.m_Sources[this.m_nDefaultSource].Symbol;
                }
                if (interval.Units == IntervalUnits.Default)
                {
                    interval = this.m_Sources[this.m_nDefaultSource].Interval;
                }
            }
            int count = this.m_Sources.Count;
            for (int i = 0; i < count; i++)
            {
                SourceUsage usage = this.m_Sources[i];
                if ((usage.Symbol == symbol) && (usage.Interval.CompareTo(interval) == 0))
                {
                    return i;
                }
            }
            return -1;
        }

        public UsageStyle GetStyle(int nSource)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                return source.Style;
            }
            return UsageStyle.None;
        }

        public void SetMaxBars(int nSource, int nMaxBars)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                source.MaxBars = nMaxBars;
            }
        }

        public void SetStyle(int nSource, UsageStyle style, bool bOn)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                source.SetStyle(style, bOn);
            }
        }

        /// <summary>
        /// Replaces the whole style, whereas the three-argument overload turns chosen flags on or
        /// off.
        /// </summary>
        public void SetStyle(int nSource, UsageStyle style)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                source.Style = style;
            }
        }

        /// <summary>
        /// The result counts are written only when the source resolves; an unknown index changes
        /// nothing at all.
        /// </summary>
        public void SetUsage(int nSource, UsageStyle style, int nMaxBars, int nSelfResults, int nTotalResults)
        {
            SourceUsage source = this.GetSource(nSource);
            if (source != null)
            {
                source.Style = style;
                source.MaxBars = nMaxBars;
                this.m_nSelfResults = nSelfResults;
                this.m_TotalResults = nTotalResults;
            }
        }
    }
}
