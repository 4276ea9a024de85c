namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Undo;
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // A user control class
    public class MarketSessionsForm : UserControl
    {
        private IContainer components;
        private EP sessionsControl;
        private TimeZoneComboBox timeZoneComboBox;
        private Label timeZoneLabel;
        private bool initialized;
        private IObjectEditParent editParent;
        private MarketObject marketObject;

        public MarketSessionsForm()
        {
            SuspendLayout();
            InitializeComponent();
            sessionsControl.SessionsChanged += new EventHandler(SessionsChanged);
            timeZoneComboBox.TimeZones = TimeZoneComboBox.AllTimeZones;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            timeZoneLabel = new Label();
            timeZoneComboBox = new TimeZoneComboBox();
            sessionsControl = new EP();
            SuspendLayout();
            timeZoneLabel.AutoSize = true;
            timeZoneLabel.Location = new Point(3, 11);
            timeZoneLabel.Name = NQ.A(7492);
            timeZoneLabel.Size = new Size(0x3d, 13);
            timeZoneLabel.TabIndex = 0;
            timeZoneLabel.Text = NQ.A(7519);
            timeZoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            timeZoneComboBox.Enabled = false;
            timeZoneComboBox.FormattingEnabled = true;
            timeZoneComboBox.Location = new Point(70, 7);
            timeZoneComboBox.Name = NQ.A(7540);
            timeZoneComboBox.Size = new Size(0x15c, 0x15);
            timeZoneComboBox.TabIndex = 1;
            timeZoneComboBox.SelectedValueChanged += new EventHandler(TimeZoneChanged);
            sessionsControl.AutoScroll = true;
            sessionsControl.Font = new Font(NQ.A(5114), 8.25f);
            sessionsControl.Location = new Point(0, 0x23);
            sessionsControl.Name = NQ.A(7567);
            sessionsControl.Size = new Size(420, 0xd1);
            sessionsControl.TabIndex = 2;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(timeZoneLabel);
            Controls.Add(timeZoneComboBox);
            Controls.Add(sessionsControl);
            Name = NQ.A(7596);
            Size = new Size(0x1a5, 0xf5);
            ResumeLayout(false);
            PerformLayout();
        }

        [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initialized
        {
            get
            {
                return initialized;
            }
            set
            {
                initialized = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore, Browsable(false)]
        public MarketObject MarketObject
        {
            get
            {
                return marketObject;
            }
            set
            {
                marketObject = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual IObjectEditParent EditParent
        {
            get
            {
                return editParent;
            }
            set
            {
                editParent = value;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (sessionsControl != null)
            {
                Rectangle clientRectangle = ClientRectangle;
                sessionsControl.Width = clientRectangle.Width;
                sessionsControl.Height = clientRectangle.Bottom - sessionsControl.Top;
            }
        }

        public void EnableControls()
        {
            bool flag = (MarketObject != null) && Initialized;
            timeZoneLabel.Enabled = flag;
            timeZoneComboBox.Enabled = flag;
            sessionsControl.Enabled = flag;
        }

        private void SessionsChanged(object sender, EventArgs e)
        {
            try
            {
                if (Initialized)
                {
                    bool flag = false;
                    IUndo undo = null;
                    try
                    {
                        undo = editParent.StartObjectUndo(Resources.sSessions, false, true);
                        marketObject.Sessions = sessionsControl.Sessions;
                        EnableControls();
                        flag = true;
                    }
                    finally
                    {
                        editParent.FinishObjectUndo(undo, flag, false, false, false);
                    }
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        private void TimeZoneChanged(object sender, EventArgs e)
        {
            try
            {
                if (Initialized && timeZoneComboBox.HasTimeZone())
                {
                    bool flag = false;
                    IUndo undo = null;
                    try
                    {
                        undo = editParent.StartObjectUndo(Resources.sTimeZone, false, true);
                        if (marketObject.ModifyTimeZone(timeZoneComboBox.TimeZone))
                        {
                            UpdateData(false);
                            flag = true;
                        }
                    }
                    finally
                    {
                        editParent.FinishObjectUndo(undo, flag, false, false, false);
                    }
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        public void ClearSessionSelection()
        {
            sessionsControl.ClearSelection();
        }

        public void UpdateData(bool bSave)
        {
            sessionsControl.ClearSelection();
            if ((MarketObject != null) && !bSave)
            {
                sessionsControl.Sessions = marketObject.Sessions;
                timeZoneComboBox.TimeZone = marketObject.TimeZone;
            }
            EnableControls();
        }
    }
}
