using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Links;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A user control that shows the <c>PropertyItem</c>s of an object,
	/// saving changes through the edit parent that holds it.
	/// </summary>
	[ToolboxItem(false)]
	public class PropertyListForm : UserControl, IPropertyEditParent
	{
		private PropertyList m_plist;
		private IPropertyEditParent m_editParent;
		private bool m_bInitialized;

		public PropertyListForm()
		{
			m_plist = new PropertyList();
			SuspendLayout();
			m_plist.BorderStyle = BorderStyle.Fixed3D;
			m_plist.Dock = DockStyle.Fill;
			m_plist.Name = "PropertyList";
			m_plist.ShowGridLines = true;
			m_plist.TabIndex = 0;
			Controls.Add(m_plist);
			ResumeLayout(false);
		}

		public PropertyList PropertyList
		{
			get { return m_plist; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public object ParentObject
		{
			get { return m_plist.ParentObject; }
			set { m_plist.ParentObject = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public virtual IPropertyEditParent EditParent
		{
			get { return m_editParent; }
			set { m_editParent = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public virtual bool Initialized
		{
			get { return m_bInitialized; }
			set { m_bInitialized = value; }
		}

		public virtual IDataLink CellSelfLink(Cell cell)
		{
			return null;
		}

		public virtual void EnableControls()
		{
		}

		public virtual void UpdateData(bool bSave)
		{
			if (ParentObject != null)
			{
				m_plist.UpdateData(bSave);
				EnableControls();
			}
		}

		#region IPropertyEditParent Members

		public IUndo StartPropertyUndo(object o, string sMenuText)
		{
			return (m_editParent != null) ? m_editParent.StartPropertyUndo(o, sMenuText) : null;
		}

		public void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
		{
			if (m_editParent != null)
				m_editParent.FinishPropertyUndo(undo, bCommit, bRestore);
			EnableControls();
		}

		public void EditPropertyUpdate()
		{
			if (m_editParent != null)
				m_editParent.EditPropertyUpdate();
		}

		public void ChangeObject(object o)
		{
			if (m_editParent != null)
				m_editParent.ChangeObject(o);
		}

		public void UpdateObject(object o)
		{
			if (m_editParent != null)
				m_editParent.UpdateObject(o);
		}

		#endregion
	}
}
