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

namespace GALNENIA.Cells.Basic.ObjectManager
{
    internal partial class ObjectManagerControl : CellUserControl, IMessageHandler, IObjectEditParent, IObjectUndoParent, IPropertyEditParent, IObjectItemUndoParent, IUndoParent
    {
		#region Private instance variables

        private ObjectManagerCell m_objectManagerCell = null;

        private bool m_bInitializing = false;

        private PropertyEditControl m_propertyEditControl = null;

		#endregion Private instance variables
		#region Public constructors

        public ObjectManagerControl()
        {
            SuspendLayout();
            InitializeComponent();
            ResumeLayout(true);
        }

        public ObjectManagerControl(ObjectManagerCell objectManagerCell)
        {
            m_objectManagerCell = objectManagerCell;

            SuspendLayout();
            InitializeComponent();

            SetToolStripItemImages();
            
            // Initialize the object tree
            m_objectsTreeView.ObjectTypeInfo = ClientData.TypeInfo;
            m_objectsTreeView.DisplayObjects();
            m_objectsTreeView.SelectedNode = m_objectsTreeView.Nodes[0];

            m_objectsTreeView.ObjectTypeInfo.ObjectCreate += new EventHandler<ObjectCreateEventArgs>(OnObjectCreate);
            m_objectsTreeView.ObjectTypeInfo.ObjectDelete += new EventHandler<ObjectCreateEventArgs>(OnObjectDelete);

            // Create the property edit control
            m_propertyEditControl = new PropertyEditControl(m_splitContainer.Panel2);
            m_propertyEditControl.ParentControl = this;

            m_splitContainer.Panel1MinSize = m_objectsTreeView.MinimumSize.Width;
            m_splitContainer.Panel2MinSize = m_splitContainer.Panel2.MinimumSize.Width;

            ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion Public constructors
		#region Public methods (implement IMessageHandler interface)

        public MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            MessageResult result = null;

            switch (code)
            {
                case MessageCode.ObjectChanged:
                    OnObjectChanged(m as ObjectChangedMessageArgs);
                  break;

                case MessageCode.ObjectSelected:
                    if (Visible && (m_propertyEditControl != null))
                        m_propertyEditControl.InputChange();
                  break;

                case MessageCode.ObjectInsert:
                  OnObjectInsert(m as ObjectMessageArgs);
                  break;

                case MessageCode.ObjectsConfigurationChanged:
                    OnObjectsConfigurationChanged();
                    break;

                // Refresh the display after importing or a language change
                case MessageCode.ImportCompleted:
                case MessageCode.InterfaceLanguageChanged:
                  Refresh();
                  break;
            }

            return result;
        }

		#endregion Public methods (implement IMessageHandler interface)
		#region Public methods (implement IObjectUndoParent interface)

        public void FinishObjectUndo(IUndo undo, bool bCommit, bool bRestore, bool bApplyChildren, bool bForceUpdate)
        {
            if (bCommit)
                ModifyObjectItem(bApplyChildren, bForceUpdate);

            if (undo != null)
            {
                undo.Finish(bCommit, bRestore);

                if (! bCommit)
                {
                    ObjectManagerTreeNode node = m_objectsTreeView.SelectedNode as ObjectManagerTreeNode;
                    if (node != null)
                        SelectObjectItem(node, true);
                }
            }
        }

		#endregion Public methods (implement IObjectUndoParent interface)

		#region Public instance properties

        [XmlIgnore]
        public bool InObjectCreate
        {
            get { return m_bInitializing; }

            set { m_bInitializing = value; }
        }

		#endregion Public instance properties
		#region Public instance methods

        public void ModifyObjectItem(bool bApplyChildren, bool bForceUpdate)
        {
            ObjectManagerTreeNode node = m_objectsTreeView.SelectedNode as ObjectManagerTreeNode;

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

        public void ObjectTypeChange()
        {
            // Enable/Disable UI items (generically)
            UpdateUI();
        }

        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            IObjectItemUndoParent undoParent = PropertyEditEntityObject.EditObject as IObjectItemUndoParent;

            if (undoParent != null)
              undoParent.UndoItemClip(bInsert, undo);
            else
              throw new PSSDKException(PSSDKExceptionCode.NoObjectSelected);
        }

        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
        {
            IObjectItemUndoParent undoParent = PropertyEditEntityObject.EditObject as IObjectItemUndoParent;

            if (undoParent != null)
              undoParent.UndoItemMove(bRedo, undo);
            else
              throw new PSSDKException(PSSDKExceptionCode.NoObjectSelected);
        }

