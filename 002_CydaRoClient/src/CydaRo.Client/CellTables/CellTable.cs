using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client;
using CydaRo.Client.Objects;

using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;


namespace CydaRo.Client.CellTables
{
   #region Class : CellTable

   /// <summary>
   /// CellTable class.
   /// </summary>
   [Serializable]
   public class CellTable : CellNode,
                            IUndoParent
   {
      /// <summary>
      /// The last item.
      /// </summary>
      private static CellItem s_lastItem;

      #region Protected fields
      /// <summary>
      /// The table fixed.
      /// </summary>
      private bool m_bFixed;

      /// <summary>
      /// The focus item.
      /// </summary>
      private CellItem m_focusItem;

      /// <summary>
      /// The root strip.
      /// </summary>
      private CellStrip m_rootStrip;
      #endregion

      #region Public methods
      /// <summary>
      /// Creates a cell table.
      /// </summary>
      public CellTable()
      {
         // The ContainerInfo override throws on set, so the table assigns its own container info
         // through the base property. A table built with a parent gets one in Clear instead.
         base.ContainerInfo = new CellContainerInfo();
      }

      /// <summary>
      /// Creates a cell table.
      /// </summary>
      /// <param name="parent">Parent cell node.</param>
      public CellTable(CellNode parent)
         : base(parent)
      {
      }

      /// <summary>
      /// Draws the node.
      /// </summary>
      /// <param name="info">Draw info structure.</param>
      public override void Draw(A.CellDrawInfo info)
      {
         Rectangle rcBounds = Bounds;

         if (m_rootStrip != null)
         {
            // The root strip is drawn only when the table's bounds meet the clip. A table without
            // a root strip is filled with the error colour instead.
            if (rcBounds.IntersectsWith(info.ClipBounds))
            {
               m_rootStrip.Draw(info);
            }
         }
         else
         {
            Canvas.FillRectangle(info.Graphics, CellDraw.ErrorColor, rcBounds);
         }

         // Runs in both cases, so anything drawn later through the same Graphics leaves the
         // table's area alone.
         info.Graphics.ExcludeClip(rcBounds);
      }

      /// <summary>
      /// Adds the sibling.
      /// </summary>
      /// <param name="undo">Clip undo recording the change.</param>
      /// <param name="coControl">Client control object.</param>
      /// <param name="target">Target sibling strip.</param>
      /// <param name="type">Type of sibling placement.</param>
      /// <param name="node">Target sibling node.</param>
      /// <returns>
      /// Focus cell item.
      /// </returns>
      public CellItem AddSibling(ObjectClipUndo undo, CellObject coControl, CellStrip target, CellStripType type, CellNode node)
      {
         CellStrip strip = null;
         CellItem focusItem = null;
         CellStripType eType;

         // With a target, node must be non-null. A leaf node goes straight into the target when
         // the target can take the requested type; otherwise a new strip is built around node.
         if (target != null)
         {
            // If the sibling target strip is of the right type and we are
            // not adding a cell node (that can hold children), we can just add
            // the item to the list within the strip.
            if ((!node.CanHaveChildren) && target.CanChange(type))
            {
               focusItem = target.InsertItem(coControl, type, node);
            }
            else
            {
               focusItem = AddParentStrip(ref strip, coControl, type, node);
            }

            eType = target.StripType;
         }
         else
         {
            // No target means the root strip, which must exist.
            eType = m_rootStrip.StripType;

            if (m_rootStrip.CanChange(type))
            {
               // A node that is not a direct child of the root is replaced by the root's first
               // node as the insertion reference.
               if (m_rootStrip.IndexOf(node) < 0)
               {
                  node = m_rootStrip.FirstNode;
               }

               focusItem = m_rootStrip.InsertItem(coControl, type, node);
            }
            else
            {
               focusItem = AddRootParentStrip(ref strip, coControl, type, node);
            }
         }

         if (undo != null)
         {
            // Order matters: the focus item is recorded first and the new strip second.
            // UnStoreClip reads entry 0 as the node. An inserted strip in entry 1 is handled as a
            // strip restore, anything else as a swap.
            undo.AddClipObject(focusItem, (target ?? m_rootStrip).IndexOf(focusItem), true, eType, node);

            if (strip != null)
            {
               undo.AddClipObject(strip, -1, true, strip.StripType, node);
            }
         }

         // Focus is moved before the panels are rebuilt below.
         FocusItem = focusItem;

         //
         // We need to update the parent objects and not just leave it up
         // to the piped events done in AddClipObject.  The single UpdateStrip()
         // will not update parents in this case, only siblings.
         //
         if (target != null)
         {
            target.OnPanelsChanged();
         }
         else
         {
            UpdateTable();
         }

         return focusItem;
      }

      /// <summary>
      /// Adds the parent strip above the root strip.
      /// </summary>
      /// <param name="strip">Target strip to add.</param>
      /// <param name="coControl">Client control object.</param>
      /// <param name="type">Type of parent placement.</param>
      /// <param name="node">Target node.</param>
      /// <returns>
      /// Focus cell item.
      /// </returns>
      protected CellItem AddRootParentStrip(ref CellStrip strip, CellObject coControl, CellStripType type, CellNode node)
      {
         CellNode currentFirstNode = m_rootStrip.FirstNode;
         CellStripType currentStripType = m_rootStrip.StripType;

         // The new strip shares this table's container info. It receives the new item first, then
         // the current root with that item as reference, and only then becomes the root.
         strip = new CellStrip(this);
         strip.ContainerInfo = ContainerInfo;

         CellItem ciReturn = null;

         try
         {
            ciReturn = strip.InsertItem(coControl, type, null);
            strip.InsertNode(m_rootStrip, strip.FirstNode, type);

            m_rootStrip = strip;
            m_rootStrip.Parent = this;
            FocusNode = node;
         }
         catch (Exception e)
         {
            //
            // Restore any changed items.
            //
            if (m_rootStrip.Parent == strip)
            {
               // If the old root was already moved under the new strip, it is taken back out and
               // reattached to the table.
               strip.Remove(m_rootStrip);
               m_rootStrip.Parent = this;
            }

            // The root's own type is used so that the finally block reapplies the existing layout
            // rather than the requested one.
            type = m_rootStrip.StripType;

            throw e;
         }
         finally
         {
            //
            // Update everything - it was all modified.
            //
            m_rootStrip.EnsureStripType(type);
         }

         return ciReturn;
      }

      /// <summary>
      /// Adds the parent strip.
      /// </summary>
      /// <param name="strip">Target strip to add.</param>
      /// <param name="coControl">Client control object.</param>
      /// <param name="type">Type of parent placement.</param>
      /// <param name="node">Target node.</param>
      /// <returns>
      /// Focus cell item.
      /// </returns>
      protected CellItem AddParentStrip(ref CellStrip strip, CellObject coControl, CellStripType type, CellNode node)
      {
         // node must sit directly in a CellStrip, which supplies the new strip through AddStrip.
         // That parent has its own type reapplied afterwards, whether or not the insertion
         // succeeds.
         CellStrip currentStrip = node.Parent as CellStrip;

         strip = currentStrip.AddStrip(node);

         CellItem ciReturn = null;

         try
         {
            ciReturn = strip.InsertItem(coControl, type, null);

            //
            // Easly replace back in sibling list.
            //
            currentStrip.Remove(node);
            //
            // This will ensure that the node below will be placed correctly
            // if the replaced node has a next setting.
            //
            node.Parent = null;
            // The new strip's first node, the new item, is the reference for node's insertion.
            strip.InsertNode(node, strip.FirstNode, type);
            FocusNode = node;
         }
         catch (Exception e)
         {
            //
            // Restore any changed items.
            //
            if (ciReturn != null)
            {
               // node can only have moved once the new item exists. If node is no longer in its
               // old strip, it is pulled out of the new strip if it is there and reinserted into
               // the old strip with the new strip as reference. The new strip is then removed in
               // every case.
               CellNode cp = node.Parent as CellNode;

               if (cp != currentStrip)
               {
                  if (cp == strip)
                  {
                     strip.Remove(node);
                  }

                  currentStrip.InsertNode(node, strip, currentStrip.StripType);

               }
            }

            currentStrip.Remove(strip);

            throw e;
         }
         finally
         {
            //
            // Update everything - it was all modified.
            //
            currentStrip.EnsureStripType(currentStrip.StripType);
         }

         return ciReturn;
      }

      /// <summary>
      /// Deletes the specified node.
      /// </summary>
      /// <param name="node">The node.</param>
      public void Delete(CellNode node)
      {
         // node must have a CellStrip parent, so the root strip cannot be passed here.
         CellStrip currentStrip = node.Parent as CellStrip;

         // The hover item is cleared while it is still attached, so its mouse-leave event fires on
         // a live node.
         if (CellTable.s_lastItem == node)
         {
            LastItem = null;
         }

         // Captured before removal. A removed focus item is replaced through GetFocusNode, which
         // picks a default focus via SetFocus.
         bool bFocusNode = m_focusItem == node;

         currentStrip.Remove(node);
         currentStrip.EnsureStripType(currentStrip.StripType);
         currentStrip.OnPanelsChanged();

         if (bFocusNode)
         {
            FocusItem = null;
            GetFocusNode(false);
         }
      }

      /// <summary>
      /// Changes the specified o.
      /// </summary>
      /// <param name="o">The o.</param>
      public void ChangeObject(object o)
      {
         //
         // May need a new value on a blocked value.
         //
         LastItem = null;
      }

      /// <summary>
      /// Updates the specified o.
      /// </summary>
      /// <param name="o">The o.</param>
      public void UpdateObject(object o)
      {
         // Reapplying the same bounds makes UpdateTable lay out the root strip again before the
         // repaint.
         Rectangle r = Bounds;

         SetBounds(r);
         base.Update();
      }

      /// <summary>
      /// Finishes this instance.
      /// </summary>
      public void Finish()
      {
         //
         // Most of the undo from the commands is done as a utility undo
         // so actually no stacked undo is required as all other needed undo stacks are
         // made with there own class type when created - notably node undo.
         //
      }

      /// <summary>
      /// Ends the undo.
      /// </summary>
      /// <param name="undo">The undo.</param>
      /// <param name="fUndo">if set to <c>true</c> [undo].</param>
      /// <param name="fUpdate">if set to <c>true</c> [update].</param>
      public new void EndUndo(IUndo undo, bool fUndo, bool fUpdate)
      {
         //
         // Most of the undo from the commands is done as a ClipObject type undo
         // including the final focus node and editor - so actually no stacked undo
         // is required as all other needed undo stacks are made
         // with there own class type when created - namely OK/Cancel control undo.
         //
      }

      /// <summary>
      /// Gets the undo.
      /// </summary>
      /// <param name="sKey">The key.</param>
      public IUndo GetUndo(string sKey)
      {
         //
         // Not used.
         //
         return null;
      }

      /// <summary>
      /// Uns the store clip.
      /// </summary>
      /// <param name="fOld">if set to <c>true</c> [old].</param>
      /// <param name="undo">The clip undo.</param>
      public void UnStoreClip(bool fOld, ObjectClipUndo undo)
      {
         // Entry 0 carries the node, its index in the strip, and the strip type in Data. A null
         // strip means the change was at the root, which falls back to UpdateTable below.
         CellStrip strip = undo.Object as CellStrip;
         int nCount = undo.ObjectCount;
         ObjectClipInfo ociFirst = undo.GetClipObject(0);
         CellNode currentNode = ociFirst.Object as CellNode;
         int nIndex = ociFirst.Index;
         CellStripType eType = (CellStripType)ociFirst.Data;

         if (nCount == 1)
         {
            // An index outside the strip's current children gives no reference node.
            CellNode nextNode = ((nIndex >= 0) && (nIndex < strip.ChildCount)) ? strip[nIndex] : null;

            RestoreNode(strip, fOld, eType, currentNode, nextNode);
         }
         else
         {
            ObjectClipInfo ociSecond = undo.GetClipObject(1);
            CellNode secondNode = ociSecond.Object as CellNode;
            CellStrip secondStrip = secondNode as CellStrip;

            // A newly inserted strip as the second entry means a node was wrapped in a new strip.
            // Any other second entry means two nodes were swapped.
            if ((secondStrip != null) && ociSecond.Inserted)
            {
               CellStripType eOldStripType = (CellStripType)ociSecond.Data;
               CellNode extraNode = ociSecond.ExtraObject as CellNode;

               RestoreStrip(strip, fOld, eType, extraNode, currentNode, secondStrip, eOldStripType);
            }
            else
            {
               RestoreSwap(strip, fOld, currentNode, secondNode);
            }
         }

         if (strip != null)
         {
            strip.OnPanelsChanged();
         }
         else
         {
            UpdateTable();
         }
      }

      /// <summary>
      /// Uns the store move.
      /// </summary>
      /// <param name="fOld">if set to <c>true</c> [old].</param>
      /// <param name="fst">The move undo.</param>
      public void UnStoreMove(bool fOld, A.CellMoveUndo fst)
      {
         CellStrip strip = fst.Object as CellStrip;
         CellNode currentNode = null;
         CellNode nextNode;
         int nCount = fst.UndoCount;

         // Redo applies the recorded pairs in order, First to Second. Undo walks them backwards,
         // First to Third, so later moves are unwound first.
         if (fOld)
         {
            for (int x = 0; x < nCount; x++)
            {
               CellNodeTriple item = fst[x];

               currentNode = item.First;
               nextNode = item.Second;

               strip.Replace(currentNode, nextNode);
            }
         }
         else
         {
            int x = nCount;

            while (x-- > 0)
            {
               CellNodeTriple item = fst[x];

               currentNode = item.First;
               nextNode = item.Third;

               strip.Replace(currentNode, nextNode);
            }
         }

         // Focus goes to the last node processed. With no entries it is null, which clears the
         // focus item. strip must be non-null.
         FocusNode = currentNode;
         strip.OnPanelsChanged();
      }

      /// <summary>
      /// Uns the store width.
      /// </summary>
      /// <param name="fOld">if set to <c>true</c> [old].</param>
      /// <param name="wst">The width undo.</param>
      public void UnStoreWidth(bool fOld, A.CellSizeUndo wst)
      {
         CellStrip strip = wst.Object as CellStrip;
         A.CellSizeInfo wi = wst.SizeInfo;
         CellNode currentNode = wi.CurrentNode;
         CellNode nextNode = wi.NextNode;

         if (fOld)
         {
            // Redo sets the two nodes to their sizes after the drag; undo sets them back to the
            // start sizes.
            currentNode.Units = wi.Left;
            nextNode.Units = wi.Right;
         }
         else
         {
            currentNode.Units = wi.CurrentStartUnits;
            nextNode.Units = wi.NextStartUnits;
         }

         CellSizeType eSizeType = wi.SizeType;
         // A Top or Left resize focuses the next node; any other resize focuses the current one.
         bool bIsTopOrLeft = (eSizeType == CellSizeType.Top) || (eSizeType == CellSizeType.Left);
         CellNode ciLast = bIsTopOrLeft ? nextNode : currentNode;

         FocusNode = ciLast;
         strip.OnPanelsChanged();
      }

      /// <summary>
      /// Does the operation to an individual message.
      /// </summary>
      /// <param name="code">Message code sent.</param>
      /// <param name="m">Message arguments object to encapsulate the arguments.</param>
      /// <returns>
      /// NULL if not fully processed or a message result object showing the message was fully handled.
      /// </returns>
      public override MessageResult OnMessage(MessageCode code, MessageArgs m)
      {
         MessageResult result = null;

         switch (code)
         {
            case MessageCode.FontSizeChanged:
            case MessageCode.ResetWorkspace:
            case MessageCode.SystemColorChanged:
               // These three codes relay out the whole table before the message reaches the root
               // strip.
               UpdateTable();
               break;
         }

         // Every message is forwarded to the root strip and its result is returned, so the root
         // strip must exist.
         result = m_rootStrip.OnMessage(code, m);

         return result;
      }

      /// <summary>
      /// Called at deserialization time just after an instance becomes no longer deserialized.
      /// </summary>
      /// <param name="ctx">Serialization context info.</param>
      protected override void _OnDeserialized(StreamingContext ctx)
      {
         base._OnDeserialized(ctx);

         // A deserialized table must have container info and a root strip that points back to it
         // and shares the same container info. Anything else throws.
         if ((ContainerInfo == null) || (m_rootStrip == null)
             || (m_rootStrip.Parent != this) || (m_rootStrip.ContainerInfo != ContainerInfo))
         {
            throw new PSSDKException(PSSDKExceptionCode.CellTableObjectStructure);
         }

         // Asks the table parent to rebuild; the request is dropped if no parent is attached yet.
         TableNeedsFixing = true;
      }

      /// <summary>
      /// Initializes the table with a blank root strip.
      /// </summary>
      public void Initialize()
      {
         //
         // The blank root strip.
         //
         m_rootStrip = new CellStrip(this);
         m_rootStrip.ContainerInfo = ContainerInfo;

         // A fresh table has a Single root strip holding one item with no plugin, and that item
         // takes the focus.
         CellItem ciFirst = m_rootStrip.AddItem((PluginItem)null, CellStripType.Single, null);

         FocusItem = ciFirst;
      }

      /// <summary>
      /// Clears this instance.
      /// </summary>
      public override void Clear()
      {
         // The base constructor calls Clear, so this is where a table built with a parent first
         // gets container info. The base property is used because the override's setter throws.
         if (base.ContainerInfo == null)
         {
            base.ContainerInfo = new CellContainerInfo();
         }

         base.Clear();

         m_bFixed = false;
         m_focusItem = null;
         // The hover item is static, so clearing any table forgets the hover item of every table.
         s_lastItem = null;
         m_rootStrip = null;
      }

      /// <summary>
      /// Copies the specified o.
      /// </summary>
      /// <param name="o">The o.</param>
      /// <param name="bSet">if set to <c>true</c> [set].</param>
      /// <param name="bTotal">Is a total copy.</param>
      public override void Copy(object o, bool bSet, bool bTotal)
      {
         CellTable ct = o as CellTable;

         base.Copy(o, bSet, bTotal);

         // Only a total copy clones the root strip; the RootStrip setter then binds the clone to
         // this table's container info and parent. o must be a CellTable with a root strip.
         if (bTotal)
         {
            RootStrip = ct.m_rootStrip.Clone(bSet, true) as CellStrip;
         }
      }

      /// <summary>
      /// Sets the children path.
      /// </summary>
      /// <param name="bSet">
      /// Set the objects local path if true.
      /// </param>
      internal override void SetChildrenPath(bool bSet)
      {
         if (m_rootStrip != null)
         {
            m_rootStrip.SetChildrenPath(bSet);
         }
      }
      #endregion

      #region Check logical tree element properties
      /// <summary>
      /// Determines whether the specified node has sibling.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <returns>
      /// 	<c>true</c> if the specified node has sibling; otherwise, <c>false</c>.
      /// </returns>
      public bool NodeHasSibling(CellNode node)
      {
         return (node != null) && node.HasSibling;
      }

      /// <summary>
      /// Determines whether the specified node is a leaf that cannot have children.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <returns>
      /// 	<c>true</c> if the specified node cannot have children; otherwise, <c>false</c>.
      /// </returns>
      public bool IsLeafNode(CellNode node)
      {
         return (node != null) && !node.CanHaveChildren;
      }

      /// <summary>
      /// Determines whether the specified node can have parent of the specified cell strip type.
      /// Unless parent is the root node.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <param name="type">The type.</param>
      /// <returns>
      /// 	<c>true</c> if the specified node can have parent; otherwise, <c>false</c>.
      /// </returns>
      public bool CanHaveParent(CellNode node, CellStripType type)
      {
         bool fCanHaveParent = false;

         if ((m_rootStrip != null) && (node != null))
         {
            // The root strip may only be wrapped in a Column or Row strip; any other node may take
            // a parent of any type.
            if ((m_rootStrip != node) || (type == CellStripType.Column) || (type == CellStripType.Row))
            {
               fCanHaveParent = true;
            }
         }

         return fCanHaveParent;
      }

      /// <summary>
      /// Determines whether this instance specified node can be deleted.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <returns>
      /// 	<c>true</c> if this instance specified node can be deleted; otherwise, <c>false</c>.
      /// </returns>
      public bool CanBeDeleted(CellNode node)
      {
         bool fResult = false;

         if (node != null)
         {
            // A node that is not inside a strip, such as the root strip, can never be deleted.
            CellStrip parent = node.Parent as CellStrip;

            if (parent != null)
            {
               fResult = parent.IsResizeable(node);
            }
         }

         return fResult;
      }

      /// <summary>
      /// Determines whether the specified node can be resized by the specified size type.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <param name="type">The type.</param>
      /// <returns>
      /// 	<c>true</c> if the specified node can be resized by the specified size type; otherwise, <c>false</c>.
      /// </returns>
      public bool CanBeSized(CellNode node, CellSizeType type)
      {
         bool fCanBeSized = false;

         if (node != null)
         {
            Rectangle rcNodeBounds = node.Bounds;

            // An edge can be dragged only when it lies inside the table. Example: a node whose
            // left edge equals the table's left edge cannot be sized Left. An unknown type throws,
            // but only for a non-null node.
            switch (type)
            {
               case CellSizeType.Bottom: fCanBeSized = rcNodeBounds.Bottom < Bounds.Bottom; break;
               case CellSizeType.Left: fCanBeSized = rcNodeBounds.Left > Bounds.Left; break;
               case CellSizeType.Right: fCanBeSized = rcNodeBounds.Right < Bounds.Right; break;
               case CellSizeType.Top: fCanBeSized = rcNodeBounds.Top > Bounds.Top; break;
               default: throw new PSSDKException(PSSDKExceptionCode.CellSizeTypeError);
            }
         }

         return fCanBeSized;
      }

      /// <summary>
      /// Gets the binary data.
      /// </summary>
      /// <param name="data">The data object.</param>
      /// <param name="bSet">Set flag.</param>
      /// <returns>
      /// True if navigation completed successfully.
      /// </returns>
      public override bool GetBinaryData(object data, bool bSet)
      {
         return (m_rootStrip != null) && m_rootStrip.GetBinaryData(data, bSet);
      }

      /// <summary>
      /// Gets the focus node, setting a default focus first when there is none.
      /// </summary>
      /// <param name="bParent">if set to <c>true</c> the parent of the focus item is returned.</param>
      /// <returns>
      /// The focus item or its parent; NULL if there is no focus item.
      /// </returns>
      public CellNode GetFocusNode(bool bParent)
      {
         CellItem ciFocus = FocusItem;

         if (ciFocus == null)
         {
            // Side effect: with no focus item, SetFocus focuses the selected item or the first
            // item. The result is still null if the table cannot be fixed.
            SetFocus(Point.Empty);
            ciFocus = FocusItem;
         }

         if (ciFocus != null)
         {
            if (bParent)
            {
               return ciFocus.Parent as CellNode;
            }

            return ciFocus;
         }

         return null;
      }

      /// <summary>
      /// Gets the node at the specified point.
      /// </summary>
      /// <param name="pt">The pt.</param>
      /// <param name="bInside">Search flag passed on to the root strip.</param>
      /// <returns>
      /// The node found; NULL if none.
      /// </returns>
      public CellNode GetNodeAt(Point pt, bool bInside)
      {
         if (m_rootStrip != null)
         {
            // Returns whatever the root strip finds, which may be a strip rather than an item.
            return m_rootStrip.GetContainer(pt, bInside);
         }

         return null;
      }

      /// <summary>
      /// Selects the specified node.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <param name="bAdd">if set to <c>true</c> the current selection is kept.</param>
      public void SelectNode(CellNode node, bool bAdd)
      {
         if (!bAdd)
         {
            // The Selected setter passes fChildren true, so this clears the selection throughout
            // the tree. The root strip must exist when bAdd is false.
            m_rootStrip.Selected = false;
         }

         if (node != null)
         {
            node.Selected = true;
         }

         base.Update();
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
      public override IDataLink BaseDataLink
      {
         get
         {
            return base.BaseDataLink;
         }
         set
         {
            // Stored in the shared container info first, then pushed to the root strip.
            ContainerInfo.BaseDataLink = value;

            if (m_rootStrip != null)
            {
               m_rootStrip.BaseDataLink = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the table parent
      /// </summary>
      /// <value>
      /// Cell table parent object.
      /// </value>
      [XmlIgnore]
      public override IPluginCellParent CellTableParent
      {
         set
         {
            ContainerInfo.Parent = value;

            if (m_rootStrip != null)
            {
               m_rootStrip.CellTableParent = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the container information reference.
      /// </summary>
      /// <value>
      /// The container information.
      /// </value>
      [XmlIgnore]
      public override CellContainerInfo ContainerInfo
      {
         set
         {
            // The table keeps the container info it was built with; assigning a different one
            // always throws. The getter is inherited.
            throw new PSSDKException(PSSDKExceptionCode.CellHasNoContainerInfo);
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [table fixed].
      /// </summary>
      /// <value>
      /// 	<c>true</c> if [table fixed]; otherwise, <c>false</c>.
      /// </value>
      [XmlIgnore]
      public bool Fixed
      {
         get
         {
            return m_bFixed;
         }
         set
         {
            m_bFixed = value;
         }
      }

      /// <summary>
      /// Gets or sets the focus item.
      /// </summary>
      /// <value>
      /// The focus item.
      /// </value>
      [XmlIgnore]
      public CellItem FocusItem
      {
         get
         {
            return m_focusItem;
         }
         set
         {
            if (m_focusItem != value)
            {
               // The previous focus item is repainted before it loses focus.
               if (m_focusItem != null)
               {
                  ((CellNode)m_focusItem).Update();
               }

               m_focusItem = value;

               // The new item is passed to the container info and becomes the only selected node
               // before it is activated. Setting the same item again only repaints it.
               SetFocusItem(value);
               SelectNode(m_focusItem, false);

               if (m_focusItem != null)
               {
                  m_focusItem.Activate();
               }
            }
            else
            {
               if (m_focusItem != null)
               {
                  m_focusItem.Update();
               }
            }
         }
      }

      /// <summary>
      /// Gets or sets the focus node.
      /// </summary>
      /// <value>
      /// The focus node.
      /// </value>
      [XmlIgnore]
      public CellNode FocusNode
      {
         get
         {
            return m_focusItem;
         }
         set
         {
            CellItem ciFocus = null;

            if (value != null)
            {
               // A strip gives the focus to the first cell item found inside it. A node that can
               // have children but is not a strip gives no focus.
               if (value.CanHaveChildren)
               {
                  CellStrip strip = value as CellStrip;

                  if (strip != null)
                  {
                     ciFocus = strip.FindCellItem(null, CellNodeStyle.None);
                  }
               }
               else
               {
                  ciFocus = value as CellItem;
               }
            }

            FocusItem = ciFocus;
         }
      }

      /// <summary>
      /// Gets or sets the last item.
      /// </summary>
      /// <value>
      /// The last item.
      /// </value>
      [XmlIgnore]
      public CellItem LastItem
      {
         get
         {
            return s_lastItem;
         }
         set
         {
            // The hover item is static and shared by all tables. The old item gets mouse leave
            // before the new one gets mouse enter; setting the same item again raises nothing.
            if (s_lastItem != value)
            {
               if (s_lastItem != null)
               {
                  s_lastItem.CellMouseLeave(new EventArgs());
               }

               s_lastItem = value;

               if (s_lastItem != null)
               {
                  s_lastItem.CellMouseEnter(new EventArgs());
               }
            }
         }
      }

      /// <summary>
      /// Gets the name of the node type.
      /// </summary>
      /// <value>Node type name.</value>
      public override string Name
      {
         get
         {
            return global::A.IH.sCellTable;
         }
      }

      /// <summary>
      /// Gets or sets the root strip.
      /// </summary>
      /// <value>
      /// The root strip.
      /// </value>
      public CellStrip RootStrip
      {
         get
         {
            return m_rootStrip;
         }
         set
         {
            // The old root is detached from the table, and the new root shares this table's
            // container info.
            if (m_rootStrip != null)
            {
               m_rootStrip.Parent = null;
            }

            m_rootStrip = value;

            if (m_rootStrip != null)
            {
               m_rootStrip.ContainerInfo = ContainerInfo;
               m_rootStrip.Parent = this;
            }
         }
      }

      /// <summary>
      /// Gets the selected item.
      /// </summary>
      /// <value>
      /// The selected item.
      /// </value>
      public CellItem SelectedItem
      {
         get
         {
            if (m_rootStrip != null)
            {
               // The focus item wins when it is selected; otherwise the first selected item in the
               // tree is returned.
               if ((m_focusItem != null) && m_focusItem.Selected)
               {
                  return m_focusItem;
               }

               return m_rootStrip.FindCellItem(CellNodeStyle.Selected);
            }

            return null;
         }
      }

      /// <summary>
      /// Gets or sets the workspace object.
      /// </summary>
      /// <value>
      /// Pointer to the workspace object.
      /// </value>
      [Browsable(false)]
      [XmlIgnore]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override IWorkspaceObject Workspace
      {
         get
         {
            return base.Workspace;
         }
         set
         {
            ContainerInfo.Workspace = value;

            if (m_rootStrip != null)
            {
               m_rootStrip.Workspace = value;
            }
         }
      }
      #endregion

      #region Protected methods
      /// <summary>
      /// Restores a single node in a strip.
      /// </summary>
      /// <param name="strip">The strip.</param>
      /// <param name="fSet">if set to <c>true</c> [set].</param>
      /// <param name="type">The type.</param>
      /// <param name="node">The node.</param>
      /// <param name="next">The next.</param>
      private void RestoreNode(CellStrip strip, bool fSet, CellStripType type, CellNode node, CellNode next)
      {
         CellNode ciFocus = null;

         // Only when the focus item itself is restored does the table fix its controls, and a
         // replacement is captured from FindCellItem before the node moves.
         if (m_focusItem == node)
         {
            FixTable();
            ciFocus = strip.FindCellItem(m_focusItem);
         }

         if (fSet)
         {
            strip.InsertNode(node, next, type);
         }
         else
         {
            strip.Remove(node);
         }

         strip.EnsureStripType(type);

         if (ciFocus != null)
         {
            CellItem control = ciFocus as CellItem;

            FocusItem = control;
         }
      }

      /// <summary>
      /// Restores a node together with its inserted parent strip.
      /// </summary>
      /// <param name="strip">The strip.</param>
      /// <param name="fSet">if set to <c>true</c> [set].</param>
      /// <param name="oldType">The old type.</param>
      /// <param name="node">The node.</param>
      /// <param name="next">The next.</param>
      /// <param name="newStrip">New strip.</param>
      /// <param name="newType">New type.</param>
      private void RestoreStrip(CellStrip strip, bool fSet, CellStripType oldType, CellNode node, CellNode next, CellStrip newStrip, CellStripType newType)
      {
         // Cleared first so that no hover item refers to a node about to move.
         LastItem = null;

         CellNode focusNode;
         CellNode nextNode;

         // Redo places next in newStrip, puts newStrip into node's slot in strip, then inserts
         // node with next as reference. A null strip means node was the root, and newStrip becomes
         // the root.
         if (fSet)
         {
            newStrip.InsertNode(next, null, newType);

            if (strip != null)
            {
               // The reference is taken before node is removed, so newStrip goes back into the
               // same slot.
               nextNode = strip.GetBefore(node);
               strip.Remove(node);
               strip.InsertNode(newStrip, nextNode, oldType);
            }
            else
            {
               m_rootStrip = newStrip;
               m_rootStrip.Parent = this;
               strip = newStrip;
               oldType = strip.StripType;
            }

            newStrip.InsertNode(node, next, newType);
            focusNode = next;
         }
         else
         {
            // Undo empties newStrip and puts node back where newStrip was. With a null strip, node
            // becomes the root again, so it must then be a CellStrip.
            newStrip.Remove(next);
            newStrip.Remove(node);

            if (strip != null)
            {
               nextNode = strip.GetBefore(newStrip);
               strip.Remove(newStrip);
               strip.InsertNode(node, nextNode, oldType);
            }
            else
            {
               m_rootStrip = node as CellStrip;
               m_rootStrip.Parent = this;
               strip = m_rootStrip;
               oldType = strip.StripType;
            }

            focusNode = node;
         }

         FocusNode = focusNode;
      }

      /// <summary>
      /// Restores the order of two swapped nodes.
      /// </summary>
      /// <param name="strip">The strip.</param>
      /// <param name="fSet">if set to <c>true</c> [set].</param>
      /// <param name="node">The node.</param>
      /// <param name="next">The next.</param>
      private void RestoreSwap(CellStrip strip, bool fSet, CellNode node, CellNode next)
      {
         if (fSet)
         {
            // Replace runs in opposite directions for redo and undo.
            strip.Replace(next, node);
            FocusNode = node;
         }
         else
         {
            strip.Replace(node, next);
            FocusNode = next;
         }
      }
      #endregion

      #region Internal methods
      /// <summary>
      /// Fixes the cell strip controls within the parent control.
      /// </summary>
      public void FixTable()
      {
         // Does nothing once fixed; in this class only Clear and the Fixed setter clear the flag.
         // Without a parent control, the links are rebuilt but the flag stays false.
         if (!m_bFixed && (m_rootStrip != null))
         {
            //
            // Updates all the control lists and bounds
            // within the children of the root strip.
            //
            m_rootStrip.Next = null;
            // The root is cut off from any chain before its links are rebuilt.
            m_rootStrip.UpdateLinks();
            Control parentControl = ParentControl;

            if (parentControl != null)
            {
               Control.ControlCollection cc = parentControl.Controls;
               bool fFocusNodeLost = false;
               CellItem ciFocus = SelectedItem;

               try
               {
                  parentControl.SuspendLayout();

                  int nOldCount = cc.Count;
                  int nCount = 0;

                  CellItem cNode = null;

                  // Visits every cell item in tree order. Each item with a control gets a tab
                  // index equal to its position and is moved to that child index; a control
                  // already at the right index is left alone.
                  do
                  {
                     if ((cNode = m_rootStrip.FindCellItem(cNode)) == null)
                     {
                        break;
                     }

                     if (cNode.CellControl is Control controlToAdd)
                     {
                        if (cNode == ciFocus)
                        {
                           // Records that the selected item was visited, so the focus is reapplied
                           // to it once layout resumes.
                           fFocusNodeLost = true;
                        }

                        controlToAdd.TabIndex = nCount;

                        if (nCount < nOldCount)
                        {
                           if (cc[nCount] != controlToAdd)
                           {
                              if (!cc.Contains(controlToAdd))
                              {
                                 cc.Add(controlToAdd);
                                 // The collection grew, so the bound used for trimming below grows
                                 // with it.
                                 nOldCount++;
                              }

                              cc.SetChildIndex(controlToAdd, nCount);
                           }
                        }
                        else
                        {
                           cc.Add(controlToAdd);
                           nOldCount++;
                           cc.SetChildIndex(controlToAdd, nCount);
                        }
                        nCount++;
                     }
                  } while (true);

                  // Controls past the last item are removed, except CellTableBack controls, which
                  // are kept. Example: with three item controls and five old entries, a
                  // CellTableBack at index 3 is kept and index 4 is removed.
                  while (nCount < nOldCount)
                  {
                     if (cc[nCount] is CellTableBack)
                     {
                        nCount++;
                     }
                     else
                     {
                        cc.RemoveAt(nCount);
                        nOldCount--;
                     }
                  }

                  // Set only after the whole pass. On an exception the table stays unfixed and
                  // layout resumes without being performed, so the next call tries again.
                  m_bFixed = true;
               }
               finally
               {
                  parentControl.ResumeLayout(m_bFixed);

                  if (fFocusNodeLost)
                  {
                     FocusItem = ciFocus;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Sets the bounds.
      /// </summary>
      /// <param name="rcBounds">The bounds.</param>
      public override void SetBounds(Rectangle rcBounds)
      {
         base.SetBounds(rcBounds);
         // Relays out the root strip to the new bounds.
         UpdateTable();
      }

      /// <summary>
      /// Updates the cell table.
      /// </summary>
      public void UpdateTable()
      {
         if (m_rootStrip != null)
         {
            // The root strip always fills the whole table. The FixTable call below does nothing
            // while the table is already fixed.
            m_rootStrip.Bounds = Bounds;
            m_rootStrip.OnPanelsChanged();

            //
            // Normally happens automatically in unit coord changed during use,
            // except when entry object is edited outside command as in
            // dialog even though the units do not really change.
            //
            FixTable();
         }
      }

      /// <summary>
      /// Sets the focus item.
      /// </summary>
      /// <param name="pt">The pt.</param>
      public void SetFocus(Point pt)
      {
         if (!m_bFixed)
         {
            FixTable();
         }

         CellItem control = null;

         // Checked again because FixTable leaves the table unfixed when there is no parent
         // control, and the focus is then cleared.
         if (m_bFixed && (m_rootStrip != null))
         {
            // Point.Empty is the origin, so a point at (0,0) is taken as a request for the default
            // focus rather than a hit test.
            if (!pt.IsEmpty)
            {
               control = GetNodeAt(pt, false) as CellItem;
            }
            else
            {
               control = SelectedItem;

               if (control == null)
               {
                  control = m_rootStrip.FindCellItem();

                  if (control != null)
                  {
                     SelectNode(control, false);
                  }
               }
            }
         }

         // Always assigned, so an unfixed table or a miss clears the focus.
         FocusItem = control;
      }
      #endregion
   }
   #endregion
}
