using System;


using System.ComponentModel;


using System.Drawing;

using System.Drawing.Drawing2D;


using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;

using CydaRo.Client.Objects;

namespace CydaRo.Client.Charting
{
  [Serializable]
  public class ChartSpacing : DisposableObject, ISettableObject
  {
    #region Fields

    public const int DefaultIndentSpacing = 20;
    public const int MinimumSpacing = 0;

    #endregion

    #region Constructor

    public ChartSpacing()
    {
      Clear();
    }
    
    #endregion

    #region Methods

    protected override bool PerformDisposeOperation()
    {
      bool bOK = base.PerformDisposeOperation();

      if (bOK)
        DisposeBrushes();

      return bOK;
    }

    private void DisposeBrushes()
    {
      Canvas.DisposeBrush(ref m_brDarkShadow);
      Canvas.DisposeBrush(ref m_brDefaultFill);
      Canvas.DisposeBrush(ref m_brFill);
      Canvas.DisposeBrush(ref m_brHighlight);
      Canvas.DisposeBrush(ref m_brLightHighlight);
      Canvas.DisposeBrush(ref m_brShadow);
    }

    public void Clear()
    {
      DisposeBrushes();

      m_bUse3D = true;

      m_clrDarkShadow = SystemColors.ControlDarkDark;
      m_clrFill = Color.Empty;
      m_clrHighlight = SystemColors.ControlLight;
      m_clrLightHighlight = SystemColors.ControlLightLight;
      m_clrShadow = SystemColors.ControlDark;

      m_nSpacing = 4;
    }

    public object Clone(bool bSet, bool bTotal)
    {
      ChartSpacing result = PSReflection.CreateInstance(GetType()) as ChartSpacing;
      result.Copy( this, bSet, bTotal );

      return result;
    }

    public void Copy(object o, bool bSet, bool bTotal)
    {
      ChartSpacing src = o as ChartSpacing;

      DisposeBrushes();

      m_bUse3D = src.m_bUse3D;

      m_clrDarkShadow = src.m_clrDarkShadow;
      m_clrDefaultFill = Color.Empty;
      m_clrFill = src.m_clrFill;
      m_clrHighlight = src.m_clrHighlight;
      m_clrLightHighlight = src.m_clrLightHighlight;
      m_clrShadow = src.m_clrShadow;

      m_nSpacing = src.m_nSpacing;
    }

    #endregion

    #region Properties

    #region Public

    [DefaultValue(typeof( Color ), "ControlDarkDark"  )]
    public Color DarkShadowColor
    {
      get
      {
        return m_clrDarkShadow;
      }
      set
      {
        m_clrDarkShadow = value;
        Canvas.DisposeBrush(ref m_brDarkShadow);
      }
    }

    private Color DefaultFillColor
    {
      get
      {
        Color clr = Canvas.GetButtonFillColor( false, false );
        if (m_clrDefaultFill != clr)
        {
          m_clrDefaultFill = clr;
          Canvas.DisposeBrush(ref m_brDefaultFill);
        }

        return clr;
      }
    }

    [DefaultValue(typeof( Color ), ""  )]
    public Color FillColor
    {
      get
      {
        return m_clrFill;
      }
      set
      {
        m_clrFill = value;
        Canvas.DisposeBrush(ref m_brFill);
      }
    }

    [DefaultValue(typeof( Color ), "ControlLight"  )]
    public Color HighlightColor
    {
      get
      {
        return m_clrHighlight;
      }
      set
      {
        m_clrHighlight = value;
        Canvas.DisposeBrush(ref m_brHighlight);
      }
    }

    [DefaultValue(typeof( Color ), "ControlLightLight"  )]
    public Color LightHighlightColor
    {
      get
      {
        return m_clrLightHighlight;
      }
      set
      {
        m_clrLightHighlight = value;
        Canvas.DisposeBrush(ref m_brLightHighlight);
      }
    }

    [DefaultValue(typeof( Color ), "ControlDark"  )]
    public Color ShadowColor
    {
      get
      {
        return m_clrShadow;
      }
      set
      {
        m_clrShadow = value;
        Canvas.DisposeBrush(ref m_brShadow);
      }
    }

    public Brush DarkShadowBrush { get {
      return Canvas.GetBrush( ref m_brDarkShadow, DarkShadowColor ); } }
    public Brush FillBrush { get {
        Color clr = FillColor;

        if (!clr.IsEmpty)
          return Canvas.GetBrush( ref m_brFill, clr );

        return Canvas.GetBrush( ref m_brDefaultFill, DefaultFillColor ); } }
    public Brush HighlightBrush { get {
      return Canvas.GetBrush( ref m_brHighlight, HighlightColor ); } }
    public Brush LightHighlightBrush { get {
      return Canvas.GetBrush( ref m_brLightHighlight, LightHighlightColor ); } }
    public Brush ShadowBrush { get {
      return Canvas.GetBrush( ref m_brShadow, ShadowColor ); } }

    [DefaultValue(4)]
    public int Spacing
    {
      get
      {
        return m_nSpacing;
      }
      set
      {
        m_nSpacing = value;
      }
    }

    [DefaultValue(true)]
    public bool Use3D
    {
      get
      {
        return m_bUse3D;
      }
      set
      {
        m_bUse3D = value;
      }
    }

    #endregion
    #region Privates

    bool m_bUse3D;

    Color m_clrDarkShadow;
    Color m_clrDefaultFill;
    Color m_clrFill;
    Color m_clrHighlight;
    Color m_clrLightHighlight;
    Color m_clrShadow;

    int m_nSpacing;

    Brush m_brDarkShadow;
    Brush m_brDefaultFill;
    Brush m_brFill;
    Brush m_brHighlight;
    Brush m_brLightHighlight;
    Brush m_brShadow;

    #endregion

    #endregion
  }
}
