using System;

using CydaRo.SDK;

namespace A
{
  public sealed class MarketException : PSException
  {
    MarketExceptionCode m_nError;

    public MarketException(MarketExceptionCode nError)
    {
      m_nError = nError;
    }

    public MarketException(MarketExceptionCode nError, string strMessage) : base( strMessage )
    {
      m_nError = nError;
    }

    public MarketException(MarketExceptionCode nError, string strMessage,
      string strParameter) : base( strMessage, strParameter )
    {
      m_nError = nError;
    }

    public MarketException(MarketExceptionCode nError, Exception ex) : base(ex)
    {
      m_nError = nError;
    }

    public MarketException(MarketExceptionCode nError, string strMessage, Exception ex)
      : base(strMessage, ex)
    {
      m_nError = nError;
    }

    public MarketException(MarketExceptionCode nError, string strMessage, string strParameter, Exception ex)
      : base(strMessage, strParameter, ex)
    {
      m_nError = nError;
    }

    static public string GetMessage(MarketExceptionCode e)
    {
      switch (e)
      {
      case MarketExceptionCode.A: return IH.sNoError;
      case MarketExceptionCode.B: return IH.sMarketMissingRegular;
      case MarketExceptionCode.C: return IH.sMarketSessionsNotContiguous;
      case MarketExceptionCode.D: return IH.sMarketSessionOrder;
      case MarketExceptionCode.E: return IH.sUnknownError;
      default: throw new PSSDKException(
        PSSDKExceptionCode.InternalError);
      }
    }

    public MarketExceptionCode Error { get { return m_nError; } }

    public override string Message
    {
      get
      {
        string str = GetMessage(m_nError);

        switch (m_nError)
        {
        case MarketExceptionCode.B:
        case MarketExceptionCode.C:
        case MarketExceptionCode.D:
          return base.GetMessage(str);
        default:
          return str;
        }
      }
    }
  }
}
