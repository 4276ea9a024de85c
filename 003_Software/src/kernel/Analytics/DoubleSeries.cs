namespace  CydaRo.SDK
{
  using  CydaRo.SDK.Analytics;

  public static partial class PSMath
  {
    #region Comparison Methods

    // The suffix N marks the previous sample, 1 and 2 mark the previous bars.

    // IMPORTANT! These methods assume that all sample data are valid (there is no NaN checking).

    // Check if dA has dropped below dB.

    public static bool CrossBelow(double dA, double dB, double dAN, double dBN)
    {
      // Both comparisons are strict, so touching the other value does not count. For example, dAN
      // 5, dBN 4, dA 3, dB 4 gives true, but dA 4 gives false.
      return ((dAN > dBN) && (dA < dB));
    }

    // Returns -1 if dA has dropped below dB, 1 if dA has risen above dB, otherwise 0.

    public static double Cross(double dA, double dB, double dAN, double dBN)
    {
      // Any NaN makes every comparison false, so the result is 0.
      if (((dAN > dBN) && (dA < dB)))
        return -1;
      if (((dAN < dBN) && (dA > dB)))
        return 1;
      return 0;
    }

    // Check if dA has risen above dB.

    public static bool CrossAbove(double dA, double dB, double dAN, double dBN)
    {
      return ((dAN < dBN) && (dA > dB));
    }

    // Returns 1 if dx > dy, -1 if dx < dy, otherwise 0.
    public static double Split(double dx, double dy)
    {
      if (dx > dy)
        return 1;
      if (dx < dy)
        return -1;
      return 0;
    }

    // Size of a gap below the previous bar.
    public static double GapDown(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      // For example, a high of 9 under a previous low of 10 gives a gap of 1.
      if (dHigh < dLow1)
        return dLow1 - dHigh;
      return 0;
    }

    // Size of a gap to the previous bar, positive above and negative below.
    public static double Gap(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      if (dLow > dHigh1)
        return dLow - dHigh1;
      // A downward gap is negative: a high of 9 under a previous low of 10 gives -1.
      if (dHigh < dLow1)
        return dHigh - dLow1;
      return 0;
    }

    // Size of a gap above the previous bar.
    public static double GapUp(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      if (dLow > dHigh1)
        return dLow - dHigh1;
      return 0;
    }

    // Check if the bar has a higher high and no lower low.
    public static bool IsGreater(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      // The low may equal the previous low here, while IsStrictGreater requires it to be higher.
      return dHigh > dHigh1 && dLow >= dLow1;
    }

    // Check if the bar has a higher high and a higher low.
    public static bool IsStrictGreater(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      return dHigh > dHigh1 && dLow > dLow1;
    }

    // Check if the bar lies inside the previous bar.
    public static bool IsInside(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      return dHigh < dHigh1 && dLow > dLow1;
    }

    // Check if the bar has a lower low and no higher high.
    public static bool IsLess(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      return dHigh <= dHigh1 && dLow < dLow1;
    }

    // Check if the bar has a lower high and a lower low.
    public static bool IsStrictLess(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      return dHigh < dHigh1 && dLow < dLow1;
    }

    // Check if the bar engulfs the previous bar.
    public static bool IsOutside(double dHigh, double dLow, double dHigh1, double dLow1)
    {
      return dHigh > dHigh1 && dLow < dLow1;
    }

    // Check for a reversal bar after a rising (-1) or falling (1) bar.
    public static double Converge(double dOpen, double dHigh, double dLow, double dClose, double dOpen1, double dHigh1, double dLow1, double dClose1, double dHigh2, double dLow2)
    {
      // The two previous bars set the trend, rising when both high and low rose. A rising pair
      // that fails the pattern returns 0 without testing the falling branch. The close and open
      // thresholds are the 0.33 and 0.66 points given by LinearInterp over the bar's range.
      if ((dHigh1 > dHigh2) && (dLow1 > dLow2))
      { if ((dHigh > dHigh1) && (dLow > dLow1) && (dClose > dClose1) && (dClose <= LinearInterp(0.33, dLow, dHigh) && dOpen >= LinearInterp(0.66, dLow, dHigh))) return -1; }
      else if ((dHigh1 < dHigh2) && (dLow1 < dLow2) && (dHigh < dHigh1) && (dLow < dLow1) && (dClose > dClose1) && (dClose >= LinearInterp(0.66, dLow, dHigh) && dOpen <= LinearInterp(0.33, dLow, dHigh)))
        return 1;
     
      return 0;

    }

    // Check for an inside reversal bar after a rising (-1) or falling (1) bar.
    public static double ConvergeE(double dOpen, double dHigh, double dLow, double dClose, double dOpen1, double dHigh1, double dLow1, double dClose1, double dHigh2, double dLow2)
    {
      if ((dHigh1 > dHigh2) && (dLow1 > dLow2))
      { if ((dHigh < dHigh1) && (dLow > dLow1) && (dClose <= LinearInterp(0.33, dLow, dHigh) && dOpen >= LinearInterp(0.66, dLow, dHigh))) return -1; }
      else if ((dHigh1 < dHigh2) && (dLow1 < dLow2) && (dHigh < dHigh1) && (dLow > dLow1) && (dClose >= LinearInterp(0.66, dLow, dHigh) && dOpen <= LinearInterp(0.33, dLow, dHigh)))
        return 1;
     
      return 0;

    }

    // Check for a key reversal bar after a rising (-1) or falling (1) bar.
    public static double KeyReversal(double dOpen, double dHigh, double dLow, double dClose, double dOpen1, double dHigh1, double dLow1, double dClose1, double dHigh2, double dLow2)
    {
      // After a rise, the bar needs a higher high, an open above the previous close and a close
      // below the previous low. The falling case mirrors this.
      if ((dHigh1 > dHigh2) && (dLow1 > dLow2))
      { if ((dHigh > dHigh1) && (dOpen > dClose1) && (dClose < dLow1)) return -1; }
      else if ((dHigh1 < dHigh2) && (dLow1 < dLow2) && (dLow < dLow1) && (dOpen < dClose1) && (dClose > dHigh1))
        return 1;
      return 0;
    }

    // Check for a reversal bar after a rising (-1) or falling (1) bar, closing lower after a falling bar.
    public static double ConvergeC(double dOpen, double dHigh, double dLow, double dClose, double dOpen1, double dHigh1, double dLow1, double dClose1, double dHigh2, double dLow2)
    {
      // This differs from Converge only in the falling branch, which requires a close below the
      // previous close.
      if ((dHigh1 > dHigh2) && (dLow1 > dLow2))
      { if ((dHigh > dHigh1) && (dLow > dLow1) && (dClose > dClose1) && (dClose <= LinearInterp(0.33, dLow, dHigh) && dOpen >= LinearInterp(0.66, dLow, dHigh))) return -1; }
      else if ((dHigh1 < dHigh2) && (dLow1 < dLow2) && (dHigh < dHigh1) && (dLow < dLow1) && (dClose < dClose1) && (dClose >= LinearInterp(0.66, dLow, dHigh) && dOpen <= LinearInterp(0.33, dLow, dHigh)))
        return 1;

      return 0;
    }

    // Check for a close beyond the previous bar against a rising (-1) or falling (1) bar.
    public static double TrendBreak(double dClose, double dHigh, double dLow, double dClose1, double dHigh1, double dLow1, double dHigh2, double dLow2)
    {
      // After a rise, the bar needs a lower high, a lower low and a close under the previous low.
      // The falling case mirrors this.
      if ((dHigh1 > dHigh2) && (dLow1 > dLow2))
      { if ((dHigh < dHigh1) && (dLow < dLow1) && (dClose < dLow1)) return -1; }
      else if ((dHigh1 < dHigh2) && (dLow1 < dLow2) && (dHigh > dHigh1) && (dLow > dLow1) && (dClose > dHigh1))
        return 1;
      return 0;
    }

    // Returns 1 if the value reaches the upper bound, -1 if it reaches the lower bound, otherwise 0.
    public static double Band(double dValue, double dUpper, double dLower)
    {
      // Both bounds are inclusive, and the upper bound is tested first, so a value meeting both
      // returns 1.
      if (dValue >= dUpper)
        return 1;
      if (dValue <= dLower)
        return -1;
      return 0;
    }


    #endregion

  }
}
