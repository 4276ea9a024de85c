using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Providers.ASCII
{
  /// <summary>
  /// Provides method for parsing each of the fields in a line read from the
  /// file.
  /// </summary>
  [Serializable]
  public class ASCIIField : ChildObject
  {
    #region == DELEGATES ==================================================

    internal delegate bool FieldParser(BarData bar, string sField, int nIndex,
      int nChars);

    #endregion

    #region == VARIABLES ==================================================

    private char m_cDateSeparator;
    private char m_cDecimalPoint;
    private char m_cSeparator = ',';
    private char m_cTimeSeparator;
    private double m_dVolumeScale;
    private ASCIIFieldFormat m_format;
    [NonSerialized]
    private FieldParser m_parse;
    [NonSerialized]
    private FieldParser m_parseDate;
    [NonSerialized]
    private FieldParser m_parseTime;
    private string m_sCustomName;
    private string m_sFormat;
    private ASCIIFieldType m_type;

    #endregion

    #region == CONSTRUCTION ===============================================

    public ASCIIField()
    {
    }  // c

    public ASCIIField(ASCIIInterval parent)
      : base(parent)
    {
    }  // c

    #endregion

    #region == UTILITIES ==================================================

    public static ASCIIFieldFormat GetFieldFormat(ASCIIFieldType ft0)
    {
      ASCIIFieldFormat ff;
      switch (ft0)
      {
        case ASCIIFieldType.Close:
        case ASCIIFieldType.High:
        case ASCIIFieldType.Low:
        case ASCIIFieldType.Open:
          ff = ASCIIFieldFormat.Price;
          break;
        case ASCIIFieldType.Date:
          ff = ASCIIFieldFormat.Date;
          break;
        case ASCIIFieldType.DateTime:
          ff = ASCIIFieldFormat.DateTime;
          break;
        case ASCIIFieldType.OpenInterest:
          ff = ASCIIFieldFormat.Numeric;
          break;
        case ASCIIFieldType.Time:
          ff = ASCIIFieldFormat.Time;
          break;
        case ASCIIFieldType.Unused:
          ff = ASCIIFieldFormat.Text;
          break;
        case ASCIIFieldType.Volume:
          ff = ASCIIFieldFormat.Volume;
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
      }  // sw
      return ff;
    }  // S

    public override void Clear()
    {
      base.Clear();
      m_dVolumeScale = 1.0;
      m_format = ASCIIFieldFormat.Numeric;
      m_parse = null;
      m_sCustomName =
      m_sFormat = string.Empty;
      m_type = ASCIIFieldType.Close;
    }  // Clear

    public override void Copy(object o, bool bSet, bool bTotal)
    {
      ASCIIField af = o as ASCIIField;
      base.Copy(o, bSet, bTotal);

      m_dVolumeScale = af.m_dVolumeScale;
      m_format = af.m_format;
      m_parse = af.m_parse;
      m_sCustomName = af.m_sCustomName;
      m_sFormat = af.m_sFormat;
      m_type = af.m_type;

      m_cDateSeparator = af.m_cDateSeparator;
      m_cDecimalPoint = af.m_cDecimalPoint;
      m_cSeparator = af.m_cSeparator;
      m_cTimeSeparator = af.m_cTimeSeparator;
      m_parseDate = af.m_parseDate;
      m_parseTime = af.m_parseTime;
    }  // Copy

    // Date Methods:
    public bool ParseDateDDMMYYYY(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.A(out d, out m, out y, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateDDMMYYYY

    public bool ParseDateDDMMYYYYSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.A(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateDDMMYYYYSeparated

    public bool ParseDateDMYYYYSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.B(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateDMYYYYSeparated

    public bool ParseDateMDYYYYSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.C(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateMDYYYYSeparated

    public bool ParseDateMMDDYYYY(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.B(out d, out m, out y, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateMMDDYYYY

    public bool ParseDateMMDDYYYYSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.D(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateMMDDYYYYSeparated

    public bool ParseDateYYYYDDMM(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.C(out d, out m, out y, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateYYYYDDMM

    public bool ParseDateYYYYDDMMSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.E(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateYYYYDDMMSeparated

    public bool ParseDateYYYYMMDD(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.D(out d, out m, out y, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateYYYYMMDD

    public bool ParseDateYYYYMMDDSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int d, m, y;
      if (!FieldValueReader.F(out d, out m, out y, sField, nIndex, m_cDateSeparator))
      {
        return false;
      }  // fi
      bar.Day = d;
      bar.Month = m;
      bar.Year = y;
      return true;
    }  // ParseDateYYYYMMDDSeparated

    // Time Methods:
    public bool ParseTimeHHMM(BarData bar, string sField, int nIndex, int nChars)
    {
      int h, m;
      if (!FieldValueReader.A(out h, out m, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Hour = h;
      bar.Minute = m;
      bar.Second = 0;
      return true;
    }  // ParseTimeHHMM

    public bool ParseTimeHHMMSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int h, m;
      if (!FieldValueReader.A(out h, out m, sField, nIndex, m_cTimeSeparator))
      {
        return false;
      }  // fi
      bar.Hour = h;
      bar.Minute = m;
      bar.Second = 0;
      return true;
    }  // ParseTimeHHMMSeparated

    public bool ParseTimeHHMMSS(BarData bar, string sField, int nIndex, int nChars)
    {
      int h, m, s;
      if (!FieldValueReader.E(out h, out m, out s, sField, nIndex))
      {
        return false;
      }  // fi
      bar.Hour = h;
      bar.Minute = m;
      bar.Second = s;
      return true;
    }  // ParseTimeHHMMSS

    public bool ParseTimeHHMMSSSeparated(BarData bar, string sField, int nIndex, int nChars)
    {
      int h, m, s;
      if (!FieldValueReader.G(out h, out m, out s, sField, nIndex, m_cTimeSeparator))
      {
        return false;
      }  // fi
      bar.Hour = h;
      bar.Minute = m;
      bar.Second = s;
      return true;
    }  // ParseTimeHHMMSSSeparated

    private FieldParser GetDateParser(ASCIIIntervalFormat aif)
    {
      m_cDateSeparator = aif.DateSeparatorChar;
      FieldParser ux;
      switch (aif.DateType)
      {
        case ASCIIDateType.DDMMYYYY:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateDDMMYYYYSeparated;
          }  // fi
          else
          {
            ux = ParseDateDDMMYYYY;
          }  // se
          break;
        case ASCIIDateType.DMYYYY:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateDMYYYYSeparated;
          }  // fi
          else
          {
            throw new PSSDKException(PSSDKExceptionCode.FieldFormat);
          }  // se
          break;
        case ASCIIDateType.MDYYYY:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateMDYYYYSeparated;
          }  // fi
          else
          {
            throw new PSSDKException(PSSDKExceptionCode.FieldFormat);
          }  // se
          break;
        case ASCIIDateType.MMDDYYYY:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateMMDDYYYYSeparated;
          }  // fi
          else
          {
            ux = ParseDateMMDDYYYY;
          }  // se
          break;
        case ASCIIDateType.YYYYDDMM:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateYYYYDDMMSeparated;
          }  // fi
          else
          {
            ux = ParseDateYYYYDDMM;
          }  // se
          break;
        case ASCIIDateType.YYYYMMDD:
          if (m_cDateSeparator != '\0')
          {
            ux = ParseDateYYYYMMDDSeparated;
          }  // fi
          else
          {
            ux = ParseDateYYYYMMDD;
          }  // se
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
      }  // sw
      return ux;
    }  // GetDateParser

    public void PrepareParser(ASCIIIntervalFormat aif)
    {
      switch (m_type)
      {
        case ASCIIFieldType.Close:
          m_parse = ParseClose;
          m_cDecimalPoint = aif.DecimalTypeChar;
          break;
        case ASCIIFieldType.Date:
          m_parse = GetDateParser(aif);
          break;
        case ASCIIFieldType.DateTime:
          m_parse = ParseDateTime;
          m_parseDate = GetDateParser(aif);
          m_parseTime = GetTimeParser(aif);
          m_sFormat = aif.DateTimeFormat;
          break;
        case ASCIIFieldType.High:
          m_parse = ParseHigh;
          m_cDecimalPoint = aif.DecimalTypeChar;
          break;
        case ASCIIFieldType.Low:
          m_parse = ParseLow;
          m_cDecimalPoint = aif.DecimalTypeChar;
          break;
        case ASCIIFieldType.Open:
          m_parse = ParseOpen;
          m_cDecimalPoint = aif.DecimalTypeChar;
          break;
        case ASCIIFieldType.OpenInterest:
          m_parse = ParseOpenInterest;
          m_sFormat = string.Empty;
          break;
        case ASCIIFieldType.Time:
          m_parse = GetTimeParser(aif);
          break;
        case ASCIIFieldType.Unused:
          m_parse = ParseUnused;
          m_sFormat = string.Empty;
          break;
        case ASCIIFieldType.Volume:
          m_parse = ParseVolume;
          m_cDecimalPoint = aif.DecimalTypeChar;
          m_dVolumeScale = aif.VolumeScale;
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
      }  // sw
    }  // PrepareParser

    private FieldParser GetTimeParser(ASCIIIntervalFormat aif)
    {
      m_cTimeSeparator = aif.TimeSeparatorChar;
      FieldParser ux;
      switch (aif.TimeType)
      {
        case ASCIITimeType.HHMM:
          if (m_cTimeSeparator != '\0')
          {
            ux = ParseTimeHHMMSeparated;
          }  // fi
          else
          {
            ux = ParseTimeHHMM;
          }  // se
          break;
        case ASCIITimeType.HHMMSS:
          if (m_cTimeSeparator != '\0')
          {
            ux = ParseTimeHHMMSSSeparated;
          }  // fi
          else
          {
            ux = ParseTimeHHMMSS;
          }  // se
          break;
        default:
          throw new PSSDKException(PSSDKExceptionCode.InternalError);
      }  // sw
      return ux;
    }  // GetTimeParser

    // Parse Methods:
    public bool ParseClose(BarData bar, string sField, int nIndex, int nChars)
    {
      double d;
      if (!FieldValueReader.C(out d, sField, nIndex, nChars, m_cDecimalPoint,
        m_cSeparator))
      {
        return false;
      }  // fi
      bar.Close = d;
      return true;
    }  // ParseClose

    public bool ParseDateTime(BarData bar, string sField, int nIndex, int nChars)
    {
      if (sField == null || nIndex < 0)
      {
        return false;
      }  // fi
      int nAct = nIndex + nChars;
      if (nAct > sField.Length || nChars < 6)
      {
        return false;
      }  // fi
      int nTime, nTimeChars;
      int nShort = m_cTimeSeparator != '\0' ? 5 : 4;
      int nLong = m_cTimeSeparator != '\0' ? 8 : 6;
      if (sField[nAct - nShort - 1] == ' ')
      {
        nTime = nAct - nShort;
        nTimeChars = nShort;
      }  // fi
      else if (nChars > nLong && sField[nAct - nLong - 1] == ' ')
      {
        nTime = nAct - nLong;
        nTimeChars = nLong;
      }  // fi
      else
      {
        return false;
      }  // se
      int nDateChars = nTime - 1 - nIndex;
      return m_parseDate(bar, sField, nIndex, nDateChars)
        && m_parseTime(bar, sField, nTime, nTimeChars);
    }  // ParseDateTime

    public bool ParseHigh(BarData bar, string sField, int nIndex, int nChars)
    {
      double d;
      if (!FieldValueReader.C(out d, sField, nIndex, nChars, m_cDecimalPoint,
        m_cSeparator))
      {
        return false;
      }  // fi
      bar.High = d;
      return true;
    }  // ParseHigh

    public bool ParseLow(BarData bar, string sField, int nIndex, int nChars)
    {
      double d;
      if (!FieldValueReader.C(out d, sField, nIndex, nChars, m_cDecimalPoint,
        m_cSeparator))
      {
        return false;
      }  // fi
      bar.Low = d;
      return true;
    }  // ParseLow

    public bool ParseOpen(BarData bar, string sField, int nIndex, int nChars)
    {
      double d;
      if (!FieldValueReader.C(out d, sField, nIndex, nChars, m_cDecimalPoint,
        m_cSeparator))
      {
        return false;
      }  // fi
      bar.Open = d;
      return true;
    }  // ParseOpen

    public bool ParseOpenInterest(BarData bar, string sField, int nIndex, int nChars)
    {
      int i;
      if (!FieldValueReader.B(out i, sField, nIndex, nChars))
      {
        return false;
      }  // fi
      bar.OpenInterest = i;
      return true;
    }  // ParseOpenInterest

    public bool ParseUnused(BarData bar, string sField, int nIndex, int nChars)
    {
      return true;
    }  // ParseUnused

    public bool ParseVolume(BarData bar, string sField, int nIndex, int nChars)
    {
      double d;
      if (!FieldValueReader.C(out d, sField, nIndex, nChars, m_cDecimalPoint,
        m_cSeparator))
      {
        return false;
      }  // fi
      bar.Volume = d * m_dVolumeScale;
      return true;
    }  // ParseVolume

    #endregion

    #region == PROPERTIES =================================================

    public string CustomName
    {
      get { return m_sCustomName; }
      set { m_sCustomName = value; }
    }  // p

    public ASCIIFieldFormat Format
    {
      get { return m_format; }
      set { m_format = value; }
    }  // p

    public string FormatString
    {
      get
      {
        string str0;
        switch (m_format)
        {
          case ASCIIFieldFormat.Date:
            str0 = Resources.sFieldFormatDate;
            break;
          case ASCIIFieldFormat.DateTime:
            str0 = Resources.sFieldFormatDateTime;
            break;
          case ASCIIFieldFormat.Numeric:
            str0 = Resources.sFieldFormatNumeric;
            break;
          case ASCIIFieldFormat.Price:
            str0 = Resources.sFieldFormatPrice;
            break;
          case ASCIIFieldFormat.Text:
            str0 = Resources.sFieldFormatText;
            break;
          case ASCIIFieldFormat.Time:
            str0 = Resources.sFieldFormatTime;
            break;
          case ASCIIFieldFormat.Volume:
            str0 = Resources.sFieldFormatVolume;
            break;
          default:
            throw new PSSDKException(PSSDKExceptionCode.InternalError);
        }  // sw
        return str0;
      }  // g
    }  // p FormatString

    public bool IsTime
    {
      get
      {
        return m_type == ASCIIFieldType.DateTime
          || m_type == ASCIIFieldType.Time;
      }  // g
    }  // p IsTime

    internal FieldParser Parser
    {
      get { return m_parse; }
    }  // p Parser

    public ASCIIFieldType Type
    {
      get { return m_type; }
      set { m_type = value; }
    }  // p

    public string TypeString
    {
      get { return FieldTypeCell.OH(m_type); }
    }  // p

    public UsageStyle UsageStyle
    {
      get
      {
        UsageStyle us;
        switch (m_type)
        {
          case ASCIIFieldType.Close:
            us = UsageStyle.Close;
            break;
          case ASCIIFieldType.High:
            us = UsageStyle.High;
            break;
          case ASCIIFieldType.Low:
            us = UsageStyle.Low;
            break;
          case ASCIIFieldType.Open:
            us = UsageStyle.Open;
            break;
          case ASCIIFieldType.Date:
          case ASCIIFieldType.DateTime:
          case ASCIIFieldType.Time:
            us = UsageStyle.DateTime;
            break;
          case ASCIIFieldType.OpenInterest:
            us = UsageStyle.OpenInterest;
            break;
          case ASCIIFieldType.Unused:
            us = UsageStyle.None;
            break;
          case ASCIIFieldType.Volume:
            us = UsageStyle.Volume;
            break;
          default:
            throw new PSSDKException(PSSDKExceptionCode.InternalError);
        }  // sw
        return us;
      }  // g
    }  // p UsageStyle

    #endregion
  }  // C ASCIIField
}  // ns GALNENIA.Providers.ASCII
