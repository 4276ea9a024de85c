/*
 * Shows the overlays of a host object as a grid list with an enabled checkbox column and a plugin
 * column. Every collection operation is forwarded to Object viewed as IObjectParent<Overlay>, with
 * each argument cast to Overlay by 'as', so an argument of any other type reaches the parent as
 * null. The base ObjectItemList keeps the grid rows, undo records and clipboard commands in step
 * with these calls, and OverlayItem supplies the row items.
 */
namespace CydaRo.SDK.Plugins
{
	using System;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using CydaRo.SDK;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Objects;

	public class OverlayList:ObjectItemList
	{
		/// <summary>
		/// Registered once per process under the full type name of Overlay, so every OverlayList
		/// copies and pastes with the same clipboard format.
		/// </summary>
		private static DataFormats.Format cf = DataFormats.GetFormat(typeof(Overlay).FullName);

		public OverlayList()
		{
			// Column order fixes the cell indices: the checkbox is cell 0 (EnabledCell) and the
			// plugin column is cell 1 (OverlayCell).
			AddColumn(new CheckboxColumn(EnabledCaption));
			AddColumn(new PluginColumn(OverlayCaption,
				GridColumnStyle.Enabled | GridColumnStyle.Sizable | GridColumnStyle.PadWidth | GridColumnStyle.AlignCenter
				));
			RefreshGrid();
		}

		protected override ObjectItem NewItem()
		{
			return new OverlayItem(this);
		}

		#region Create Members
		/// <summary>
		/// The parent creates the overlay in front of nextObject; OnAddObject then finds its index
		/// in the parent and inserts and draws the grid row at that position.
		/// </summary>
		public override object CreateObject(object nextObject)
		{
			Overlay prev = nextObject as Overlay;
			Overlay label = ObjectParent.CreateObject(prev);
			OnAddObject(label);
			return label;
		}
		#endregion

		#region ForEach Members
		public override void ForEachObject(Action<object> action)
		{
			IObjectParent<Overlay> parent = ObjectParent;
			// Walks the parent by index from 0 to ObjectCount-1, so the action must not add or
			// remove overlays while it runs.
			for (int n=0;n<parent.ObjectCount;n++)
			{
				Overlay o = parent.GetObject(n);
				action(o);
			}
		}
		#endregion

		#region IObjectParent Members
		public override object GetObject(int nObject)
		{
			return ObjectParent.GetObject(nObject);
		}
		#endregion

		#region GetObjectIndex Members
		public override int GetObjectIndex(object o)
		{
			Overlay l = o as Overlay;
			return ObjectParent.GetObjectIndex(l);
		}
		#endregion

		#region InsertObject Members
		public override void InsertObject(object o,object nextObject)
		{
			Overlay label = o as Overlay;
			Overlay next = nextObject as Overlay;
			ObjectParent.InsertObject(label,next);
		}
		#endregion

		#region MoveObject Members
		public override void MoveObject(object o,object nextObject)
		{
			Overlay label = o as Overlay;
			Overlay next = nextObject as Overlay;
			ObjectParent.MoveObject(label,next);
		}
		#endregion

		#region ObjectCount Members
		public override int ObjectCount
		{
			get
			{
				IObjectParent<Overlay> parent = ObjectParent;
				// Object is null or not an overlay parent before a host is set, and the list then
				// counts as empty.
				if (parent!=null)
					return parent.ObjectCount;
				return 0;
			}
		}
		#endregion

		#region RemoveObject Members
		public override void RemoveObject(object o)
		{
			Overlay label = o as Overlay;
			ObjectParent.RemoveObject(label);
		}
		#endregion

		#region ReplaceObject Members
		public override void ReplaceObject(object oNew,object oOld)
		{
			Overlay labelNew = oNew as Overlay;
			Overlay labelOld = oOld as Overlay;
			ObjectParent.ReplaceObject(labelNew,labelOld);
		}
		#endregion

		#region SetObjectEnabled Members
		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			Overlay label = o as Overlay;
			ObjectParent.SetObjectEnabled(label,bEnabled);
		}
		#endregion

		#region Properties
		public virtual string EnabledCaption
		{
			get {return global::A.OM.sEnabled;}
		}

		public CheckboxCell EnabledCell
		{
			get {return GetCell(0) as CheckboxCell;}
		}

		protected override System.Windows.Forms.DataFormats.Format ClipboardFormat
		{
			get {return cf;}
		}

		public override string ObjectName
		{
			get {return OverlayParent.OverlayObjectName;}
		}

		/// <summary>
		/// ObjectParent and OverlayParent are two views of the same Object; each is null when
		/// Object lacks that interface.
		/// </summary>
		public IObjectParent<Overlay> ObjectParent
		{
			get {return Object as IObjectParent<Overlay>;}
		}

		public virtual string OverlayCaption
		{
			get {return global::A.OM.sOverlay;}
		}

		public IOverlayParent OverlayParent
		{
			get {return Object as IOverlayParent;}
		}

		public PluginCell OverlayCell
		{
			get {return GetCell(1) as PluginCell;}
		}
		#endregion
	}
}
