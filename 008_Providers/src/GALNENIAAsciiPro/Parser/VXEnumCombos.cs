using GALNENIA.Providers.ASCII;
using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace A
{
  public class DateTimeTypeComboBox : EnumComboBox<ASCIIDateTimeType>
  {
    #region == CONSTRUCTION ===============================================

    public DateTimeTypeComboBox()
    {
    }  // c

    #endregion

    #region == EnumComboBox Methods ==================================
    /// <summary>
    /// value must be a boxed ASCIIDateTimeType, otherwise the cast throws. An unlisted value throws
    /// InternalError.
    /// </summary>
    public override string GetName(object value)
    {
      string str;
      switch ((ASCIIDateTimeType)value)
      {
        case ASCIIDateTimeType.DateTime:
          str = Resources.sDateTimeDateTime;
          break;
        case ASCIIDateTimeType.TimeDate:
          str = Resources.sDateTimeTimeDate;
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
      }  // sw
      return str;
    }  // GetName

    #endregion
  }  // c
}  // ns A
