using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;
using CydaRo.Client.Objects;
using CydaRo.Cells.Basic;

namespace A
{
    class XN : CellParentControlBase, IClipTarget, CydaRo.SDK.Undo.IObjectItemUndoParent
    {
        private System.ComponentModel.IContainer components;
        private X pluginPanel;
        private PictureBox pictureBoxSeparator;
        private Button buttonPaste;
        private Button buttonCopy;
        private PluginComboBox comboBoxPluginList;
        private Label labelPlugin;
        private bool m_bUpdating;
        private ParameterButton m_pluginControl;
        private IPluginForm m_pluginForm;
        private CydaRo.Client.Objects.NamedObject m_namedObject;
        private System.Drawing.Rectangle m_minimumBounds;

        public XN()
        {
            m_minimumBounds = Rectangle.Empty;
            Initialize();
            InitializePluginPanel();
        }

        public XN(
            PluginType ePluginType, TypeStyles typeStyles
            )
        {
            m_minimumBounds = Rectangle.Empty;
            Initialize();
            InitializePluginPanel();
            m_minimumBounds = pluginPanel.PageBounds;

            comboBoxPluginList.SetPluginType(ePluginType, typeStyles);
            RefreshPlugin(false);
            UseSize = Size;
            InUpdate = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void Initialize()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(XN));
            pictureBoxSeparator = new PictureBox();
            buttonPaste = new Button();
            buttonCopy = new Button();
            comboBoxPluginList = new PluginComboBox();
            labelPlugin = new Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxSeparator)).BeginInit();
            this.SuspendLayout();

            pictureBoxSeparator.BorderStyle = BorderStyle.Fixed3D;
            pictureBoxSeparator.Location = new Point(0, 26);
            pictureBoxSeparator.Margin = new Padding(0);
            pictureBoxSeparator.Name = NQ.A(5273);
            pictureBoxSeparator.Size = new Size(302, 4);
            pictureBoxSeparator.TabIndex = 13;
            pictureBoxSeparator.TabStop = false;

            buttonPaste.Image = ((Image)(resources.GetObject(NQ.A(5296))));
            buttonPaste.Location = new Point(276, 0);
            buttonPaste.Name = NQ.A(5331);
            buttonPaste.Size = new Size(26, 23);
            buttonPaste.TabIndex = 12;
            buttonPaste.UseVisualStyleBackColor = true;
            buttonPaste.Click += new EventHandler(buttonPaste_Click);

            buttonCopy.Image = ((Image)(resources.GetObject(NQ.A(5354))));
            buttonCopy.Location = new Point(250, 0);
            buttonCopy.Name = NQ.A(5387);
            buttonCopy.Size = new Size(26, 23);
            buttonCopy.TabIndex = 11;
            buttonCopy.UseVisualStyleBackColor = true;
            buttonCopy.Click += new EventHandler(buttonCopy_Click);

            comboBoxPluginList.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPluginList.Enabled = true;
            comboBoxPluginList.FormattingEnabled = true;
            comboBoxPluginList.Index = 0;
            comboBoxPluginList.Location = new Point(37, 1);
            comboBoxPluginList.Name = NQ.A(5408);
            comboBoxPluginList.Size = new Size(213, 21);
            comboBoxPluginList.Sorted = true;
            comboBoxPluginList.TabIndex = 10;
            comboBoxPluginList.SelectedValueChanged += new EventHandler(comboBoxPluginList_SelectedValueChanged);

            labelPlugin.AutoSize = true;
            labelPlugin.CausesValidation = false;
            labelPlugin.Location = new Point(-2, 4);
            labelPlugin.Name = NQ.A(5427);
            labelPlugin.Size = new Size(34, 13);
            labelPlugin.TabIndex = 9;
            labelPlugin.Text = NQ.A(5446);

            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelPlugin);
            Controls.Add(comboBoxPluginList);
            Controls.Add(buttonCopy);
            Controls.Add(buttonPaste);
            Controls.Add(pictureBoxSeparator);
            Margin = new Padding(0);
            MinimumSize = new Size(200, 50);
            Name = NQ.A(5459);
            Size = new Size(304, 192);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxSeparator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region IClipTarget Members

        public bool CanClipCopy
        {
            get { return false; }
        }

        public bool CanClipDelete
        {
            get { return false; }
        }

        public bool CanClipPaste
        {
            get { return false; }
        }

        public void ClipCopy()
        {
            throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        public string ClipCopyMenuText
        {
            get { return string.Empty; }
        }

        public void ClipCut()
        {
            throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        public void ClipDelete()
        {
            throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        public void ClipPaste()
        {
            throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        public string ClipPasteMenuText
        {
            get { return string.Empty; }
        }

        public override void UpdateClipState()
        {
            IClipTarget clipTarget = m_pluginForm as IClipTarget;

            if (clipTarget != null)
            {
                clipTarget.UpdateClipState();
            }

            bool bCanCopy = false;
            bool bCanPaste = false;
            Plugin plugin = comboBoxPluginList.Plugin;

            if (plugin != null)
            {
                IPluginManager pluginManager = PSSDK.PluginManager;

                bCanCopy = pluginManager.CanCopyPlugin(plugin);
                bCanPaste = pluginManager.CanPastePlugin(comboBoxPluginList.PluginParent, comboBoxPluginList.Index);
            }

            buttonCopy.Enabled = bCanCopy;
            buttonPaste.Enabled = bCanPaste;
        }

        #endregion
        private void InitializePluginPanel()
        {
            pluginPanel = new X(this);
            pluginPanel.PageBounds = new Rectangle(0, 40, 304, 152);
            pluginPanel.PageStyle = 14;
        }
        #region ObjectItemUndoableClip Members

        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            IObjectItemUndoParent OIP = m_pluginForm as IObjectItemUndoParent;

            if (OIP != null)
            {
                OIP.UndoItemClip(bInsert, undo);
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        #endregion

        #region ObjectItemMoveUndoable Members

        public void UndoItemMove(
            bool bRedo,
            ObjectItemMoveUndo undo
            )
        {
            IObjectItemUndoParent OIP = m_pluginForm as IObjectItemUndoParent;

            if (OIP != null)
            {
                OIP.UndoItemMove(bRedo, undo);
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
        }

        #endregion

        #region Properties

        protected Rectangle MinimumPluginBounds
        {
            get { return m_minimumBounds; }
            set { m_minimumBounds = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override IObjectEditParent EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;

                IPluginUserControl userControl = m_pluginForm as IPluginUserControl;

                if (userControl != null)
                    userControl.EditParent = (IPluginEditParent)this;
            }
        }

        protected Rectangle PluginBounds
        {
            get
            {
                Rectangle panelBounds = pluginPanel.PageBounds;
                return new Rectangle(0, panelBounds.Top, Width, Height - panelBounds.Top);
            }
            set
            {
                Rectangle current = PluginBounds;
                int nHeight = value.Height;
                int nWidth = value.Width;
                int nMinWidth = m_minimumBounds.Width;

                if (nWidth < nMinWidth)
                    nWidth = nMinWidth;

                Rectangle bounds = new Rectangle(current.Left, current.Top, nWidth, nHeight);
                pluginPanel.PageBounds = bounds;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public int PluginIndex
        {
            get { return comboBoxPluginList.Index; }
        }

        public virtual MenuStrip PluginMenu
        {
            get
            {
                Plugin plugin = comboBoxPluginList.Plugin;

                if (plugin != null)
                    return plugin.Menu;

                return null;
            }
        }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override NamedObject NamedObject
        {
            get { return m_namedObject; }
            set
            {
                m_namedObject = value;

                bool bEnabled = InUpdate;
                InUpdate = false;
                comboBoxPluginList.PluginParent = m_namedObject as IPluginParent;
                InUpdate = bEnabled;

                RefreshPlugin(false);
            }
        }

        public IPluginParent PluginParent
        {
            get { return comboBoxPluginList.PluginParent; }
        }

        public PluginType PluginType
        {
            get { return comboBoxPluginList.PluginType; }
        }

        public TypeStyles TypeStyles
        {
            get { return comboBoxPluginList.TypeStyles; }
        }

        #endregion

        #region Methods

        protected void ShowPluginControl(bool bSizeChanged)
        {
            try
            {
                this.SuspendLayout();

                Plugin plugin = comboBoxPluginList.Plugin;

                if (plugin != null)
                {
                    Rectangle bounds = PluginBounds;
                    CydaRo.Client.PluginManager pluginManager = PSSDK.PluginManager as CydaRo.Client.PluginManager;

                    pluginManager.InitializeEditor(ref m_pluginForm, this, plugin, ref bounds, ref m_pluginControl, bSizeChanged, true, true, bounds.Size);

                    Control control = null;

                    if (m_pluginControl != null)
                        control = m_pluginControl;
                    else if (m_pluginForm != null)
                        control = m_pluginForm as Control;

                    Control oldControl = pluginPanel.Page;

                    if (control != null)
                    {
                        if (oldControl != control)
                            pluginPanel.AddPage(control);

                        IPluginUserControl userControl = m_pluginForm as IPluginUserControl;

                        if (userControl != null)
                            userControl.EditParent = (IPluginEditParent)this;
                    }

                    pluginPanel.Page = control;

                    if (oldControl != null && oldControl != control)
                        pluginPanel.RemovePage(oldControl);

                    PluginBounds = bounds;
                }
                else
                    ClearPluginControl();
            }
            catch
            {
                ClearPluginControl();
            }
            finally
            {
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }

        public override void UpdateControl()
        {
            if (m_pluginForm != null)
                m_pluginForm.EnableControls();
        }

        protected void ClearPluginControl()
        {
            m_pluginControl = null;
            m_pluginForm = null;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            if (InUpdate)
                ShowPluginControl(true);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            if (pluginPanel != null)
            {
                Rectangle client = ClientRectangle;

                pictureBoxSeparator.Left = client.Left;
                pictureBoxSeparator.Width = client.Width - 2;

                Rectangle bounds = pluginPanel.PageBounds;
                bounds.X = client.Left;
                bounds.Width = client.Width;
                bounds.Height = client.Height - bounds.Top;
                pluginPanel.PageBounds = bounds;
            }
        }

        public override void RefreshItems()
        {
        }

        protected void RefreshPlugin(bool bOnlyIfChanged)
        {
            if (m_bUpdating)
                return;

            try
            {
                m_bUpdating = true;

                if (!comboBoxPluginList.UpdatePlugin())
                {
                    if (bOnlyIfChanged)
                        return;
                }

                ShowPluginControl(false);
                UpdateClipState();
                this.Update();
            }
            finally
            {
                m_bUpdating = false;
            }
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Plugin plugin = comboBoxPluginList.Plugin;
                IPluginManager pluginManager = PSSDK.PluginManager;

                pluginManager.CopyPlugin(plugin);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }

            UpdateClipState();
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            try
            {
                IPluginManager pluginManager = PSSDK.PluginManager;

                pluginManager.PastePlugin(comboBoxPluginList.PluginParent, comboBoxPluginList.Index);
                RefreshPlugin(false);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }

            UpdateClipState();
        }

        private void comboBoxPluginList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (InUpdate && !m_bUpdating)
                RefreshPlugin(true);
        }

        #endregion
    }

    class SimplePluginControl : XN
    {

        public SimplePluginControl()
            : base(PluginType.Value, new TypeStyles())
        {
        }
    }
}
