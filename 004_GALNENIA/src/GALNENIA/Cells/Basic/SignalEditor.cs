namespace A
{
    using CydaRo.Cells.Basic;
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Undo;
    using GALNENIA.Cells.Basic.SignalItems;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// Signal object editor: the signal's inputs and its signal items.
    /// </summary>
    internal class SignalEditor : CellParentControlBase, IObjectItemUndoParent
    {
        private static ItemDisplayType lastItemDisplayType = ItemDisplayType.Items;
        private HP inputs;
        private ItemTools inputItemTools;
        private SignalItemList items;
        private ItemTools itemTools;
        private TabControl tabControl;
        private TabPage inputsPage;
        private TabPage itemsPage;

        public SignalEditor()
        {
            SuspendLayout();
            tabControl = new TabControl();
            inputsPage = NewPage(Resources.sInputs, inputs = new HP(), inputItemTools = new ItemTools());
            itemsPage = NewPage(Resources.sItems, items = new SignalItemList(), itemTools = new ItemTools());
            tabControl.Controls.Add(inputsPage);
            tabControl.Controls.Add(itemsPage);
            tabControl.Dock = DockStyle.Fill;
            tabControl.SelectedIndexChanged += new EventHandler(OnTabSelectedIndexChanged);
            Controls.Add(tabControl);
            Margin = new Padding(0);
            MinimumSize = new Size(200, 50);
            Size = new Size(429, 118);
            _ItemDisplayTypes = lastItemDisplayType;
            UseSize = Size;
            ResumeLayout(false);
        }

        private static TabPage NewPage(string text, ObjectItemList list, ItemTools tools)
        {
            TabPage page = new TabPage(text);
            page.Size = new Size(421, 92);
            tools.Dock = DockStyle.None;
            tools.GripStyle = ToolStripGripStyle.Hidden;
            tools.Location = new Point(0, 2);
            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            list.BorderStyle = BorderStyle.Fixed3D;
            list.Bounds = new Rectangle(0, 26, 420, 64);
            list.ShowSelection = true;
            list.ItemTools = tools;
            tools.ToolsParent = list;
            page.Controls.Add(list);
            page.Controls.Add(tools);
            return page;
        }

        internal ItemDisplayType _ItemDisplayTypes
        {
            get { return (ItemDisplayType)tabControl.SelectedIndex; }
            set { tabControl.SelectedIndex = (int)value; }
        }

        public bool CanMoveInputDown { get { return inputItemTools.CanMoveDown; } }
        public bool CanMoveInputUp { get { return inputItemTools.CanMoveUp; } }
        public bool CanMoveItemDown { get { return itemTools.CanMoveDown; } }
        public bool CanMoveItemUp { get { return itemTools.CanMoveUp; } }
        public bool CanNewInput { get { return inputItemTools.CanNew; } }
        public bool CanNewItem { get { return itemTools.CanNew; } }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override IObjectEditParent EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
                inputs.UndoParent = value;
                items.UndoParent = value;
            }
        }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override NamedObject NamedObject
        {
            get { return items.Object as NamedObject; }
            set
            {
                inputs.SetObject(value);
                items.SetObject(value);
            }
        }

        public override void AddObject(object o)
        {
            if (o is ISignalItem)
            {
                _ItemDisplayTypes = ItemDisplayType.Items;
                items.OnAddObject(o);
            }
            else if (o is IInput)
            {
                _ItemDisplayTypes = ItemDisplayType.Inputs;
                inputs.OnAddObject(o);
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.InternalError);
            }
        }

        public override void RefreshItems()
        {
            inputs.RefreshItems();
            items.RefreshItems();
        }

        public override void UpdateClipState()
        {
            inputs.UpdateClipState();
            items.UpdateClipState();
        }

        public void EnableItem()
        {
            _ItemDisplayTypes = ItemDisplayType.Items;
            items.OnEnableItem();
        }

        public void InsertInput()
        {
            _ItemDisplayTypes = ItemDisplayType.Inputs;
            inputs.OnInsertItem(this);
        }

        public void InsertItem()
        {
            _ItemDisplayTypes = ItemDisplayType.Items;
            items.OnInsertItem(this);
        }

        public void MoveInputDown()
        {
            _ItemDisplayTypes = ItemDisplayType.Inputs;
            inputs.OnMoveItemDown(this);
        }

        public void MoveInputUp()
        {
            _ItemDisplayTypes = ItemDisplayType.Inputs;
            inputs.OnMoveItemUp(this);
        }

        public void MoveItemDown()
        {
            _ItemDisplayTypes = ItemDisplayType.Items;
            items.OnMoveItemDown(this);
        }

        public void MoveItemUp()
        {
            _ItemDisplayTypes = ItemDisplayType.Items;
            items.OnMoveItemUp(this);
        }

        private void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
            lastItemDisplayType = (ItemDisplayType)tabControl.SelectedIndex;
        }

        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            ItemList(undo.GetObject(0)).UndoItemClip(bInsert, undo);
        }

        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
        {
            ItemList(undo.GetObject(0)).UndoItemMove(bRedo, undo);
        }

        private ObjectItemList ItemList(object o)
        {
            if (o is ISignalItem)
                return items;
            if (o is IInput)
                return inputs;
            throw new PSSDKException(PSSDKExceptionCode.InternalError);
        }
    }
}