        public void UndoClip(bool bInsert, ObjectClipUndo undo)
        {
        }

		#endregion Public instance methods
		#region Private methods (abstract CellUserControl class)

        public override void ChangeObject(object o)
        {
            NamedObject m = o as NamedObject;
            if (m != null)
            {
                ObjectManagerTreeNode node = m_objectsTreeView.ObjectToNode(m);
                if (node != null)
                    m_objectsTreeView.ObjectNode = node;
            }

        }

        public override void UpdateObject(object o)
        {
            NamedObject m = o as NamedObject;
            if (m != null)
            {
                ObjectManagerTreeNode node = m_objectsTreeView.ObjectToNode(m);
                if (node != null)
                {
                    string sImageKey = node.ImageKey; 

                    SelectObjectItem(node, true);

                    if (sImageKey != node.ImageKey)
                    {
                        m_objectsTreeView.ModifySortedNode(node, true);
                        SortObjects();
                    }
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override CellPlugin Cell
        {
            get { return m_objectManagerCell; }

            set { m_objectManagerCell = value as ObjectManagerCell; }
        }
        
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

        private ObjectManagerObjectControl PropertyEditEntityObject
        {
            get { return m_propertyEditControl.EditObject; }
        }

        private ValueManagerObjectControl PropertyEditValueObject
        {
            get { return m_propertyEditControl.ValueObject; }
        }

        private NamedObject SelectedNameObject
        {
            get 
            {
                ObjectManagerTreeNode node = m_objectsTreeView.SelectedNode as ObjectManagerTreeNode;
                return (node != null) ? node.Object : null;
            }
        }

        private ObjectType SelectedObjectType
        {
            get 
            { 
                ObjectManagerTreeNode node = m_objectsTreeView.SelectedNode as ObjectManagerTreeNode;
                return (node != null) ? node.ObjectType : ObjectType.None;
            }
        }

		#endregion Private properties
		#region Private methods (ObjectManagerTreeView event handlers)

        private void OnObjectCreate(object sender, ObjectCreateEventArgs e)
        {
            if (e.Node == null)
            {
                ObjectManagerTreeNode node = m_objectsTreeView.CreateObjectNode(e.Node);
                if (node != null)
                {
                    m_objectsTreeView.ObjectNode = node;

                    // Keep tree consistent with object type (ex. CL->MT)
                    ModifyObjectItem(true, false);
                }
            }
            else
            {
                m_objectsTreeView.ObjectNode = e.Node;

                // Keep tree consistent with object type (ex. CL->MT)
                ModifyObjectItem(true, false);

                M_MainForm.MessageHandler.OnObjectCreate((INamedObject)e.Node);
            }
        }
 
        private void OnObjectDelete(object sender, ObjectCreateEventArgs e)
        {
            if (e.Node == null)
            {
                m_objectsTreeView.DeleteObjectNode(e.Node);

                PSSDK.Modified = true;
            }
            else
            {
                m_objectsTreeView.ObjectNode = e.Node;

                PSSDK.Modified = true;

                M_MainForm.MessageHandler.OnObjectDelete((INamedObject)e.Node);
            }
        }

        #region Message handling

        private void OnObjectsConfigurationChanged()
        {
            M_MainForm.Cell.NotifyServer();
        }

        private void OnObjectChanged(ObjectChangedMessageArgs objChangeArgs)
        {
            bool bForceUpdate = objChangeArgs.ForceUpdate;

            NamedObject o = objChangeArgs.Object as NamedObject;
            if (o != null)
            {
                ObjectManagerTreeNode node = m_objectsTreeView.ObjectToNode(o);
	            if (node != null)
	            {
                    if (m_objectsTreeView.SelectedNode == node)
                    {
                        SelectObjectItem(node, bForceUpdate);
                    }

                    M_MainForm.Cell.NotifyServer();

                    m_objectsTreeView.ModifySortedNode(node, bForceUpdate);
	            }
            }
            else
                m_objectsTreeView.ModifySortedNode(bForceUpdate);
        }

        private void OnObjectInsert(ObjectMessageArgs m)
        {
            NamedObject o = m.Object as NamedObject;
            if (o != null)
            {
                ObjectManagerTreeNode node = m_objectsTreeView.ObjectToNode(o);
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

        private string GetInsertMenuTip(ObjectType type)
        {
            try
            {
                ObjectManagerTypeInfo o = ClientData.TypeInfo;
                string sObjectType = o.GetObjectTypeName(type);
                return String.Format(Strings.sInsertObjectTip, sObjectType.ToLower());
            }
            catch
            {
                return String.Empty;
            }
        }

        private void SetToolStripItemImages()
        {
            ObjectManagerTypeInfo c = ClientData.TypeInfo;

            bool bCommunicationEnabled = ClientData.Enabled(ClientType.Communication);
            bool bEthernetEnabled = ClientData.Enabled(ClientType.Ethernet);
            bool bRelayEnabled = ClientData.Enabled(ClientType.Relay);
            bool bVMEEnabled = ClientData.Enabled(ClientType.VME);

            if (bCommunicationEnabled)
            {
                m_addScreensToolStripItem.Image = c.GetObjectTypeImage(ObjectType.ScreenGroup);
                m_addSignalsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.SignalGroup);
                m_addValuesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.ValueGroup);
            }

            if (bEthernetEnabled)
            {
                m_addEthernetPortsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.EthernetPort);
                m_addModicomToolStripItem.Image = c.GetObjectTypeImage(ObjectType.ModicomPort);
            }

            if (bRelayEnabled)
            {
                m_addConnectionsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.RelayConnection);
            }

            if (bVMEEnabled)
            {
                m_addModuleGroupsToolStripItem.Image = c.GetObjectTypeImage(ObjectType.VMEModuleGroup);
                m_addMvmeInputModulesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.VMEInputModule);
                m_addMvmeOutputModulesToolStripItem.Image = c.GetObjectTypeImage(ObjectType.VMEOutputModule);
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

            PSSDK.InitializeToolStripItem(m_objectToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_addModuleGroupsToolStripItem, GetInsertMenuTip(ObjectType.VMEModuleGroup));
            PSSDK.InitializeToolStripItem(m_addGroupsToolStripItem, GetInsertMenuTip(ObjectType.GroupObject));
            PSSDK.InitializeToolStripItem(m_addConnectionsToolStripItem, GetInsertMenuTip(ObjectType.RelayConnection));
            PSSDK.InitializeToolStripItem(m_addEthernetPortsToolStripItem, GetInsertMenuTip(ObjectType.EthernetPort));
            PSSDK.InitializeToolStripItem(m_addScreensToolStripItem, GetInsertMenuTip(ObjectType.ScreenGroup));
            PSSDK.InitializeToolStripItem(m_addSignalsToolStripItem, GetInsertMenuTip(ObjectType.SignalGroup));
            PSSDK.InitializeToolStripItem(m_addModicomToolStripItem, GetInsertMenuTip(ObjectType.ModicomPort));
            PSSDK.InitializeToolStripItem(m_addValuesToolStripItem, GetInsertMenuTip(ObjectType.ValueGroup));
            PSSDK.InitializeToolStripItem(m_addMvmeInputModulesToolStripItem, GetInsertMenuTip(ObjectType.VMEInputModule));
            PSSDK.InitializeToolStripItem(m_addMvmeOutputModulesToolStripItem, GetInsertMenuTip(ObjectType.VMEOutputModule));
            PSSDK.InitializeToolStripItem(m_presentToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtScreenTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_screenEnableToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_enableDisableItemToolStripMenuItem, Strings.sScreenEnableItemTip);
            PSSDK.InitializeToolStripItem(m_screenInsertToolStripMenuItem, Strings.sScreenInsertInputTip);
            PSSDK.InitializeToolStripItem(m_screenInsertItemToolStripMenuItem, Strings.sScreenInsertItemTip);
            PSSDK.InitializeToolStripItem(m_screenMoveInputDownToolStripMenuItem, Strings.sScreenMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_screenMoveInputUpToolStripMenuItem, Strings.sScreenMoveInputUpTip);
            PSSDK.InitializeToolStripItem(m_screenMoveItemDownToolStripMenuItem, Strings.sScreenMoveItemDownTip);
            PSSDK.InitializeToolStripItem(m_screenMoveItemUpToolStripMenuItem, Strings.sScreenMoveItemUpTip);
            PSSDK.InitializeToolStripItem(m_clientToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtClientTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_commandEnableToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_commandEnableToolStripMenuItem, Strings.sSignalEnableItemTip);
            PSSDK.InitializeToolStripItem(m_commandInsertInputToolStripMenuItem, Strings.sSignalInsertInputTip);
            PSSDK.InitializeToolStripItem(m_commandInsertItemToolStripMenuItem, Strings.sSignalInsertItemTip);
            PSSDK.InitializeToolStripItem(m_commandMoveInputDownToolStripMenuItem, Strings.sSignalMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_commandMoveInputUpToolStripMenuItem, Strings.sSignalMoveInputUpTip);
            PSSDK.InitializeToolStripItem(m_commandMoveItemDownMenuItem, Strings.sSignalMoveItemDownTip);
            PSSDK.InitializeToolStripItem(m_commandMoveItemUpToolStripMenuItem, Strings.sSignalMoveItemUpTip);
            PSSDK.InitializeToolStripItem(m_valuesToolStripMenuItem, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertAtValuesTopToolStripSeparator, String.Empty);
            PSSDK.InitializeToolStripItem(m_insertValueInputToolStripMenuItem, Strings.sValueInsertInputTip);
            PSSDK.InitializeToolStripItem(m_valueMoveInputDownToolStripMenuItem, Strings.sValueMoveInputDownTip);
            PSSDK.InitializeToolStripItem(m_valueMoveInputUpToolStripMenuItem, Strings.sValueMoveInputUpTip);
        }

        #region Object insert

        private void InsertObjectNode(ObjectType type)
        {
            Control formControl = ParentForm;
            formControl.Update();

            bool bCompleted = false;
            ObjectClipUndo undo = null;

            try
            {
                // Get the attributes of the object to create
                ObjectManagerTypeInfo info = m_objectsTreeView.ObjectTypeInfo;
                ObjectTypeInfo oinfo = info.FindObjectTypeInfo(type);
                ObjectManagerTreeNode selectedNode = m_objectsTreeView.SelectedObjectNode;
                GroupObject group = (selectedNode != null) ? selectedNode.Object as GroupObject : null;

                string sMenuText = Strings.sInsertObject;
                string sObjectInsert = String.Format(sMenuText, oinfo.Name);

                undo = ObjectClipUndo.Start(group, m_objectsTreeView as IObjectUndoParent, sObjectInsert, true);

                ISettableObject clipObject = info.CreateObject(group, type, String.Empty);

				if (undo != null)
				{
                    undo.AddClipObject(clipObject, -1, true);
                }

                bCompleted = true;
            }
              
            catch(Exception e)
            {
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

        private void OnModuleGroups(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.VMEModuleGroup);
        }

        private void OnGroups(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.GroupObject);
        }

        private void OnConnections(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.RelayConnection);
        }

