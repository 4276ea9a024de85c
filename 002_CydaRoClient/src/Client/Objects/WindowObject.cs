using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.Client.CellTables;
using CydaRo.SDK;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A window of a workspace: its place on the screen and the table of cells it shows.
	/// </summary>
	[Serializable]
	public sealed class WindowObject : NamedObject, IWindowObject, IDataLinkOwnerParent, ILinkOwnerParent
	{
		private Rectangle m_bounds;
		private CellTable m_cellTable;
		private DataLinkOwner m_dataLink;
		private int m_nMonitor;
		private FormWindowState m_windowState;

		public WindowObject()
		{
			SelfDataLink = new DataLinkOwner(this);
		}

		#region ILinkOwnerParent Members

		public string OwnerName
		{
			get { return ObjectTypeName; }
		}

		#endregion

		#region IDataLinkOwnerParent Members

		[XmlIgnore]
		[Browsable(false)]
		public DataLinkManager DataLinkManager
		{
			get
			{
				WorkspaceObject workspace = Workspace;
				return (workspace != null) ? workspace.DataLinkManager : null;
			}
		}

		#endregion

		#region NamedObject Members

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			if (m_cellTable != null && m_cellTable.RootStrip != null)
			{
				return m_cellTable.OnMessage(code, m);
			}
			return null;
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_dataLink == null || m_dataLink.Parent != this || m_cellTable == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
			}
		}

		protected override bool PerformDisposeOperation()
		{
			bool bResult = base.PerformDisposeOperation();
			if (bResult)
			{
				SetActive(false);
				m_cellTable = null;
				m_dataLink = null;
			}
			return bResult;
		}

		public override void Clear()
		{
			base.Clear();
			m_bounds = Rectangle.Empty;
			m_nMonitor = 0;
			m_windowState = FormWindowState.Normal;
			Table = new CellTable();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			WindowObject w = o as WindowObject;
			base.Copy(o, bSet, bTotal);
			m_bounds = w.m_bounds;
			m_nMonitor = w.m_nMonitor;
			m_windowState = w.m_windowState;
			if (bTotal && w.m_cellTable != null)
			{
				Table = w.m_cellTable.Clone(bSet, true) as CellTable;
			}
			if (bSet)
			{
				UpdateLink();
			}
		}

		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
			return m_cellTable != null && m_cellTable.GetBinaryData(o, bActiveOnly);
		}

		public override string DefaultName
		{
			get { return global::A.IH.sWindow; }
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Window; }
		}

		public override string ObjectTypeName
		{
			get { return global::A.IH.sWindow; }
		}

		#endregion

		#region Public Methods

		public void SetActive(bool bActive)
		{
			if (m_dataLink != null)
			{
				m_dataLink.InUse = bActive;
			}
			if (m_cellTable != null)
			{
				m_cellTable.Workspace = bActive ? Workspace : null;
			}
		}

		public void UpdateLink()
		{
			WorkspaceObject workspace = Workspace;
			if (m_dataLink != null && m_dataLink.Link != null)
			{
				m_dataLink.BaseLink = (workspace != null) ? workspace.SelfDataLink : null;
			}
			if (m_cellTable != null && m_cellTable.ContainerInfo != null)
			{
				m_cellTable.ContainerInfo.BaseDataLink = m_dataLink;
				if (workspace != null && workspace.Active)
				{
					m_cellTable.Workspace = workspace;
				}
			}
		}

		#endregion

		#region Properties

		public Rectangle Bounds
		{
			get { return m_bounds; }
			set { m_bounds = value; }
		}

		[DefaultValue(0)]
		public int Monitor
		{
			get { return m_nMonitor; }
			set { m_nMonitor = value; }
		}

		[DefaultValue(FormWindowState.Normal)]
		public FormWindowState WindowState
		{
			get { return m_windowState; }
			set { m_windowState = value; }
		}

		[DefaultValue((String)null)]
		public DataLinkOwner SelfDataLink
		{
			get { return m_dataLink; }
			set
			{
				if (value == null || value.Linked)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
				m_dataLink = value;
				m_dataLink.Parent = this;
			}
		}

		public CellTable Table
		{
			get
			{
				if (m_cellTable != null && m_cellTable.RootStrip == null)
				{
					m_cellTable.Initialize();
					UpdateLink();
				}
				return m_cellTable;
			}
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
				m_cellTable = value;
				m_cellTable.Parent = this;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WorkspaceObject Workspace
		{
			get { return Parent as WorkspaceObject; }
		}

		#endregion
	}
}
