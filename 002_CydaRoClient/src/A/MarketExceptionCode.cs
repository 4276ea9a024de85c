namespace A
{
  /// <summary>
  /// Errors found when a market's sessions are checked.
  /// </summary>
  public enum MarketExceptionCode
  {
    /// <summary>No error.</summary>
    A,
    /// <summary>The market has no regular session.</summary>
    B,
    /// <summary>The market's sessions are not contiguous.</summary>
    C,
    /// <summary>The market's sessions are out of order.</summary>
    D,
    /// <summary>Unknown error.</summary>
    E,
  }
}
