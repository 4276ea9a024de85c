/*
 * Runs a caller-supplied function over aligned positions of one or more double series and writes
 * one output per position into a result series, where index 0 is the newest sample and larger
 * indexes are older. Every overload takes the same path. It first works out how many positions
 * have all the older samples they need, then sizes the result through CheckLength. It then loops,
 * giving a missing-value output instead of calling the function whenever any input is NaN. In
 * finally it sets result.Filled to the number of positions reached. The bar overloads slide a
 * window forward, so each sample is read only once, and every overload returns true only when at
 * least one position was processed.
 */
using System;

namespace  CydaRo.SDK
{
  using  CydaRo.SDK.Analytics;

  public static partial class PSMath
  {

    #region Synchronization/Period/Masking Methods

    // Synchronize series x with series y in descending order of time
    // (i.e. time series index 0 is most recent)
            

    public static bool Synchronize (ref DoubleSeries result, DoubleSeries series, int nOffset, PairFunc<double> func)
    {
      // The older sample sits nOffset positions later, so the last usable index is Filled - 1 -
      // nOffset; e.g. Filled 10 and nOffset 3 give 7 results, the last pairing series[6] with
      // series[9].
      int nLength = series.Filled - nOffset;
      // When CheckLength reports false, the method returns false before any element is written.
      if (DoubleSeries.CheckLength (ref result, nLength) == false)
        return false;

      // Declared outside the loop so finally can record how far the loop got.
      int i = 0;

      try
      {
        for (; i < nLength; i++)
        {
          double dx = series [i];
          double dx0 = series [i + nOffset];


          if ((double.IsNaN(dx) == false) && (double.IsNaN(dx0) == false))
          {
            // Arguments follow PairFunc order: the current sample first, then the older one.
            result [i] = func (dx, dx0);
          }
          else
          {
            // A NaN on either side yields NaN without calling func, so gaps carry into the output.
            result [i] = double.NaN;
          }
        }
      }
      catch
      {
      }
      finally
      {
        // Runs after a normal finish and after a swallowed exception alike, so Filled equals the
        // count of positions actually processed and earlier entries stay.
        result.Filled = i;
      }

      // Also false when the loop ran zero times, e.g. when nOffset is at least Filled.
      return i > 0;
    }


    // Synchronize series x with series y in descending order of time
    // (i.e. time series index 0 is most recent)

    public static bool Synchronize (ref BoolSeries result, DoubleSeries seriesA, DoubleSeries seriesB, int nOffset, CrossFunc<bool> func)
    {
      // Both series must hold the older sample, so the shorter one bounds the run; e.g. Filled 8
      // and 12 with nOffset 1 give 7 positions.
      int nLength = Math.Min (seriesA.Filled, seriesB.Filled) - nOffset;
      if (BoolSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        for (; i < nLength; i++)
        {
          double dxAA = seriesA [i];
          double dxAO = seriesA [i + nOffset];
          double dxBA = seriesB [i];
          double dxBO = seriesB [i + nOffset];


          if ((double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false))
          {
            // Arguments map to CrossFunc as (A now, B now, A older, B older), the order CrossAbove
            // and CrossBelow take.
            result [i] = func (dxAA, dxBA, dxAO, dxBO);
          }
          else
          {
            // A bool result has no NaN, so a missing input reports false.
            result [i] = false;
          }
        }
      }
      catch
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }



    // Synchronize series x with series y in descending order of time
    // (i.e. time series index 0 is most recent)

    public static bool Synchronize (ref DoubleSeries result, DoubleSeries seriesA, DoubleSeries seriesB, int nOffset, CrossFunc<double> func)
    {
      int nLength = Math.Min (seriesA.Filled, seriesB.Filled) - nOffset;
      if (DoubleSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        for (; i < nLength; i++)
        {
          double dxAA = seriesA [i];
          double dxAO = seriesA [i + nOffset];
          double dxBA = seriesB [i];
          double dxBO = seriesB [i + nOffset];


          if ((double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false))
          {
            result [i] = func (dxAA, dxBA, dxAO, dxBO);
          }
          else
          {
            // Same as the bool overload except that missing inputs are marked with NaN.
            result[i] = double.NaN;
          }
        }
      }
      catch
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }


    /// <summary>
    /// Compares each bar with the next older bar of the same highs and lows series, feeding BarFunc
    /// as (high, low, high1, low1).
    /// </summary>
    public static bool Synchronize (ref BoolSeries result, DoubleSeries highs, DoubleSeries lows, BarFunc<bool> func)
    {
      // One position is lost because each bar needs its neighbour at i + 1; Filled 5 and 5 give 4
      // results.
      int nLength = Math.Min (highs.Filled, lows.Filled) - 1;
      if (BoolSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        double dxAA;
        // Primes the window with bar 0 so each step reads only the new older bar.
        double dxAO = highs [0];
        double dxBA;
        double dxBO = lows [0];
        

        for (; i < nLength; i++)
        {
          // The older value of the previous step becomes the current one; at i = 0 this gives dxAA
          // = highs[0] and dxAO = highs[1].
          dxAA = dxAO;
          dxAO = highs [i + 1];
          dxBA = dxBO;
          dxBO = lows [i + 1];
          if ((double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false))
          {
            result [i] = func (dxAA, dxBA, dxAO, dxBO);
          }
          else
          {
            result [i] = false;
          }
        }
      }
      catch (Exception )
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }

