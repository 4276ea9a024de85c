/*
 * Specialises the generic series for int values: the static helpers pass the concrete type to the
 * generic Series routines, and the overrides supply int.MinValue as the empty marker, conversions
 * to double, int and string, and a three-way comparison.
 */
namespace CydaRo.SDK.Analytics
{
  using System;

  public class IntSeries : Series<int>
  {
    #region Constructors

    public IntSeries ()
    {
    }

    public IntSeries (int nCapacity) : base (nCapacity)
    {
    }

    #endregion

    #region Fill routine

    public static bool Fill (ref IntSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
    {
      return Series.Fill<IntSeries>(ref series, evaluation, ref nLength, source, nOffset);
    }
    
    public static bool CheckLength(ref IntSeries series, int nLength)
    {
      return Series.CheckLength<IntSeries>(ref series, nLength);
    }

    #endregion

    #region Series overrides

    public override int EmptyValue
    {
      get
      {
        return int.MinValue;
      }
    }

    /// <summary>
    /// Copies nLength values from nSourceIndex onward through source.GetAsInt, then raises Filled
    /// only if the copy went past it; e.g. Filled 4 and a copy of 3 to index 3 give Filled 6.
    /// </summary>
    public override void ConvertFrom (int nDestIndex, ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces)
    {
      int nDestEnd = nDestIndex + nLength;

      while (nDestIndex < nDestEnd)
      {
        this [nDestIndex++] = source.GetAsInt (nSourceIndex++);
      }
      if (Filled < nDestIndex)
        Filled = nDestIndex;
    }

    public override double GetAsDouble (int nIndex)
    {
      return this [nIndex];
    }

    public override bool GetAsDouble (out double dValue, int nIndex)
    {
      dValue = this [nIndex];
      // An int always converts to a double exactly, so this reports success every time.
      return true;
    }

    public override int GetAsInt (int nIndex)
    {
      return this [nIndex];
    }

    public override string GetAsString (int nIndex, int nDecimalPlaces)
    {
      return Convert.ToString (this [nIndex]);
    }

    public override int Compare (int x, int y)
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
