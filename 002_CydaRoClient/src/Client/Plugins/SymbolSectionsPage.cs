/*
 * Holds one page of symbol sections for an owner that implements ISymbolSectionsPageOwner. The
 * page keeps an ordered PSList of SymbolSection objects and keeps each section's Parent pointing
 * back at the page when sections are inserted, removed or replaced as a whole list. Removals also
 * ask the owner to refresh its pages. Besides the sections, the page stores an index, a user
 * caption and style flags. The displayed caption and the Enabled state are derived from these.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

using CydaRo.SDK;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Plugins
{
    /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage"]/*' />
    [Serializable]
    public class SymbolSectionsPage : ChildObject, IObjectParent<SymbolSection>, IEffectiveType,
        CydaRo.SDK.Controls.IPropertyParent, ISymbolSectionOwner
    {
        #region Initializaiton

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.SymbolSectionsPage()"]/*' />
        public SymbolSectionsPage()
        {
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.SymbolSectionsPage(IHasSymbolSectionsPage)"]/*' />
        public SymbolSectionsPage(ISymbolSectionsPageOwner parent)
            : base(parent)
        {
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.OnDeserialization"]/*' />
        protected override void _OnDeserialized(StreamingContext context)
        {
            // Runs after deserialization. It rejects a page that came back without an owner or
            // without a section list.
            ISymbolSectionsPageOwner page = this.Parent as ISymbolSectionsPageOwner;
            if (page == null || m_sections == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.CreateObject"]/*' />
        public SymbolSection CreateObject(SymbolSection nextObject)
        {
            // The new section is created with this page as its parent and placed through
            // InsertObject, so the list entry and the Parent link are set together.
            SymbolSection section = new SymbolSection(this);
            InsertObject(section, nextObject);
            return section;
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.ForEachObject"]/*' />
        public void ForEachObject(Action<SymbolSection> action)
        {
            m_sections.ForEach(action);
        }

        SymbolSection IObjectParent<SymbolSection>.GetObject(int nIndex)
        {
            // Indexes the list directly; the index is not checked here.
            return m_sections[nIndex];
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.GetObjectIndex"]/*' />
        public int GetObjectIndex(SymbolSection section)
        {
            return m_sections.IndexOf(section);
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.InsertObject"]/*' />
        public void InsertObject(SymbolSection section, SymbolSection nextObject)
        {
            // Placement relative to nextObject is left to PSList.Insert, and the page only adds
            // the Parent link. Unlike RemoveObject, inserting does not ask the owner to refresh.
            m_sections.Insert(section, nextObject);
            section.Parent = this;
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.MoveObject"]/*' />
        public void MoveObject(SymbolSection o, SymbolSection oNext)
        {
            // Goes through RemoveObject, so a move clears the Parent and triggers the owner's
            // RefreshPages before the section is reattached at its new place.
            RemoveObject(o);
            InsertObject(o, oNext);
        }

        int IObjectParent<SymbolSection>.ObjectCount
        {
            get
            {
                return m_sections.Count;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.RemoveObject"]/*' />
        public void RemoveObject(SymbolSection section)
        {
            // The owner is looked up before the section leaves and refreshed afterwards. A page
            // without an owner just drops the section.
            ISymbolSectionsPageOwner page = this.Parent as ISymbolSectionsPageOwner;
            m_sections.Remove(section);
            section.Parent = null;
            if (page != null)
            {
                page.RefreshPages();
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.ReplaceObject"]/*' />
        public void ReplaceObject(SymbolSection oNew, SymbolSection oOld)
        {
            // Insertion comes first because oOld must still be in the list to serve as the
            // position reference for oNew. The removal then detaches oOld and refreshes the owner.
            InsertObject(oNew, oOld);
            RemoveObject(oOld);
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.SetObjectEnabled"]/*' />
        public void SetObjectEnabled(SymbolSection section, bool bEnabled)
        {
            section.Enabled = bEnabled;
        }
        #endregion

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Name"]/*' />
        public string Name
        {
            get
            {
                // Every page returns the same fixed string, A.IH.sSymbolSection.
                return global::A.IH.sSymbolSection;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Clear"]/*' />
        public override void Clear()
        {
            // A null list is replaced through the SymbolSections setter before base.Clear runs.
            if (m_sections == null)
            {
                SymbolSections = new PSList<SymbolSection>();
            }

            // Resets the index to -1, which GetCaption treats as no page number. It then restores
            // the default caption and style, shrinks the list capacity, and adds a fresh section
            // owned by this page.
            base.Clear();
            m_nIndex = -1;
            m_sCaption = String.Empty;
            m_style = SymbolSectionsPageStyle.Enabled;
            m_sections.SetCapacity(0);
            InsertObject(new SymbolSection(this), null);
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Copy"]/*' />
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            // o is treated as another SymbolSectionsPage. Index, caption and style are always
            // copied. The sections are cloned only when bTotal is set, and they go in through the
            // setter so that every clone is reparented to this page.
            SymbolSectionsPage page = o as SymbolSectionsPage;

            base.Copy(o, bSet, bTotal);
            m_nIndex = page.m_nIndex;
            m_sCaption = page.m_sCaption;
            m_style = page.m_style;

            if (bTotal)
            {
                SymbolSections = page.m_sections.Clone(bSet, true);
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.SelfDataLink"]/*' />
        public IDataLink SelfDataLink
        {
            get
            {
                // Delegates to the owner's link, and is null when the page has no owner.
                ISymbolSectionsPageOwner page = this.Parent as ISymbolSectionsPageOwner;
                if (page != null)
                {
                    return page.SelfDataLink;
                }
                return null;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.SymbolSections"]/*' />
        [XmlArray("SymbolSections")]
        [XmlArrayItem("SymbolSection")]
        public PSList<SymbolSection> SymbolSections
        {
            get
            {
                return m_sections;
            }

            set
            {
                // Every item is checked and reparented before the field is replaced. As a result,
                // m_sections is only switched to a list that has no null entries.
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }
                SymbolSectionsPage page = this;
                int count = value.Count;
                for (int i = 0; i < count; i++)
                {
                    SymbolSection section = value[i];
                    if (section == null)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                    }
                    section.Parent = page;
                }
                //
                // now modify
                //
                m_sections = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Caption"]/*' />
        public string Caption
        {
            get
            {
                return GetCaption(false);
            }
        }
        /// <summary>
        /// Example: with no user caption and m_nIndex 2 the result is "3". With bLabel it is the
        /// A.IH.sPage string and "3" joined by JoinSpace. With index -1 and no caption the result
        /// is empty. A non-empty user caption is always returned as it is.
        /// </summary>
        internal string GetCaption(bool bLabel)
        {
            if (!String.IsNullOrEmpty(m_sCaption))
            {
                return m_sCaption;
            }
            else if (m_nIndex != -1)
            {
                if (bLabel)
                {
                    return PSString.JoinSpace(
                        global::A.IH.sPage,
                        (m_nIndex + 1).ToString());
                }
                else
                {
                    return (m_nIndex + 1).ToString();
                }
            }
            else
            {
                return String.Empty;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.UsesObject"]/*' />
        public bool UsesObject(object o, bool bSymbolList)
        {
            // True as soon as any section reports IsObjectUsed for o. False for an empty or null
            // list.
            if (m_sections != null)
            {
                foreach (SymbolSection section in m_sections)
                {
                    if (section.IsObjectUsed(o, bSymbolList))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region Properties

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Index"]/*' />
        [XmlIgnore]
        public int Index
        {
            get
            {
                return m_nIndex;
            }

            set
            {
                m_nIndex = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Rows"]/*' />
        public SymbolSectionsPageRows Rows
        {
            get
            {
                return m_rows;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.UserCaption"]/*' />
        [DefaultValue("")]
        public string UserCaption
        {
            get
            {
                return m_sCaption;
            }

            set
            {
                m_sCaption = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Enabled"]/*' />
        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                // Tests only the Enabled bit, so other style flags do not affect the result.
                return (m_style & SymbolSectionsPageStyle.Enabled) != 0;
            }
            set
            {
                SetStyle(SymbolSectionsPageStyle.Enabled, value);
            }
        }

        /// <summary>
        /// Sets or clears only the given bits. Example: clearing Enabled computes m_style AND NOT
        /// Enabled, which leaves every other flag unchanged.
        /// </summary>
        private void SetStyle(SymbolSectionsPageStyle style, bool bSet)
        {
            if (bSet)
            {
                m_style = (m_style | style);
            }
            else
            {
                m_style = (SymbolSectionsPageStyle)
                    ((int)m_style & ~((int)style));
            }
        }

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.Style"]/*' />
        [DefaultValue(k_styleDefault)]
        public SymbolSectionsPageStyle Style
        {
            get
            {
                return m_style;
            }
            set
            {
                // Replaces all flags at once, unlike Enabled, which changes one bit.
                m_style = value;
            }
        }

        #endregion

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.k_nMaxRows"]/*' />
        public const int k_nMaxRows = 20;
        /// <summary>
        /// Serves both as the field initializer and as the DefaultValue of Style, so the XML
        /// serializer omits Style while it still equals Enabled.
        /// </summary>
        private const SymbolSectionsPageStyle k_styleDefault =
            SymbolSectionsPageStyle.Enabled;

        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.m_index"]/*' />
        private int m_nIndex = -1;
        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.m_sCaption"]/*' />
        private string m_sCaption = String.Empty;
        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.m_rows"]/*' />
        private SymbolSectionsPageRows m_rows = new SymbolSectionsPageRows();
        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.m_sections"]/*' />
        private PSList<SymbolSection> m_sections = new PSList<SymbolSection>();
        /// <include file='Docs.xml' path='docs/Client/Plugins/DC[@name="SymbolSectionsPage.m_style"]/*' />
        private SymbolSectionsPageStyle m_style = k_styleDefault;
    }
}