    // Synchronize series x with series y in descending order of time
    // (i.e. time series index 0 is most recent)

    public static bool Synchronize (ref DoubleSeries result, DoubleSeries highs, DoubleSeries lows, BarFunc<double> func)
    {
      int nLength = Math.Min (highs.Filled, lows.Filled) - 1;
      if (DoubleSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        double dxAA;
        double dxAO = highs [0];
        double dxBA;
        double dxBO = lows [0];

        for (; i < nLength; i++)
        {
          dxAA = dxAO;
          dxAO = highs [i + 1];
          dxBA = dxBO;
          dxBO = lows [i + 1];
          if ((double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false))
          {
            result [i] = func (dxAA, dxBA, dxAO, dxBO);
          }
          else
          {
            result [i] = double.NaN;
          }
        }
      }
      catch (Exception )
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }


    /// <summary>
    /// Three-bar window for ThreeBarFunc: closes are read at i and i + 1, highs and lows at i, i +
    /// 1 and i + 2.
    /// </summary>
    public static bool Synchronize (ref DoubleSeries result, DoubleSeries closes, DoubleSeries highs, DoubleSeries lows, ThreeBarFunc func)
    {
      // Two positions are lost for the second older bar; e.g. all series at Filled 6 give 4
      // results, the last reading highs[5].
      int nLength = PSMath.Min (closes.Filled, highs.Filled, lows.Filled) - 2;
      if (DoubleSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        double dxAA;
        double dxAO = closes [0];
        double dxBA;
        double dxBO = highs [0];
        // Pre-read so the first step finds highs[1] in dxBO and loads highs[2] into dxBO2.
        double dxBO2 = highs [0 + 1];

        double dxCA;
        double dxCO = lows [0];
        double dxCO2 = lows [0 + 1];


        for (; i < nLength; i++)
        {
          dxAA = dxAO;
          dxAO = closes [i + 1];
          dxBA = dxBO;
          dxBO = dxBO2;
          dxBO2 = highs [i + 2];
          dxCA = dxCO;
          dxCO = dxCO2;
          dxCO2 = lows [i + 2];
          if ((double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxCA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false) && (double.IsNaN(dxCO) == false) && (double.IsNaN(dxBO2) == false) && (double.IsNaN(dxCO2) == false))
          {
            // Argument order: close, high, low of bar i, the same three of bar i + 1, then high
            // and low of bar i + 2.
            result [i] = func (dxAA, dxBA, dxCA, dxAO, dxBO, dxCO, dxBO2, dxCO2);
          }
          else
          {
            result [i] = double.NaN;
          }
        }
      }
      catch 
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }


    // Synchronize series x with series y in descending order of time
    // (i.e. time series index 0 is most recent)

    public static bool Synchronize (ref DoubleSeries result, DoubleSeries opens, DoubleSeries highs, DoubleSeries lows, DoubleSeries closes, OhlcBarFunc func)
    {
      // Same window as the three-bar overload with opens added at i and i + 1; opens also count
      // toward the shortest length.
      int nLength = PSMath.Min (closes.Filled, highs.Filled, lows.Filled, opens.Filled) - 2;
      if (DoubleSeries.CheckLength (ref result, nLength) == false)
        return false;

      int i = 0;

      try
      {
        double dxAA;
        double dxAO = closes [0];
        double dxBA;
        double dxBO = highs [0];
        double dxBO2 = highs [0 + 1];

        double dxCA;
        double dxCO = lows [0];
        double dxCO2 = lows [0 + 1];

        double dxDA;
        double dxDO = opens [0];

        for (; i < nLength; i++)
        {
          dxAA = dxAO;
          dxAO = closes [i + 1];
          dxBA = dxBO;
          dxBO = dxBO2;
          dxBO2 = highs [i + 2];
          dxCA = dxCO;
          dxCO = dxCO2;
          dxCO2 = lows [i + 2];
          dxDA = dxDO;
          dxDO = opens [i + 1];

          if ((double.IsNaN(dxDA) == false) && (double.IsNaN(dxAA) == false) && (double.IsNaN(dxBA) == false) && (double.IsNaN(dxCA) == false) && (double.IsNaN(dxAO) == false) && (double.IsNaN(dxBO) == false) && (double.IsNaN(dxCO) == false) && (double.IsNaN(dxDO) == false) && (double.IsNaN(dxBO2) == false) && (double.IsNaN(dxCO2) == false))
          {
            // Reordered into OhlcBarFunc order: open, high, low, close of bar i, then of bar i +
            // 1, then high and low of bar i + 2.
            result [i] = func (dxDA, dxBA, dxCA, dxAA, dxDO, dxBO, dxCO, dxAO, dxBO2, dxCO2);
          }
          else
          {
            result [i] = double.NaN;
          }
        }
      }
      catch 
      {
      }
      finally
      {
        result.Filled = i;
      }

      return i > 0;
    }
    #endregion
  }
}
