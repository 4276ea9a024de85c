using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.Cells.Basic
{
    /// <content>
    /// Cell item parent control.
    /// <para>Internal use only</para>
    /// </content>
    internal partial class CellItemParentControlBase
    {
        /// <summary>
        /// Enumerated index values for property pages
        /// </summary>
        internal enum TabPages
        {
            /// <summary>
            /// Input tab
            /// </summary> 
            Inputs,
            /// <summary>
            /// Value tab
            /// </summary> 
            Value
        }

        /// <summary>
        /// Static, so every instance shares it: the tab last selected in any control is the one a
        /// newly constructed control opens on.
        /// </summary>
        private static TabPages _TabPage = TabPages.Value;

        /// <summary>
        /// Gets or sets the property tab.
        /// </summary>
        /// <value>The property tab.</value>
        protected static TabPages PropertyTab
        {
            get
            {
                return _TabPage;
            }

            set
            {
                _TabPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the property tab.
        /// </summary>
        /// <value>The property tab.</value>
        internal TabPages PropertyTabPage
        {
            get
            {
                // The cast assumes tab page order matches the enum: InputsTabPage is added first
                // (index 0 = Inputs) and ValueTabPage second (index 1 = Value).
                return (TabPages)this.tabControl1.SelectedIndex;
            }

            set
            {
                int itabpage = (int)value;
                // Assigns only on a real change. A change raises SelectedIndexChanged, and
                // EditTabIndexChanged then stores the new tab in the shared static.
                if (this.tabControl1.SelectedIndex != itabpage)
                {
                    this.tabControl1.SelectedIndex = itabpage;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can delete.
        /// </summary>
        /// <value><c>true</c> if this instance can delete; otherwise, <c>false</c>.</value>
        public bool CanDelete
        {
            get
            {
                // Reads false whenever the item tools are absent. The same rule holds for the move
                // and new checks below.
                return this.Inputs_ItemTools != null && this.Inputs_ItemTools.CanDelete;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move down.
        /// </summary>
        /// <value><c>true</c> if this instance can move down; otherwise, <c>false</c>.</value>
        public bool CanMoveDown
        {
            get
            {
                return this.Inputs_ItemTools != null && this.Inputs_ItemTools.CanMoveDown;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move up.
        /// </summary>
        /// <value><c>true</c> if this instance can move up; otherwise, <c>false</c>.</value>
        public bool CanMoveUp
        {
            get
            {
                return this.Inputs_ItemTools != null && this.Inputs_ItemTools.CanMoveUp;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can new.
        /// </summary>
        /// <value><c>true</c> if this instance can new; otherwise, <c>false</c>.</value>
        public bool CanNew
        {
            get
            {
                return this.Inputs_ItemTools != null && this.Inputs_ItemTools.CanNew;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [XmlIgnore]
        public override IObjectEditParent EditObject
        {
            get
            {
                return base.EditObject;
            }

            set
            {
                // The base stores the edit parent first, then both grids get the same parent, so
                // undo from either grid goes through one edit parent.
                base.EditObject = value;
                this.InputGrid.UndoParent = value;
                this.ValueGrid.UndoParent = value;
            }
        }

        /// <summary>
        /// Gets or sets the named object.
        /// </summary>
        /// <value>The named object.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public override NamedObject NamedObject
        {
            get
            {
                // Read from ValueGrid only. This is null when that grid holds no object or one
                // that is not a NamedObject.
                return this.ValueGrid.Object as NamedObject;
            }

            set
            {
                // Both grids are given the same object so the Inputs and Value tabs show one
                // object.
                this.InputGrid.SetObject(value);
                this.ValueGrid.SetObject(value);
            }
        }

        /// <summary>
        /// Adds the object.
        /// </summary>
        /// <param name="o">A System.Object.</param>
        /// <exception cref="PSSDKException">Unknown object type</exception>
        public override void AddObject(object o)
        {
            if (o is IInput)
            {
                // Switches to the Inputs tab before adding, so the grid that receives the item is
                // the one on screen.
                this.PropertyTabPage = CellItemParentControlBase.TabPages.Inputs;
                this.InputGrid.OnAddObject(o);
            }
            else
            {
                // Only IInput objects can be added here; anything else raises NotSupported.
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
        }

        /// <summary>
        /// Make action to Object.
        /// </summary>
        public void OnNew()
        {
            // New, move up and move down all act on the input grid, so its tab is brought forward
            // first.
            this.PropertyTabPage = CellItemParentControlBase.TabPages.Inputs;
            this.InputGrid.OnInsertItem(this);
        }

        /// <summary>
        /// Moves the item down.
        /// </summary>
        public void MoveItemDown()
        {
            this.PropertyTabPage = CellItemParentControlBase.TabPages.Inputs;
            this.InputGrid.OnMoveItemDown(this);
        }

        /// <summary>
        /// Moves the item up.
        /// </summary>
        public void MoveItemUp()
        {
            this.PropertyTabPage = CellItemParentControlBase.TabPages.Inputs;
            this.InputGrid.OnMoveItemUp(this);
        }

        /// <summary>
        /// Edits the tab index changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EditTabIndexChanged(object sender, System.EventArgs e)
        {
            // Records the user's tab choice in the shared static so the next control created opens
            // on the same tab.
            _TabPage = (TabPages)this.tabControl1.SelectedIndex;
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        public override void RefreshItems()
        {
            // Both grids are refreshed because they show the same object.
            this.InputGrid.RefreshItems();
            this.ValueGrid.RefreshItems();
        }

        /// <summary>
        /// Updates the clip state.
        /// </summary>
        public override void UpdateClipState()
        {
            this.InputGrid.UpdateClipState();
            this.ValueGrid.UpdateClipState();
        }
    }
}
