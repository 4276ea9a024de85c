/*
 * Holds chart layout constants and two kinds of helper: thumb sizing and axis tick spacing. Thumb
 * sizes follow the system scroll-bar metrics, with a floor of 15 pixels. RoundSpacing snaps a
 * requested tick step onto a fixed table of 1, 2, 2.5 and 5 multiples, which the static
 * constructor builds once before any member is used.
 */
using System;
using System.Windows.Forms;

namespace CydaRo.SDK.Charting
{
    public static class ChartManager
    {
        public const int AxisTickX = 2;
        public const int AxisTickY = 2;
        /// <summary>
        /// BadBarCenter, BadIndex and BadPixel all use -1 to mean "no result". RoundSpacing
        /// compares its table lookup against BadIndex.
        /// </summary>
        public const int BadBarCenter = -1;
        public const int BadIndex = -1;
        public const int BadPixel = -1;
        /// <summary>
        /// Each Default value lies inside its Min and Max pair. For example, DefaultBarScale 3 sits
        /// between MinBarScale 1 and MaxBarScale 20.
        /// </summary>
        public const int DefaultBarPad = 1;
        public const int DefaultBarScale = 3;
        public const int DefaultBoxBars = 10;
        public const int DefaultPanePixels = 100;
        public const int DividerX = 5;
        public const int DividerY = 5;
        public const int LabelGapX = 1;
        public const int LabelGapY = 1;
        public const int LegendGapX = 2;
        public const int LegendGapY = 1;
        public const int MaxBarPad = 20;
        public const int MaxBarScale = 20;
        public const int MaxBoxBars = 500;
        public const int MaxPanePixels = 2000;
        public const int MaxPanes = 20;
        public const int MinBarPad = 0;
        public const int MinBarScale = 1;
        public const int MinBoxBars = 1;
        public const int MinPanePixels = 0;
        public const int PaneGapX = 1;
        public const int PaneGapY = 1;
        public const int ThumbOffset = 1;
        public const int SelectionHandleX = 7;
        public const int SelectionHandleY = 7;

        /// <summary>
        /// Ascending spacing table holding 1, 2, 2.5 and 5 times each power of ten from 1e-07 to
        /// 1e+12, 80 entries in all. RoundSpacing reads the neighbours of a found entry by index,
        /// so the order must stay ascending.
        /// </summary>
        static double[] pdSpacings;

        static ChartManager()
        {
            pdSpacings = new double[]
            {
                1e-07, 2e-07, 2.5e-07, 5e-07,
                1e-06, 2e-06, 2.5e-06, 5e-06,
                1e-05, 2e-05, 2.5e-05, 5e-05,
                0.0001, 0.0002, 0.00025, 0.0005,
                0.001, 0.002, 0.0025, 0.005,
                0.01, 0.02, 0.025, 0.05,
                0.1, 0.2, 0.25, 0.5,
                1.0, 2.0, 2.5, 5.0,
                10.0, 20.0, 25.0, 50.0,
                100.0, 200.0, 250.0, 500.0,
                1000.0, 2000.0, 2500.0, 5000.0,
                10000.0, 20000.0, 25000.0, 50000.0,
                100000.0, 200000.0, 250000.0, 500000.0,
                1e+06, 2e+06, 2.5e+06, 5e+06,
                1e+07, 2e+07, 2.5e+07, 5e+07,
                1e+08, 2e+08, 2.5e+08, 5e+08,
                1e+09, 2e+09, 2.5e+09, 5e+09,
                1e+10, 2e+10, 2.5e+10, 5e+10,
                1e+11, 2e+11, 2.5e+11, 5e+11,
                1e+12, 2e+12, 2.5e+12, 5e+12
            };
        }

        /// <summary>
        /// The inner thumb size is 2 pixels less than the total. With the 15-pixel floor of the
        /// total, it is never below 13.
        /// </summary>
        public static int ThumbHeight
        {
            get
            {
                return TotalThumbHeight - 2;
            }
        }

        public static int ThumbWidth
        {
            get
            {
                return TotalThumbWidth - 2;
            }
        }

        /// <summary>
        /// Math.Max keeps the total at 15 pixels or more, even when the system scroll-bar metric is
        /// smaller.
        /// </summary>
        public static int TotalThumbHeight
        {
            get
            {
                return Math.Max(15, SystemInformation.VerticalScrollBarArrowHeight);
            }
        }

        public static int TotalThumbWidth
        {
            get
            {
                return Math.Max(15, SystemInformation.VerticalScrollBarWidth);
            }
        }

        /// <summary>
        /// Snaps an axis spacing to the nearest standard step, preferring a step
        /// that divides the range evenly.
        /// </summary>
        public static double RoundSpacing(double dRange, double dSpacing)
        {
            int nIndex = PSMath.FindNearest(pdSpacings, dSpacing);

            if (nIndex != BadIndex)
            {
                double dBest = pdSpacings[nIndex];
                double dBestDiff = Math.Abs(dBest - dSpacing);
                // A step counts as even only when the range divides into an exact whole number of
                // steps, tested with exact floating-point equality. For example, range 10 with
                // step 2 gives 5 steps, which is even.
                double dSteps = dRange / dBest;
                bool bEven = (dSteps - Math.Floor(dSteps)) == 0.0;

                if (nIndex + 1 < pdSpacings.Length)
                {
                    double dNext = pdSpacings[nIndex + 1];
                    double dNextDiff = Math.Abs(dNext - dSpacing);

                    // A following entry that is closer to the request always wins. Otherwise, when
                    // the current step is uneven, the following entry is returned if it divides
                    // the range evenly, even though it is farther away. For example, range 7.5,
                    // request 2.1 and current 2.0 give 3.75 steps, which is uneven; 7.5 / 2.5 = 3,
                    // so 2.5 is returned.
                    if (dNextDiff < dBestDiff)
                    {
                        dBest = dNext;
                        dBestDiff = dNextDiff;
                    }
                    else if (!bEven)
                    {
                        dSteps = dRange / dNext;

                        if ((dSteps - Math.Floor(dSteps)) == 0.0)
                        {
                            return dNext;
                        }
                    }
                }

                // If the step is still uneven, the preceding entry is taken only when it is
                // strictly closer to the request than the best so far. bEven still describes the
                // entry found by the lookup, not a following entry that replaced it.
                if (!bEven && nIndex > 0)
                {
                    double dPrev = pdSpacings[nIndex - 1];

                    if (Math.Abs(dPrev - dSpacing) < dBestDiff)
                    {
                        return dPrev;
                    }
                }

                return dBest;
            }

            // Without a table index, the raw spacing goes to PSMath.Round with the NearestOrUp
            // style, and whatever Round writes back through ref is returned.
            PSMath.Round(ref dSpacing, 0, RoundingStyle.NearestOrUp);
            return dSpacing;
        }
    }
}
