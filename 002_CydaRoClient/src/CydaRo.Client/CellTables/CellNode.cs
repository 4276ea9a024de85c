using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client.Objects;

using CydaRo.SDK;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;


namespace CydaRo.Client.CellTables
{
   #region Class : CellNode

   /// <summary>
   /// CellNode class.
   /// </summary>
   [Serializable]
   public abstract class CellNode : ChildObject
                                  , IMessageHandler
   {
      #region Public fields and constants
      /// <summary>
      /// The default size of a node in units.
      /// </summary>
      public const float DefaultUnits = 1;
      #endregion

      #region Protected fields
      /// <summary>
      /// The container info.
      /// </summary>
      private CellContainerInfo m_containerInfo;

      /// <summary>
      /// The height units.
      /// </summary>
      private float m_fHeightUnits;

      /// <summary>
      /// The width units.
      /// </summary>
      private float m_fWidthUnits;

      /// <summary>
      /// The next node link in a chain of nodes.
      /// </summary>
      private CellNode m_next;

      /// <summary>
      /// The node link in a chain of nodes.
      /// </summary>
      private CellNode m_previous;

      /// <summary>
      /// The bounds of the cell node.
      /// </summary>
      private Rectangle m_rcBounds;

      /// <summary>
      /// The style of the cell node.
      /// </summary>
      private CellNodeStyle m_style;
      #endregion

      #region Public methods
      /// <summary>
      /// Does the operation to an individual message.
      /// </summary>
      /// <param name="code">Message code sent.</param>
      /// <param name="m">Message arguments object to encapsulate the arguments.</param>
      /// <returns>
      /// NULL if not fully processed or a message result object showing the message was fully handled.
      /// </returns>
      public abstract MessageResult OnMessage(MessageCode code, MessageArgs m);
      #endregion

      #region Internal methods
      /// <summary>
      /// Sets the children path.
      /// </summary>
      /// <param name="bSet">
      /// Set the objects local path if true.
      /// </param>
      internal abstract void SetChildrenPath(bool bSet);
      #endregion

      #region Abstract methods
      /// <summary>
      /// Gets the binary data.
      /// </summary>
      /// <param name="data">The data object.</param>
      /// <param name="bSet">Set flag.</param>
      /// <returns>Navigation flag.</returns>
      public abstract bool GetBinaryData(object data, bool bSet);
      #endregion

      #region Abstract properties
      /// <summary>
      /// Gets the name of the node type.
      /// </summary>
      /// <value>Node type name.</value>
      public abstract string Name
      {
         get;
      }
      #endregion

      #region Public virtual methods
      /// <summary>
      /// Draws the node.
      /// </summary>
      /// <param name="info">Draw info structure.</param>
      public abstract void Draw(A.CellDrawInfo info);

      /// <summary>
      /// Creates a cell node.
      /// </summary>
      protected CellNode()
      {
      }

      /// <summary>
      /// Creates a cell node.
      /// </summary>
      /// <param name="parent">Parent node.</param>
      protected CellNode(CellNode parent)
      {
         // Parent is assigned before Clear, and Clear is virtual, so a derived override already
         // sees the parent. Of the two constructors, only this one calls Clear.
         Parent = parent;
         Clear();
      }

      /// <summary>
      /// Checks a node.
      /// </summary>
      [Conditional("TRACE")]
      public virtual void CheckNode()
      {
      }

      /// <summary>
      /// Clears all properties to default value.
      /// </summary>
      public override void Clear()
      {
         base.Clear();
         // Both axes go back to DefaultUnits, so a cleared node is 1 by 1 unit. Bounds and style
         // bits are dropped; the container info and the Next/Previous links are not touched here.
         m_fHeightUnits = m_fWidthUnits = CellNode.DefaultUnits;
         m_rcBounds = Rectangle.Empty;
         m_style = CellNodeStyle.None;
      }

      /// <summary>
      /// Copies the properties of an object.
      /// </summary>
      /// <param name="o">Object to copy properties to or from.</param>
      /// <param name="bSet">Copy to properties.</param>
      /// <param name="bTotal">Is a total copy.</param>
      public override void Copy(object o, bool bSet, bool bTotal)
      {
         // o must be a CellNode. The as-cast gives null for anything else, and the field reads
         // below then throw NullReferenceException. Units, bounds and style are read from o into
         // this node; the chain links and the container info are not copied.
         CellNode cn = o as CellNode;

         base.Copy(o, bSet, bTotal);

         m_fHeightUnits = cn.m_fHeightUnits;
         m_fWidthUnits = cn.m_fWidthUnits;
         m_rcBounds = cn.m_rcBounds;
         m_style = cn.m_style;
      }
      #endregion

      #region Public properties
      /// <summary>
      /// Gets or sets the base data link.
      /// </summary>
      /// <value>
      /// Base data link object.
      /// </value>
      [XmlIgnore]
      public virtual IDataLink BaseDataLink
      {
         get
         {
            // Read through the shared container info, and null when there is none. The setter here
            // ignores the value, so only an override can store a link.
            return (m_containerInfo != null) ? m_containerInfo.BaseDataLink : null;
         }
         set
         {
         }
      }

      /// <summary>
      /// Gets or sets the bounds of the node.
      /// </summary>
      /// <value>
      /// Cell node bounds.
      /// </value>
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

      /// <summary>
      /// Gets a value indicating whether this instance can have children.
      /// </summary>
      /// <value>
      /// True if this instance can have children; otherwise, false.
      /// </value>
      public virtual bool CanHaveChildren
      {
         get
         {
            return false;
         }
      }

      /// <summary>
      /// Gets the cell spacing ref.
      /// </summary>
      /// <value>
      /// Cell spacing object.
      /// </value>
      [XmlIgnore]
      public virtual CellSpacing CellSpacing
      {
         get
         {
            return (m_containerInfo != null) ? m_containerInfo.CellSpacing : null;
         }
      }

      /// <summary>
      /// Gets or sets the table parent
      /// </summary>
      /// <value>
      /// Cell table parent object.
      /// </value>
      [XmlIgnore]
      public virtual IPluginCellParent CellTableParent
      {
         get
         {
            // Null until container info is attached; the setter here discards the value.
            return (m_containerInfo != null) ? m_containerInfo.Parent : null;
         }
         set
         {
         }
      }

      /// <summary>
      /// Gets or sets the child node tree.
      /// </summary>
      /// <value>Child node tree.</value>
      [DefaultValue((string)null)]
      public virtual PSList<CellNode> Children
      {
         get
         {
            // Leaf default: no child list and a ChildCount of 0. The recursion in SetStyle stops
            // at nodes that keep this.
            return null;
         }
         set
         {
         }
      }

      /// <summary>
      /// Gets the child count.
      /// </summary>
      /// <value>Number of child nodes.</value>
      public virtual int ChildCount
      {
         get
         {
            return 0;
         }
      }

      /// <summary>
      /// Gets or sets the container information reference.
      /// </summary>
      /// <value>
      /// The container information.
      /// </value>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [XmlIgnore]
      public virtual CellContainerInfo ContainerInfo
      {
         get
         {
            return m_containerInfo;
         }
         set
         {
            m_containerInfo = value;
         }
      }

      /// <summary>
      /// Gets a value indicating whether this instance has sibling.
      /// </summary>
      /// <value>
      /// True if this instance has sibling; otherwise, false.
      /// </value>
      public bool HasSibling
      {
         get
         {
            bool bSibling = false;
            // Walks up through enclosing CellStrip ancestors only. It returns false at the first
            // ancestor that is not a strip or reports no children. It returns true at the first
            // strip whose type is not Single; Single strips are climbed through. Example: an item
            // in a Single strip inside a Row strip has a sibling, while one under a chain of
            // Single strips up to the root does not.
            CellNode node = Parent as CellNode;

            while (node != null)
            {
               CellStrip strip = node as CellStrip;

               if ((strip == null) || (strip.ChildCount <= 0))
               {
                  break;
               }

               if (strip.StripType != CellStripType.Single)
               {
                  bSibling = true;
                  break;
               }

               node = strip.Parent as CellNode;
            }

            return bSibling;
         }
      }

      /// <summary>
      /// Gets or sets the height of the node in units.
      /// </summary>
      /// <value>
      /// Nodes height in units.
      /// </value>
      [DefaultValue(DefaultUnits)]
      public float HeightUnits
      {
         get
         {
            return m_fHeightUnits;
         }
         set
         {
            m_fHeightUnits = value;
         }
      }

      /// <summary>
      /// Gets the bounds of the inside.
      /// </summary>
      /// <value>
      /// Internal bounds of the cell node.
      /// </value>
      public Rectangle InsideBounds
      {
         get
         {
            CellSpacing cellSpacing = this.CellSpacing;

            //
            // Are the cells supposed to be shown with a outline slightly inset
            // so that more contrast is better seen.
            //
            if ((cellSpacing != null) && !m_rcBounds.IsEmpty)
            {
               // An edge lying on the table's own edge gets the full spacing. An inner edge gets a
               // reduced inset of 2 plus half the spacing above 2, using integer division.
               // Example: spacing 6 gives 2 + 4/2 = 4, spacing 5 gives 2 + 3/2 = 3, and a spacing
               // of 2 or less is used unchanged.
               int nSpacingMinimum = 2;
               int nSpacing = cellSpacing.Spacing;
               int nMediumInsideSpacing =
                  (nSpacing > nSpacingMinimum) ? nSpacingMinimum + (nSpacing - nSpacingMinimum) / 2 : nSpacing;
               Rectangle rcTableBounds = TableBounds;

               // Without table bounds the edges cannot be classed, so nothing is reported as
               // inside, not even the raw bounds.
               if (rcTableBounds.IsEmpty)
               {
                  return Rectangle.Empty;
               }

               int nBottomSpacing =
                  (m_rcBounds.Bottom < rcTableBounds.Bottom) ? nMediumInsideSpacing : nSpacing;
               int nLeftSpacing =
                  (m_rcBounds.Left > rcTableBounds.Left) ? nMediumInsideSpacing : nSpacing;
               int nRightSpacing =
                  (m_rcBounds.Right < rcTableBounds.Right) ? nMediumInsideSpacing : nSpacing;
               int nTopSpacing =
                  (m_rcBounds.Top > rcTableBounds.Top) ? nMediumInsideSpacing : nSpacing;

               // Example: bounds (0,0)-(100,50) at the left, top and bottom of a table
               // (0,0)-(200,50) with spacing 6 get insets of 6 on those sides and 4 on the right,
               // giving (6,6)-(96,44).
               Rectangle rcInside =
                  Rectangle.FromLTRB(m_rcBounds.Left + nLeftSpacing, m_rcBounds.Top + nTopSpacing,
                  m_rcBounds.Right - nRightSpacing, m_rcBounds.Bottom - nBottomSpacing);

               // A cell smaller than its insets would give an inverted rectangle, so it collapses
               // to Empty, and InsideContainsPoint is then false for every point.
               if ((rcInside.Top >= rcInside.Bottom) || (rcInside.Left >= rcInside.Right))
               {
                  return Rectangle.Empty;
               }

               return rcInside;
            }

            // With no cell spacing or with empty bounds, the inside is the full bounds.
            return m_rcBounds;
         }
      }

      /// <summary>
      /// Gets or sets the next node in a chain of nodes.
      /// </summary>
      /// <value>
      /// The next node in a chain of nodes. NULL if last node.
      /// </value>
      [XmlIgnore]
      public CellNode Next
      {
         get
         {
            return m_next;
         }
         set
         {
            m_next = value;
         }
      }

      /// <summary>
      /// Gets the parent control.
      /// </summary>
      /// <value>
      /// Parent control.
      /// </value>
      public Control ParentControl
      {
         get
         {
            return (m_containerInfo != null) ? m_containerInfo.ParentControl : null;
         }
      }

      /// <summary>
      /// Gets or sets the previous node in a chain of nodes.
      /// </summary>
      /// <value>
      /// The previous node in a chain of nodes. NULL if last node.
      /// </value>
      [XmlIgnore]
      public CellNode Previous
      {
         get
         {
            return m_previous;
         }
         set
         {
            m_previous = value;
         }
      }

      /// <summary>
      /// Gets the table bounds.
      /// </summary>
      /// <value>
      /// The table bounds.
      /// </value>
      public Rectangle TableBounds
      {
         get
         {
            IPluginCellParent ct = CellTableParent;

            if (ct != null)
            {
               return ct.TableBounds;
            }

            return Rectangle.Empty;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [table needs fixing].
      /// </summary>
      /// <value>
      ///   <c>true</c> if [table needs fixing]; otherwise, <c>false</c>.
      /// </value>
      [XmlIgnore]
      public bool TableNeedsFixing
      {
         get
         {
            IPluginCellParent ctParent = CellTableParent;
            // False when no table parent is reachable; the setter below silently drops the value
            // in that case.
            return ((ctParent != null) && ctParent.TableNeedsFixing);
         }
         set
         {
            IPluginCellParent ctParent = CellTableParent;

            if (ctParent != null)
            {
               ctParent.TableNeedsFixing = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the height and width of the node in units.
      /// </summary>
      /// <value>
      /// Nodes height in units.
      /// </value>
      [XmlIgnore]
      public SizeF Units
      {
         get
         {
            // SizeF takes width first, so the pair is (WidthUnits, HeightUnits).
            return new SizeF(m_fWidthUnits, m_fHeightUnits);
         }
         set
         {
            m_fHeightUnits = value.Height;
            m_fWidthUnits = value.Width;
         }
      }

      /// <summary>
      /// Gets or sets the width of the node in units.
      /// </summary>
      /// <value>
      /// Nodes width in units.
      /// </value>
      [DefaultValue(DefaultUnits)]
      public float WidthUnits
      {
         get
         {
            return m_fWidthUnits;
         }
         set
         {
            m_fWidthUnits = value;
         }
      }

      /// <summary>
      /// Gets the workspace object.
      /// </summary>
      /// <value>
      /// Pointer to the workspace object.
      /// </value>
      [XmlIgnore]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public virtual IWorkspaceObject Workspace
      {
         get
         {
            return (m_containerInfo != null) ? m_containerInfo.Workspace : null;
         }
         set
         {
         }
      }
      #endregion

      #region Public properties
      /// <summary>
      /// Determines whether [is style included] [the specified style].
      /// </summary>
      /// <param name="style">The style.</param>
      /// <returns>
      /// 	<c>true</c> if [is style included] [the specified style]; otherwise, <c>false</c>.
      /// </returns>
      public bool IsStyleIncluded(CellNodeStyle style)
      {
         // True only when every bit of style is set on this node, not just any one of them.
         return (m_style & style) == style;
      }

      /// <summary>
      /// Gets or sets a value indicating whether [node modified].
      /// </summary>
      /// <value>
      /// 	<c>true</c> if [node modified]; otherwise, <c>false</c>.
      /// </value>
      [XmlIgnore]
      public bool Modified
      {
         get
         {
            // Unlike IsStyleIncluded, this tests for any bit of the Modified value.
            return ((m_style & CellNodeStyle.Modified) != 0);
         }
         set
         {
            // Reaches the whole subtree, because the three-argument SetStyle recurses into
            // Children.
            SetStyle(CellNodeStyle.Modified, value, true);
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [node selected].
      /// </summary>
      /// <value>
      /// 	<c>true</c> if [node selected]; otherwise, <c>false</c>.
      /// </value>
      [XmlIgnore]
      public bool Selected
      {
         get
         {
            return ((m_style & CellNodeStyle.Selected) != 0);
         }
         set
         {
            SetStyle(CellNodeStyle.Selected, value, true);
         }
      }

      /// <summary>
      /// Sets or clears the specified style.
      /// </summary>
      /// <param name="style">The style.</param>
      /// <param name="bSet">if set to <c>true</c> the style is added; otherwise it is removed.</param>
      public void SetStyle(CellNodeStyle style, bool bSet)
      {
         if (bSet)
         {
            m_style |= style;
         }
         else
         {
            m_style &= ~style;
         }
      }

      /// <summary>
      /// Sets or clears the specified style.
      /// </summary>
      /// <param name="style">The style.</param>
      /// <param name="bSet">if set to <c>true</c> the style is added; otherwise it is removed.</param>
      /// <param name="fChildren">if set to <c>true</c> [children].</param>
      public void SetStyle(CellNodeStyle style, bool bSet, bool fChildren)
      {
         // Each child is called with fChildren true, so the change reaches every descendant; a
         // node whose Children is null ends the recursion. The count is read once, before the
         // loop.
         if (bSet)
         {
            m_style |= style;
         }
         else
         {
            m_style &= ~style;
         }

         if (fChildren)
         {
            PSList<CellNode> childNodes = Children;

            if (childNodes != null)
            {
               int nCount = ((List<CellNode>)childNodes).Count;
               CellNode ccChild;

               for (int x = 0; x < nCount; x++)
               {
                  ccChild = ((List<CellNode>)childNodes)[x];
                  ccChild.SetStyle(style, bSet, true);
               }
            }
         }
      }

      /// <summary>
      /// Sets the focus item to the specified node.
      /// </summary>
      /// <param name="node">The node.</param>
      public void SetFocusItem(CellItem node)
      {
         if (m_containerInfo != null)
         {
            m_containerInfo.SetFocusItem(node);
         }
      }

      /// <summary>
      /// Ends the undo.
      /// </summary>
      /// <param name="undo">The undo.</param>
      /// <param name="fUndo">if set to <c>true</c> [undo].</param>
      /// <param name="fUpdate">if set to <c>true</c> [update].</param>
      public void EndUndo(IUndo undo, bool fUndo, bool fUpdate)
      {
         // The global modified flag is raised only when fUndo is true, but Finish is called on a
         // non-null undo either way.
         if (fUndo)
         {
            PSSDK.Modified = true;
         }

         if (undo != null)
         {
            undo.Finish(fUndo, fUpdate);
         }
      }

      /// <summary>
      /// Determines whether [node contains specified point] [the specified pt].
      /// </summary>
      /// <param name="pt">The pt.</param>
      /// <returns>
      /// 	<c>true</c> if [node contains specified point] [the specified pt]; otherwise, <c>false</c>.
      /// </returns>
      public bool ContainsPoint(Point pt)
      {
         return m_rcBounds.Contains(pt);
      }

      /// <summary>
      /// Determines whether [inside contains specified point] [the specified pt].
      /// </summary>
      /// <param name="pt">The pt.</param>
      /// <returns>
      /// 	<c>true</c> if [inside contains specified point] [the specified pt]; otherwise, <c>false</c>.
      /// </returns>
      public bool InsideContainsPoint(Point pt)
      {
         return InsideBounds.Contains(pt);
      }

      /// <summary>
      /// Updates this instance.
      /// </summary>
      public void Update()
      {
         if (ParentControl != null)
         {
            // Repaints the node's full bounds, child controls included. Does nothing while no
            // parent control is reachable.
            ParentControl.Invalidate(m_rcBounds, true);
         }
      }

      /// <summary>
      /// Sets the bounds.
      /// </summary>
      /// <param name="rcBounds">The bounds.</param>
      public virtual void SetBounds(Rectangle rcBounds)
      {
         // Virtual so that a derived node can lay out again after its bounds change; CellTable
         // relays out its root strip here.
         Bounds = rcBounds;
      }
      #endregion
   }
   #endregion
}
