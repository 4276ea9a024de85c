using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Display a form in a drop-down mode.
    /// </summary>
    public class DropDownForm : Form
    {
        private static DropDownForm     Active        = null;               // the active drop-down
        private Control                 m_control;      // controls dropDown
        private IContainer              components;     // designer variable

        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownForm"/> class.
        /// </summary>
        public DropDownForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownForm"/> class.
        /// </summary>
        public DropDownForm(Control dropDown)
        {
            SuspendLayout();
            Visible = false;

            InitializeComponent();

            m_control = dropDown;
            m_control.Location = new Point(0, 0);
            Controls.Add(m_control);

            if (m_control is IDropDownControl dd)
            {
                dd.Initialize();
                dd.Value = dd.DefaultValue;
            }

            ClientSize = m_control.Bounds.Size;
            m_control.Show();
            ResumeLayout(false);
        }

        /// <summary>
        /// Call to close the existing drop-down. If there is no drop-down
        /// active, nothing occurs.
        /// </summary>
        public static void CloseDropDown(Control parent)
        {
            if (Active != null)
            {
                Active.DoClose(DialogResult.Abort);
                Active = null;
            }
            parent.Focus();
        }

        /// <summary>
        /// Drops down the cell and waits for interaction. This
        /// method processes Windows messages until the drop-down
        /// is dismissed.
        /// </summary>
        public static void DropDownControl(Control parent, Control dropDown)
        {
            IWindowsFormsEditorService service = parent as IWindowsFormsEditorService;

            try
            {
                service.CloseDropDown();
                Active              = new DropDownForm(dropDown);
                Cell.PositionDropDown(Active);
                Rectangle r = Active.Bounds;

                if (!PSControl.MakeScreenVisible(parent, ref r))
                    return;

                Active.SetBounds(r.X, r.Y, r.Width, r.Height);
                Active.Visible = true;

                while (Active != null && !Active.IsDisposed && Active.Visible)
                    if (PSSDK.PumpMessage(null))
                        break;
            }

            catch (Exception x)
            {
                PSSDK.ShowError(x);
            }

            finally
            {
                service.CloseDropDown();
            }
        }

        /// <summary>
        /// Shows the drop-down.
        /// </summary>
        public static DialogResult ShowDropDown(Control parent, Form dialog)
        {
            Rectangle r = dialog.Bounds;

            if (!PSControl.MakeScreenVisible(parent, ref r))
                return DialogResult.Abort;

            dialog.SetBounds(r.X, r.Y, r.Width, r.Height);
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Get the controlling control.
        /// </summary>
        public Control Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Closes the drop-down and sends the final result to the caller.
        /// </summary>
        public void DoClose(DialogResult result)
        {
            Hide();

            if (m_control != null)
            {
                if (Controls.Contains(m_control))
                {
                    if (result == DialogResult.OK)
                    {
                        if (m_control is IDropDownControl dd)
                        {
                            dd.DefaultValue = dd.Value;
                        }
                    }

                    Controls.Remove(m_control);
                }

                m_control = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Handles OnLayout
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            UpdateSize();
        }

        /// <summary>
        /// Update the Form size based on the size of the control.
        /// </summary>
        public void UpdateSize()
        {
            if (m_control != null)
            {
                Size size = m_control.Bounds.Size;

                if (ClientSize != size)
                    ClientSize = size;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    DoClose(DialogResult.Cancel);
                    break;

                case Keys.Tab:
                case Keys.Return:
                    e.Handled = true;
                    DoClose(DialogResult.OK);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.SuspendLayout();

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CausesValidation = false;
            ClientSize = new Size(292, 266);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Name = "winDropDown";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyDown += new KeyEventHandler(OnKeyDown);
            ResumeLayout(false);
        }
    }
}
