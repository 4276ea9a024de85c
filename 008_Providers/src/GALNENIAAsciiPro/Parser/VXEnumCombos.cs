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
    public override string GetName(object value)
    {
      string str;
      switch ((ASCIIDateTimeType)value)
      {
        case ASCIIDateTimeType.DateTime:
          str = UY.sDateTimeDateTime;
          break;
        case ASCIIDateTimeType.TimeDate:
          str = UY.sDateTimeTimeDate;
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.Internal);
      }  // sw
      return str;
    }  // GetName

    #endregion
  }  // c
}  // ns A
