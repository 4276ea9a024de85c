/*
 * Holds unsigned 16-bit values in the generic series, with zero as the empty value and a three-way
 * comparison for ordering. Reads widen each element to a double, int or string, and CheckLength
 * and Fill forward to the generic Series helpers typed to this class.
 */
namespace CydaRo.SDK.Analytics
{
    using CydaRo.SDK;
    using System;

    public class UShortSeries : Series<ushort>
    {
        public UShortSeries()
        {
        }

        public UShortSeries(int nCapacity) : base(nCapacity)
        {
        }

        public static bool CheckLength(ref UShortSeries series, int nLength)
        {
            return Series.CheckLength<UShortSeries>(ref series, nLength);
        }

        public override int Compare(ushort x, ushort y)
        {
            if (x == y)
            {
                return 0;
            }
            // Reached only when x and y differ, so x <= y means x is smaller: Compare(3, 7) gives
            // -1 and Compare(7, 3) gives 1.
            if (x <= y)
            {
                return -1;
            }
            return 1;
        }

        public override ushort EmptyValue
        {
            get
            {
                return 0;
            }
        }

        public new static bool Fill(ref UShortSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
        {
            return Series.Fill<UShortSeries>(ref series, evaluation, ref nLength, source, nOffset);
        }

        public override double GetAsDouble(int nIndex)
        {
            return Convert.ToDouble(this[nIndex]);
        }

        public override bool GetAsDouble(out double dValue, int nIndex)
        {
            dValue = Convert.ToDouble(this[nIndex]);
            // A ushort always converts to a finite double, so there is no NaN case to report.
            return true;
        }

        public override int GetAsInt(int nIndex)
        {
            return Convert.ToInt32(this[nIndex]);
        }

        public override string GetAsString(int nIndex, int nDecimalPlaces)
        {
            // nDecimalPlaces is not used, and the whole number prints as it is.
            return Convert.ToString(this[nIndex]);
        }
    }
}
