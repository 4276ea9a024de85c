using System;
using System.ComponentModel;
using System.Drawing;

using CydaRo;
using CydaRo.Client;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;



namespace CydaRo.Client.CellTables {
	/// <summary>
	/// CellSpacing is the definition of spacing between cells
	/// </summary>
	[Serializable]
	public class CellSpacing : DisposableObject,ISettableObject {
		/// <summary>
		/// DefaultSpacing is the default spacing value
		/// </summary>
		public const int DefaultSpacing = 20;
		/// <summary>
		/// DefaultSpacingBorderWidth is the default spacing value when
		/// a border is drawn around the cell
		/// </summary>
		public const int DefaultSpacingBorderWidth = 0;

		private bool m_bShowLinks;
		private bool m_bShowSelection;
		private bool m_bUse3D;
		private Color m_clrDarkShadow;
		private Color m_clrDefaultFill;
		private Color m_clrFill;
		private Color m_clrHighlight;
		private Color m_clrLightHighlight;
		private Color m_clrSelection;
		private Color m_clrShadow;
		// The user-selected spacing
		private int m_nSpacing;
		// resource holders
		private Brush m_brDarkShadow;
		private Brush m_brDefaultFill;
		private Brush m_brFill;
		private Brush m_brHighlight;
		private Brush m_brLightHighlight;
		private Brush m_brSelection;
		private Brush m_brShadow;

		/// <summary>
		/// constructor
		/// </summary>	
		public CellSpacing() {
			Clear();
			}
		protected override bool PerformDisposeOperation() {
			// call the overridden method first!
			bool bRet = base.PerformDisposeOperation();
			if(bRet) {
				// Release local resources
				DisposeResources();
				}
			return bRet;
			}
		private void DisposeResources() {
			Canvas.DisposeBrush(ref m_brDarkShadow);
			Canvas.DisposeBrush(ref m_brDefaultFill);
			Canvas.DisposeBrush(ref m_brFill);
			Canvas.DisposeBrush(ref m_brHighlight);
			Canvas.DisposeBrush(ref m_brLightHighlight);
			Canvas.DisposeBrush(ref m_brSelection);
			Canvas.DisposeBrush(ref m_brShadow);
			}
		/// <summary>
		/// Clear() method resets cell spacing to defaults
		/// </summary>
		public void Clear() {
			// Release local resources
			DisposeResources();
			m_bShowLinks = false;
			m_bShowSelection = true;
			m_bUse3D = true;
			m_clrDarkShadow = SystemColors.ControlDarkDark;
			m_clrFill = Color.Empty;
			m_clrHighlight = SystemColors.ControlLight;
			m_clrLightHighlight = SystemColors.ControlLightLight;
			m_clrSelection = Color.Blue;
			m_clrShadow = SystemColors.ControlDark;
			m_nSpacing = 4;
			}
		/// <summary>
		/// Clone returns a clone of this object
		/// </summary>
		public object Clone(bool bSet,bool bTotal) {
			CellSpacing ret = PSReflection.CreateInstance(this.GetType()) as CellSpacing;
			ret.Copy(this,bSet,bTotal);
			return ret;
			}
		/// <summary>
		/// Copy an instance of another CellSpacing to us
		/// </summary>
		public void Copy(object o,bool bSet,bool bTotal) {
			CellSpacing cs = o as CellSpacing;
			
			// Release local resources
			DisposeResources();
			m_bShowLinks = cs.m_bShowLinks;
			m_bShowSelection = cs.m_bShowSelection; 
			m_bUse3D = cs.m_bUse3D;
			m_clrDarkShadow = cs.m_clrDarkShadow;
			m_clrDefaultFill = Color.Empty;
			m_clrFill = cs.m_clrFill;
			m_clrHighlight = cs.m_clrHighlight;
			m_clrLightHighlight = cs.m_clrLightHighlight;
			m_clrSelection = cs.m_clrSelection;
			m_clrShadow = cs.m_clrShadow;
			m_nSpacing = cs.m_nSpacing;
			}

		/// <summary>
		/// Gets or sets the DarkShadowColor property
		/// </summary>
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		public Color DarkShadowColor {
			get {
				return m_clrDarkShadow;
				}
			set {
				m_clrDarkShadow = value;
				Canvas.DisposeBrush(ref m_brDarkShadow);
				}
			}

