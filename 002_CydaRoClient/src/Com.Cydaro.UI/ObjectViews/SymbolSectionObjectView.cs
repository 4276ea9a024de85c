using System;
using CydaRo.SDK;
using CydaRo.Client.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.Client.Objects;
using CydaRo.SDK.Objects;
using System.Windows.Forms;

namespace CydaRo.Com.CydaroUI.ObjectViews
{
    /// <summary>
    /// Item list for the SymbolSection children of the bound Object. Each operation forwards to
    /// that Object as an IObjectParent&lt;SymbolSection&gt;.
    /// </summary>
    public class SymbolSectionObjectItemList : ObjectItemList
    {
        public SymbolSectionObjectItemList()
        {
            // Column order matters: EnableCell reads cell 0 and NameCell reads cell 1.
            AddColumn(new CheckboxColumn(Caption_Enabled));
            AddColumn(new TextColumn(Caption_SymbolSection, (GridColumnStyle)85, (CellStyle)8));
            RefreshGrid();
        }
        /// <summary>
        /// Clipboard format registered under the SymbolSection type's full name and shared by all
        /// instances.
        /// </summary>
        private static DataFormats.Format SymbolSectionFormat = DataFormats.GetFormat(typeof(SymbolSection).FullName);
        protected override ObjectItem NewItem()
        {
            return new global::A.SymbolSectionItem(this);
        }
        public override Object CreateObject(Object nextObject)
        {
            // A nextObject that is not a SymbolSection is passed on as null.
            SymbolSection nextO = nextObject as SymbolSection;
            SymbolSection LO = SymbolSectionParent.CreateObject(nextO);
            // The list is told of the new section only after the parent has created it.
            OnAddObject(LO);
            return LO;
        }
        public override void ForEachObject(System.Action<Object> action)
        {
            IObjectParent<SymbolSection> sectionOP = SymbolSectionParent;
            // The count is read once, before the loop.
            int nCount = sectionOP.ObjectCount;

            for (int n = 0; n < nCount; ++n)
            {
                SymbolSection lSymbolSection = sectionOP.GetObject(n);

                action(lSymbolSection);
            }
        }
        public override object GetObject(int nObject)
        {
            return SymbolSectionParent.GetObject(nObject);
        }
        public override int GetObjectIndex(object o)
        {
            SymbolSection section = o as SymbolSection;

            return SymbolSectionParent.GetObjectIndex(section);
        }
        public override void InsertObject(object o, object nextObject)
        {
            SymbolSection section = o as SymbolSection;
            SymbolSection nextSection = nextObject as SymbolSection;

            SymbolSectionParent.InsertObject(section, nextSection);
        }
        public override void MoveObject(object o, object nextObject)
        {
            SymbolSection section = o as SymbolSection;
            SymbolSection nextSection = nextObject as SymbolSection;

            SymbolSectionParent.MoveObject(section, nextSection);
        }
        public override int ObjectCount
        {
            get
            {
                IObjectParent<SymbolSection> sectionOP = SymbolSectionParent;

                // Only ObjectCount tolerates a missing parent, returning 0. Every other member
                // expects Object to implement IObjectParent<SymbolSection>.
                if (sectionOP != null)
                    return sectionOP.ObjectCount;

                return 0;
            }
        }
        public override void RemoveObject(object o)
        {
            SymbolSection section = o as SymbolSection;

            SymbolSectionParent.RemoveObject(section);
        }
        public override void ReplaceObject(object oNew, object oOld)
        {
            SymbolSection newSection = oNew as SymbolSection;
            SymbolSection oldSection = oOld as SymbolSection;

            SymbolSectionParent.ReplaceObject(newSection, oldSection);
        }
        public override void SetObjectEnabled(object o, bool bEnabled)
        {
            SymbolSection section = o as SymbolSection;

            SymbolSectionParent.SetObjectEnabled(section, bEnabled);
        }
        public virtual string Caption_Enabled
        {
            get
            {
                return PropertyCaption.Enabled;
            }
        }
        public CheckboxCell EnableCell
        {
            get
            {
                return GetCell(0) as CheckboxCell;
            }
        }

        protected override DataFormats.Format ClipboardFormat
        {
            get { return SymbolSectionFormat; }
        }

        public IObjectParent<SymbolSection> SymbolSectionParent
        {
            get { return Object as IObjectParent<SymbolSection>; }
        }
        public virtual string Caption_SymbolSection
        {
            get
            {
                return global::A.IH.sSymbolSection;
            }
        }
        public TextCell NameCell
        {
            get
            {
                return GetCell(1) as TextCell;
            }
        }
        public override string ObjectName
        {
            get
            {
                return global::A.IH.sSymbolSection;
            }
        }
    }
}
