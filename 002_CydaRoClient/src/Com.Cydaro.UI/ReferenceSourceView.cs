using System;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;

namespace CydaRo.Client.View
{
    /// <summary>
    /// Lists the objects of an object reference's type so that the reference can be bound to one of them.
    /// </summary>
    public class ReferenceSourceView : UserControl
    {
        private ClientObjectListBox m_list;
        private ObjectRef m_objectRef;

        /// <summary>
        /// Raised when an object is chosen by double click.
        /// </summary>
        public event EventHandler ObjectChosen;

        /// <summary>
        /// Raised when the selection, and so whether the choice can be applied, changes.
        /// </summary>
        public event EventHandler ValidationChanged;

        public ReferenceSourceView()
        {
            m_list = new ClientObjectListBox();
            m_list.Dock = DockStyle.Fill;
            m_list.IntegralHeight = false;
            m_list.SelectedIndexChanged += new EventHandler(List_SelectedIndexChanged);
            m_list.DoubleClick += new EventHandler(List_DoubleClick);
            Controls.Add(m_list);
        }

        /// <summary>
        /// Fills the list with the objects the reference can be bound to.
        /// </summary>
        /// <param name="objectRef">The object reference to bind.</param>
        /// <param name="bAllowGroups">Whether groups are listed too.</param>
        public void SetReferenceSource(ObjectRef objectRef, bool bAllowGroups)
        {
            m_objectRef = objectRef;
            IObjectLibrary library = PSSDK.ObjectLibrary;
            if (objectRef == null || library == null)
                return;

            m_list.Insert(library, objectRef.ObjectType,
                delegate(NamedObject o) { return o != null && (bAllowGroups || o.ObjectType != ObjectType.Group); });
            m_list.SelectedObject = objectRef.Object as NamedObject;
        }

        /// <summary>
        /// Gets a caption naming the reference's object type.
        /// </summary>
        /// <param name="sCaption">The caption.</param>
        public string GetText(string sCaption)
        {
            IObjectLibrary library = PSSDK.ObjectLibrary;
            if (m_objectRef == null || library == null)
                return sCaption;

            return PSString.JoinSpace(sCaption, library.GetObjectTypeName(m_objectRef.ObjectType));
        }

        /// <summary>
        /// Binds the reference to the object selected.
        /// </summary>
        public void Apply()
        {
            if (CanApply)
                m_objectRef.Object = m_list.SelectedObject;
        }

        /// <summary>
        /// Gets whether an object is selected to bind the reference to.
        /// </summary>
        public bool CanApply
        {
            get { return m_objectRef != null && m_list.SelectedObject != null; }
        }

        /// <summary>
        /// Gets the object selected.
        /// </summary>
        public NamedObject ReferenceViewItemObject
        {
            get { return m_list.SelectedObject; }
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ValidationChanged != null)
                ValidationChanged(this, e);
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (CanApply && ObjectChosen != null)
                ObjectChosen(this, e);
        }
    }
}
