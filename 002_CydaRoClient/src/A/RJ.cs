using System;

using CydaRo.SDK;

namespace A
{
  public sealed class RJ : PSException
  {
    QJ m_nError;

    public RJ(QJ nError)
    {
      m_nError = nError;
    }

    public RJ(QJ nError, string strMessage) : base( strMessage )
    {
      m_nError = nError;
    }

    public RJ(QJ nError, string strMessage,
      string strParameter) : base( strMessage, strParameter )
    {
      m_nError = nError;
    }

    public RJ(QJ nError, Exception ex) : base(ex)
    {
      m_nError = nError;
    }

    public RJ(QJ nError, string strMessage, Exception ex)
      : base(strMessage, ex)
    {
      m_nError = nError;
    }

    public RJ(QJ nError, string strMessage, string strParameter, Exception ex)
      : base(strMessage, strParameter, ex)
    {
      m_nError = nError;
    }

    static public string GetMessage(QJ e)
    {
      switch (e)
      {
      case QJ.A: return IH.sNoError;
      case QJ.B: return IH.sMarketMissingRegular;
      case QJ.C: return IH.sMarketSessionsNotContiguous;
      case QJ.D: return IH.sMarketSessionOrder;
      case QJ.E: return IH.sUnknownError;
      default: throw new PSSDKException(
        PSSDKExceptionCode.InternalError);
      }
    }

    public QJ Error { get { return m_nError; } }

    public override string Message
    {
      get
      {
        string str = GetMessage(m_nError);

        switch (m_nError)
        {
        case QJ.B:
        case QJ.C:
        case QJ.D:
          return base.GetMessage(str);
        default:
          return str;
        }
      }
    }
  }
}
