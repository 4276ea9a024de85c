/*
 * Specializes the generic series for 16-bit integers by supplying the comparison, the empty marker
 * and conversions to double, int and string. The static CheckLength and Fill helpers only forward
 * to the shared Series generics, with ShortSeries as the type argument.
 */
using System;

namespace CydaRo.SDK.Analytics
{
    public class ShortSeries : Series<Int16>
    {
        public ShortSeries()
            : base()
        { }

        public ShortSeries(int nCapacity)
            : base(nCapacity)
        { }

        public static bool CheckLength(ref ShortSeries series, int nLength)
        {
            return Series.CheckLength<ShortSeries>(ref series, nLength);
        }

        /// <summary>
        /// Returns -1, 0 or 1, comparing by value; for example, Compare(3, 7) gives -1.
        /// </summary>
        public override int Compare(Int16 x, Int16 y)
        {
            if (x == y)
                return 0;

            return x > y ? 1 : -1;
        }

        public override Int16 EmptyValue
        {
            // Int16.MinValue (-32768) is used as the marker for an empty slot.
            get { return Int16.MinValue; }
        }

        public static bool Fill(ref ShortSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
        {
            return Series.Fill<ShortSeries>(ref series, evaluation, ref nLength, source, nOffset);
        }

        public override double GetAsDouble(int nIndex)
        {
            return this[nIndex];
        }

        /// <summary>
        /// The result is always true, because every Int16 converts exactly to a double.
        /// </summary>
        public override bool GetAsDouble(out double dValue, int nIndex)
        {
            dValue = this[nIndex];
            return true;
        }

        public override int GetAsInt(int nIndex)
        {
            return this[nIndex];
        }

        public override string GetAsString(int nIndex, int nDecimalPlaces)
        {
            // nDecimalPlaces has no effect here, since an integer has no fractional digits to
            // format.
            return System.Convert.ToString(this[nIndex]);
        }
    }
}
