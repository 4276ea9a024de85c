namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK.Controls;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using CydaRo.Cells.Basic;

    internal class AQ : CellParentControlBase
    {
        private NamedObject namedObject;
        private IContainer components;

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool InUpdate
        {
            get
            {
                return base.InUpdate;
            }
            set
            {
                base.InUpdate = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public override NamedObject NamedObject
        {
            get
            {
                return namedObject;
            }
            set
            {
                namedObject = value;
            }
        }
        
        public override void RefreshItems()
        {
        }

        public AQ()
        {
            SuspendLayout();
            InitializeComponent();
            base.UseSize = Size;
            InUpdate = true;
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
            components = new Container();
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Margin = new System.Windows.Forms.Padding(0);
            Name = NQ.A(7415);
            Size = new System.Drawing.Size(0x1ad, 0x10f);
            ResumeLayout(false);
        }
    }
}
