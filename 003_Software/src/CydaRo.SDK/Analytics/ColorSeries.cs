/*
 * Holds a series of System.Drawing.Color values on top of Series<Color>; length checks and filling
 * are handed to the generic Series helpers, while this class supplies the colour ordering, the
 * text form and the empty value.
 */
namespace CydaRo.SDK.Analytics
{
    using CydaRo.SDK;
    using System;
    using System.Drawing;

    public class ColorSeries : Series<Color>
    {
        public ColorSeries()
        {
        }

        public ColorSeries(int nCapacity) : base(nCapacity)
        {
        }

        public static bool CheckLength(ref ColorSeries series, int nLength)
        {
            return Series.CheckLength<ColorSeries>(ref series, nLength);
        }

        /// <summary>
        /// Orders channel by channel: red first, then green, blue and alpha only on ties, so (R10,
        /// G200) sorts before (R11, G0) because red alone decides.
        /// </summary>
        public override int Compare(Color x, Color y)
        {
            int num = x.R.CompareTo(y.R);
            if (num == 0)
            {
                num = x.G.CompareTo(y.G);
                if (num == 0)
                {
                    num = x.B.CompareTo(y.B);
                    if (num == 0)
                    {
                        num = x.A.CompareTo(y.A);
                    }
                }
            }
            return num;
        }

        public static bool Fill(ref ColorSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
        {
            return Series.Fill<ColorSeries>(ref series, evaluation, ref nLength, source, nOffset);
        }

        /// <summary>
        /// nDecimalPlaces plays no part for colours; the text comes from Convert.ToString on the
        /// stored Color.
        /// </summary>
        public override string GetAsString(int nIndex, int nDecimalPlaces)
        {
            return Convert.ToString(this[nIndex]);
        }

        public override Color EmptyValue
        {
            get
            {
                return Color.Empty;
            }
        }
    }
}
