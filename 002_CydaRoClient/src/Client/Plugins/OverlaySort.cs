/*
 * Links a sort setting to one overlay held by the parent, keeping only an enabled flag and that
 * overlay's position in the parent. The Overlay property looks the position up through the
 * parent's IObjectParent<Overlay> on every read. SortOrder reads and writes straight through to
 * that overlay, so this object holds no sort order of its own.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Plugins
{
	/// <summary>OverlaySort</summary>
	[Serializable]
	public class OverlaySort : ChildObject
	{
		//============================================================
		// Private Data
		//============================================================
		private bool m_bEnabled;
		private int m_nIndex;

		//============================================================
		// Constructors
		//============================================================
		public OverlaySort()
		{
		}

		/// <summary>
		/// Points at the first overlay only when the parent exposes overlays and slot 0 holds one;
		/// otherwise Index is not assigned here.
		/// </summary>
		public OverlaySort(IOverlayParent parent) : base(parent)
		{
			IObjectParent<Overlay> oParent = Parent as IObjectParent<Overlay>;
			if(oParent != null)
			{
				Overlay o = oParent.GetObject(0);
				if(o != null)
				{
					Index = 0;
				}
			}
		}

		//============================================================
		// Properties
		//============================================================
		[DefaultValue(true)]
		public bool Enabled
		{
			get{return m_bEnabled;}
			set{m_bEnabled = value;}
		}

		[DefaultValue(-1)]
		public int Index
		{
			get{return m_nIndex;}
			set{m_nIndex = value;}
		}

		public static string ObjectTypeName
		{
			get
			{
				return global::A.IH.sOverlaySort;
			}
		}

		[ReadOnly(true)]
		public Overlay Overlay
		{
			get
			{
				// Index -1 means no overlay is linked, so the getter returns null without asking
				// the parent.
				if(m_nIndex != -1)
				{
					IObjectParent<Overlay> oParent = Parent as IObjectParent<Overlay>;
					return oParent.GetObject(m_nIndex);
				}
				return null;
			}

			set
			{
				IObjectParent<Overlay> oParent = Parent as IObjectParent<Overlay>;
				// The stored index is whatever position the parent reports for the given overlay.
				Index = oParent.GetObjectIndex(value);
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public SortOrder SortOrder
		{
			get
			{
				Overlay o = Overlay;
				if(o != null)
				{
					return o.SortOrder;
				}

				return SortOrder.None;
			}

			set
			{
				Overlay o = Overlay;
				if(o != null)
				{
					o.SortOrder = value;
				}
			}
		}

		//============================================================
		// Methods
		//============================================================
		public override void Clear()
		{
			base.Clear ();
			// Resets to enabled with no overlay linked (-1), matching the DefaultValue attributes.
			m_bEnabled = true;
			m_nIndex = -1;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			OverlaySort os = o as OverlaySort;

			base.Copy (o, bSet, bTotal);
			m_bEnabled = os.m_bEnabled;
			m_nIndex = os.m_nIndex;

			// Runs after Index is copied, so the source's sort order is written to the overlay
			// this object now points at; if that resolves to none, nothing is written.
			SortOrder = os.SortOrder;
		}
	}
}
