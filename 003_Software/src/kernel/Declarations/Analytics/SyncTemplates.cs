/*
 * Declares the callback shapes the Synchronize overloads invoke; parameters without a suffix are
 * the current sample, N marks the older sample, and 1 and 2 mark one and two bars back.
 */
namespace  CydaRo.SDK
{
  public static partial class PSMath
  {
    public delegate TResult PairFunc<TResult> (double dA, double dAN);
    public delegate TResult CrossFunc<TResult> (double dA, double dB, double dAN, double dBN);
    public delegate TResult BarFunc<TResult> (double dHigh, double dLow, double dHigh1, double dLow1);
    public delegate double ThreeBarFunc (double dClose, double dHigh, double dLow, double dClose1, double dHigh1, double dLow1, double dHigh2, double dLow2);
    public delegate double OhlcBarFunc (double dOpen, double dHigh, double dLow, double dClose, double dOpen1, double dHigh1, double dLow1, double dClose1, double dHigh2, double dLow2);
  }
}
