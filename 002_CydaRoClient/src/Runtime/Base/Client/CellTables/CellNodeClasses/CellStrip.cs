/*
 * Holds an ordered list of child cell nodes that share one rectangle, laid out side by side (Row),
 * stacked (Column) or filling it alone (Single), and draws, lays out, routes messages through and
 * searches them recursively, since a child may itself be a strip. EnsureStripType recomputes the
 * strip type from the child count after inserts. SetBounds splits the strip's bounds among the
 * children in proportion to their WidthUnits or HeightUnits, and Resize adjusts those units
 * between two neighbours. UpdateLinks threads the whole subtree into the Next/Previous chain that
 * the FindCellItem overloads walk, so it must be rerun after the child list changes for those
 * searches to see the new order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo;
using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;



namespace CydaRo.Client.CellTables {
	[Serializable]
	public class CellStrip : CellNode, IUndoParent {
		/// <summary>
		/// Child nodes in layout order: index 0 is leftmost in a Row and topmost in a Column.
		/// Assigning a whole list goes through the Children setter, which makes this strip the
		/// Parent of each node.
		/// </summary>
		private PSList<CellNode>		m_nodes;
		/// <summary>
		/// Layout mode. On deserialization an Empty strip must have no children and any other type
		/// at least one; EnsureStripType gives Empty to no children, Single to one, and the
		/// requested type to two or more.
		/// </summary>
		private CellStripType				m_stripType;

		public CellStrip()
		  {}
		public CellStrip(CellNode node)
		  : base(node)
		  {}

		/// <summary>
		/// Draws only the children whose bounds meet the clip rectangle, and fills an empty strip
		/// with the error color instead. The strip's area is then excluded from the clip, so later
		/// drawing on the same Graphics leaves it untouched.
		/// </summary>
		public override void Draw(global::A.CellDrawInfo viewer) {
			Graphics graphics        = viewer.Graphics;
			Rectangle r           = this.Bounds;
			int nChildren=this.ChildCount;
			if(nChildren>0) {
				CellNode child;
				Rectangle clip = viewer.ClipBounds;
				for(int i=0;i<nChildren;i++) {
					child=m_nodes[i];
					if(child.Bounds.IntersectsWith(clip)) 
						child.Draw(viewer);
					}
				}
			else
				Canvas.FillRectangle(graphics,CydaRo.SDK.Plugins.CellDraw.ErrorColor,r);
			// exclude the strip from further drawing
			graphics.ExcludeClip(r);
			}

		/// <summary>
		/// Offers the message to each child in order and returns the first non-null result, so
		/// earlier children take precedence. Returns null when no child handles it or there are no
		/// children.
		/// </summary>
		public override MessageResult OnMessage(MessageCode code, MessageArgs m) {
			MessageResult result=null;
			int nChildren=this.ChildCount;
			if(nChildren>0) {
				CellNode child;
				for(int i=0;i<nChildren;i++) {
					child=m_nodes[i];
					result = child.OnMessage(code,m);
					if(result!=null)
						break;
					}
				}
			return result;
			}

		/// <summary>
		/// Rejects a strip whose stored type does not match its child count by throwing a hierarchy
		/// exception.
		/// </summary>
		protected override void _OnDeserialized(StreamingContext context) {
			base._OnDeserialized(context);
			if(m_stripType == CellStripType.Empty) {
				if(this.ChildCount>0)
					throw new PSSDKException(PSSDKExceptionCode.HierarchyException);
				}
			else {
				if(this.ChildCount==0)
					throw new PSSDKException(PSSDKExceptionCode.HierarchyException);
				}
			}

		/// <summary>
		/// A strip may become Column unless it is already Row, and Row unless it is already Column,
		/// so Single and Empty can take either. Any other requested type is refused.
		/// </summary>
		public bool CanChange(CellStripType newType) {
			if(newType==CellStripType.Column) 
				return m_stripType!=CellStripType.Row;
			if(newType==CellStripType.Row) 
				return m_stripType!=CellStripType.Column;
			return false;
			}

		/// <summary>
		/// The item is inserted before EnsureStripType runs so that the new child is counted. With
		/// one existing child the strip becomes newType; with none it becomes Single.
		/// </summary>
		public CellItem AddItem(PluginItem item,CellStripType newType,CellNode before) {
			CellItem ci = new CellItem(this);
			ci.ContainerInfo = this.ContainerInfo;
			this.Insert(ci,before);
			EnsureStripType(newType);
			ci.SetCellObject(item);
			return ci;
			}

		public CellItem AddItem(CellObject obj,CellStripType newType,CellNode before) {
			CellItem ci = new CellItem(this);
			ci.ContainerInfo = this.ContainerInfo;
			this.Insert(ci,before);
			EnsureStripType(newType);
			ci.SetCell(obj);
			return ci;				
			}

		/// <summary>
		/// The new strip is built from this node and inherits its container info. Unlike AddItem,
		/// the strip type is not recomputed here.
		/// </summary>
		public CellStrip AddStrip(CellNode before) {
			CellStrip cs = new CellStrip(this);
			cs.ContainerInfo = this.ContainerInfo;
			this.Insert(cs,before);
	    return cs;
			}

		/// <summary>
		/// Only a strip with two or more children takes newType. One child forces Single and none
		/// forces Empty, whatever newType is. The table is marked as needing fixing in every case.
		/// </summary>
		public void EnsureStripType(CellStripType newType) {
			int nChildren = this.ChildCount;
			if(nChildren > 1) {
				m_stripType = newType;
				}
			else if(nChildren == 1)
				m_stripType = CellStripType.Single;
			else
				m_stripType = CellStripType.Empty;
			this.TableNeedsFixing = true;
			}						

		/// <summary>
		/// Returns null without inserting anything when CanChange refuses newType. A null obj
		/// inserts an item with no plugin.
		/// </summary>
		public CellItem InsertItem(CellObject obj,CellStripType newType,CellNode before) {
			CellItem ret;
			if(this.CanChange(newType)) {
				if(obj!=null)
					ret = AddItem(obj,newType,before);
				else
					ret = AddItem((PluginItem)null,newType,before);
				EnsureStripType(newType);
				}
			else
				ret=null;
			return ret;
			}

		/// <summary>
		/// Any index outside 0..ChildCount-1 passes null as the node to insert before.
		/// </summary>
		public CellItem InsertItem(CellObject obj,CellStripType newType,int index) {
			CellNode before;
			if(index>=0 && index < ChildCount) {
				before=m_nodes[index];
				}
			else
				before=null;
			return InsertItem(obj,newType,before);
			}

		public void Insert(CellNode node,CellNode before) {
			m_nodes.Insert(node,before);
			}

		/// <summary>
		/// Unlike Insert, this takes ownership of the node by setting its Parent and container
		/// info, then recomputes the strip type.
		/// </summary>
		public void InsertNode(CellNode node,CellNode before,CellStripType newType) {
			node.Parent  = this;
			node.ContainerInfo = this.ContainerInfo;
			this.Insert(node,before);
			EnsureStripType(newType);
			}

		public void Remove(CellNode node) {
			m_nodes.Remove(node);
			}

		/// <summary>
		/// Inserting before oldNode and then removing oldNode gives newNode the old node's
		/// position.
		/// </summary>
		public void ReplaceNode(CellNode oldNode,CellNode newNode) {
			newNode.Parent = this;
			newNode.ContainerInfo=this.ContainerInfo;
			m_nodes.Insert(newNode,oldNode);
			m_nodes.Remove(oldNode);
			}

		/// <summary>
		/// When no list exists yet, one is created through the Children setter so that base.Clear
		/// has a list to work on. The strip is then reset to Empty and its capacity is trimmed.
		/// </summary>
		public override void Clear() {
			if(this.m_nodes==null)
				this.Children = new PSList<CellNode>();
			base.Clear();
			m_stripType = CellStripType.Empty;
			this.m_nodes.SetCapacity(0);
			}

		/// <summary>
		/// A total copy replaces the children with a clone of the source's list, and the Children
		/// setter reparents every clone to this strip. A partial copy keeps the current children
		/// but still takes the source's strip type.
		/// </summary>
		public override void Copy(object o,bool bSet,bool bTotal) {
			CellStrip src  = o as CellStrip;
			base.Copy(o,bSet,bTotal);
			this.m_stripType = src.m_stripType;
			if(bTotal) {
				this.Children = src.m_nodes.Clone(bSet,true) as PSList<CellNode>;
				}
			}

		public void ChangeObject(object o) {
			}

		/// <summary>
		/// Re-applying the current bounds reruns the proportional layout of the children before the
		/// update is propagated.
		/// </summary>
		public void UpdateObject(object o) {
			// resize to conform to our new size!
			Rectangle r = Bounds;
			SetBounds(r);
			// and tell everyone else to redesign as we're changing our size
			base.Update();
			}

		/// <summary>
		/// Forwards the flag to each direct child, which passes it on to its own descendants.
		/// </summary>
		internal override void SetChildrenPath(bool bOn) {
			int n = this.ChildCount;
			if(n>0) {
				CellNode chd;
				for(int i=0;i<n;i++) {
					chd=m_nodes[i];
					chd.SetChildrenPath(bOn);
					}
				}
			}

		public int IndexOf(CellNode node) {
			return this.m_nodes.IndexOf(node);
			}

		/// <summary>
		/// Returns true as soon as one child reports success, and later children are not asked.
		/// </summary>
		public override bool GetBinaryData(object link,bool bForward) {
			int n = this.ChildCount;
			if(n>0) {
				CellNode chd;
				for(int i=0;i<n;i++) {
					chd=m_nodes[i];
					if(chd.GetBinaryData(link,bForward))
						return true;
					}
				}
			return false;
			}

		/// <summary>
		/// Returns false when the node is not a child or is the only child. In a strip with two or
		/// more children, every child qualifies.
		/// </summary>
		public bool IsResizeable(CellNode node) {
			int n=m_nodes.IndexOf(node);
			return !(n<0 || (n==0 && n==m_nodes.Count-1));
			}

		public void Replace(CellNode oldNode,CellNode newNode) {
			m_nodes.Remove(oldNode);
			Insert(oldNode,newNode);
			}

		/// <summary>
		/// Sets this node's bounds and then lays out the children according to the strip type. A
		/// strip with no children is left alone, while an Empty-typed strip that does have children
		/// throws.
		/// </summary>
		public override void SetBounds(Rectangle bounds) {
			base.SetBounds(bounds);
			CellNode firstNode = this.FirstNode;
			// first insure all children are right size
			if(firstNode != null) {
				int nChildren;
				switch(m_stripType) {
					// The width is split in proportion to each child's WidthUnits, and the totals
					// are summed afresh on every call so unit changes made by Resize take effect.
					// Each share is truncated and the last child absorbs the leftover. Example:
					// width 100 and three children of one unit each give 33, 33 and 33, leaving 1,
					// so the last child gets 34.
					case CellStripType.Row: {
						CellNode c;
						nChildren = m_nodes.Count;
						float wt=0;
						// don't cache these values!! so being dynamic!
						if(nChildren>0) {
							for(int i=0;i<nChildren;i++) {
								c=m_nodes[i];
								wt += c.WidthUnits;
								}
							}
						// we need to change our bounds to accomodate our width ratios
						Rectangle rx = bounds;
						int sw=rx.Width;
						int nw;
						float wt0=sw;
						int nw1=nChildren-1;
						int ox = rx.Left;
						float wti;
						for(int i=0;i<nChildren;i++) {
							c=m_nodes[i];
							wti=c.WidthUnits;
							nw= (int) (wti*wt0/wt);
							// A share is capped at the width that remains, so rounding cannot push
							// children past the strip's edge.
							if(nw>sw)
								nw=sw;
							sw-=nw;
							if(i==nw1)
								nw+=sw;
							rx.X = ox;
							rx.Width = nw;
							ox+=nw;
							c.SetBounds(rx);
							}
						}
						break;
					// Works like the Row case but along the height, using HeightUnits and stepping
					// down from the top.
					case CellStripType.Column: {
						CellNode c;
						nChildren = m_nodes.Count;
						float wt=0;
						// don't cache these values!! so being dynamic!
						if(nChildren>0) {
							for(int i=0;i<nChildren;i++) {
								c=m_nodes[i];
								wt += c.HeightUnits;
								}
							}
						// we need to change our bounds to accomodate our height ratios
						Rectangle rx = bounds;
						int sh=rx.Height;
						int nh;
						float wt0=sh;
						int nw1=nChildren-1;
						int oy = rx.Top;
						float wti;
						for(int i=0;i<nChildren;i++) {
							c=m_nodes[i];
							wti=c.HeightUnits;
							nh= (int) (wti*wt0/wt);
							if(nh>sh)
								nh=sh;
							sh-=nh;
							if(i==nw1)
								nh+=sh;
							rx.Y = oy;
							rx.Height = nh;
							oy+=nh;
							c.SetBounds(rx);
							}
						}
						break;
					// A single child is given unit weights and the whole rectangle.
					case CellStripType.Single: 
						firstNode.WidthUnits=1f;
						firstNode.HeightUnits=1f;
						firstNode.SetBounds(bounds);
						break;
					case CellStripType.Empty: 
					default:
						throw new PSSDKException(PSSDKExceptionCode.ArgumentError);
					}
				}
			}

		/// <summary>
		/// Moves the border between neighbours cn1 and cn2 to the point while keeping their
		/// combined weight, giving cn1 the fraction of their total size up to the point. Example:
		/// heights 40 and 60 with HeightUnits summing to 2 and point.Y 30 px below cn1's top give
		/// cn1 30*2/100 = 0.6 and cn2 1.4. A point at cn1's outer edge, within a pixel of cn2's far
		/// edge, or exactly on the current border changes nothing and returns false.
		/// </summary>
		public bool Resize(CellNode cn1,CellNode cn2,CellSizeType resizeFrom,Point point) {
		Rectangle rc =cn1.Bounds;
		Rectangle rn =cn2.Bounds;
		float wt=cn1.WidthUnits;
		float ht=cn1.HeightUnits;
		float wt1=cn2.WidthUnits;
		float ht1=cn2.HeightUnits;
		float dWidth,dHeight;
		float tf = wt+wt1;
		float hf = ht+ht1;
		// we have two neighbouring nodes
		bool bDone=false;
		switch(resizeFrom) {
			case CellSizeType.Bottom:
			case CellSizeType.Top:
				if(point.Y<=rc.Top || point.Y>=rn.Bottom-1)
					// dead zone
					break;
				// have to keep it within rectangle
				if(point.Y==rc.Bottom)
					break;
				dHeight = rc.Height+rn.Height;
				// dWidth holds the distance from cn1's top to the point here, not a width.
				dWidth =  point.Y-rc.Top;
				ht=dWidth*hf/dHeight;
				ht1=hf-ht;
				bDone=true;
				break;
			case CellSizeType.Left:
			case CellSizeType.Right:
				if(point.X<=rc.Left || point.X>=rn.Right-1)
					// dead zone
					break;
				// have to keep it within rectangle
				if(point.X==rc.Right)
					break;
				dWidth= rc.Width+rn.Width;
				dHeight =  point.X-rc.Left;
				wt=dHeight*tf/dWidth;
				wt1=tf-wt;
				bDone=true;
				break;
			default:
				throw new PSSDKException(PSSDKExceptionCode.ArgumentError);
			}			
		// Both unit pairs are written back, so the dimension that was not dragged keeps its old
		// values.
		if(bDone) {
			cn1.WidthUnits=wt;
			cn1.HeightUnits=ht;	
			cn2.WidthUnits=wt1;
			cn2.HeightUnits=ht1;	
			return true;
			}
		else
			return false;
	    }

		/// <summary>
		/// Splices the children into the Next/Previous chain between this strip and the node that
		/// followed it. this.Next becomes the first child, each child points to its neighbour, and
		/// the last child points to the old this.Next. A child that has children is relinked only
		/// after its own Next is set, so its subtree lands between it and its following sibling.
		/// </summary>
		public void UpdateLinks() {
			CellNode previous = null;
			// This must be captured before this.Next is overwritten with the first child.
			CellNode outside = this.Next;
			int nChildren = m_nodes.Count;
			for(int i=0;i<nChildren;i++) {
				CellNode node = m_nodes[i];
				if(previous!=null) {
					// not the first object
					previous.Next = node;
					node.Previous = previous;
					if(previous.ChildCount>0) {
						CellStrip cs = previous as CellStrip;
						cs.UpdateLinks();
						}
					}
				else {
					// connect inside to us!
					this.Next = node;
					node.Previous = this;
					}
					previous = node;
				}
			// the last node is hooked up to this.Next
			if(previous!=null) {
				previous.Next = outside;
				if(outside!=null)
					outside.Previous = previous;
				if(previous.ChildCount>0) {
					CellStrip cs = previous as CellStrip;
					cs.UpdateLinks();
					}
				}
			}

		public CellItem FindCellItem() {
			return FindCellItem((CellItem)null);
			}

		/// <summary>
		/// Starts from the beginning of the chain and returns the first item whose style includes
		/// the given node style.
		/// </summary>
		public CellItem FindCellItem(CellNodeStyle ons) {
			return FindCellItem(null,ons);
			}

		/// <summary>
		/// Repeats the chained walk, skipping items whose cell is not a plugin of the given style.
		/// </summary>
		public CellItem FindCellItem(CellPluginStyle ps) {
			CellPlugin cp;
			CellItem ci=null;
			while(true) {
				ci =  FindCellItem(ci);
				if(ci==null)
					break;
				cp = ci.Cell as CellPlugin;
				if(cp!=null && cp.IsStyle(ps))
					return ci;
				}
			return null;
			}

		/// <summary>
		/// First checks direct child items for a plugin of the given style, skipping 'after'. A
		/// second pass descends into child strips, from the first strip found onward, only when
		/// fReverse is true; with fReverse false, strip1 starts at nChildren and that pass does
		/// nothing. With fBubbling the search continues in the parent, passing this strip as
		/// 'after' so it is not searched again.
		/// </summary>
		public CellPlugin GetCellPlugin(CellPluginStyle ps,CellNode after, bool fReverse, bool fBubbling) {

			PSList<CellNode> children = this.Children;
			int nChildren = children.Count;
			int strip1 = fReverse ? -1 : nChildren;
			CellPlugin cp;
			CellItem ci;
			CellStrip cs;
			CellNode node;

			for(int i=0; i<nChildren; i++) {
				node = children[i];
				// skip 'after'
				if(node==null || object.ReferenceEquals(node,after))
					continue;
				ci = node as CellItem;
				if(ci==null) {
					if(strip1<0) {
						cs = node as CellStrip;
						if(cs!=null)
							strip1=i;
						}
					}
				else {
					cp = ci.Cell as CellPlugin;
					if(cp!=null && cp.IsStyle(ps))
						return cp;
					}
				}
			if(strip1>=0) {
				for(int i=strip1; i<nChildren; i++) {
					node = children[i];
					// skip 'after'
					if(node==null || object.ReferenceEquals(node,after))
						continue;
					cs = node as CellStrip;
					if(cs!=null) {
						cp = cs.GetCellPlugin(ps,after,true,false);
						if(cp!=null)
							return cp;
						}
					}
				}
			if(fBubbling) {
				cs = this.Parent as CellStrip;
				if(cs!=null)
					return cs.GetCellPlugin(ps,this,true,true);
				}
			return null;
			}

		/// <summary>
		/// Starts at the first child, or at the node after ci, and follows Next until it finds a
		/// CellItem. Because UpdateLinks chains the last child to whatever followed the strip, the
		/// walk can go beyond this strip's children.
		/// </summary>
		public CellItem FindCellItem(CellItem ci) {
			CellNode child = ci==null ? this.FirstNode : ci.Next;
			while(child!=null) {
				if((ci=child as CellItem)!=null) 
					return ci;
				child = child.Next;
				}
			return null;
			}

		/// <summary>
		/// Continues the chained walk from ci until it finds an item whose style includes cns.
		/// </summary>
		public CellItem FindCellItem(CellItem ci,CellNodeStyle cns) {
			while(true) {
				ci =  this.FindCellItem(ci);
				if(ci==null)
					break;
				if(!ci.IsStyleIncluded(cns))
					continue;
				return ci;
				}
			return null;
			}

		/// <summary>
		/// Returns the child after node in list order, or null when node is last. A node that is
		/// not in the list yields the first child, because IndexOf gives -1.
		/// </summary>
		public CellNode GetBefore(CellNode node) {
			int n = m_nodes.IndexOf(node) + 1;
			return (n<m_nodes.Count) ?  m_nodes[n] : null;
			}

		/// <summary>
		/// Searches depth-first: a child strip is searched before later siblings, and a match
		/// inside it ends the loop. Returns null when no item holds the plugin.
		/// </summary>
		public CellNode GetCellObjectNode(CellPlugin plugin) {
			CellNode node = null;
			int nChildren = m_nodes.Count;
			for(int i=0;i<nChildren;i++) {
				CellNode cNode = m_nodes[i];
				CellStrip cs = cNode as CellStrip;
				if(cs!=null) {
					if((node = cs.GetCellObjectNode(plugin))==null)
						continue;
					break;
					}
				CellItem ci = cNode as CellItem;
				if(ci!=null && ci.Cell==plugin) {
					node = cNode;
					break;
					}
				}
			return node;
			}

		/// <summary>
		/// Returns null when pt lies outside this strip. With fContainer it returns the direct
		/// child containing pt, or this strip when no child does. Without fContainer it descends
		/// through child strips and returns null where no child contains pt.
		/// </summary>
		public CellNode GetContainer(Point pt,bool fContainer) {
			CellNode ret = null;
			if(ContainsPoint(pt)) {
				int nChildren = m_nodes.Count;
				for(int i=0;i<nChildren;i++) {
					CellNode node = m_nodes[i];
					if(node.ContainsPoint(pt)) {
						ret = node;
						break;
						}
					}	
				if(ret!=null) {
					if(!fContainer) {
						CellStrip cs = ret as CellStrip;
						if(cs!=null) {
							ret = cs.GetContainer(pt,fContainer);
							}
						}
					}
				else if(fContainer) {
					ret = this;
					}
				}
			else
				ret = null;
			return ret;
			}

		/// <summary>
		/// Returns the child before node in list order, or null when node is first or not a child.
		/// </summary>
		public CellNode GetNext(CellNode node) {
			int n = m_nodes.IndexOf(node) - 1;
			return (n>=0 && n<m_nodes.Count) ?  m_nodes[n] : null;
			}

		/// <summary>
		/// Only Row and Column strips have borders that can be dragged.
		/// </summary>
		public bool IsResizeable() {
			return m_stripType==CellStripType.Row || m_stripType==CellStripType.Column;
			}

		/// <summary>
		/// Any type other than Row, including Single and Empty, becomes Row. The finally block
		/// closes the undo record with whether the change happened and relays out the children even
		/// if starting the undo throws.
		/// </summary>
		public void SwitchStripType() {
			bool bChanged=false;
			ObjectUndo undo=null;
			try {
				undo = ObjectUndo.Start(this,this,global::A.IH.sCellSwitchOrientation,false,false);
				if(m_stripType==CellStripType.Row)
					m_stripType=CellStripType.Column;
				else
					m_stripType=CellStripType.Row;	
				bChanged=true;
				}
			finally {
				EndUndo(undo,bChanged,true);
				OnPanelsChanged();
				}
			}
		[XmlIgnore]
		public override IDataLink BaseDataLink {
			// Pushes the link down to each child.
			set {
				int n = ChildCount;
				CellNode cn;
				for(int i=0;i<n;i++) {
					cn=this[i];
					cn.BaseDataLink=value;
					}
				}
			get {
				return base.BaseDataLink;
				}
			}

		public override bool CanHaveChildren {
			get {
				return true;
				}
			}
		/// <summary>
		/// Spacing is reported only when it is positive and there are at least two children to
		/// separate; otherwise the result is null.
		/// </summary>
		public override CellSpacing CellSpacing {
			get {
				CellSpacing cs = base.CellSpacing;
				if(cs!=null) {
					if(cs.Spacing<=0 || ChildCount<=1)
						cs=null;
					}
				return cs;
				}
			}

		public override int ChildCount {
			get {
				return m_nodes.Count;
				}
			}
			[XmlArray("Children")]
			[XmlArrayItem("Child")]
		public override PSList<CellNode> Children {
			get {
				return m_nodes;
				}
			// Rejects a null list or any null entry, and makes this strip the parent of each node
			// before adopting the list.
			set {
				if(value==null)
					throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
				int n = value.Count;
				CellNode node;
				for(int i=0;i<n;i++) {
					node=value[i];
					if(node==null)
						throw new PSSDKException(PSSDKExceptionCode.HierarchyException);
					node.Parent = this;
					}
				m_nodes = value;
				}
			}
			[XmlIgnore]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
		public override CellContainerInfo ContainerInfo {
			// Cascades container info to each child, and through child strips to the whole
			// subtree.
			set {
				base.ContainerInfo=value;
				int n = this.ChildCount;
				for(int i=0;i<n;i++) {
					CellNode cnChd = m_nodes[i];
					cnChd.ContainerInfo = value;
						}		
				}
			}
		public CellNode FirstNode {
			get {
				if(m_nodes.Count>0)
					return m_nodes[0];
				return null;
				}
			}
		public CellNode LastNode {
			get {
				if(m_nodes.Count>0)
					return m_nodes[m_nodes.Count-1];
				return null;
				}
			}
		public override string Name {
			get {
				return global::A.IH.sCellStrip;
				}
			}

		public CellStripType StripType {
			get {
				return m_stripType;
				}
			set {
				m_stripType = value;
				}
			}

		[XmlIgnore]
		public CellNode this[int nIndex] {
			get {
				return m_nodes[nIndex];
				}
			// Only replaces an existing slot; indices outside 0..ChildCount-1 throw OutOfRange. A
			// non-null node is reparented to this strip.
			set {
				if(nIndex>=0 && nIndex<this.ChildCount) {
					this.m_nodes[nIndex]=value;
					CellNode node = value;
					if(node!=null)
						node.Parent = this;
					}
				else
					throw new PSSDKException(PSSDKExceptionCode.OutOfRange);
				}
			}	

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[XmlIgnore]
		public override IWorkspaceObject Workspace {
			// Passes the workspace on to each child.
			set {
				int n = this.ChildCount;
				for(int i=0;i<n;i++) {
					CellNode cnChd = m_nodes[i];
					cnChd.Workspace = value;
						}		
				}
			get {
				return base.Workspace;
				}
			}

		/// <summary>
		/// Marks the table for fixing, relays out the children within the current bounds, and then
		/// propagates the update.
		/// </summary>
		public void OnPanelsChanged() {
			this.TableNeedsFixing=true;
			SetBounds(Bounds);
			base.Update();
		}
		}
	}
