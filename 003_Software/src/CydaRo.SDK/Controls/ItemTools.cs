/*
 * Provides a tool strip of six image buttons (new, delete, move down, move up, copy, paste) for
 * editing a list that belongs to an IItemToolsParent. The strip keeps only counts, limits and a
 * selection index. The parent must push TotalItems and SelectedItem into it, and each of those
 * setters, like the ToolsParent setter, recomputes which buttons are enabled. A click is forwarded
 * to the matching On… method of the parent, with the strip itself as the argument, so the parent
 * does the actual editing and then updates the counts. Copy and paste availability is asked of the
 * parent, while the other buttons depend on counts, limits and the Movable flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
    public class ItemTools : ToolStrip
    {
        /// <summary>
        /// The buttons are created by the field initializers, so they already exist here. They are
        /// added in the order New, Delete, MoveDown, MoveUp, Copy, Paste, which sets their order on
        /// the strip.
        /// </summary>
        public ItemTools()
        {
            GripMargin = new Padding(0);
            GripStyle = ToolStripGripStyle.Hidden;

            Items.AddRange(new ToolStripItem[] { 
                    m_tsiNew,
                    m_tsiDelete,
                    m_tsiMoveDown,
                    m_tsiMoveUp,
                    m_tsiCopy,
                    m_tsiPaste});

            LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            Location = new Point(0, 1);
            Padding = new Padding(0);
            ShowItemToolTips = true;
            Size = new Size(140, 25);
            // 
            // copyToolStripButton
            // 
            m_tsiCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiCopy.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.Copy);
            // Pure green (0,255,0) is treated as transparent in the button image. The other five
            // buttons use the same setting.
            m_tsiCopy.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiCopy.Name = "copyToolStripButton";
            m_tsiCopy.Size = new System.Drawing.Size(23, 23);
            m_tsiCopy.Text = global::CydaRo.SDK.Resources.ResToolStrip.sCopyItem;
            m_tsiCopy.Click += new System.EventHandler(m_tsiCopy_Click);
            // Each button gets its tooltip text through the shared SDK helper, after its click
            // handler is attached.
            PSSDK.InitializeToolStripItem(m_tsiCopy, global::CydaRo.SDK.Resources.ResToolStrip.sCopyItemTip);
            // 
            // deleteToolStripButton
            // 
            m_tsiDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiDelete.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.Delete);
            m_tsiDelete.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiDelete.Name = "deleteToolStripButton";
            m_tsiDelete.Size = new System.Drawing.Size(23, 23);
            m_tsiDelete.Text = global::CydaRo.SDK.Resources.ResToolStrip.sDeleteItem;
            m_tsiDelete.Click += new System.EventHandler(m_tsiDelete_Click);
            PSSDK.InitializeToolStripItem(m_tsiDelete, global::CydaRo.SDK.Resources.ResToolStrip.sDeleteItemTip);
            // 
            // inListDown
            // 
            m_tsiMoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiMoveDown.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.MoveDown);
            m_tsiMoveDown.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiMoveDown.Name = "inListDown";
            m_tsiMoveDown.Size = new System.Drawing.Size(23, 23);
            m_tsiMoveDown.Text = global::CydaRo.SDK.Resources.ResToolStrip.sMoveItemDown;
            m_tsiMoveDown.Click += new System.EventHandler(m_tsiMoveDown_Click);
            PSSDK.InitializeToolStripItem(m_tsiMoveDown, global::CydaRo.SDK.Resources.ResToolStrip.sMoveItemDownTip);
            // 
            // inListUp
            // 
            m_tsiMoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiMoveUp.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.MoveUp);
            m_tsiMoveUp.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiMoveUp.Name = "inListUp";
            m_tsiMoveUp.Size = new System.Drawing.Size(23, 23);
            m_tsiMoveUp.Text = global::CydaRo.SDK.Resources.ResToolStrip.sMoveItemUp;
            m_tsiMoveUp.Click += new System.EventHandler(m_tsiMoveUp_Click);
            PSSDK.InitializeToolStripItem(m_tsiMoveUp, global::CydaRo.SDK.Resources.ResToolStrip.sMoveItemUpTip);
            // 
            // newToolStripButton
            // 
            m_tsiNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiNew.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.New);
            m_tsiNew.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiNew.Name = "newToolStripButton";
            m_tsiNew.Size = new System.Drawing.Size(23, 23);
            m_tsiNew.Text = global::CydaRo.SDK.Resources.ResToolStrip.sAddNewItem;
            m_tsiNew.Click += new System.EventHandler(m_tsiNew_Click);
            PSSDK.InitializeToolStripItem(m_tsiNew, global::CydaRo.SDK.Resources.ResToolStrip.sAddNewItemTip);
            // 
            // pasteToolStripButton
            // 
            m_tsiPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tsiPaste.Image = (System.Drawing.Image)(global::CydaRo.SDK.Resources.ResToolStrip.Paste);
            m_tsiPaste.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_tsiPaste.Name = "pasteToolStripButton";
            m_tsiPaste.Size = new System.Drawing.Size(23, 23);
            m_tsiPaste.Text = global::CydaRo.SDK.Resources.ResToolStrip.sPasteItem;
            m_tsiPaste.Click += new System.EventHandler(m_tsiPaste_Click);
            PSSDK.InitializeToolStripItem(m_tsiPaste, global::CydaRo.SDK.Resources.ResToolStrip.sPasteItemTip);

            // At this point no parent is set, and every Can… property requires one, so all six
            // buttons start out disabled.
            UpdateToolStates();
         }

        public bool CanCopy
        {
            // Copy needs a selection and the parent's permission. Unlike New, Delete and the move
            // buttons, it does not require ItemParent.
            get { return m_nSelectedItem >= 0 && m_toolsParent != null && m_toolsParent.CanCopyItem(this); }
        }

        public bool CanDelete
        {
            // Delete keeps the list above its minimum size. With MinimumItems 1 and TotalItems 1,
            // the button stays disabled even when an item is selected.
            get { return m_nSelectedItem >= 0 && m_nTotalItems > m_nMinimumItems && m_toolsParent != null && m_toolsParent.ItemParent != null; }
        }

        public bool CanMoveDown
        {
            // Move down needs a selection above the last index. With TotalItems 3, a selection of
            // 0 or 1 enables it and a selection of 2 disables it.
            get { return m_bMoveable == true && m_nSelectedItem >= 0 && m_nSelectedItem < (m_nTotalItems - 1) && m_toolsParent != null && m_toolsParent.ItemParent != null; }
        }

        public bool CanMoveUp
        {
            // Move up needs a selection above index 0, so the first item can never move up.
            get { return m_bMoveable == true && m_nSelectedItem > 0 && m_toolsParent != null && m_toolsParent.ItemParent != null; }
        }

        public bool CanNew
        {
            // New is allowed while the count is below MaximumItems, which defaults to
            // Int32.MaxValue. It does not require a selection.
            get { return m_nTotalItems < m_nMaximumItems && m_toolsParent != null && m_toolsParent.ItemParent != null; }
        }

        public bool CanPaste
        {
            // Paste needs a selection, and whether something can be pasted is decided by the
            // parent.
            get { return m_nSelectedItem >= 0 && m_toolsParent != null && m_toolsParent.CanPasteItem(this); }
        }

        [Browsable(false), System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumItems
        {
            get { return m_nMaximumItems; }
            // This setter does not refresh the buttons. A new limit affects New only after the
            // next assignment to TotalItems, SelectedItem or ToolsParent.
            set { m_nMaximumItems = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.Xml.Serialization.XmlIgnore]
        public int MinimumItems
        {
            get { return m_nMinimumItems; }
            // Like MaximumItems, this setter does not refresh the buttons. The new minimum affects
            // Delete only after the next state-changing assignment.
            set { m_nMinimumItems = value; }
        }

        [DefaultValue(true)]
        public bool Movable
        {
            get { return m_bMoveable; }
            set 
            {
                // When Movable changes, the two move buttons are shown or hidden. Their enabled
                // state is not recomputed here, because CanMoveUp and CanMoveDown already test
                // m_bMoveable the next time the states are updated.
                if (m_bMoveable != value)
                {
                    m_bMoveable = value;

                    m_tsiMoveDown.Visible = m_bMoveable;
                    m_tsiMoveUp.Visible = m_bMoveable;
                } 
            }
        }

        [System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int SelectedItem
        {
            get { return m_nSelectedItem; }
            set
            {
                // Any value below TotalItems is stored, negative ones included, and every Can…
                // check treats a negative index as no selection. A value at or past the end resets
                // the selection: with TotalItems 5, setting 7 leaves -1.
                if (value < m_nTotalItems)
                    m_nSelectedItem = value;
                else
                    m_nSelectedItem = INVALID_SELECT;

                UpdateToolStates();
            }
        }

        [Browsable(false), System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IItemToolsParent ToolsParent
        {
            get { return m_toolsParent; }
            set
            {
                m_toolsParent = value;

                UpdateToolStates();
            }
        }

        [System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int TotalItems
        {
            get { return m_nTotalItems; }
            set
            {
                // A selection that falls outside the new count is moved to the first item, not the
                // last. For example, with selection 4 and a new total of 3, the selection becomes
                // 0; with a new total of 0, it becomes -1.
                m_nTotalItems = value;

                if (m_nSelectedItem >= m_nTotalItems)
                {
                    if (m_nTotalItems > 0)
                        m_nSelectedItem = 0;
                    else
                        m_nSelectedItem = INVALID_SELECT;
                }

                UpdateToolStates();
            }
        }

        /// <summary>
        /// Each click handler does nothing while no parent is attached. With a parent attached, the
        /// parent performs the action and is expected to push back the new TotalItems and
        /// SelectedItem.
        /// </summary>
        private void m_tsiCopy_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnCopyItem(this);
        }

        private void m_tsiDelete_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnDeleteItem(this);
        }

        private void m_tsiMoveDown_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnMoveItemDown(this);
        }

        private void m_tsiMoveUp_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnMoveItemUp(this);
        }

       private void m_tsiNew_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnInsertItem(this);
        }

        private void m_tsiPaste_Click(object sender, EventArgs e)
        {
            if (m_toolsParent != null)
                m_toolsParent.OnPasteItem(this);
        }

        /// <summary>
        /// Recomputes all six enabled flags from the current counts, selection, limits, movability
        /// and parent. It runs after every change to TotalItems, SelectedItem or ToolsParent, and
        /// at the end of the constructor.
        /// </summary>
        private void UpdateToolStates()
        {
            m_tsiNew.Enabled = CanNew;
            m_tsiDelete.Enabled = CanDelete;
            m_tsiMoveUp.Enabled = CanMoveUp;
            m_tsiMoveDown.Enabled = CanMoveDown;
            m_tsiCopy.Enabled = CanCopy;
            m_tsiPaste.Enabled = CanPaste;
        }

        /// <summary>
        /// -1 is the stored value for no selection.
        /// </summary>
        private static readonly int INVALID_SELECT = -1;
        private int m_nMinimumItems = 0;
        private int m_nTotalItems = 0;
        private bool m_bMoveable = true;
        /// <summary>
        /// The maximum starts at Int32.MaxValue, so New is unlimited until a limit is set.
        /// </summary>
        private int m_nMaximumItems = Int32.MaxValue;
        private int m_nSelectedItem = INVALID_SELECT;
        private IItemToolsParent m_toolsParent = null;
        private ToolStripButton m_tsiCopy = new ToolStripButton();
        private ToolStripButton m_tsiDelete = new ToolStripButton();
        private ToolStripButton m_tsiMoveDown = new ToolStripButton();
        private ToolStripButton m_tsiMoveUp = new ToolStripButton();
        private ToolStripButton m_tsiNew = new ToolStripButton();
        private ToolStripButton m_tsiPaste = new ToolStripButton();
    }
}