		private Color DefaultFillColor {
			get {
				Color clrFillColor = Canvas.GetButtonFillColor(false,false);
				if(m_clrDefaultFill!=clrFillColor) {
					m_clrDefaultFill = clrFillColor;
					Canvas.DisposeBrush(ref m_brDefaultFill);
					}
				return clrFillColor;
				}
			}

		/// <summary>
		/// Gets or sets the FillColor property
		/// </summary>
		[DefaultValue(typeof(Color), "")]
		public Color FillColor {
			get {
				return m_clrFill;
				}
			set {
				m_clrFill = value;
				Canvas.DisposeBrush(ref m_brFill);
				}
			}

		/// <summary>
		/// Gets or sets the HighlightColor property
		/// </summary>
		[DefaultValue(typeof(Color), "ControlLight")]
		public Color HighlightColor {
			get {
				return m_clrHighlight;
				}
			set {
				m_clrHighlight = value;
				Canvas.DisposeBrush(ref m_brHighlight);
				}
			}

		/// <summary>
		/// Gets or sets the LightHighlightColor property
		/// </summary>
		[DefaultValue(typeof(Color), "ControlLightLight")]
		public Color LightHighlightColor {
			get {
				return m_clrLightHighlight;
				}
			set {
				m_clrLightHighlight = value;
				Canvas.DisposeBrush(ref m_brLightHighlight);
				}
			}

		/// <summary>
		/// Gets or sets the SelectionColor property
		/// </summary>
		[DefaultValue(typeof(Color), "Blue")]
		public Color SelectionColor {
			get {
				return m_clrSelection;
				}
			set {
				m_clrSelection = value;
				Canvas.DisposeBrush(ref m_brSelection);
				}
			}

		/// <summary>
		/// Gets or sets the ShadowColor property
		/// </summary>
		[DefaultValue(typeof(Color), "ControlDark")]
		public Color ShadowColor {
			get {
				return m_clrShadow;
				}
			set {
				m_clrShadow = value;
				Canvas.DisposeBrush(ref m_brShadow);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush DarkShadowBrush {
			get {
				return Canvas.GetBrush(ref m_brDarkShadow,m_clrDarkShadow);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush FillBrush {
			get {
				if(!m_clrFill.IsEmpty)
					return Canvas.GetBrush(ref m_brFill,m_clrFill);
				else
					return Canvas.GetBrush(ref m_brDefaultFill,DefaultFillColor);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush HighlightBrush {
			get {
				return Canvas.GetBrush(ref m_brHighlight,m_clrHighlight);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush LightHighlightBrush {
			get {
				return Canvas.GetBrush(ref m_brLightHighlight,m_clrLightHighlight);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush SelectionBrush {
			get {
				return Canvas.GetBrush(ref m_brSelection,m_clrSelection);
				}
			}

		/// <summary>
		/// Gets a Brush object from our brush pool based on the object's color.
		/// </summary>
		public Brush ShadowBrush {
			get {
				return Canvas.GetBrush(ref m_brShadow,m_clrShadow);
				}
			}

		/// <summary>
		/// Gets or sets a value indicating whether to show links
		/// </summary>

		[DefaultValue(false)]
		public bool ShowLinks {
			get {
				return m_bShowLinks;
				}
			set {
				m_bShowLinks = value;
				}
			}

		/// <summary>
		/// Gets or sets a value indicating whether to show the selection
		/// </summary>
		[DefaultValue(true)]
		public bool ShowSelection {
			get {
				return m_bShowSelection;
				}
			set {
				m_bShowSelection = value;
				}
			}

		/// <summary>
		/// Gets or sets the Spacing property
		/// </summary>
		[DefaultValue(4)]
		public int Spacing {
			get {
				return m_nSpacing;
				}
			set {
				m_nSpacing = value;
				}
			}

		/// <summary>
		/// Gets or sets a value indicating whether to use 3D drawing
		/// </summary>
		[DefaultValue(true)]
		public bool Use3D {
			get {
				return m_bUse3D;
				}
			set {
				m_bUse3D = value;
				}
			}
		}
	}
