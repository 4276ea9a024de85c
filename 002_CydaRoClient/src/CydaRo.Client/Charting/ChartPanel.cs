/*
 * An abstract chart node that holds an ordered list of child ChartNodes and passes drawing,
 * messages, mouse movement and hit-testing down to them. The begin, draw and end passes visit
 * children in list order, Draw skips children outside the clip rectangle, and messages stop at the
 * first child that answers. The panel also keeps a crosshair point and the last cursor point. The
 * OnMouseMove overloads use these to tell the child the mouse left, and the child it entered.
 * RelinkNodes threads the Next and Previous links through this panel and all nested children in
 * depth-first order.
 */
using System;
using System.Collections.Generic;
using CydaRo.SDK;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Messages;
using System.Drawing.Imaging;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using CydaRo.SDK.Undo;

namespace CydaRo.Client.Charting
{
	#region Class ChartPanel

	[Serializable()]
	public abstract class ChartPanel: ChartNode, IUndoParent
	{
		#region Data

		/// <summary>
		/// Child nodes in display order. The Children setter and Clear create or replace this list,
		/// and most members expect it to be present.
		/// </summary>
		private PSList<ChartNode> m_nodes;
		private DividerType m_dividerType = DividerType.Filled;
		/// <summary>
		/// Point.Empty means no crosshair is shown.
		/// </summary>
		private Point m_ptCrosshairs = Point.Empty;
		/// <summary>
		/// The last point handed to a child by the drawing OnMouseMove; it is used to find the
		/// child the mouse is leaving.
		/// </summary>
		private Point m_ptCursor = Point.Empty;
		#endregion
		/************************************************************

		Construction

		************************************************************/
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ChartPanel"/> class.
		/// </summary>
		public ChartPanel()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChartPanel"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public ChartPanel(ChartNode parent)
			: base(parent)
		{
		}

		#endregion
		#region Public Methods

		/************************************************************

		Event Handler Methods

		************************************************************/
		void doCrosshair(DeviceContext dc, Rectangle rcClip)
		{
			if(m_ptCrosshairs.IsEmpty)
				return;
			int nCount = ChildCount;
			ChartPane pane;
			// Only children that are ChartPane draw crosshair data; other nodes are skipped.
			for(int n = 0; n < nCount; n++)
				if((pane = m_nodes[n] as ChartPane) != null)
					pane.DrawData(dc, m_ptCrosshairs, rcClip);
		}
		public void SetCrosshairsPosition(Point pt)
		{
			// The same point redraws nothing.
			if(pt.Equals(m_ptCrosshairs))
				return;
			DeviceContext dc = null;
			try
			{
				dc = new DeviceContext(ParentControl);
				// The crosshair is drawn once at the old position before the field changes, then
				// again at the new one. An empty point only clears the stored position. Any
				// drawing error is ignored, and the device context is always disposed.
				if(!m_ptCrosshairs.IsEmpty)
					doCrosshair(dc, Rectangle.Empty);
				if(!pt.IsEmpty)
				{
					m_ptCrosshairs = pt;
					doCrosshair(dc, Rectangle.Empty);
				}
				else
					m_ptCrosshairs = Point.Empty;
			}
			catch
			{
			}
			finally
			{
				if(dc != null)
					dc.Dispose();
			}
		}
		public void DrawCrosshairs(IChartDraw dk, Rectangle rcClip, Point ptScreen)
		{
			if(m_ptCrosshairs.IsEmpty)
				return;
			// Only a full redraw (empty clip) may move the stored crosshair to ptScreen; a partial
			// repaint draws at the stored point.
			if(ptScreen != m_ptCrosshairs && rcClip.IsEmpty)
				m_ptCrosshairs = ptScreen;

			DeviceContext dc = null;
			try
			{
				dc = new DeviceContext(dk.Graphics);
				doCrosshair(dc, rcClip);
			}
			catch
			{
				// A failure during a full redraw hides the crosshair; during a partial repaint the
				// point is kept.
				if(rcClip.IsEmpty)
					m_ptCrosshairs = Point.Empty;
			}
			finally
			{
				if(dc != null)
					dc.Dispose();
			}
		}

