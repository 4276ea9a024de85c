/*
 * Base class for plugins that are shown as cells. It holds the cell's bounds, its style flags, its
 * container and its workspace. It owns a user control that CreateNewControl builds when the plugin
 * is put into a container. Setting PluginContainer creates or drops the control. Setting Control
 * hides and detaches the previous control, then sizes the new one to Bounds and points its Cell
 * back here. Messages go to the control first and fall back to the base class. The workspace
 * supplies both link managers and is reset on deserialization. Evaluate is not supported.
 */
using System;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Messages;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace CydaRo.SDK.Plugins
{
	[Serializable]
	public abstract class CellPlugin : EvaluationPlugin, ICellPlugin
	{
		#region MemberVariables

		/// <summary>
		/// The last bounds given to Size; the Control setter applies them to a newly attached
		/// control.
		/// </summary>
		Rectangle					m_rcBounds = Rectangle.Empty;
		ICellPluginContainer		m_container;
		/// <summary>
		/// Linked both ways: the Control setter sets the control's Cell to this cell. Before
		/// detaching, it checks that Cell still equals this cell, so a control that another cell
		/// has taken over is left alone.
		/// </summary>
		ICellUserControl			m_control;
		/// <summary>
		/// Bit flags. The bits under PluginTypeMask come from PluginStyle through the Style setter,
		/// and SetStyle cannot change them.
		/// </summary>
		CellPluginStyle				m_style;
		IWorkspaceObject			m_workspace;

		#endregion

		#region Construct

		public CellPlugin( ) : base( )
		{
			// DefaultStyle is virtual and is read in the constructor, so a subclass override runs
			// before that subclass's constructor body.
			m_style = this.DefaultStyle;
		}

		#endregion

		#region Members

		#region InterfaceMembers

		#region Methods

		public void EndDraw( )
		{
			if ( m_control != null )
				m_control.EndDraw( );
		}

		public override bool Evaluate( Evaluation evaluation )
		{
			// Cell plugins never get evaluated
			throw new PSSDKException( PSSDKExceptionCode.NotSupported );
		}

		public override void GetUsage( Usage usage )
		{
		}

		public override Type SeriesType
		{
			get
			{
				return null;
			}
		}

		public override MessageResult OnMessage( MessageCode code, MessageArgs m )
		{
			MessageResult ret = null;

			// The control gets the first chance at the message; a null result counts as unhandled
			// and passes the message on to the base class.
			IMessageHandler handler = m_control as IMessageHandler;
			if ( handler != null )
				ret = handler.OnMessage( code, m );

			if ( ret == null )
				ret = base.OnMessage( code, m );

			return ret;
		}
		protected override void _OnDeserialized( System.Runtime.Serialization.StreamingContext context )
		{
			base._OnDeserialized( context );

			// While it is null, CellLinkManager and DataLinkManager return null until Workspace is
			// assigned again.
			m_workspace = null; // Wait until our parent cell predecessor to update us
		}

		protected override bool PerformDisposeOperation( )
		{
			bool bRet = base.PerformDisposeOperation( );
			// Only when the base dispose went ahead are links marked not in use and the container
			// cleared. Clearing the container drops the control through the PluginContainer
			// setter.
			if ( bRet )
			{
				this.UpdateAllLinks( false );
				this.PluginContainer = null;
			}

			return bRet;
		}

		public override void Clear( )
		{
			base.Clear( );
			// Sets the field directly rather than the property, so an attached control is not
			// detached here.
			m_container = null;
			m_rcBounds = Rectangle.Empty;
			m_style = this.DefaultStyle;
		}

		public override void Copy( object o, bool bSet, bool bTotal )
		{
			// The source must be a CellPlugin. The container reference, bounds and style are
			// copied, but the control and workspace are not.
			CellPlugin cell = o as CellPlugin;
			base.Copy( cell, bSet, bTotal );
			m_container = cell.m_container;
			m_rcBounds = cell.m_rcBounds;
			m_style = cell.m_style;
		}

		#endregion

		#region Properties

		#region Instance

		[ XmlIgnore ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public CellPlugin ActiveCell
		{
			get
			{
				if ( m_container != null )
					return m_container.ActiveCell;
				return null;
			}
			set
			{
				if ( m_container != null )
					m_container.ActiveCell = value;
			}
		}

		[Browsable( false )]
		[XmlIgnore()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual IDataLink			BaseDataLink
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[ReadOnly( true )]
		public Rectangle Bounds
		{
			get
			{
				return m_rcBounds;
			}
			set
			{
				m_rcBounds = value;
			}
		}

		public CellLinkManager CellLinkManager
		{
			get
			{
				if ( m_workspace != null )
					return m_workspace.CellLinkManager;
				return null;
			}
		}

		public virtual ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return null;
			}
		}

		[ XmlIgnore ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public ICellUserControl Control
		{
			get
			{
				return m_control;
			}
			set
			{
				// Runs only when switching controls and the old control still points back here: it
				// is hidden if not yet disposed, then its back-reference is cleared.
				if ( m_control != value && m_control != null && m_control.Cell == this )
				{
					Control ctrl = m_control as Control;
					if ( ctrl != null && !ctrl.IsDisposed )
						ctrl.Visible = false;
					m_control.Cell = null;
				}

				m_control = value;
				if ( m_control != null )
				{
					// Sized before Cell is assigned, so the control already has its bounds when it
					// links back.
					Size( this.Bounds );
					m_control.Cell = this;
				}
			}
		}

		public DataLinkManager DataLinkManager
		{
			get
			{
				if ( m_workspace != null )
					return m_workspace.DataLinkManager;
				return null;
			}
		}

		public virtual CellPluginStyle DefaultStyle
		{
			get
			{
				return( CellPluginStyle.None );
			}
		}

		[XmlIgnore()]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IDataLink			InternalDataLink
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[ XmlIgnore ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public Control ParentControl
		{
			get
			{
				if ( m_container != null )
					return m_container.Control;
				return null;
			}
		}

		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ICellPluginContainer			PluginContainer
		{
			get
			{
				return m_container;
			}
			set
			{
				m_container = value;
				bool bInContainer = ( m_container != null );
				if ( bInContainer )
				{
					Control ctrl = this.ParentControl;
					// A control that is already bound to this cell is kept; otherwise a new one
					// comes from the abstract factory. Setting the container to null drops the
					// control.
					if ( m_control != null && m_control.Cell == this )
						return;
					// Create control
					Control = CreateNewControl( );
				}
				else if ( m_control != null )
					Control = null;		//Clear
			}
		}

		[DefaultValue( null )]
		public virtual ICellLink		SelfCellLink
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DefaultValue( null )]
		public virtual IDataLink			SelfDataLink
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Browsable( false )]
		[XmlIgnore()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual CydaRo.SDK.Objects.IWorkspaceObject Workspace
		{
			get
			{
				return m_workspace;
			}
			set
			{
				m_workspace = value;
			}
		}
		#endregion

		#region Methods

		public bool HasDisplayInfo
		{
			get
			{
				// HasDisplayInfo and IsTracker test for a single bit, while IsStyle requires every
				// bit of the style it is given.
				return ( m_style & CellPluginStyle.HasDisplayInfo ) != 0;
			}
		}

		public bool IsStyle( CellPluginStyle style )
		{
			return( ( m_style & style ) == style );
		}

		public bool IsTracker
		{
			get
			{
				return ( m_style & CellPluginStyle.Tracker ) != 0;
			}
		}

		public void SetStyle( CellPluginStyle style, bool bOn )
		{
			// Mask bits are stripped so SetStyle only ever changes the non-type part of the style.
			style &= ~CellPluginStyle.PluginTypeMask;
			if ( bOn )
				m_style |= style;
			else
				m_style &= ~style;
		}

		#endregion

		#region StaticVariables

		[ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public CellPluginStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				// Keeps the caller's non-type bits and takes the type bits from PluginStyle (a
				// long), so the type part cannot be overridden from outside.
				m_style = ( value & ~CellPluginStyle.PluginTypeMask ) | (CellPluginStyle)( this.PluginStyle & (long)CellPluginStyle.PluginTypeMask );
			}
		}

		#endregion

		#endregion

		#region ImplicitInterfaceMembers

		#region ICellSource

		#region Methods

		public void Update( )
		{
			// Ending the draw first lets the control drop its current drawing; Invalidate(true)
			// then repaints its children too.
			this.EndDraw( );
			Control ctrl = m_control as Control;
			if ( ctrl != null )
				ctrl.Invalidate( true );
		}

		public void UpdateSize( )
		{
			Control ctrl = m_control as Control;
			if ( ctrl != null )
			{
				// Reparents the control to the container's control, which is null outside a
				// container, before it is resized.
				ctrl.Parent = ParentControl;
				Size( this.Bounds );
			}
		}

		#endregion

		#endregion

		#region ICellSourceContainer

		#region Methods

		public void UpdateCell( )
		{
			if ( m_control != null )
				m_control.UpdateCell( );
		}

		#endregion

		#endregion

		#region ILinkContainerParent

		#region Methods

		/// <summary>
		/// Common base function, calls UpdateDataLink link functions
		/// </summary>
		public void UpdateBaseDataLink( )
		{
			// Order: end the draw, give the self and internal owner links the base link, then let
			// the subclass update its links.
			this.EndDraw( );
			SetOwnerLink( this.SelfDataLink );
			SetOwnerLink( this.InternalDataLink );
			this.UpdateDataLink( );
		}


		protected void SetOwnerLink( IDataLink dataLink )
		{
			// Only DataLinkOwner wrappers are affected. Their inner link gets BaseDataLink as its
			// BaseLink only when both are non-null; otherwise it is left unchanged.
			DataLinkOwner dlo = dataLink as DataLinkOwner;
			if ( dlo != null )
			{
				IDataLink baseLink = this.BaseDataLink;
				IDataLink link = dlo.Link;
				if ( baseLink != null && link != null )
					link.BaseLink = baseLink;
			}
		}

		/// <summary>
		/// Update all child datasources and sourceLink
		/// </summary>
		public virtual void UpdateDataLink( )
		{
		}

		#endregion

		#endregion

		#region IShowCellLink

		#region Methods

		public virtual void UpdateAllLinks( bool bInUse )
		{
		}

		public void Activate( )
		{
			// Needs an attached control and a SelfDataLink. Focus moves only when the active link
			// changes, but the update broadcast is sent on every call that reaches it.
			Control ctrl = m_control as Control;
			if ( ctrl != null )
			{
				IDataLink baseLink = this.SelfDataLink;
				if ( baseLink != null )
				{
					if ( DataLink.ActiveLink != baseLink )
					{
						DataLink.ActiveLink = baseLink;
						ctrl.Focus( );
					}
					SetUpdateDataLink( baseLink );
				}
			}
		}

		public void ActivateCell( )
		{
			this.ActiveCell = this;
		}

		public void EditCell( )
		{
			if ( m_container != null )
				m_container.EditCell( this );
		}

		public virtual int GetMinHeight( Graphics graphics, int nWidth )
		{
			return 0;
		}

		public virtual int GetMinWidth( Graphics graphics )
		{
			return 0;
		}

		public CellPlugin GetNearestCell( CellPluginStyle style )
		{
			if ( m_container != null )
				return m_container.GetNearestCell( this, style );
			return null;
		}

		protected void SetUpdateCellLink( ICellLink cellLink )
		{
			// Broadcasts only when the link is both Linked and InUse; cellLink must not be null.
			if ( cellLink.Linked && cellLink.InUse )
				PSSDK.BroadcastMessage( MessageCode.UpdateCellLink, new ObjectMessageArgs( cellLink ) );
		}

		protected void SetUpdateDataLink( IDataLink dataLink )
		{
			if ( dataLink.Linked && dataLink.InUse )
				PSSDK.BroadcastMessage( MessageCode.UpdateDataLink, new ObjectMessageArgs( dataLink ) );
		}

		#endregion

		#endregion

		#region IUserControlParent

		#region Methods

		public virtual void OnKeyDown( KeyEventArgs e )
		{
		}

		public virtual void OnMouseClick( MouseEventArgs e )
		{
		}

		public virtual void OnMouseDoubleClick( MouseEventArgs e )
		{
		}

		public virtual void OnMouseDown( MouseEventArgs e )
		{
		}

		public virtual void OnMouseEnter( EventArgs e )
		{
		}

		public virtual void OnMouseLeave( EventArgs e )
		{
		}

		public virtual void OnMouseMove( MouseEventArgs e )
		{
		}

		public virtual void OnMouseUp( MouseEventArgs e )
		{
		}

		public virtual void ShowCellContextMenu( Point pt )
		{
			if ( m_container != null )
				m_container.ShowCellContextMenu( this, pt );
		}
		
		/// <summary>
		/// Move/Size Cell.
		/// </summary>
		/// <param name="rcBounds">New cells rectangle.</param>
		public virtual void Size( Rectangle rcBounds )
		{
			// The bounds are stored even without a control. The control is touched only when its
			// bounds differ, and its drawing is ended before it moves.
			this.Bounds = rcBounds;
			Control ctrl = m_control as Control;
			if ( ctrl != null && ctrl.Bounds != rcBounds )
			{
				// Get rid of old
				m_control.EndDraw( );
				ctrl.Bounds = rcBounds;
			}
		}

		#endregion

		#endregion

		#region MemberVariables

		#region Abstract

		/// <summary>
		/// Called by the PluginContainer setter when the plugin enters a container without a bound
		/// control; the result becomes Control.
		/// </summary>
		protected abstract ICellUserControl CreateNewControl( );

		#endregion
		#endregion

		#endregion

		#endregion

		#endregion
	}
}
