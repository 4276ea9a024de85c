using System;
using A;

namespace GALNENIA.Providers.ASCII
{
  /// <summary>
  /// Defines the date, time and number format of the lines in an ASCII
  /// data file.
  /// </summary>
  [Serializable]
  public class ASCIIIntervalFormat
  {
    #region == CONSTANTS ===================================================

    /// <summary>
    /// Inclusive bounds enforced by the VolumeScale setter. 1.0 is also the default, which leaves
    /// volumes unscaled.
    /// </summary>
    public const double c_dMinVolumeScale = 1.0;
    public const double c_dMaxVolumeScale = 100000.0;

    #endregion

    #region == VARIABLES =================================================

    private ASCIIDateSeparator m_dateSeparator;
    private ASCIIDateType m_dateType;
    private ASCIIDateTimeType m_dateTimeType;
    private ASCIIDecimalType m_decimalType;
    private ASCIIFieldSeparator m_fieldSeparator;

    /// <summary>
    /// These strings stay empty until ParseFormat runs. Changing a type or separator does not
    /// refresh them.
    /// </summary>
    private string m_sDateFormat;
    private string m_sDateTimeFormat;
    private string m_sTimeFormat;

    private ASCIITimeSeparator m_timeSeparator;
    private ASCIITimeType m_timeType;
    private double m_dVolumeScale;

    #endregion

    #region == CONSTRUCTION ===============================================

    public ASCIIIntervalFormat()
    {
      DefaultValues();
    }  // a

    #endregion

    #region == PROPERTIES =================================================

    public string DateFormat
    {
      get { return m_sDateFormat; }
    }  // a

    private string DateFormatString
    {
      get
      {
        string s;
        switch (m_dateType)
        {
          case ASCIIDateType.DMYYYY:
            s = Resources.sDateFormatDMYYYY;
            break;
          case ASCIIDateType.DDMMYYYY:
            s = Resources.sDateFormatDDMMYYYY;
            break;
          case ASCIIDateType.MDYYYY:
            s = Resources.sDateFormatMDYYYY;
            break;
          case ASCIIDateType.MMDDYYYY:
            s = Resources.sDateFormatMMDDYYYY;
            break;
          case ASCIIDateType.YYYYDDMM:
            s = Resources.sDateFormatYYYYDDMM;
            break;
          case ASCIIDateType.YYYYMMDD:
            s = Resources.sDateFormatYYYYMMDD;
            break;
          default:
            throw new CydaRo.SDK.PSSDKException(
              CydaRo.SDK.PSSDKExceptionCode.InternalError);
        }  // sw

        return s;
      }  // g
    }  // p DateFormatString

    public ASCIIDateSeparator DateSeparator
    {
      get { return m_dateSeparator; }
      set { m_dateSeparator = value; }
    }  // p

    /// <summary>
    /// '\0' stands for None. ASCIIField tests for it to pick the parsers that expect no separator.
    /// </summary>
    internal char DateSeparatorChar
    {
      get { return GetDateSeparatorChar(m_dateSeparator); }
    }  // p DateSeparatorChar

    internal string DateSeparatorString
    {
      get { return GetDateSeparatorString(m_dateSeparator); }
    }  // p DateSeparatorString

    public string DateTimeFormat
    {
      get { return m_sDateTimeFormat; }
    }  // p

    public ASCIIDateTimeType DateTimeType
    {
      get { return m_dateTimeType; }
      set { m_dateTimeType = value; }
    }  // p

    public ASCIIDateType DateType
    {
      get { return m_dateType; }
      set { m_dateType = value; }
    }  // p

    internal string DateTimeTypeString
    {
      get
      {
        string s;
        switch (m_dateTimeType)
        {
          case ASCIIDateTimeType.DateTime:
            s = CydaRo.SDK.PSString.JoinSpace(DateTypeString,
              TimeTypeString);
            break;
          case ASCIIDateTimeType.TimeDate:
            s = CydaRo.SDK.PSString.JoinSpace(TimeTypeString,
              DateTypeString);
            break;
          default:
            throw new CydaRo.SDK.PSSDKException(
              CydaRo.SDK.PSSDKExceptionCode.InternalError);
        }  // sw
        return s;
      }  // g
    }  // p DateTimeTypeString