		/// <summary>
		/// This method is called to notify ChartNodes that
		/// the mouse has left the node.
		/// </summary>
		/// <param name="point">An empty point.</param>
		public override void OnMouseMove(Point point)
		{
			// Hit-tests with children only, so a point on the panel but in no child returns the
			// panel itself, which is never notified. When the mouse moves to another node, the
			// child it left gets Point.Empty.
			ChartNode node = HitTest(m_ptCursor, true);
			ChartNode nodeNew = HitTest(point, true);
			if(node != null && nodeNew != node && node != this)
				node.OnMouseMove(Point.Empty);
			if(nodeNew != null && nodeNew != this)
				nodeNew.OnMouseMove(point);
		}
		/// <summary>
		/// This method is called to notify ChartNodes that
		/// the mouse has moved within the node.
		/// </summary>
		/// <param name="point">The point in device coordinates where the mouse moved.</param>
		public override void OnMouseMove(IChartDraw dk, Point point)
		{
			// While a crosshair is shown it replaces the mouse point, so children follow the
			// crosshair rather than the pointer.
			if(!m_ptCrosshairs.IsEmpty)
				point = m_ptCrosshairs;
			ChartNode node = HitTest(m_ptCursor, true);
			ChartNode nodeNew = HitTest(point, true);
			if(node != null && nodeNew != node && node != this)
				node.OnMouseMove(dk, Point.Empty);
			if(nodeNew != null && nodeNew != this)
			{
				// The cursor is remembered only when a child is hit. Otherwise it is cleared, so
				// the next move has no old child to notify.
				m_ptCursor = point;
				nodeNew.OnMouseMove(dk, m_ptCursor);
			}
			else
				m_ptCursor = Point.Empty;
		}
		public override void BeginDraw(IChartDraw draw)
		{
			int nCount = ChildCount;
			for(int n = 0; n < nCount; n++)
				m_nodes[n].BeginDraw(draw);
		}
		public override void Draw(IChartDraw draw)
		{
			Rectangle rcBounds = Bounds;
			Rectangle rcClip = draw.ClipBounds;
			// Nothing is drawn when the panel lies outside the clip rectangle.
			if(!rcBounds.IntersectsWith(rcClip))
				return;
			Graphics g = draw.Graphics;
			int nCount = ChildCount;
			if(nCount > 0)
			{
				ChartNode node;
				for(int n = 0; n < nCount; n++)
				{
					node = m_nodes[n];
					if(node.Bounds.IntersectsWith(rcClip))
						node.Draw(draw);
				}
				// After the children draw, the current pointer position is replayed through
				// OnMouseMove so hover state matches the fresh drawing.
				Control control = ParentControl;
				if(control != null)
				{
					Point pt = control.PointToClient(Cursor.Position);
					OnMouseMove(draw, pt);
				}
			}
			else
				Canvas.FillRectangle(g, CellDraw.ErrorColor, rcBounds);
		}
		public override void EndDraw()
		{
			int nCount = ChildCount;
			for(int n = 0; n < nCount; n++)
				m_nodes[n].EndDraw();
		}

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			MessageResult result = null;
			int nCount = ChildCount;
			ChartNode node;
			for(int n = 0; n < nCount; n++)
			{
				node = m_nodes[n];
				// Children are asked in order. The first non-null result is returned, or null when
				// none answers.
				result = node.OnMessage(code, m);
				if (result != null)
					break;
			}
			return result;
		}
		/************************************************************

		Serialization Methods

		************************************************************/
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
		}
		#endregion
		#region Protected Methods

		protected void Insert(ChartNode nodeBefore, ChartNode node)
		{
			m_nodes.Insert(nodeBefore, node);
		}
		public void Remove(ChartNode node)
		{
			m_nodes.Remove(node);
		}
		public void Replace(ChartNode nodeOld, ChartNode nodeNew)
		{
			// The new node is parented and given this panel's container info, then placed using
			// the old node. The old node is removed only after that.
			nodeNew.Parent = this;
			nodeNew.ContainerInfo = ContainerInfo;
			m_nodes.Insert(nodeNew, nodeOld);
			m_nodes.Remove(nodeOld);
		}
		public override void Clear()
		{
			// Clear may run before any list exists; the Children setter creates one so the later
			// calls have a list to work on.
			if(m_nodes == null)
				Children = new PSList<ChartNode>();
			base.Clear();
			m_nodes.SetCapacity(0);
		}
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ChartPanel c = o as ChartPanel;
			base.Copy(o, bSet, bTotal);
			// Children are copied only for a total copy. The clone goes through Children, which
			// parents each node to this panel.
			if(bTotal)
				this.Children = (PSList<ChartNode>)c.m_nodes.Clone(bSet, true);

		}
		public void ChangeObject(object o)
		{
		}
		public void UpdateObject(object o)
		{
			// Invalidates the panel bounds and notifies the chart area, as PerformLayout does but
			// without setting ChartNeedsFixing.
			ChartNeedsValidate(Bounds);
			NotifyChartAreaNeedsFixing();
		}

		public bool CanMoveNodeUp(ChartNode node)
		{
			// A node not in the list gives -1, so neither it nor the first child can move up.
			int nIndex = m_nodes.IndexOf(node);
			return nIndex > 0;
		}
		public void ReplaceNode(ChartNode nodeOld, ChartNode nodeNew)
		{
			Replace(nodeOld, nodeNew);
		}
		public void RelinkNodes()
		{
			// The links follow depth-first order. For example, panel P with next Q and children A
			// and B, where B holds C, becomes P→A→B→C→Q, with Previous set the reverse way. A
			// child with children is relinked only after its own Next is set, because that Next is
			// what its last child chains to.
			ChartNode prior = null;
			ChartNode nextThis = this.Next;
			int nCount = m_nodes.Count;
			ChartNode node;
			ChartPanel panel;
			for (int n = 0; n < nCount; n++)
			{
				node = m_nodes[n];
				if (prior != null)
				{
					prior.Next = node;
					node.Previous = prior;
					if (prior.ChildCount > 0)
					{
						// Any child that has children is used as a ChartPanel.
						panel = prior as ChartPanel;
						panel.RelinkNodes();
					}
				}
				else
				{
					Next = node;
					node.Previous = this;
				}
				prior = node;
			}
			if (prior != null)
			{
				prior.Next = nextThis;
				if (nextThis != null)
					nextThis.Previous = prior;
				if (prior.ChildCount > 0)
				{
					panel = prior as ChartPanel;
					panel.RelinkNodes();
				}
			}
		}
		public ChartNode NextNode(ChartNode node)
		{
			// A node not in the list gives index 0, so the first child is returned; the last child
			// gives null.
			int nIndex = m_nodes.IndexOf(node) + 1;
			if (nIndex < m_nodes.Count)
				return m_nodes[nIndex];
			return null;
		}
		/// <summary>
		/// This method returns a ChartNode from the list of children contained
		/// by this panel or null if point is not in any of it's children.
		/// </summary>
		public override ChartNode HitTest(Point point, bool bHitTestOnlyChildren)
		{
			ChartNode node = null;
			// An empty point, or one outside the panel, gives null. Otherwise the first child in
			// list order that contains the point wins. With bHitTestOnlyChildren false, a hit
			// ChartPanel is searched further, returning its deepest hit or null. With it true, the
			// hit child is returned as it is, and a miss on every child returns this panel.
			if(!point.IsEmpty && Contains(point))
			{
				ChartNode n;
				int nCount = m_nodes.Count;
				for(int nIndex = 0; nIndex < nCount; nIndex++)
				{
					n = m_nodes[nIndex];
					if(n.Contains(point))
					{
						node = n;
						break;
					}
				}
				if(node != null)
				{
					if(!bHitTestOnlyChildren)
					{
						ChartPanel panel = node as ChartPanel;
						if(panel != null)
							node = panel.HitTest(point, bHitTestOnlyChildren);
					}
				}
				else if(bHitTestOnlyChildren)
					node = this;
			}
			else
				node = null;
			return node;
		}
		public ChartNode PreviousNode(ChartNode node)
		{
			// The first child, or a node not in the list, gives null.
			int nIndex = m_nodes.IndexOf(node) - 1;
			if(nIndex >= 0 && nIndex < m_nodes.Count)
				return m_nodes[nIndex];
			return null;
		}
		public int IndexOf(Point point)
		{
			// Returns the index of the first child containing the point, or -1 when the point is
			// outside the panel or in no child.
			if(Contains(point))
			{
				ChartNode node;
				int nCount = ChildCount;
				for(int n = 0; n < nCount; n++)
				{
					node = m_nodes[n];
					if(node.Contains(point))
						return n;
				}
			}
			return -1;
		}
		public virtual bool onDoubleClick(IChartDraw dk, Point pt, bool doit)
		{
			return false;
		}
		public virtual bool onCustomize()
		{
			return false;
		}
		public virtual HitTestMatch HitTestOverlay(IChartDraw dk, Point pt, out Overlay offHit)
		{
			offHit = null;
			return HitTestMatch.None;
		}
		#endregion
		#region Public Properties

		public override bool CanHaveChildren
		{
			get
			{
				return true;
			}
		}

		public override int ChildCount
		{
			get
			{
				return m_nodes.Count;
			}
		}
		[XmlArrayItem("Child")]
		[XmlArray("Children")]
		public override PSList<ChartNode> Children
		{
			get
			{
				return m_nodes;
			}
			set
			{
				// A null list throws BadArgument and a null entry throws UnexpectedCondition. Each
				// node is parented to this panel before the list is adopted.
				if(value == null)
					throw new PSSDKException(PSSDKExceptionCode.BadArgument);
				int nCount = value.Count;
				ChartNode node;
				for(int n = 0; n < nCount; n++)
				{
					node = value[n];
					if(node == null)
						throw new PSSDKException(PSSDKExceptionCode.UnexpectedCondition);
					node.Parent = this;
				}
				m_nodes = value;
			}
		}
		[XmlIgnore()]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ChartContainerInfo ContainerInfo
		{
			get
			{
				return base.ContainerInfo;
			}
			set
			{
				// Container info set on the panel is pushed to every current child.
				base.ContainerInfo = value;
				int nCount = m_nodes.Count;
				ChartNode node;
				for(int n = 0; n < nCount; n++)
				{
					node = m_nodes[n];
					node.ContainerInfo = value;
				}
			}
		}
		public int DividerHeight
		{
			get
			{
				// A 5-pixel divider exists only when there are two or more children and the
				// divider type is not None; one child gives 0.
				if (ChildCount > 1 && m_dividerType != DividerType.None)
					return 5;
				return 0;
			}
		}
		public DividerType DividerType
		{
			get
			{
				return m_dividerType;
			}
			set
			{
				m_dividerType = value;
			}
		}
		public int DividerWidth
		{
			get
			{
				if (ChildCount > 1 && m_dividerType != DividerType.None)
					return 5;
				return 0;
			}
		}
		public ChartNode FirstNode
		{
			get
			{
				if (m_nodes.Count > 0)
					return m_nodes[0];
				return null;
			}
		}
		public virtual bool IsOverlaySelected
		{
			get
			{
				return false;
			}
		}
		[XmlIgnore()]
		public Point LastCrosshairs
		{
			get
			{
				return m_ptCrosshairs;
			}
			set
			{
				m_ptCrosshairs = value;
			}
		}
		[XmlIgnore()]
		public Point LastCursor
		{
			get { return m_ptCursor; }
			set { m_ptCursor = value; }
		}
		public ChartNode LastNode
		{
			get
			{
				if (m_nodes.Count > 0)
					return m_nodes[m_nodes.Count - 1];
				return null;
			}
		}
		[XmlIgnore()]
		public ChartNode this[int nIndex]
		{
			get
			{
				return m_nodes[nIndex];
			}
			set
			{
				// Out-of-range indexes throw IndexedObjectNotFound; a non-null node stored here is
				// parented to this panel.
				if(nIndex >= 0 && nIndex < ChildCount)
				{
					m_nodes[nIndex] = value;
					ChartNode node = value;
					if(node != null)
						node.Parent = this;
				}
				else
					throw new PSSDKException(PSSDKExceptionCode.IndexedObjectNotFound);
			}
		}

		public void DoCloseUp(int nIndex, bool bUp)
		{
			// Out-of-range indexes are ignored; the child at the index is used as a ChartPane.
			if (nIndex >= 0 && nIndex < ChildCount)
			{
				ChartPane pane = m_nodes[nIndex] as ChartPane;
				pane.DoCloseUp(bUp);
			}
		}

		public void DoFullDayType(int nIndex, bool bFullDayType)
		{
			if (nIndex >= 0 && nIndex < ChildCount)
			{
				ChartPane pane = m_nodes[nIndex] as ChartPane;
				pane.DoFullDayType(bFullDayType);
			}
		}

		public void DoGridOn(int nIndex, bool gridOn)
		{
			if (nIndex >= 0 && nIndex < ChildCount)
			{
				ChartPane pane = m_nodes[nIndex] as ChartPane;
				pane.DoGridOn(gridOn);
			}
		}


		public void PerformLayout()
		{
			// Marks the chart for layout fixing, invalidates the panel bounds and notifies the
			// chart area.
			ChartNeedsFixing = true;
			ChartNeedsValidate(Bounds);
			NotifyChartAreaNeedsFixing();
		}
		#endregion
		#region Methods Not Used
		public override bool ProcessDialogKey(Keys Key)
		{
			return base.ProcessDialogKey(Key);
		}
		public override void onKeyUp(KeyEventArgs e)
		{
			return;
		}
		public override void ProcessMouseUp(MouseEventArgs e)
		{
		}
		public override void onLButtonUp(MouseEventArgs e)
		{
		}
		public override void onRButtonUp(MouseEventArgs e)
		{
		}

		public override void onMouseMove(EventArgs e)
		{
		}
		public override void ProcessMouseLeave(EventArgs e)
		{
		}
		public override void ProcessMouseDown(MouseEventArgs e)
		{
		}
		public override void onMButtonDown(MouseEventArgs e)
		{
		}
		public virtual void onHideAllOverlays(ref int nCount)
		{
		}
		#endregion
	}

	#endregion
}
