/*
 * Builds a two-tab editor: an input grid with its item toolstrip on the first tab and a value list
 * on the second. The constructor links the grid and toolstrip to each other, then selects the tab
 * held in the static PropertyTab, which the tab-change handler updates. Item clip and move undos
 * are routed by the type of the undo's first object: inputs go to the input grid, and anything
 * else throws NotSupported.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using A;

namespace CydaRo.Cells.Basic
{
    /// <summary>
    /// Cell item parent control.
    /// <para>Internal use only</para>
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    internal partial class CellItemParentControlBase : CellParentControlBase, IObjectItemUndoParent
    {
        private IContainer components;

        /// <summary>
        /// Input grid; the Can* properties and the New and Move commands act on it through the
        /// toolstrip.
        /// </summary>
        private HP InputGrid;

        private TabPage InputsTabPage;

        private ItemTools Inputs_ItemTools;

        /// <summary>
        /// Value grid; NamedObject is read back from this grid.
        /// </summary>
        private GALNENIA.Cells.Basic.InputList ValueGrid;

        private TabPage ValueTabPage;

        private TabControl tabControl1;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellItemParentControlBase"/> class.
        /// </summary>
        public CellItemParentControlBase()
        {
            this.SuspendLayout();
            this.InitializeComponent();
            // Overwrites the designer's tab caption with the resource string.
            this.InputsTabPage.Text = Resources.sInputs;
            // Two-way link: the grid drives its toolstrip and the toolstrip sends its commands
            // back to the grid.
            this.InputGrid.ItemTools = this.Inputs_ItemTools;
            this.Inputs_ItemTools.ToolsParent = this.InputGrid;
            this.ValueTabPage.Text = Resources.sValue;
            // InitializeComponent leaves index 0 selected, so a stored Value tab changes the index
            // and fires EditTabIndexChanged, which writes the same value back.
            this.PropertyTabPage = PropertyTab;
            // Records the designer size of 429 by 118 as the saved size.
            this.UseSize = this.Size;
            // Until InUpdate is true, the base class's value-changed helpers return without
            // editing.
            this.InUpdate = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Undo object item clip
        /// </summary>
        /// <param name="bInsert">If true, insert; else delete</param>
        /// <param name="undo">Undo</param>
        /// <exception cref="PSSDKException">Unhandled object type</exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="undo"/> is null</para></exception>
        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            // Get parent object
            object o = undo.GetObject(0);


            // Plugin
            if (o is ValuePlugin)
            {
                // Plugin items are rejected before the input test.
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }

            // Input
            if (o is IInput)
            {
                // Input items are handed to the input grid, which applies the clip.
                this.InputGrid.UndoItemClip(bInsert, undo);
                return;
            }

            // Any other object type is refused.
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Undo object item move
        /// </summary>
        /// <param name="bRedo">If true, redo; otherwise undo</param>
        /// <param name="undo">Undo</param>
        /// <exception cref="PSSDKException">Unhandled object type</exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="undo"/> is null</para></exception>
        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
        {
            // Get parent object
            object o = undo.GetObject(0);


            // Plugin
            if (o is ValuePlugin)
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }

            // Input
            if (o is IInput)
            {
                // Input moves are forwarded to the input grid for undo or redo.
                this.InputGrid.UndoItemMove(bRedo, undo);
                return;
            }

            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // The base class releases its own container and the hosted child controls.
            base.Dispose(disposing);
        }

        #region Prrivate Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.InputsTabPage = new TabPage();
            this.InputGrid = new HP();
            this.Inputs_ItemTools = new ItemTools();
            this.ValueTabPage = new TabPage();
            this.ValueGrid = new GALNENIA.Cells.Basic.InputList();
            this.tabControl1.SuspendLayout();
            this.InputsTabPage.SuspendLayout();
            this.ValueTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.InputsTabPage);
            this.tabControl1.Controls.Add(this.ValueTabPage);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(429, 118);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.EditTabIndexChanged);
            // 
            // InputsTabPage
            // 
            this.InputsTabPage.BackColor = System.Drawing.Color.Transparent;
            this.InputsTabPage.Controls.Add(this.InputGrid);
            this.InputsTabPage.Controls.Add(this.Inputs_ItemTools);
            this.InputsTabPage.Location = new System.Drawing.Point(4, 22);
            this.InputsTabPage.Name = "InputsTabPage";
            this.InputsTabPage.Size = new System.Drawing.Size(421, 92);
            this.InputsTabPage.TabIndex = 0;
            this.InputsTabPage.Text = "Outputs";
            // 
            // InputGrid
            // 
            this.InputGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.InputGrid.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this.InputGrid.BorderStyle = BorderStyle.Fixed3D;
            this.InputGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.InputGrid.Location = new System.Drawing.Point(0, 26);
            this.InputGrid.Name = "InputGrid";
            this.InputGrid.ShowSelection = true;
            this.InputGrid.Size = new System.Drawing.Size(420, 64);
            this.InputGrid.TabIndex = 1;
            // 
            // Inputs_ItemTools
            // 
            this.Inputs_ItemTools.Dock = DockStyle.None;
            this.Inputs_ItemTools.GripMargin = new System.Windows.Forms.Padding(0);
            this.Inputs_ItemTools.GripStyle = ToolStripGripStyle.Hidden;
            this.Inputs_ItemTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.Inputs_ItemTools.Location = new System.Drawing.Point(0, 2);
            this.Inputs_ItemTools.Name = "Inputs_ItemTools";
            this.Inputs_ItemTools.TabIndex = 0;
            this.Inputs_ItemTools.TabStop = true;
            // 
            // ValueTabPage
            // 
            this.ValueTabPage.Controls.Add(this.ValueGrid);
            this.ValueTabPage.Location = new System.Drawing.Point(4, 22);
            this.ValueTabPage.Name = "ValueTabPage";
            this.ValueTabPage.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.ValueTabPage.Size = new System.Drawing.Size(421, 245);
            this.ValueTabPage.TabIndex = 1;
            this.ValueTabPage.Text = "Value";
            this.ValueTabPage.UseVisualStyleBackColor = true;
            // 
            // ValueGrid
            // 
            this.ValueGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ValueGrid.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this.ValueGrid.BorderStyle = BorderStyle.Fixed3D;
            this.ValueGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ValueGrid.Location = new System.Drawing.Point(0, 1);
            this.ValueGrid.Name = "ValueGrid";
            this.ValueGrid.Size = new System.Drawing.Size(420, 242);
            this.ValueGrid.TabIndex = 1;
            // 
            // CellItemParentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(200, 50);
            this.Name = "CellItemParentControl";
            this.Size = new System.Drawing.Size(429, 118);
            this.tabControl1.ResumeLayout(false);
            this.InputsTabPage.ResumeLayout(false);
            this.InputsTabPage.PerformLayout();
            this.ValueTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
