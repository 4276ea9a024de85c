/*
 * Shows the object library as a sorted tree in the left pane of a split container and an edit
 * control in the right pane, and supplies four menus: Object, Screen, Signal and Values. The tree
 * is filled from ClientEnvironment.ObjectManager; that library's ObjectAdded and ObjectRemoved
 * events, together with messages arriving through OnMessage, keep the nodes, their sort order and
 * PSSDK.Modified in step with the objects. Selecting a node is deferred with BeginInvoke into
 * SelectObjectItem, which refreshes the common editor and, when the object type changes,
 * recomputes which menus are visible and enabled. Inserting an object is wrapped in an
 * ObjectClipUndo that FinishObjectUndo either commits or restores. Item commands in the Screen,
 * Signal and Values menus are forwarded to forms exposed by the edit panel.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Drawing;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Controls;

using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.Client.Views;
using CydaRo.Cells.Basic;
using GALNENIA.Cells.Basic.SignalItems;
using A;

namespace GALNENIA.Cells.Basic.ObjectManager
{
    internal partial class ObjectManagerControl : CellUserControl, IMessageHandler, IObjectEditParent, IObjectUndoParent, IPropertyEditParent, IObjectItemUndoParent, IUndoParent
    {
		#region Private instance variables

        /// <summary>
        /// Owning cell. It is set by the constructor or through the Cell setter; that setter casts
        /// with "as", so any other CellPlugin type is stored as null.
        /// </summary>
        private ObjectManagerCell m_objectManagerCell = null;

        /// <summary>
        /// Backing field for InObjectCreate; no other code in this class reads or writes it.
        /// </summary>
        private bool m_bInitializing = false;

        /// <summary>
        /// Created only by the constructor that takes a cell, on Panel2 of the split container. The
        /// parameterless constructor leaves it null, so OnMessage checks it before use.
        /// PropertyEditEntityObject and PropertyEditValueObject dereference it without a check.
        /// </summary>
        private LP m_propertyEditControl = null;

		#endregion Private instance variables
		#region Public constructors

        /// <summary>
        /// Builds only the designer layout: the tree is not filled, no events are subscribed and no
        /// edit control is created.
        /// </summary>
        public ObjectManagerControl()
        {
            SuspendLayout();
            InitializeComponent();
            ResumeLayout(true);
        }

        /// <summary>
        /// The order of steps matters here. The tree must be displayed before Nodes[0] is read, and
        /// the edit control must exist before the splitter minimums read Panel2's MinimumSize.
        /// </summary>
        public ObjectManagerControl(ObjectManagerCell objectManagerCell)
        {
            m_objectManagerCell = objectManagerCell;

            SuspendLayout();
            InitializeComponent();

            // Sets images, visibility and tooltips of the insert items from the client types
            // enabled in ClientEnvironment.
            SetToolStripItemImages();
            
            // Initialize the object tree
            m_objectsTreeView.ObjectTypeInfo = ClientEnvironment.ObjectManager;
            m_objectsTreeView.DisplayObjects();
            // Nodes[0] throws if DisplayObjects produced no nodes, so this requires a non-empty
            // tree.
            m_objectsTreeView.SelectedNode = m_objectsTreeView.Nodes[0];

            // These handlers keep the tree in step with objects added to or removed from the
            // library. Dispose removes them again.
            m_objectsTreeView.ObjectTypeInfo.ObjectAdded += new EventHandler<NamedObjectEventArgs>(OnObjectCreate);
            m_objectsTreeView.ObjectTypeInfo.ObjectRemoved += new EventHandler<NamedObjectEventArgs>(OnObjectDelete);

            // Create the property edit control
            m_propertyEditControl = new LP(m_splitContainer.Panel2);
            // Links the edit control back to this control, which implements the edit-parent and
            // undo-parent interfaces.
            m_propertyEditControl.EditParent = this;

            // The splitter's pane minimums come from the children. Panel1 gets 40 pixels, from the
            // tree's MinimumSize of (40, 0) set in the designer.
            m_splitContainer.Panel1MinSize = m_objectsTreeView.MinimumSize.Width;
            m_splitContainer.Panel2MinSize = m_splitContainer.Panel2.MinimumSize.Width;

            ResumeLayout(true);
        }

        /// <summary>
        /// Disposes the designer components and detaches from the library events, so that a live
        /// ObjectLibrary does not keep calling into this control after it is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && m_objectsTreeView.ObjectTypeInfo != null)
            {
                // Removing handlers through new delegate instances works because delegates compare
                // equal by target and method.
                m_objectsTreeView.ObjectTypeInfo.ObjectAdded -= new EventHandler<NamedObjectEventArgs>(OnObjectCreate);
                m_objectsTreeView.ObjectTypeInfo.ObjectRemoved -= new EventHandler<NamedObjectEventArgs>(OnObjectDelete);
            }
            base.Dispose(disposing);
        }

		#endregion Public constructors
		#region Public methods (implement IMessageHandler interface)

        /// <summary>
        /// Dispatches broadcast messages to the handlers below. Codes that are not listed are
        /// ignored, and result is never assigned, so null is returned for every code.
        /// </summary>
        public MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            MessageResult result = null;

            switch (code)
            {
                case MessageCode.ObjectChanged:
                    OnObjectChanged(m as ObjectChangedMessageArgs);
                  break;

                case MessageCode.ObjectRenamed:
                    // A rename is turned into a forced change (ForceUpdate true). The node text
                    // and sort position are then refreshed in the same way as for ObjectChanged.
                    OnObjectChanged(new ObjectChangedMessageArgs((m as ObjectMessageArgs).Object, true));
                  break;

                case MessageCode.ObjectUpdated:
                    // Only the current editor is refreshed. Nothing happens while the control is
                    // hidden or has no edit control.
                    if (Visible && (m_propertyEditControl != null))
                        m_propertyEditControl.EditPanel.UpdateCurrentEditor();
                  break;

                case MessageCode.ObjectModified:
                  // ObjectModified only re-sorts the affected node, or the whole tree when the
                  // object is not a NamedObject.
                  OnObjectInsert(m as ObjectMessageArgs);
                  break;

                case MessageCode.SettingsChanged:
                    OnObjectsConfigurationChanged();
                    break;

                // Refresh the display after importing or a language change
                case MessageCode.ResetWorkspace:
                // Both a workspace reset and a font size change only repaint the control.
                case MessageCode.FontSizeChanged:
                  Refresh();
                  break;
            }

            return result;
        }

		#endregion Public methods (implement IMessageHandler interface)
		#region Public methods (implement IObjectUndoParent interface)

        /// <summary>
        /// On commit, the selected node is applied to the tree and PSSDK.Modified is set before the
        /// undo is finished. This happens even when undo is null. On cancel, after undo.Finish has
        /// run with bRestore, the selected node is shown again with force so that the editor
        /// reflects the restored state.
        /// </summary>
        public void FinishObjectUndo(IUndo undo, bool bCommit, bool bRestore, bool bApplyChildren, bool bForceUpdate)
        {
            if (bCommit)
                ModifyObjectItem(bApplyChildren, bForceUpdate);

            if (undo != null)
            {
                undo.Finish(bCommit, bRestore);

                if (! bCommit)
                {
                    NamedObjectTreeNode node = m_objectsTreeView.SelectedNode as NamedObjectTreeNode;
                    if (node != null)
                        SelectObjectItem(node, true);
                }
            }
        }

		#endregion Public methods (implement IObjectUndoParent interface)

		#region Public instance properties

        /// <summary>
        /// XmlIgnore keeps this flag out of XML serialization of the control.
        /// </summary>
        [XmlIgnore]
        public bool InObjectCreate
        {
            get { return m_bInitializing; }

            set { m_bInitializing = value; }
        }

		#endregion Public instance properties
		#region Public instance methods

        /// <summary>
        /// Does nothing when the selection is not a NamedObjectTreeNode. Otherwise it passes the
        /// node to the tree's ModifyObjectItem with the caller's children and force flags and marks
        /// the document modified.
        /// </summary>
        public void ModifyObjectItem(bool bApplyChildren, bool bForceUpdate)
        {
            NamedObjectTreeNode node = m_objectsTreeView.SelectedNode as NamedObjectTreeNode;

            if (node != null)
            {
                m_objectsTreeView.ModifyObjectItem(node, true, bApplyChildren, true, bForceUpdate);

                PSSDK.Modified = true;
            }
        }

        public void SortObjects()
        {
            m_objectsTreeView.SortChildren();
        }

        /// <summary>
        /// Starts an undo for the selected object. The explicit cast throws InvalidCastException
        /// for an object that is not an ISettableObject, while a null selection passes through as
        /// null.
        /// </summary>
        public IUndo StartObjectUndo(string sMenuText, bool bTotal, bool bAllowLast)
        {
            INamedObject obj = SelectedNameObject;
            return ObjectUndo.Start(
                (ISettableObject)obj,
                this as IUndoParent,
                sMenuText,
                bTotal,
                bAllowLast);
        }

        /// <summary>
        /// Reached from SelectObjectItem(node, bForce) when the edited type differs. It recomputes
        /// the visibility and enabled state of the three item menus.
        /// </summary>
        public void ObjectTypeChange()
        {
            // Enable/Disable UI items (generically)
            SelectObjectItem();
        }

        /// <summary>
        /// Item-level undo is handled by whichever editor is current. If that editor does not
        /// implement IObjectItemUndoParent, a PSSDKException with InvalidOperation is thrown.
        /// </summary>
        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            IObjectItemUndoParent undoParent = PropertyEditValueObject.CurrentEditor as IObjectItemUndoParent;

            if (undoParent != null)
              undoParent.UndoItemClip(bInsert, undo);
            else
              throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
        }

        /// <summary>
        /// The same forwarding rule as UndoItemClip, here for item moves.
        /// </summary>
        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
        {
            IObjectItemUndoParent undoParent = PropertyEditValueObject.CurrentEditor as IObjectItemUndoParent;

            if (undoParent != null)
              undoParent.UndoItemMove(bRedo, undo);
            else
              throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
        }

        /// <summary>
        /// Object clip undos started by InsertObjectNode name the tree view, not this control, as
        /// their undo parent.
        /// </summary>
        public void UndoClip(bool bInsert, ObjectClipUndo undo)
        {
        }

		#endregion Public instance methods
		#region Private methods (abstract CellUserControl class)

        /// <summary>
        /// Selects the node of the given object. Values that are not NamedObject instances, and
        /// objects without a node, are ignored.
        /// </summary>
        public override void ChangeObject(object o)
        {
            NamedObject m = o as NamedObject;
            if (m != null)
            {
                NamedObjectTreeNode node = m_objectsTreeView.ObjectToNode(m);
                if (node != null)
                    m_objectsTreeView.ObjectNode = node;
            }

        }

        /// <summary>
        /// Refreshes the editor for an object's node, then reconciles the name and the icon. The
        /// image key is captured first so that a change made by the refresh can be detected.
        /// </summary>
        public override void UpdateObject(object o)
        {
            NamedObject m = o as NamedObject;
            if (m != null)
            {
                NamedObjectTreeNode node = m_objectsTreeView.ObjectToNode(m);
                if (node != null)
                {
                    string sImageKey = node.ImageKey; 

                    SelectObjectItem(node, true);

                    // If the node text was edited, the object is renamed while its nesting prefix
                    // is kept. For example, with NestedName "Parent.Old", Name "Old" and node text
                    // "New", Remove(10 - 3) leaves "Parent." and the new name is "Parent.New".
                    if (node.Text != node.ObjectName)
                        PropertyEditEntityObject.UpdateObjectName(m, m.NestedName.Remove(m.NestedName.Length - m.Name.Length) + node.Text, true);

                    // The tree is Sorted, so a node whose icon changed is re-placed and its
                    // siblings are sorted again.
                    if (sImageKey != node.ImageKey)
                    {
                        m_objectsTreeView.ModifySortedNode(node, true);
                        SortObjects();
                    }
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid, from designer serialization and from XML serialization.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override CellPlugin Cell
        {
            get { return m_objectManagerCell; }

            set { m_objectManagerCell = value as ObjectManagerCell; }
        }
        
        /// <summary>
        /// Builds a new MenuStrip on every read. SelectObjectItem runs first so that menu
        /// visibility and enabled states match the current selection. Adding the same four items to
        /// the new strip takes them away from any strip built earlier, because a ToolStripItem has
        /// one owner.
        /// </summary>
        public override MenuStrip Menu
        {
            get 
            {
                MenuStrip menu = new MenuStrip();

                SelectObjectItem();

                menu.Items.AddRange(new ToolStripItem[] 
                    { m_objectToolStripMenuItem,
                      m_presentToolStripMenuItem,
                      m_clientToolStripMenuItem,
                      m_valuesToolStripMenuItem });

                return menu; 
            }
        }

		#endregion Private methods (abstract CellUserControl class)
		#region Private properties

        /// <summary>
        /// The top control of the edit control; SelectObjectItem and UpdateObject use it for the
        /// current object type, common updates and renames.
        /// </summary>
        private CommonCellEditor PropertyEditEntityObject
        {
            get { return m_propertyEditControl.TopControl; }
        }

        /// <summary>
        /// The edit panel; the Screen, Signal and Values menus reach their forms (TagsForm,
        /// DisplayForm, NnfForm) through it.
        /// </summary>
        private MP PropertyEditValueObject
        {
            get { return m_propertyEditControl.EditPanel; }
        }

        /// <summary>
        /// Null when nothing is selected or the selected node is not a NamedObjectTreeNode.
        /// </summary>
        private NamedObject SelectedNameObject
        {
            get 
            {
                NamedObjectTreeNode node = m_objectsTreeView.SelectedNode as NamedObjectTreeNode;
                return (node != null) ? node.NamedObject : null;
            }
        }

        /// <summary>
        /// Falls back to ObjectType.Named, which matches none of Screen, Signal or Value. With no
        /// object selected, all three item menus are therefore hidden.
        /// </summary>
        private ObjectType SelectedObjectType
        {
            get 
            { 
                NamedObjectTreeNode node = m_objectsTreeView.SelectedNode as NamedObjectTreeNode;
                return (node != null) ? node.ObjectType : ObjectType.Named;
            }
        }

		#endregion Private properties
		#region Private methods (ObjectManagerTreeView event handlers)

        /// <summary>
        /// An object the tree does not yet show gets a new node, which is selected and applied. An
        /// object that is already shown is reselected, applied, and announced as modified through a
        /// broadcast.
        /// </summary>
        private void OnObjectCreate(object sender, NamedObjectEventArgs e)
        {
            if (m_objectsTreeView.ObjectToNode(e.Object) == null)
            {
                // CreateObjectNode may return null; in that case the tree is left unchanged.
                NamedObjectTreeNode node = m_objectsTreeView.CreateObjectNode(e.Object);
                if (node != null)
                {
                    m_objectsTreeView.ObjectNode = node;

                    // Keep tree consistent with object type (ex. CL->MT)
                    ModifyObjectItem(true, false);
                }
            }
            else
            {
                m_objectsTreeView.ObjectNode = m_objectsTreeView.ObjectToNode(e.Object);

                // Keep tree consistent with object type (ex. CL->MT)
                ModifyObjectItem(true, false);

                PSSDK.BroadcastMessage(MessageCode.ObjectModified, new ObjectMessageArgs(e.Object));
            }
        }
 
        /// <summary>
        /// Removes the node of a deleted object and marks the document modified.
        /// </summary>
        private void OnObjectDelete(object sender, NamedObjectEventArgs e)
        {
            if (m_objectsTreeView.ObjectToNode(e.Object) != null)
            {
                m_objectsTreeView.DeleteObjectNode(e.Object);

                PSSDK.Modified = true;
            }
            else
            {
                m_objectsTreeView.ObjectNode = m_objectsTreeView.ObjectToNode(e.Object);

                PSSDK.Modified = true;

                // When the tree had no node for the object, the deletion is still announced as
                // ObjectModified, so other handlers can react.
                PSSDK.BroadcastMessage(MessageCode.ObjectModified, new ObjectMessageArgs(e.Object));
            }
        }

        #region Message handling

        /// <summary>
        /// A settings change only marks the document modified; the tree is not rebuilt.
        /// </summary>
        private void OnObjectsConfigurationChanged()
        {
            PSSDK.Modified = true;
        }

        /// <summary>
        /// Only the selected node's editor is refreshed, using the message's force flag. Every
        /// known node is re-sorted and marks the document modified. A non-NamedObject object, or a
        /// null one, re-sorts the whole tree through the overload without a node.
        /// </summary>
        private void OnObjectChanged(ObjectChangedMessageArgs objChangeArgs)
        {
            bool bForceUpdate = objChangeArgs.ForceUpdate;

            NamedObject o = objChangeArgs.Object as NamedObject;
            if (o != null)
            {
                NamedObjectTreeNode node = m_objectsTreeView.ObjectToNode(o);
	            if (node != null)
	            {
                    // The node of an object that is not selected is only re-sorted; the edit panel
                    // keeps showing the current selection.
                    if (m_objectsTreeView.SelectedNode == node)
                    {
                        SelectObjectItem(node, bForceUpdate);
                    }

                    PSSDK.Modified = true;

                    m_objectsTreeView.ModifySortedNode(node, bForceUpdate);
	            }
            }
            else
                m_objectsTreeView.ModifySortedNode(bForceUpdate);
        }

        /// <summary>
        /// Same lookup as OnObjectChanged, but without an editor refresh, without a modified flag
        /// and with force always false.
        /// </summary>
        private void OnObjectInsert(ObjectMessageArgs m)
        {
            NamedObject o = m.Object as NamedObject;
            if (o != null)
            {
                NamedObjectTreeNode node = m_objectsTreeView.ObjectToNode(o);
                if (node != null)
                    m_objectsTreeView.ModifySortedNode(node, false);
            }
            else
                m_objectsTreeView.ModifySortedNode(false); 
        }

		#endregion Message handling

		#endregion Private methods (ObjectManagerTreeView event handlers)
		#region Private methods (object menu set)
		#region Insert object menu actions

        /// <summary>
        /// Builds an insert tooltip from the type's display name in lower case; for example, a name
        /// "Signal" fills the format's placeholder with "signal". Any exception, such as an unknown
        /// type, yields an empty tooltip.
        /// </summary>
        private string GetInsertMenuTip(ObjectType type)
        {
            try
            {
                ObjectLibrary o = ClientEnvironment.ObjectManager;
                string sObjectType = o.GetObjectTypeName(type);
                return String.Format(Resources.sInsertObjectTip, sObjectType.ToLower());
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Each of the four client-type flags controls a fixed set of insert items. Images are
        /// assigned only to enabled items, and the visibility of every item except Group is then
        /// set from the same flags. The Group item is never hidden here and gets no image.
        /// </summary>
        private void SetToolStripItemImages()
        {
            ObjectLibrary c = ClientEnvironment.ObjectManager;

            bool bCommunicationEnabled = ClientEnvironment.HasClientType(ClientType.AnalyticObjects);
            bool bEthernetEnabled = ClientEnvironment.HasClientType(ClientType.GeneralObjects);
            bool bRelayEnabled = ClientEnvironment.HasClientType(ClientType.TradingObjects);
            bool bVMEEnabled = ClientEnvironment.HasClientType(ClientType.WorkspaceObjects);

            if (bCommunicationEnabled)
            {
                m_addScreensToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Screen);
                m_addSignalsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Signal);
                m_addValuesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Value);
            }

            if (bEthernetEnabled)
            {
                m_addEthernetPortsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Provider);
                m_addModicomToolStripItem.Image = c.GetObjectTypeImage(ObjectType.SymbolList);
            }

            if (bRelayEnabled)
            {
                m_addConnectionsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Market);
            }

            if (bVMEEnabled)
            {
                m_addModuleGroupsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Cell);
                m_addMvmeInputModulesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Window);
                m_addMvmeOutputModulesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.Workspace);
            }

            // Update visibilities (which depend upon options)
            m_addModuleGroupsToolStripItem.Visible = bVMEEnabled;
            m_addConnectionsToolStripItem.Visible = bRelayEnabled;
            m_addEthernetPortsToolStripItem.Visible = bEthernetEnabled;
            m_addScreensToolStripItem.Visible = bCommunicationEnabled;
            m_addSignalsToolStripItem.Visible = bCommunicationEnabled;
            m_addModicomToolStripItem.Visible = bEthernetEnabled;
            m_addValuesToolStripItem.Visible = bCommunicationEnabled;
            m_addMvmeInputModulesToolStripItem.Visible = bVMEEnabled;
            m_addMvmeOutputModulesToolStripItem.Visible = bVMEEnabled;

            // Each item is initialized with its tooltip. Top-level menus and separators get an
            // empty tip.
            PSSDK.InitializeToolStripItem(m_objectToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_addModuleGroupsToolStripItem, GetInsertMenuTip(ObjectType.Cell));
            PSSDK.InitializeToolStripItem(m_addGroupsToolStripItem, GetInsertMenuTip(ObjectType.Group));
            PSSDK.InitializeToolStripItem(m_addConnectionsToolStripItem, GetInsertMenuTip(ObjectType.Market));
            PSSDK.InitializeToolStripItem(m_addEthernetPortsToolStripItem, GetInsertMenuTip(ObjectType.Provider));
            PSSDK.InitializeToolStripItem(m_addScreensToolStripItem, GetInsertMenuTip(ObjectType.Screen));
            PSSDK.InitializeToolStripItem(m_addSignalsToolStripItem, GetInsertMenuTip(ObjectType.Signal));
            PSSDK.InitializeToolStripItem(m_addModicomToolStripItem, GetInsertMenuTip(ObjectType.SymbolList));
            PSSDK.InitializeToolStripItem(m_addValuesToolStripItem, GetInsertMenuTip(ObjectType.Value));
            PSSDK.InitializeToolStripItem(m_addMvmeInputModulesToolStripItem, GetInsertMenuTip(ObjectType.Window));
            PSSDK.InitializeToolStripItem(m_addMvmeOutputModulesToolStripItem, GetInsertMenuTip(ObjectType.Workspace));
            PSSDK.InitializeToolStripItem(m_presentToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtScreenTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_screenEnableToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_enableDisableItemToolStripMenuItem, Resources.sScreenEnableItemTip);
            PSSDK.InitializeToolStripItem(m_screenInsertToolStripMenuItem, Resources.sScreenInsertInputTip);
            PSSDK.InitializeToolStripItem(m_screenInsertItemToolStripMenuItem, Resources.sScreenInsertItemTip);
            PSSDK.InitializeToolStripItem(m_screenMoveInputDownToolStripMenuItem, Resources.sScreenMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_screenMoveInputUpToolStripMenuItem, Resources.sScreenMoveInputUpTip);
            PSSDK.InitializeToolStripItem(m_screenMoveItemDownToolStripMenuItem, Resources.sScreenMoveItemDownTip);
            PSSDK.InitializeToolStripItem(m_screenMoveItemUpToolStripMenuItem, Resources.sScreenMoveItemUpTip);
            PSSDK.InitializeToolStripItem(m_clientToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtClientTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_commandEnableToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_commandEnableToolStripMenuItem, Resources.sSignalEnableItemTip);
            PSSDK.InitializeToolStripItem(m_commandInsertInputToolStripMenuItem, Resources.sSignalInsertInputTip);
            PSSDK.InitializeToolStripItem(m_commandInsertItemToolStripMenuItem, Resources.sSignalInsertItemTip);
            PSSDK.InitializeToolStripItem(m_commandMoveInputDownToolStripMenuItem, Resources.sSignalMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_commandMoveInputUpToolStripMenuItem, Resources.sSignalMoveInputUpTip);
            PSSDK.InitializeToolStripItem(m_commandMoveItemDownMenuItem, Resources.sSignalMoveItemDownTip);
            PSSDK.InitializeToolStripItem(m_commandMoveItemUpToolStripMenuItem, Resources.sSignalMoveItemUpTip);
            PSSDK.InitializeToolStripItem(m_valuesToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtValuesTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertValueInputToolStripMenuItem, Resources.sValueInsertInputTip);
            PSSDK.InitializeToolStripItem(m_valueMoveInputDownToolStripMenuItem, Resources.sValueMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_valueMoveInputUpToolStripMenuItem, Resources.sValueMoveInputUpTip);
        }

        #region Object insert

        /// <summary>
        /// Creates one object of the given type inside an undo transaction. ParentForm.Update
        /// repaints the form before the work starts, so the control must be placed on a form.
        /// </summary>
        private void InsertObjectNode(ObjectType type)
        {
            Control formControl = ParentForm;
            formControl.Update();

            bool bCompleted = false;
            ObjectClipUndo undo = null;

            try
            {
                // Get the attributes of the object to create
                ObjectLibrary info = m_objectsTreeView.ObjectTypeInfo;
                ObjectTypeInfo oinfo = info.GetTypeInfo(type);
                NamedObjectTreeNode selectedNode = m_objectsTreeView.SelectedObjectNode;
                // The new object is parented to the selected node only when that node is a
                // GroupObject. Otherwise null is passed as the group.
                GroupObject group = (selectedNode != null) ? selectedNode.NamedObject as GroupObject : null;

                string sMenuText = Resources.sInsertObject;
                string sObjectInsert = String.Format(sMenuText, oinfo.Name);

                // The undo names the tree view as its parent. The format argument is the type's
                // display name, e.g. inserting a Screen fills the menu text with that type's name.
                undo = ObjectClipUndo.Start(group, m_objectsTreeView as IObjectUndoParent, sObjectInsert, true);

                ISettableObject clipObject = info.CreateObject(group, type, String.Empty);

				if (undo != null)
				{
                    // Index -1 is passed for the new clip object. If no undo was started, the
                    // object is still created but not recorded.
                    undo.AddClipObject(clipObject, -1, true);
                }

                // Reached only if every step above succeeded. Any exception leaves this false, so
                // FinishObjectUndo restores instead of committing.
                bCompleted = true;
            }
              
            catch(Exception e)
            {
                // The error is shown to the user and not rethrown. The finally block still runs.
                PSSDK.ShowError(e);
            }

            finally
            {
                // Finish the undo object
                FinishObjectUndo(undo, bCompleted, true, true, true);

                // Allow visible responses to changes in the object
                m_objectsTreeView.EndObject();
            }
        }

        /// <summary>
        /// Each insert handler passes one fixed ObjectType. The argument, not the handler name,
        /// decides what is created: OnEthernetPorts inserts a Provider, OnModicomPort a SymbolList,
        /// OnMvmeInput a Window and OnMvmeOutput a Workspace.
        /// </summary>
        private void OnModuleGroups(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Cell);
        }

        private void OnGroups(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Group);
        }

        private void OnConnections(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Market);
        }

        private void OnEthernetPorts(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Provider);
        }

        private void OnScreens(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Screen);
        }

        private void OnSignals(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Signal);
        }

        private void OnModicomPort(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.SymbolList);
        }

        private void OnValues(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Value);
        }

        private void OnMvmeInput(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Window);
        }

        private void OnMvmeOutput(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.Workspace);
        }

        #endregion Object insert

        #endregion Insert object menu actions
		#region Values menu actions

        /// <summary>
        /// The Values commands act on the edit panel's NnfForm. EnableValuesMenuItems enables them
        /// from that form's CanNew, CanMoveDown and CanMoveUp.
        /// </summary>
        private void OnInsertValueInput(object sender, EventArgs e)
        {
            PropertyEditValueObject.NnfForm.OnNew();
        }

        private void OnInsertValueMoveUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.NnfForm.MoveItemUp();
        }

        private void OnInsertValueMoveDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.NnfForm.MoveItemDown();
        }

        #endregion Values menu actions
		#region Screen menu actions

        /// <summary>
        /// Shows the Screen menu only for a Screen object, and then enables items from TagsForm's
        /// state. Insert items depend only on CanNewInput or CanNewItem. A move item needs both the
        /// matching display mode (Inputs or Items) and the form's permission. Enable/Disable is on
        /// only in Items mode.
        /// </summary>
        private void EnablePresentMenuItems(bool bEnable)
        {
            m_presentToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                DSignalItemForm editEntity = PropertyEditValueObject.TagsForm;

                bool bScreenInput = 
                  (editEntity._ItemDisplayTypes == ItemDisplayType.Inputs);

                bool bScreenItem = 
                  (editEntity._ItemDisplayTypes == ItemDisplayType.Items);

                // Enable/disable based upon editted object
                m_screenInsertToolStripMenuItem.Enabled = editEntity.CanNewInput;
                m_screenInsertItemToolStripMenuItem.Enabled = editEntity.CanNewItem;
                m_screenMoveInputDownToolStripMenuItem.Enabled =
                  (bScreenInput && editEntity.CanMoveInputDown);
                m_screenMoveInputUpToolStripMenuItem.Enabled =
                  (bScreenInput && editEntity.CanMoveInputUp);
                m_screenMoveItemDownToolStripMenuItem.Enabled =
                  (bScreenItem && editEntity.CanMoveItemDown);
                m_screenMoveItemUpToolStripMenuItem.Enabled =
                  (bScreenItem && editEntity.CanMoveItemUp);
                m_enableDisableItemToolStripMenuItem.Enabled = bScreenItem;
            }
        }

        /// <summary>
        /// The Screen commands forward directly to TagsForm. EnablePresentMenuItems decides which
        /// of these commands are enabled.
        /// </summary>
        private void OnEnableDisable(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.EnableItem();
        }

        private void OnInsertPresentInput(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.InsertInput();
        }
        
        private void OnInsertPresentItem(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.InsertItem();
        }

        private void OnPresentInputMoveUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.MoveInputUp();
        }

        private void OnPresentInputMoveDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.MoveInputDown();
        }

        private void OnMovePresentItemUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.MoveItemUp();
        }

        private void OnMovePresentItemDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.TagsForm.MoveItemDown();
        }

        #endregion Screen menu actions		
		#region Client menu actions

        /// <summary>
        /// The same rules as EnablePresentMenuItems, applied to the Signal menu and the DisplayForm
        /// editor.
        /// </summary>
        private void EnableClientMenuItems(bool bEnable)
        {
            m_clientToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                SignalEditor editEntity = PropertyEditValueObject.DisplayForm;

                bool bCommandInput = 
                  (editEntity._ItemDisplayTypes == ItemDisplayType.Inputs);

                bool bCommandItem = 
                  (editEntity._ItemDisplayTypes == ItemDisplayType.Items);

                // Enable/disable based upon editted object
                m_commandInsertInputToolStripMenuItem.Enabled = editEntity.CanNewInput;
                m_commandInsertItemToolStripMenuItem.Enabled = editEntity.CanNewItem;
                m_commandMoveInputDownToolStripMenuItem.Enabled =
                  (bCommandInput && editEntity.CanMoveInputDown);
                m_commandMoveInputUpToolStripMenuItem.Enabled =
                  (bCommandInput && editEntity.CanMoveInputUp);
                m_commandMoveItemDownMenuItem.Enabled =
                  (bCommandItem && editEntity.CanMoveItemDown);
                m_commandMoveItemUpToolStripMenuItem.Enabled =
                  (bCommandItem && editEntity.CanMoveItemUp);
                m_commandEnableToolStripMenuItem.Enabled = bCommandItem;
            }
        }

        /// <summary>
        /// The Signal commands forward directly to DisplayForm.
        /// </summary>
        private void OnCommandEnableDisable(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.EnableItem();
        }

        private void OnCommandInsertInput(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.InsertInput();
        }

        private void OnCommandInsertItem(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.InsertItem();
        }

        private void OnCommandInputMoveUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.MoveInputUp();
        }

        private void OnCommandInputMoveDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.MoveInputDown();
        }

        private void OnCommandItemMoveUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.MoveItemUp();
        }

        private void OnCommandItemMoveDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.DisplayForm.MoveItemDown();
        }

        #endregion Client menu actions
		#region Values menu state

        /// <summary>
        /// The Values menu has no display-mode split. Its three items follow NnfForm's CanNew,
        /// CanMoveDown and CanMoveUp.
        /// </summary>
        private void EnableValuesMenuItems(bool bEnable)
        {
            m_valuesToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                CellItemParentControlBase editValue = PropertyEditValueObject.NnfForm;

                // Enable/disable based upon editted object
                m_insertValueInputToolStripMenuItem.Enabled = editValue.CanNew;
                m_valueMoveInputDownToolStripMenuItem.Enabled = editValue.CanMoveDown;
                m_valueMoveInputUpToolStripMenuItem.Enabled = editValue.CanMoveUp;
            }
        }

        #endregion Values menu state
		#endregion Private methods (object menu set)

		#region Private instance methods (Modify object nodes)

        /// <summary>
        /// The three type checks are exclusive, so at most one of the Screen, Signal and Values
        /// menus is visible at a time.
        /// </summary>
        private void SelectObjectItem()
        {
            ObjectType type = SelectedObjectType;

            EnablePresentMenuItems(type == ObjectType.Screen);
            EnableClientMenuItems(type == ObjectType.Signal);
            EnableValuesMenuItems(type == ObjectType.Value);
        }

        #endregion Private methods (Modify object nodes)

        /// <summary>
        /// BeginInvoke posts the update to the message queue, so the editor refresh runs after the
        /// tree has finished handling the selection. A node that is not a NamedObjectTreeNode is
        /// passed as null, and force is false.
        /// </summary>
        private void m_objectsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            NamedObjectTreeNode node = e.Node as NamedObjectTreeNode;

            BeginInvoke(new SupplyObjectedDelegate(SelectObjectItem), node, false);
        }

        /// <summary>
        /// Pushes the node into the common editor. It then refreshes the menus only when the edited
        /// object type has changed.
        /// </summary>
        public void SelectObjectItem(NamedObjectTreeNode node, bool bForce)
        {
            // Captured before UpdateCommon, so the comparison below sees the type that was shown
            // before this update.
            ObjectType typeCurrent = PropertyEditEntityObject.CurrentObjectType;
            ObjectTypeInfo typeInfo = m_objectsTreeView.GetObjectTypeInfo(node);
            
            PropertyEditEntityObject.UpdateCommon(typeInfo, node, bForce);

            if (typeInfo.ObjectType != typeCurrent)
                ObjectTypeChange();
        }

        /// <summary>
        /// Matches SelectObjectItem(NamedObjectTreeNode, bool) so that the AfterSelect handler can
        /// queue it through BeginInvoke.
        /// </summary>
        private delegate void SupplyObjectedDelegate(
            NamedObjectTreeNode node,
            bool bForce);
    }

}