    internal string DateTypeString
    {
      // The date type resource is used as a format template, with the separator string as its
      // argument. None supplies an empty string.
      get { return string.Format(GetDateTypeString(m_dateType), DateSeparatorString); }
    }  // p DateTypeString

    public ASCIIDecimalType DecimalType
    {
      get { return m_decimalType; }
      set { m_decimalType = value; }
    }  // p

    /// <summary>
    /// Used as the decimal point for price and volume fields. An unlisted enum value throws
    /// InternalError.
    /// </summary>
    public char DecimalTypeChar
    {
      get
      {
        switch (m_decimalType)
        {
          case ASCIIDecimalType.Comma:
            return ',';
          case ASCIIDecimalType.Period:
            return '.';
          default:
            throw new CydaRo.SDK.PSSDKException(
              CydaRo.SDK.PSSDKExceptionCode.InternalError);
        }  // sw
      }  // g
    }  // p DecimalTypeChar

    public ASCIIFieldSeparator FieldSeparator
    {
      get { return m_fieldSeparator; }
      set { m_fieldSeparator = value; }
    }  // p

    public char FieldSeparatorChar
    {
      get
      {
        switch (m_fieldSeparator)
        {
          case ASCIIFieldSeparator.Comma:
            return ',';
          case ASCIIFieldSeparator.Space:
            return ' ';
          case ASCIIFieldSeparator.Tab:
            return '\t';
          default:
            throw new CydaRo.SDK.PSSDKException(
              CydaRo.SDK.PSSDKExceptionCode.InternalError);
        }  // sw
      }  // g
    }  // p

    public string TimeFormat
    {
      get { return m_sTimeFormat; }
    }  // a

    private string TimeFormatString
    {
      get
      {
        string s;
        switch (m_timeType)
        {
          case ASCIITimeType.HHMM:
            s = Resources.sTimeFormatHHMM;
            break;
          case ASCIITimeType.HHMMSS:
            s = Resources.sTimeFormatHHMMSS;
            break;
          default:
            throw new CydaRo.SDK.PSSDKException(
              CydaRo.SDK.PSSDKExceptionCode.InternalError);
        }  // sw
        return s;
      }  // g
    }  // p TimeFormatString

    public ASCIITimeSeparator TimeSeparator
    {
      get { return m_timeSeparator; }
      set { m_timeSeparator = value; }
    }  // p

    internal char TimeSeparatorChar
    {
      get { return GetTimeSeparatorChar(m_timeSeparator); }
    }  // p TimeSeparatorChar

    internal string TimeSeparatorString
    {
      get { return GetTimeSeparatorString(m_timeSeparator); }
    }  // p TimeSeparatorString

    public ASCIITimeType TimeType
    {
      get { return m_timeType; }
      set { m_timeType = value; }
    }  // p

    internal string TimeTypeString
    {
      get { return string.Format(GetTimeTypeString(m_timeType), TimeSeparatorString); }
    }  // p TimeTypeString

    public double VolumeScale
    {
      get { return m_dVolumeScale; }
      set
      {
        // Out-of-range values throw PropertyRange and leave the stored scale unchanged.
        if (value < c_dMinVolumeScale || value > c_dMaxVolumeScale)
        {
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.PropertyRange);
        }  // fi
        m_dVolumeScale = value;
      }  // s
    }  // p VolumeScale

    #endregion

    #region == UTILITIES ==================================================

    /// <summary>
    /// Resets to MMDDYYYY with '/', HHMM with ':', date before time, period decimals, comma fields
    /// and scale 1.
    /// </summary>
    public void DefaultValues()
    {
      m_dateSeparator = ASCIIDateSeparator.Slash;
      m_dateType = ASCIIDateType.MMDDYYYY;
      m_dateTimeType = ASCIIDateTimeType.DateTime;
      m_decimalType = ASCIIDecimalType.Period;
      m_fieldSeparator = ASCIIFieldSeparator.Comma;

      m_sDateFormat =
      m_sDateTimeFormat =
      m_sTimeFormat = string.Empty;

      m_timeSeparator = ASCIITimeSeparator.Colon;
      m_timeType = ASCIITimeType.HHMM;
      m_dVolumeScale = c_dMinVolumeScale;
    }  // DV

