using System.Windows.Forms;

namespace GALNENIA.Cells.Basic.ObjectManager
{
    internal partial class ObjectManagerControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_objectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addModuleGroupsToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addGroupsToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addConnectionsToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addEthernetPortsToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addScreensToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addSignalsToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addModicomToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addValuesToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addMvmeInputModulesToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addMvmeOutputModulesToolStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_presentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenInsertItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_insertAtScreenTopToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_screenMoveInputDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenMoveInputUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenMoveItemDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenMoveItemUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenEnableToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_enableDisableItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_clientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandInsertInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandInsertItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_insertAtClientTopToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_commandMoveInputDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandMoveInputUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandMoveItemDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandMoveItemUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_commandEnableToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_commandEnableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_valuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_insertValueInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_insertAtValuesTopToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_valueMoveInputDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_valueMoveInputUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_objectsTreeView = new ObjectManagerTreeView();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_objectToolStripMenuItem
            // 
            this.m_objectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_addModuleGroupsToolStripItem,
            this.m_addGroupsToolStripItem,
            this.m_addConnectionsToolStripItem,
            this.m_addEthernetPortsToolStripItem,
            this.m_addScreensToolStripItem,
            this.m_addSignalsToolStripItem,
            this.m_addModicomToolStripItem,
            this.m_addValuesToolStripItem,
            this.m_addMvmeInputModulesToolStripItem,
            this.m_addMvmeOutputModulesToolStripItem});
            this.m_objectToolStripMenuItem.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_objectToolStripMenuItem.Name = "m_objectToolStripMenuItem";
            this.m_objectToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.m_objectToolStripMenuItem.Text = "Object";
            // 
            // m_addModuleGroupsToolStripItem
            // 
            this.m_addModuleGroupsToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addModuleGroupsToolStripItem.Name = "m_addModuleGroupsToolStripItem";
            this.m_addModuleGroupsToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addModuleGroupsToolStripItem.Text = "Cell";
            this.m_addModuleGroupsToolStripItem.Click += new System.EventHandler(this.OnModuleGroups);
            // 
            // m_addGroupsToolStripItem
            // 
            this.m_addGroupsToolStripItem.Name = "m_addGroupsToolStripItem";
            this.m_addGroupsToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addGroupsToolStripItem.Text = "Group";
            this.m_addGroupsToolStripItem.Click += new System.EventHandler(this.OnGroups);
            // 
            // m_addConnectionsToolStripItem
            // 
            this.m_addConnectionsToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addConnectionsToolStripItem.Name = "m_addConnectionsToolStripItem";
            this.m_addConnectionsToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addConnectionsToolStripItem.Text = "Market";
            this.m_addConnectionsToolStripItem.Click += new System.EventHandler(this.OnConnections);
            // 
            // m_addEthernetPortsToolStripItem
            // 
            this.m_addEthernetPortsToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addEthernetPortsToolStripItem.Name = "m_addEthernetPortsToolStripItem";
            this.m_addEthernetPortsToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addEthernetPortsToolStripItem.Text = "Provider";
            this.m_addEthernetPortsToolStripItem.Click += new System.EventHandler(this.OnEthernetPorts);
            // 
            // m_addScreensToolStripItem
            // 
            this.m_addScreensToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addScreensToolStripItem.Name = "m_addScreensToolStripItem";
            this.m_addScreensToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addScreensToolStripItem.Text = "Screen";
            this.m_addScreensToolStripItem.Click += new System.EventHandler(this.OnScreens);
            // 
            // m_addSignalsToolStripItem
            // 
            this.m_addSignalsToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addSignalsToolStripItem.Name = "m_addSignalsToolStripItem";
            this.m_addSignalsToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addSignalsToolStripItem.Text = "Signal";
            this.m_addSignalsToolStripItem.Click += new System.EventHandler(this.OnSignals);
            // 
            // m_addModicomToolStripItem
            // 
            this.m_addModicomToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addModicomToolStripItem.Name = "m_addModicomToolStripItem";
            this.m_addModicomToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addModicomToolStripItem.Text = "Symbol List";
            this.m_addModicomToolStripItem.Click += new System.EventHandler(this.OnModicomPort);
            // 
            // m_addValuesToolStripItem
            // 
            this.m_addValuesToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addValuesToolStripItem.Name = "m_addValuesToolStripItem";
            this.m_addValuesToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addValuesToolStripItem.Text = "Value";
            this.m_addValuesToolStripItem.Click += new System.EventHandler(this.OnValues);
            // 
            // m_addMvmeInputModulesToolStripItem
            // 
            this.m_addMvmeInputModulesToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addMvmeInputModulesToolStripItem.Name = "m_addMvmeInputModulesToolStripItem";
            this.m_addMvmeInputModulesToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addMvmeInputModulesToolStripItem.Text = "Window";
            this.m_addMvmeInputModulesToolStripItem.Click += new System.EventHandler(this.OnMvmeInput);
            // 
            // m_addMvmeOutputModulesToolStripItem
            // 
            this.m_addMvmeOutputModulesToolStripItem.ImageTransparentColor = System.Drawing.Color.FromArgb(0, 255, 0);
            this.m_addMvmeOutputModulesToolStripItem.Name = "m_addMvmeOutputModulesToolStripItem";
            this.m_addMvmeOutputModulesToolStripItem.Size = new System.Drawing.Size(158, 22);
            this.m_addMvmeOutputModulesToolStripItem.Text = "Workspace";
            this.m_addMvmeOutputModulesToolStripItem.Click += new System.EventHandler(this.OnMvmeOutput);
            // 
            // m_presentToolStripMenuItem
            // 
            this.m_presentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_screenInsertToolStripMenuItem,
            this.m_screenInsertItemToolStripMenuItem,
            this.m_insertAtScreenTopToolStripSeparator,
            this.m_screenMoveInputDownToolStripMenuItem,
            this.m_screenMoveInputUpToolStripMenuItem,
            this.m_screenMoveItemDownToolStripMenuItem,
            this.m_screenMoveItemUpToolStripMenuItem,
            this.m_screenEnableToolStripSeparator,
            this.m_enableDisableItemToolStripMenuItem});
            this.m_presentToolStripMenuItem.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_presentToolStripMenuItem.Name = "m_presentToolStripMenuItem";
            this.m_presentToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.m_presentToolStripMenuItem.Text = "Screen";
            // 
            // m_screenInsertToolStripMenuItem
            // 
            this.m_screenInsertToolStripMenuItem.Name = "m_screenInsertToolStripMenuItem";
            this.m_screenInsertToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenInsertToolStripMenuItem.Text = "Insert Input";
            this.m_screenInsertToolStripMenuItem.Click += new System.EventHandler(this.OnInsertPresentInput);
            // 
            // m_screenInsertItemToolStripMenuItem
            // 
            this.m_screenInsertItemToolStripMenuItem.Name = "m_screenInsertItemToolStripMenuItem";
            this.m_screenInsertItemToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenInsertItemToolStripMenuItem.Text = "Insert Item";
            this.m_screenInsertItemToolStripMenuItem.Click += new System.EventHandler(this.OnInsertPresentItem);
            // 
            // m_insertAtScreenTopToolStripSeparator
            // 
            this.m_insertAtScreenTopToolStripSeparator.Name = "m_insertAtScreenTopToolStripSeparator";
            this.m_insertAtScreenTopToolStripSeparator.Size = new System.Drawing.Size(167, 6);
            // 
            // m_screenMoveInputDownToolStripMenuItem
            // 
            this.m_screenMoveInputDownToolStripMenuItem.Name = "m_screenMoveInputDownToolStripMenuItem";
            this.m_screenMoveInputDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenMoveInputDownToolStripMenuItem.Text = "Move Input Down";
            this.m_screenMoveInputDownToolStripMenuItem.Click += new System.EventHandler(this.OnPresentInputMoveDown);
            // 
            // m_screenMoveInputUpToolStripMenuItem
            // 
            this.m_screenMoveInputUpToolStripMenuItem.Name = "m_screenMoveInputUpToolStripMenuItem";
            this.m_screenMoveInputUpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenMoveInputUpToolStripMenuItem.Text = "Move Input Up";
            this.m_screenMoveInputUpToolStripMenuItem.Click += new System.EventHandler(this.OnPresentInputMoveUp);
            // 
            // m_screenMoveItemDownToolStripMenuItem
            // 
            this.m_screenMoveItemDownToolStripMenuItem.Name = "m_screenMoveItemDownToolStripMenuItem";
            this.m_screenMoveItemDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenMoveItemDownToolStripMenuItem.Text = "Move Item Down";
            this.m_screenMoveItemDownToolStripMenuItem.Click += new System.EventHandler(this.OnMovePresentItemDown);
            // 
            // m_screenMoveItemUpToolStripMenuItem
            // 
            this.m_screenMoveItemUpToolStripMenuItem.Name = "m_screenMoveItemUpToolStripMenuItem";
            this.m_screenMoveItemUpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_screenMoveItemUpToolStripMenuItem.Text = "Move Item Up";
            this.m_screenMoveItemUpToolStripMenuItem.Click += new System.EventHandler(this.OnMovePresentItemUp);
            // 
            // m_screenEnableToolStripSeparator
            // 
            this.m_screenEnableToolStripSeparator.Name = "m_screenEnableToolStripSeparator";
            this.m_screenEnableToolStripSeparator.Size = new System.Drawing.Size(167, 6);
            // 
            // m_enableDisableItemToolStripMenuItem
            // 
            this.m_enableDisableItemToolStripMenuItem.Name = "m_enableDisableItemToolStripMenuItem";
            this.m_enableDisableItemToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_enableDisableItemToolStripMenuItem.Text = "Enable/Disable Item";
            this.m_enableDisableItemToolStripMenuItem.Click += new System.EventHandler(this.OnEnableDisable);
            // 
            // m_clientToolStripMenuItem
            // 
            this.m_clientToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_commandInsertInputToolStripMenuItem,
            this.m_commandInsertItemToolStripMenuItem,
            this.m_insertAtClientTopToolStripSeparator,
            this.m_commandMoveInputDownToolStripMenuItem,
            this.m_commandMoveInputUpToolStripMenuItem,
            this.m_commandMoveItemDownMenuItem,
            this.m_commandMoveItemUpToolStripMenuItem,
            this.m_commandEnableToolStripSeparator,
            this.m_commandEnableToolStripMenuItem});
            this.m_clientToolStripMenuItem.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_clientToolStripMenuItem.Name = "m_clientToolStripMenuItem";
            this.m_clientToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.m_clientToolStripMenuItem.Text = "Signal";
            // 
            // m_commandInsertInputToolStripMenuItem
            // 
            this.m_commandInsertInputToolStripMenuItem.Name = "m_commandInsertInputToolStripMenuItem";
            this.m_commandInsertInputToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandInsertInputToolStripMenuItem.Text = "Insert Input";
            this.m_commandInsertInputToolStripMenuItem.Click += new System.EventHandler(this.OnCommandInsertInput);
            // 
            // m_commandInsertItemToolStripMenuItem
            // 
            this.m_commandInsertItemToolStripMenuItem.Name = "m_commandInsertItemToolStripMenuItem";
            this.m_commandInsertItemToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandInsertItemToolStripMenuItem.Text = "Insert Item";
            this.m_commandInsertItemToolStripMenuItem.Click += new System.EventHandler(this.OnCommandInsertItem);
            // 
            // m_insertAtClientTopToolStripSeparator
            // 
            this.m_insertAtClientTopToolStripSeparator.Name = "m_insertAtClientTopToolStripSeparator";
            this.m_insertAtClientTopToolStripSeparator.Size = new System.Drawing.Size(167, 6);
            // 
            // m_commandMoveInputDownToolStripMenuItem
            // 
            this.m_commandMoveInputDownToolStripMenuItem.Name = "m_commandMoveInputDownToolStripMenuItem";
            this.m_commandMoveInputDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandMoveInputDownToolStripMenuItem.Text = "Move Input Down";
            this.m_commandMoveInputDownToolStripMenuItem.Click += new System.EventHandler(this.OnCommandInputMoveDown);
            // 
            // m_commandMoveInputUpToolStripMenuItem
            // 
            this.m_commandMoveInputUpToolStripMenuItem.Name = "m_commandMoveInputUpToolStripMenuItem";
            this.m_commandMoveInputUpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandMoveInputUpToolStripMenuItem.Text = "Move Input Up";
            this.m_commandMoveInputUpToolStripMenuItem.Click += new System.EventHandler(this.OnCommandInputMoveUp);
            // 
            // m_commandMoveItemDownMenuItem
            // 
            this.m_commandMoveItemDownMenuItem.Name = "m_commandMoveItemDownMenuItem";
            this.m_commandMoveItemDownMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandMoveItemDownMenuItem.Text = "Move Item Down";
            this.m_commandMoveItemDownMenuItem.Click += new System.EventHandler(this.OnCommandItemMoveDown);
            // 
            // m_commandMoveItemUpToolStripMenuItem
            // 
            this.m_commandMoveItemUpToolStripMenuItem.Name = "m_commandMoveItemUpToolStripMenuItem";
            this.m_commandMoveItemUpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandMoveItemUpToolStripMenuItem.Text = "Move Item Up";
            this.m_commandMoveItemUpToolStripMenuItem.Click += new System.EventHandler(this.OnCommandItemMoveUp);
            // 
            // m_commandEnableToolStripSeparator
            // 
            this.m_commandEnableToolStripSeparator.Name = "m_commandEnableToolStripSeparator";
            this.m_commandEnableToolStripSeparator.Size = new System.Drawing.Size(167, 6);
            // 
            // m_commandEnableToolStripMenuItem
            // 
            this.m_commandEnableToolStripMenuItem.Name = "m_commandEnableToolStripMenuItem";
            this.m_commandEnableToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_commandEnableToolStripMenuItem.Text = "Enable/Disable Item";
            this.m_commandEnableToolStripMenuItem.Click += new System.EventHandler(this.OnCommandEnableDisable);
            // 
            // m_valuesToolStripMenuItem
            // 
            this.m_valuesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_insertValueInputToolStripMenuItem,
            this.m_insertAtValuesTopToolStripSeparator,
            this.m_valueMoveInputDownToolStripMenuItem,
            this.m_valueMoveInputUpToolStripMenuItem});
            this.m_valuesToolStripMenuItem.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_valuesToolStripMenuItem.Name = "m_valuesToolStripMenuItem";
            this.m_valuesToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.m_valuesToolStripMenuItem.Text = "Values";
            // 
            // m_insertValueInputToolStripMenuItem
            // 
            this.m_insertValueInputToolStripMenuItem.Name = "m_insertValueInputToolStripMenuItem";
            this.m_insertValueInputToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_insertValueInputToolStripMenuItem.Text = "Insert Input";
            this.m_insertValueInputToolStripMenuItem.Click += new System.EventHandler(this.OnInsertValueInput);
            // 
            // m_insertAtValuesTopToolStripSeparator
            // 
            this.m_insertAtValuesTopToolStripSeparator.Name = "m_insertAtValuesTopToolStripSeparator";
            this.m_insertAtValuesTopToolStripSeparator.Size = new System.Drawing.Size(167, 6);
            // 
            // m_valueMoveInputDownToolStripMenuItem
            // 
            this.m_valueMoveInputDownToolStripMenuItem.Name = "m_valueMoveInputDownToolStripMenuItem";
            this.m_valueMoveInputDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_valueMoveInputDownToolStripMenuItem.Text = "Move Input Down";
            this.m_valueMoveInputDownToolStripMenuItem.Click += new System.EventHandler(this.OnInsertValueMoveDown);
            // 
            // m_valueMoveInputUpToolStripMenuItem
            // 
            this.m_valueMoveInputUpToolStripMenuItem.Name = "m_valueMoveInputUpToolStripMenuItem";
            this.m_valueMoveInputUpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.m_valueMoveInputUpToolStripMenuItem.Text = "Move Input Up";
            this.m_valueMoveInputUpToolStripMenuItem.Click += new System.EventHandler(this.OnInsertValueMoveUp);
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Panel1.Controls.Add(this.m_objectsTreeView);
            this.m_splitContainer.Size = new System.Drawing.Size(474, 282);
            this.m_splitContainer.SplitterDistance = 151;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_objectsTreeView
            // 
            this.m_objectsTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.m_objectsTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_objectsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objectsTreeView.ImageIndex = 0;
            this.m_objectsTreeView.ItemHeight = 17;
            this.m_objectsTreeView.Location = new System.Drawing.Point(0, 0);
            this.m_objectsTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.m_objectsTreeView.MinimumSize = new System.Drawing.Size(40, 0);
            this.m_objectsTreeView.Name = "m_objectsTreeView";
            this.m_objectsTreeView.SelectedImageIndex = 0;
            this.m_objectsTreeView.Size = new System.Drawing.Size(147, 278);
            this.m_objectsTreeView.Sorted = true;
            this.m_objectsTreeView.TabIndex = 0;
            this.m_objectsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objectsTreeView_AfterSelect);
            // 
            // ObjectManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Location = new System.Drawing.Point(474, 200);
            this.Name = "ObjectManagerControl";
            this.Size = new System.Drawing.Size(474, 282);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripMenuItem m_objectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_addModuleGroupsToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addGroupsToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addConnectionsToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addEthernetPortsToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addScreensToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addSignalsToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addModicomToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addValuesToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addMvmeInputModulesToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_addMvmeOutputModulesToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_presentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenInsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenInsertItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_insertAtScreenTopToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_screenMoveInputDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenMoveInputUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenMoveItemDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenMoveItemUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_screenEnableToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_enableDisableItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_clientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_commandInsertInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_commandInsertItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_insertAtClientTopToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_commandMoveInputDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_commandMoveInputUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_commandMoveItemDownMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_commandMoveItemUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_commandEnableToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_commandEnableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_valuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_insertValueInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_insertAtValuesTopToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_valueMoveInputDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_valueMoveInputUpToolStripMenuItem;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private ObjectManagerTreeView m_objectsTreeView;
    }
}
