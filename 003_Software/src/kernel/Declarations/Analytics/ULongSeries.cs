/*
 * Specialises the generic series for ulong values, routing Fill and CheckLength to the generic
 * Series helpers and supplying double, int and string conversions plus a three-way comparison.
 */
namespace CydaRo.SDK.Analytics
{
  using System;

  public class ULongSeries : Series<ulong>
  {
    #region Constructors

    public ULongSeries ()
    {
    }

    public ULongSeries (int nCapacity) : base (nCapacity)
    {
    }

    #endregion

    #region Fill routine

    public static bool Fill (ref ULongSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
    {
      return Series.Fill<ULongSeries> (ref series, evaluation, ref nLength, source, nOffset);
    }
    
    public static bool CheckLength(ref ULongSeries series, int nLength)
    {
      return Series.CheckLength<ULongSeries>(ref series, nLength);
    }

    #endregion

    #region Series overrides

    public override ulong EmptyValue
    {
      get
      {
        // 0 is also an ordinary ulong value, so an empty entry reads the same as a stored zero.
        return 0;
      }
    }

    public override double GetAsDouble (int nIndex)
    {
      // Values above 2^53 lose precision when converted to double.
      return Convert.ToDouble (this [nIndex]);
    }

    public override bool GetAsDouble (out double dValue, int nIndex)
    {
      dValue = Convert.ToDouble (this [nIndex]);
      return true;
    }

    public override int GetAsInt (int nIndex)
    {
      return Convert.ToInt32 (this [nIndex]);
    }

    public override string GetAsString (int nIndex, int nDecimalPlaces)
    {
      return Convert.ToString (this [nIndex]);
    }

    /// <summary>
    /// Returns -1, 0 or 1 from direct comparisons of the two values.
    /// </summary>
    public override int Compare (ulong x, ulong y)
    {
      if (x == y)
        return 0;
      if (x > y)
        return 1;
      return -1;
    }
    #endregion
  }
}
