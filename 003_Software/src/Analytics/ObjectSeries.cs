/*
 * Stores arbitrary object values in the generic series and turns each element into a double, int
 * or string through System.Convert when it is read. CheckLength and Fill forward to the generic
 * Series helpers, typed to this class.
 */
namespace CydaRo.SDK.Analytics
{
    using CydaRo.SDK;
    using System;

    public class ObjectSeries : Series<object>
    {
        public ObjectSeries()
        {
        }

        public ObjectSeries(int nCapacity) : base(nCapacity)
        {
        }

        public static bool CheckLength(ref ObjectSeries series, int nLength)
        {
            // The series is passed by reference so the generic helper can assign a different
            // instance to the caller's variable.
            return Series.CheckLength<ObjectSeries>(ref series, nLength);
        }

        public override int Compare(object x, object y)
        {
            // Every pair of elements compares equal.
            return 0;
        }

        public override object EmptyValue
        {
            get
            {
                return null;
            }
        }

        public new static bool Fill(ref ObjectSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
        {
            return Series.Fill<ObjectSeries>(ref series, evaluation, ref nLength, source, nOffset);
        }

        public override double GetAsDouble(int nIndex)
        {
            return Convert.ToDouble(this[nIndex]);
        }

        public override bool GetAsDouble(out double dValue, int nIndex)
        {
            dValue = Convert.ToDouble(this[nIndex]);
            // Returns false only when the converted value is NaN.
            return !double.IsNaN(dValue);
        }

        public override int GetAsInt(int nIndex)
        {
            return Convert.ToInt32(this[nIndex]);
        }

        public override string GetAsString(int nIndex, int nDecimalPlaces)
        {
            return Convert.ToString(this[nIndex]);
        }
    }
}
