/*
 * Abstract base for the nodes of a chart tree, holding each node's layout rectangle, width and
 * height unit weights, style flags and links to its previous and next node. The node reaches its
 * chart parent and host control only through its container info, so repaint requests, fix-up
 * requests and the current draw object all fail quietly or throw when that info is missing. Layout
 * goes DrawNode to MinimalLayout, or FitBoundsInside, and each one ends by storing Bounds, which
 * hit testing and repainting then read. Drawing, cursor, keyboard and mouse hooks are empty
 * virtuals that subclasses fill in.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.Client.Charting
{
	[Serializable]
	public abstract class ChartNode : ChildObject, IBeginDraw, IMessageHandler,
		ISettableObject
	{
		public const float DEFAULT_UNIT = 1f;

		private ChartContainerInfo m_containerInfo;
		private float m_fHeightUnits;
		private float m_fWidthUnits;
		private ChartNode m_next;
		private ChartNode m_previous;
		private Rectangle m_rcBounds;
		private ChartNodeStyle m_style;

		protected ChartNode()
		{
		}

		/// <summary>
		/// The parameterless constructor skips Clear, so its unit weights stay at 0f rather than
		/// DEFAULT_UNIT until Clear runs; this one sets Parent and then resets the fields through
		/// Clear.
		/// </summary>
		protected ChartNode( ChartNode parent )
		{
			Parent = parent;
			Clear();
		}

		public virtual void ComputeMinimumBounds( Point ptExtentInc )
		{
		}

		public virtual void ComputeMinimumBounds( IChartDraw draw, Point ptExtentInc )
		{
		}

		public virtual void BeginDraw( IChartDraw draw )
		{
		}

		public virtual void EndDraw()
		{
		}

		/// <summary>
		/// Lays the node out in the rectangle given.
		/// </summary>
		public virtual void DrawNode( IChartDraw draw, Rectangle rect )
		{
			MinimalLayout( draw, rect );
		}

		public virtual void MinimalLayout( IChartDraw draw, Rectangle rect )
		{
			Bounds = rect;
		}

		public virtual void SetCursor( Point ptCursor )
		{
		}

		public virtual void DrawCursor( IChartDraw draw, Point ptCursor )
		{
		}

		/// <summary>
		/// Moves the cursor labels of the node to the point; an empty point when the mouse left it.
		/// </summary>
		public virtual void OnMouseMove( Point point )
		{
			SetCursor( point );
		}

		public virtual void OnMouseMove( IChartDraw draw, Point point )
		{
			DrawCursor( draw, point );
		}

		/// <summary>
		/// A point equal to (0,0) counts as empty and is never reported as a hit here, unlike Hit
		/// below; the children-only flag is ignored because the base node has no children.
		/// </summary>
		public virtual ChartNode HitTest( Point point, bool bHitTestOnlyChildren )
		{
			if( !point.IsEmpty && Contains( point ) )
				return this;
			return null;
		}

		/// <summary>
		/// Copies this node into another one and places it under the parent given.
		/// </summary>
		protected void Clone( ChartNode node, ChartNode parent )
		{
			// Copy transfers units, bounds and style but not the container info or the Previous
			// and Next links, so the container is assigned here and the links are left as the
			// target already had them.
			node.Copy( this, false, true );
			node.Parent = parent;
			node.ContainerInfo = ContainerInfo;
		}

		public void ChartNeedsValidate( Rectangle rect )
		{
			// Invalidates the given rectangle and its child controls; does nothing when no
			// container info or control is attached.
			Control ctrl = this.ParentControl;

			if( ctrl != null )
				ctrl.Invalidate( rect, true );
		}

		public void NotifyChartAreaNeedsFixing()
		{
			// Unlike the ChartNeedsFixing setter, this also invalidates the whole host control so
			// a repaint follows the flag.
			IChartParent parent = ChartParent;

			if( parent != null )
			{
				parent.ChartNeedsFixing = true;
				if( parent.Control != null )
					parent.Control.Invalidate();
			}
		}

		[Conditional("TRACE")]
		public virtual void Dump()
		{
		}

		public override void Clear()
		{
			base.Clear();

			// Resets unit weights to 1, bounds to empty and clears every style flag; container
			// info and sibling links are kept.
			m_fHeightUnits = DEFAULT_UNIT;
			m_fWidthUnits = DEFAULT_UNIT;
			m_rcBounds = Rectangle.Empty;
			m_style = ChartNodeStyle.None;
		}

		public override void Copy( object o, bool bSet, bool bTotal )
		{
			// The argument must be a ChartNode, since the field reads below use the cast result
			// without a null check.
			ChartNode chart = o as ChartNode;

			base.Copy( o, bSet, bTotal );

			m_fHeightUnits = chart.m_fHeightUnits;
			m_fWidthUnits = chart.m_fWidthUnits;
			m_rcBounds = chart.m_rcBounds;
			m_style = chart.m_style;
		}

		public Rectangle Bounds
		{
			get { return m_rcBounds; }
			set { m_rcBounds = value; }
		}

		public virtual bool CanHaveChildren
		{
			get { return false; }
		}

		[XmlIgnore]
		public virtual IChartParent ChartParent
		{
			get
			{
				if( m_containerInfo != null )
					return m_containerInfo.ChartParent;
				return null;
			}
			// Assignments are ignored; the chart parent always comes from the container info.
			set { }
		}

		[DefaultValue( null )]
		public virtual PSList<ChartNode> Children
		{
			get { return null; }
			set { }
		}

		public virtual int ChildCount
		{
			get { return 0; }
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[XmlIgnore]
		public virtual ChartContainerInfo ContainerInfo
		{
			get { return m_containerInfo; }
			set { m_containerInfo = value; }
		}

		public bool HasSibling
		{
			get
			{
				bool bResult = false;
				ChartNode parent = Parent as ChartNode;

				// Walks up through ancestors that are strips with children, returning true at the
				// first strip whose type is not Single; for a node in a Single strip inside a
				// multi-strip, the loop passes the first strip and stops true at the second, while
				// a non-strip or empty strip ends it false.
				while( parent != null )
				{
					// multiple strips are siblings
					ChartStrip strip = parent as ChartStrip;

					if( (strip == null) || (strip.ChildCount <= 0) )
						break;

					if( strip.StripType != ChartStripType.Single )
					{
						bResult = true;
						break;
					}

					parent = strip.Parent as ChartNode;
				}

				return bResult;
			}
		}

		[DefaultValue( DEFAULT_UNIT )]
		public float HeightUnits
		{
			get { return m_fHeightUnits; }
			set { m_fHeightUnits = value; }
		}

		[XmlIgnore]
		public ChartNode Next
		{
			get { return m_next; }
			set { m_next = value; }
		}

		public Control ParentControl
		{
			get
			{
				if( m_containerInfo != null )
					return m_containerInfo.ParentControl;
				return null;
			}
		}

		[XmlIgnore]
		public ChartNode Previous
		{
			get { return m_previous; }
			set { m_previous = value; }
		}

		public Rectangle ChartBounds
		{
			get
			{
				IChartParent parent = ChartParent;

				if( parent != null )
					return parent.ChartBounds;

				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// When set, will cause the chart strips to fix their layout.
		/// </summary>
		[XmlIgnore]
		public bool ChartNeedsFixing
		{
			get
			{
				IChartParent parent = ChartParent;

				return (parent != null) && (parent.ChartNeedsFixing);
			}
			set
			{
				IChartParent parent = ChartParent;

				if( parent != null )
					parent.ChartNeedsFixing = value;
			}
		}

		public virtual Size TotalSize
		{
			get { return this.Bounds.Size; }
		}

		[XmlIgnore]
		public SizeF Units
		{
			// Width goes into Width and height into Height, so a node of WidthUnits 2 and
			// HeightUnits 1 gives SizeF(2, 1).
			get { return new SizeF( m_fWidthUnits, m_fHeightUnits ); }
			set
			{
				m_fHeightUnits = value.Height;
				m_fWidthUnits = value.Width;
			}
		}

		[DefaultValue( DEFAULT_UNIT )]
		public float WidthUnits
		{
			get { return m_fWidthUnits; }
			set { m_fWidthUnits = value; }
		}

		public virtual void FitBoundsInside( Rectangle rect )
		{
			IChartParent parent = ChartParent;
			// Requires an attached chart parent, since parent is used without a null check.
			IChartDraw draw = parent.ChartDraw;

			FitBoundsInside( draw, rect );
		}

		public virtual void FitBoundsInside( IChartDraw draw, Rectangle rect )
		{
			Bounds = rect;
		}

		public bool GetStyle( ChartNodeStyle style )
		{
			// True only when every bit of the given flags is set; Modified and Selected below
			// instead test for a single bit being nonzero.
			return ((m_style & style) == style);
		}

		[XmlIgnore]
		public bool Modified
		{
			get { return ((m_style & ChartNodeStyle.Modified) != 0); }
			// Setting either flag recurses into every descendant through Children.
			set { SetStyle( ChartNodeStyle.Modified, value, true ); }
		}

		[XmlIgnore]
		public bool Selected
		{
			get { return ((m_style & ChartNodeStyle.Selected) != 0); }
			set { SetStyle( ChartNodeStyle.Selected, value, true ); }
		}

		public void SetStyle( ChartNodeStyle style, bool set )
		{
			if( set )
				m_style |= style;
			else
				m_style &= ~style;
		}

		public void SetStyle( ChartNodeStyle style, bool set, bool bPropagate )
		{
			if( set )
				m_style |= style;
			else
				m_style &= ~style;

			if( bPropagate == true )
			{
				// The base Children is null, so recursion ends at nodes that do not override it.
				PSList<ChartNode> children = this.Children;

				if( children != null )
				{
					int n = children.Count;
					for( int i = 0; i < n; ++i )
					{
						ChartNode node = children[i];

						node.SetStyle( style, set, true );
					}
				}
			}
		}

		public void SetUndo( IUndo undo, bool bModified, bool bUpdated )
		{
			// The global modified flag is only ever raised here, never cleared, and the undo
			// record is finished with both flags whether or not it was raised.
			if( bModified == true )
				PSSDK.Modified = true;

			if( undo != null )
				undo.Finish( bModified, bUpdated );
		}

		public virtual ChartNode Hit( Point pt, bool bSelect )
		{
			if( Contains( pt ) )
				return this;
			return null;
		}

		public void ForceRepaint()
		{
			Control ctrl = this.ParentControl;

			// Repaints only this node's own rectangle, not the whole chart area.
			if( ctrl != null )
				ctrl.Invalidate( m_rcBounds, true );
		}

		public bool Contains( Point pt )
		{
			// Rectangle.Contains includes the left and top edges but not the right and bottom, so
			// bounds (0,0,10,10) contain (9,9) but not (10,10).
			return m_rcBounds.Contains( pt );
		}

		public virtual bool ProcessDialogKey( Keys keys )
		{
			return false;
		}

		public virtual void ProcessKeyDown( KeyEventArgs e )
		{
		}

		public virtual void ProcessMouseDown( MouseEventArgs e )
		{
		}

		public virtual void ProcessMouseMove( MouseEventArgs e )
		{
		}

		public virtual void ProcessMouseUp( MouseEventArgs e )
		{
		}

		public virtual void ProcessMouseEnter( EventArgs e )
		{
		}

		public virtual void ProcessMouseLeave( EventArgs e )
		{
		}

		public virtual void ProcessMouseWheel( MouseEventArgs e )
		{
		}

		public virtual void ProcessMouseDoubleClick( MouseEventArgs e )
		{
		}

		public virtual void onKeyUp( KeyEventArgs e )
		{
		}

		public virtual void onLButtonUp( MouseEventArgs e )
		{
		}

		public virtual void onRButtonUp( MouseEventArgs e )
		{
		}

		public virtual void onMButtonDown( MouseEventArgs e )
		{
		}

		public virtual void onMouseMove( EventArgs e )
		{
		}

		public abstract void Draw( IChartDraw draw );
		public abstract MessageResult OnMessage( MessageCode code, MessageArgs m );
		public abstract string Name { get; }


		[DefaultValue( "" )]
		public virtual string Title
		{
			get { return string.Empty; }
			// The base node has no title: reading gives an empty string and any assignment throws,
			// so subclasses override both to support one.
			set { throw new PSSDKException( PSSDKExceptionCode.CannotSetTitleProperty ); }
		}
	}
}