    /// <summary>
    /// Copies the cached format strings as they are. They match the copied settings only if
    /// ParseFormat ran on source after its last change.
    /// </summary>
    public void Copy(ASCIIIntervalFormat source)
    {
      m_dateSeparator = source.m_dateSeparator;
      m_dateType = source.m_dateType;
      m_dateTimeType = source.m_dateTimeType;
      m_decimalType = source.m_decimalType;
      m_fieldSeparator = source.m_fieldSeparator;

      m_sDateFormat = source.m_sDateFormat;
      m_sDateTimeFormat = source.m_sDateTimeFormat;
      m_sTimeFormat = source.m_sTimeFormat;

      m_timeSeparator = source.m_timeSeparator;
      m_timeType = source.m_timeType;
      m_dVolumeScale = source.m_dVolumeScale;
    }  // C

    public static char GetDateSeparatorChar(ASCIIDateSeparator ds0)
    {
      switch (ds0)
      {
        case ASCIIDateSeparator.None:
          return '\0';
        case ASCIIDateSeparator.Dot:
          return '.';
        case ASCIIDateSeparator.Hyphen:
          return '-';
        case ASCIIDateSeparator.Slash:
          return '/';
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // S

    public static string GetDateSeparatorString(ASCIIDateSeparator ds0)
    {
      switch (ds0)
      {
        case ASCIIDateSeparator.None:
          return string.Empty;
        case ASCIIDateSeparator.Dot:
          return '.'.ToString();
        case ASCIIDateSeparator.Hyphen:
          return '-'.ToString();
        case ASCIIDateSeparator.Slash:
          return '/'.ToString();
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // GetDateSeparatorString

    public static string GetDateTypeString(ASCIIDateType dt0)
    {
      switch (dt0)
      {
        case ASCIIDateType.DMYYYY:
          return Resources.sDateDMYYYY;
        case ASCIIDateType.DDMMYYYY:
          return Resources.sDateDDMMYYYY;
        case ASCIIDateType.MDYYYY:
          return Resources.sDateMDYYYY;
        case ASCIIDateType.MMDDYYYY:
          return Resources.sDateMMDDYYYY;
        case ASCIIDateType.YYYYDDMM:
          return Resources.sDateYYYYDDMM;
        case ASCIIDateType.YYYYMMDD:
          return Resources.sDateYYYYMMDD;
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // S

    public static char GetTimeSeparatorChar(ASCIITimeSeparator ts0)
    {
      switch (ts0)
      {
        case ASCIITimeSeparator.None:
          return '\0';
        case ASCIITimeSeparator.Colon:
          return ':';
        case ASCIITimeSeparator.Dot:
          return '.';
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // S

    public static string GetTimeSeparatorString(ASCIITimeSeparator ts0)
    {
      switch (ts0)
      {
        case ASCIITimeSeparator.None:
          return string.Empty;
        case ASCIITimeSeparator.Colon:
          return ':'.ToString();
        case ASCIITimeSeparator.Dot:
          return '.'.ToString();
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // GetTimeSeparatorString

    public static string GetTimeTypeString(ASCIITimeType tt0)
    {
      switch (tt0)
      {
        case ASCIITimeType.HHMM:
          return Resources.sTimeHHMM;
        case ASCIITimeType.HHMMSS:
          return Resources.sTimeHHMMSS;
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // S

    /// <summary>
    /// Rebuilds the cached date, time and combined format strings. Call it again after any date,
    /// time or order setting changes.
    /// </summary>
    public void ParseFormat()
    {
      m_sDateFormat = string.Format(DateFormatString, DateSeparatorString);
      m_sTimeFormat = string.Format(TimeFormatString, TimeSeparatorString);
      // The combined format joins the two parts with a space in the order set by DateTimeType.
      switch (m_dateTimeType)
      {
        case ASCIIDateTimeType.DateTime:
          m_sDateTimeFormat = CydaRo.SDK.PSString.JoinSpace(
            m_sDateFormat, m_sTimeFormat);
          break;
        case ASCIIDateTimeType.TimeDate:
          m_sDateTimeFormat = CydaRo.SDK.PSString.JoinSpace(
            m_sTimeFormat, m_sDateFormat);
          break;
        default:
          throw new CydaRo.SDK.PSSDKException(
            CydaRo.SDK.PSSDKExceptionCode.InternalError);
      }  // sw
    }  // ParseFormat
    #endregion
  }  // C ASCIIIntervalFormat
}  // ns GALNENIA.Providers.ASCII
