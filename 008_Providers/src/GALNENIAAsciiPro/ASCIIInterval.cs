using System;
using System.IO;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.ASCII
{
  /// <summary>
  /// Where the files of one interval are and how their lines are read.
  /// </summary>
  [Serializable]
  public class ASCIIInterval : ChildObject, IObjectParent<ASCIIField>
  {
    #region == VARIABLES ==================================================

    private PSList<ASCIIField> m_fields;
    private ASCIIIntervalFormat m_format;
    private Interval m_interval;
    private uint m_nHeaderLines;
    private string m_sFileMask;
    private string m_sRootPath;
    private UsageStyle m_usageStyle;

    #endregion

    #region == CONSTRUCTION ===============================================

    public ASCIIInterval()
    {
    }  // c

    public ASCIIInterval(ASCIIDataSource parent)
      : base(parent)
    {
    }  // c

    #endregion

    #region == UTILITIES ==================================================

    public override void Clear()
    {
      base.Clear();
      m_fields = new PSList<ASCIIField>();
      m_format = new ASCIIIntervalFormat();
      m_interval = Interval.Daily;
      m_nHeaderLines = 0;
      m_sFileMask = "*.txt";
      m_sRootPath = string.Empty;
      foreach (ASCIIFieldType type in new ASCIIFieldType[] { ASCIIFieldType.Date,
        ASCIIFieldType.Open, ASCIIFieldType.High, ASCIIFieldType.Low,
        ASCIIFieldType.Close, ASCIIFieldType.Volume })
      {
        CreateObject(null).Type = type;
      }  // O0
    }  // Clear

    public override void Copy(object o, bool bSet, bool bTotal)
    {
      ASCIIInterval ai = o as ASCIIInterval;
      base.Copy(o, bSet, bTotal);

      m_format = new ASCIIIntervalFormat();
      m_format.Copy(ai.m_format);
      Fields = ai.m_fields.Clone(bSet, true);
      m_interval = ai.m_interval;
      m_nHeaderLines = ai.m_nHeaderLines;
      m_sFileMask = ai.m_sFileMask;
      m_sRootPath = ai.m_sRootPath;
      m_usageStyle = ai.m_usageStyle;
    }  // Copy

    /// <summary>
    /// Prepares the format and the field parsers for reading lines.
    /// </summary>
    public void OH()
    {
      m_format.ParseFormat();
      m_usageStyle = UsageStyle.None;
      foreach (ASCIIField field in m_fields)
      {
        field.Parent = this;
        field.PrepareParser(m_format);
        m_usageStyle |= field.UsageStyle;
      }  // O0
    }  // OH

    /// <summary>
    /// Fills a bar from the fields of a line; a line that does not parse is
    /// reported and throws.
    /// </summary>
    public void AddBarData(BarData bar, string line)
    {
      char cSeparator = m_format.FieldSeparatorChar;
      int nIndex = 0;
      bool bParsed = true;
      foreach (ASCIIField field in m_fields)
      {
        int nEnd = nIndex <= line.Length ? line.IndexOf(cSeparator, nIndex) : -1;
        if (nEnd < 0)
        {
          nEnd = line.Length;
        }  // fi
        bParsed = bParsed && nIndex <= line.Length
          && field.Parser(bar, line, nIndex, nEnd - nIndex);
        nIndex = nEnd + 1;
      }  // O0
      bar.UpdateDateTime();
      if (!bParsed || bar.DateTime == DateTime.MinValue)
      {
        PSSDKException ex = new PSSDKException(PSSDKExceptionCode.ParseError, line);
        A.ASCIIRequestManager.OH(ex);
        throw ex;
      }  // fi
    }  // AddBarData

    /// <summary>
    /// The path of the file of a ticker, about to be read: the file mask
    /// with * replaced by the ticker, in the root path. A missing file is
    /// reported.
    /// </summary>
    public string DataSource(string ticker)
    {
      OH();
      string path = Path.Combine(FullRootPath, m_sFileMask.Replace("*", ticker));
      if (!File.Exists(path))
      {
        A.ASCIIRequestManager.OH(new PSSDKException(PSSDKExceptionCode.FileNotFound, path));
      }  // fi
      return path;
    }  // DataSource

    #endregion

    #region == IObjectParent<ASCIIField> ==================================

    public ASCIIField CreateObject(ASCIIField next)
    {
      ASCIIField field = new ASCIIField(this);
      InsertObject(field, next);
      return field;
    }  // CreateObject

    public void ForEachObject(Action<ASCIIField> action)
    {
      m_fields.ForEach(action);
    }  // ForEachObject

    public ASCIIField GetObject(int nObject)
    {
      return m_fields[nObject];
    }  // GetObject

    public int GetObjectIndex(ASCIIField field)
    {
      return m_fields.IndexOf(field);
    }  // GetObjectIndex

    public void InsertObject(ASCIIField field, ASCIIField next)
    {
      m_fields.Insert(field, next);
      field.Parent = this;
    }  // InsertObject

    public void MoveObject(ASCIIField field, ASCIIField next)
    {
      RemoveObject(field);
      InsertObject(field, next);
    }  // MoveObject

    [XmlIgnore]
    public int ObjectCount
    {
      get { return m_fields.Count; }
    }  // p

    public void RemoveObject(ASCIIField field)
    {
      m_fields.Remove(field);
      field.Parent = null;
    }  // RemoveObject

    public void ReplaceObject(ASCIIField oNew, ASCIIField oOld)
    {
      InsertObject(oNew, oOld);
      RemoveObject(oOld);
    }  // ReplaceObject

    public void SetObjectEnabled(ASCIIField field, bool bEnabled)
    {
    }  // SetObjectEnabled

    #endregion

    #region == PROPERTIES =================================================

    [XmlArray("Fields")]
    [XmlArrayItem("Field")]
    public PSList<ASCIIField> Fields
    {
      get { return m_fields; }
      set
      {
        if (value == null)
        {
          throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
        }  // fi
        foreach (ASCIIField af in value)
        {
          af.Parent = this;
        }  // O0
        m_fields = value;
      }  // s
    }  // p

    public string FileMask
    {
      get { return m_sFileMask; }
      set { m_sFileMask = value; }
    }  // p

    public ASCIIIntervalFormat Format
    {
      get { return m_format; }
      set { m_format = value; }
    }  // p

    [XmlIgnore]
    public string FullRootPath
    {
      get { return Path.Combine(PSSDK.ApplicationPath, m_sRootPath); }
    }  // p

    public uint HeaderLines
    {
      get { return m_nHeaderLines; }
      set { m_nHeaderLines = value; }
    }  // p

    public Interval Interval
    {
      get { return m_interval; }
      set { m_interval = value; }
    }  // p

    public string RootPath
    {
      get { return m_sRootPath; }
      set { m_sRootPath = value; }
    }  // p

    [XmlIgnore]
    public UsageStyle UsageStyle
    {
      get { return m_usageStyle; }
    }  // p

    #endregion
  }  // C ASCIIInterval
}  // ns GALNENIA.Providers.ASCII
