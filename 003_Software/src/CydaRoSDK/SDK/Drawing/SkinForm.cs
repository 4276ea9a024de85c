using System;
using System.ComponentModel;
using System.Windows.Forms;

using SkinSoft.VisualStyler;

namespace CydaRo.SDK.Drawing
{
    public class SkinningForm : Form
    {
        private IContainer              components;
        private VisualStyler            m_visualStyler;
        private string                  m_sFileName         = string.Empty;

        public SkinningForm()
        {
            InitializeComponent();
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SkinningForm));
            m_visualStyler = new global::SkinSoft.VisualStyler.VisualStyler(this.components);
            ((global::System.ComponentModel.ISupportInitialize)(m_visualStyler)).BeginInit();
            this.SuspendLayout();
            // 
            // m_visualStyler
            // 
            m_visualStyler.CustomBackgroundPaint = true;
            m_visualStyler.HookVisualStyles = true;
            m_visualStyler.HostForm = this;
            m_visualStyler.License = ((global::SkinSoft.VisualStyler.Licensing.VisualStylerLicense)(resources.GetObject("m_visualStyler.License")));
            m_visualStyler.ShadowStyle = global::SkinSoft.VisualStyler.ShadowStyle.Windows2000;
            m_visualStyler.ShowMdiMenu = false;
            m_visualStyler.ToolStripStyle = global::SkinSoft.VisualStyler.ToolStripRenderStyle.VisualStyle;
            // 
            // winForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(115, 0);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "winForm";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "winForm";
            ((global::System.ComponentModel.ISupportInitialize)(m_visualStyler)).EndInit();
            this.ResumeLayout(false);

        }

        public string FileName
        {
            get { return m_sFileName; }

            set
            {
                try
                {
                    SetFileName(value);
                }
                catch (Exception x)
                {
                    PSSDK.ShowError(x);
                }
            }
        }

        public bool IsSkinning
        {
            get { return !DesignMode && !string.IsNullOrEmpty(m_sFileName); }
        }

        public VisualStyler VisualStyler
        {
            get { return m_visualStyler; }
        }

        private void SetFileName(string sFileName)
        {
            if (string.Compare(m_sFileName, sFileName, true) == 0)
                return;

            try
            {
                m_visualStyler.BeginUpdate();

                if (!string.IsNullOrEmpty(sFileName))
                {
                    m_visualStyler.LoadVisualStyle(sFileName);
                    VisualStyler.RestoreApplicationSkin();
                }
                else
                {
                    VisualStyler.RemoveApplicationSkin();
                }

                m_sFileName = sFileName;
            }
            finally
            {
                m_visualStyler.EndUpdate();
            }
        }
    }
}