        private void OnEthernetPorts(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.EthernetPort);
        }

        private void OnScreens(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.ScreenGroup);
        }

        private void OnSignals(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.SignalGroup);
        }

        private void OnModicomPort(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.ModicomPort);
        }

        private void OnValues(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.ValueGroup);
        }

        private void OnMvmeInput(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.VMEInputModule);
        }

        private void OnMvmeOutput(object sender, EventArgs e)
        {
            InsertObjectNode(ObjectType.VMEOutputModule);
        }

        #endregion Object insert

        #endregion Insert object menu actions
		#region Values menu actions

        private void OnInsertValueInput(object sender, EventArgs e)
        {
            PropertyEditValueObject.ValueEditor.OnInsertValueInput();
        }

        private void OnInsertValueMoveUp(object sender, EventArgs e)
        {
            PropertyEditValueObject.ValueEditor.OnInsertInputMoveUp();
        }

        private void OnInsertValueMoveDown(object sender, EventArgs e)
        {
            PropertyEditValueObject.ValueEditor.OnInsertInputMoveDown();
        }

        #endregion Values menu actions
		#region Screen menu actions

        private void EnablePresentMenuItems(bool bEnable)
        {
            m_presentToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                ScreenObjectEditor editEntity = PropertyEditEntityObject.ScreenEditor;

                bool bScreenInput = 
                  (editEntity.ObjectType == ScreenEditType.Input);

                bool bScreenItem = 
                  (editEntity.ObjectType == ScreenEditType.Item);

                // Enable/disable based upon editted object
                m_screenInsertToolStripMenuItem.Enabled = editEntity.AddInput;
                m_screenInsertItemToolStripMenuItem.Enabled = editEntity.AddItem;
                m_screenMoveInputDownToolStripMenuItem.Enabled =
                  (bScreenInput && editEntity.InputMoveDown);
                m_screenMoveInputUpToolStripMenuItem.Enabled =
                  (bScreenInput && editEntity.InputMoveUp);
                m_screenMoveItemDownToolStripMenuItem.Enabled =
                  (bScreenItem && editEntity.ItemMoveDown);
                m_screenMoveItemUpToolStripMenuItem.Enabled =
                  (bScreenItem && editEntity.ItemMoveUp);
                m_enableDisableItemToolStripMenuItem.Enabled = bScreenItem;
            }
        }

        private void OnEnableDisable(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnEnableDisable();
        }

        private void OnInsertPresentInput(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnInsertInput();
        }
        
        private void OnInsertPresentItem(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnInsertItem();
        }

        private void OnPresentInputMoveUp(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnInputMoveUp();
        }

        private void OnPresentInputMoveDown(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnInputMoveDown();
        }

        private void OnMovePresentItemUp(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnItemMoveUp();
        }

        private void OnMovePresentItemDown(object sender, EventArgs e)
        {
            PropertyEditEntityObject.ScreenEditor.OnItemMoveDown();
        }

        #endregion Screen menu actions		
		#region Client menu actions

        private void EnableClientMenuItems(bool bEnable)
        {
            m_clientToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                SignalObjectEditor editEntity = PropertyEditEntityObject.SignalEditor;

                bool bCommandInput = 
                  (editEntity.ObjectType == SignalEditType.Input);

                bool bCommandItem = 
                  (editEntity.ObjectType == SignalEditType.Item);

                // Enable/disable based upon editted object
                m_commandInsertInputToolStripMenuItem.Enabled = editEntity.AddInput;
                m_commandInsertItemToolStripMenuItem.Enabled = editEntity.AddItem;
                m_commandMoveInputDownToolStripMenuItem.Enabled =
                  (bCommandInput && editEntity.InputMoveDown);
                m_commandMoveInputUpToolStripMenuItem.Enabled =
                  (bCommandInput && editEntity.InputMoveUp);
                m_commandMoveItemDownMenuItem.Enabled =
                  (bCommandItem && editEntity.ItemMoveDown);
                m_commandMoveItemUpToolStripMenuItem.Enabled =
                  (bCommandItem && editEntity.ItemMoveUp);
                m_commandEnableToolStripMenuItem.Enabled = bCommandItem;
            }
        }

        private void OnCommandEnableDisable(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnEnableDisable();
        }

        private void OnCommandInsertInput(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnInsertInput();
        }

        private void OnCommandInsertItem(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnInsertItem();
        }

        private void OnCommandInputMoveUp(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnInputMoveUp();
        }

        private void OnCommandInputMoveDown(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnInputMoveDown();
        }

        private void OnCommandItemMoveUp(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnItemMoveUp();
        }

        private void OnCommandItemMoveDown(object sender, EventArgs e)
        {
            PropertyEditEntityObject.SignalEditor.OnItemMoveDown();
        }

        #endregion Client menu actions
		#region Values menu state

        private void EnableValuesMenuItems(bool bEnable)
        {
            m_valuesToolStripMenuItem.Visible = bEnable;

            if (bEnable)
            {
                ValueObjectEditor editValue = PropertyEditValueObject.ValueEditor;

                // Enable/disable based upon editted object
                m_insertValueInputToolStripMenuItem.Enabled = editValue.InsertValueInput;
                m_valueMoveInputDownToolStripMenuItem.Enabled = editValue.ValueInputMoveDown;
                m_valueMoveInputUpToolStripMenuItem.Enabled = editValue.ValueInputMoveUp;
            }
        }

        #endregion Values menu state
		#endregion Private methods (object menu set)

		#region Private instance methods (Modify object nodes)

        private void SelectObjectItem()
        {
            ObjectType type = SelectedObjectType;

            EnablePresentMenuItems(type == ObjectType.ScreenGroup);
            EnableClientMenuItems(type == ObjectType.SignalGroup);
            EnableValuesMenuItems(type == ObjectType.ValueGroup);
        }

        #endregion Private methods (Modify object nodes)

        private void m_objectsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ObjectManagerTreeNode node = e.Node as ObjectManagerTreeNode;

            BeginInvoke(new SupplyObjectedDelegate(SelectObjectItem), node, false);
        }

        public void SelectObjectItem(ObjectManagerTreeNode node, bool bForce)
        {
            ObjectType typeCurrent = PropertyEditEntityObject.ObjectType;
            ObjectTypeInfo typeInfo = m_objectsTreeView.GetObjectTypeInfo(node);
            
            PropertyEditEntityObject.SelectObjectItem(typeInfo, node, bForce);

            if (typeInfo.ObjectType != typeCurrent)
                ObjectTypeChange();
        }

        private delegate void SupplyObjectedDelegate(
            ObjectManagerTreeNode node,
            bool bForce);
    }

}
