namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK.Controls;
    using System.ComponentModel;
    using System.Xml.Serialization;

    internal class AQ : UN
    {
        private NamedObject namedObject;
        private IContainer components;

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IG
        {
            get
            {
                return base.IG;
            }
            set
            {
                base.IG = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public override NamedObject JG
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
        
        public override void NG()
        {
        }

        public AQ()
        {
            SuspendLayout();
            InitializeComponent();
            base.OH = Size;
            IG = true;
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
