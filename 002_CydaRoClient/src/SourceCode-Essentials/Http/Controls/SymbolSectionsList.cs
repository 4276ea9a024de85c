using System;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Plugins;

namespace A
{
	/// <summary>
	/// Lists the symbol sections pages of a cell, each enabled or not, for editing.
	/// </summary>
	public class SymbolSectionsList : ObjectItemList
	{
		private static DataFormats.Format s_pageFormat = DataFormats.GetFormat(typeof(SymbolSectionsPage).FullName);

		public SymbolSectionsList()
		{
			AddColumn(new CheckboxColumn(PropertyCaption.Enabled));
			AddColumn(new TextColumn(IH.sSymbolSections, (GridColumnStyle)85, (CellStyle)8));
			RefreshGrid();
		}

		protected override ObjectItem NewItem()
		{
			return new SymbolSectionsItem(this);
		}

		public override object CreateObject(object nextObject)
		{
			SymbolSectionsPage page = PageParent.CreateObject(nextObject as SymbolSectionsPage);
			OnAddObject(page);
			return page;
		}

		public override void ForEachObject(Action<object> action)
		{
			IObjectParent<SymbolSectionsPage> parent = PageParent;
			int nCount = parent.ObjectCount;
			for (int n = 0; n < nCount; ++n)
				action(parent.GetObject(n));
		}

		public override object GetObject(int nObject)
		{
			return PageParent.GetObject(nObject);
		}

		public override int GetObjectIndex(object o)
		{
			return PageParent.GetObjectIndex(o as SymbolSectionsPage);
		}

		public override void InsertObject(object o, object nextObject)
		{
			PageParent.InsertObject(o as SymbolSectionsPage, nextObject as SymbolSectionsPage);
		}

		public override void MoveObject(object o, object nextObject)
		{
			PageParent.MoveObject(o as SymbolSectionsPage, nextObject as SymbolSectionsPage);
		}

		public override int ObjectCount
		{
			get
			{
				IObjectParent<SymbolSectionsPage> parent = PageParent;
				return (parent != null) ? parent.ObjectCount : 0;
			}
		}

		public override void RemoveObject(object o)
		{
			PageParent.RemoveObject(o as SymbolSectionsPage);
		}

		public override void ReplaceObject(object oNew, object oOld)
		{
			PageParent.ReplaceObject(oNew as SymbolSectionsPage, oOld as SymbolSectionsPage);
		}

		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			PageParent.SetObjectEnabled(o as SymbolSectionsPage, bEnabled);
		}

		protected override DataFormats.Format ClipboardFormat
		{
			get { return s_pageFormat; }
		}

		public override string ObjectName
		{
			get { return IH.sSymbolSections; }
		}

		public IObjectParent<SymbolSectionsPage> PageParent
		{
			get { return Object as IObjectParent<SymbolSectionsPage>; }
		}
	}
}
