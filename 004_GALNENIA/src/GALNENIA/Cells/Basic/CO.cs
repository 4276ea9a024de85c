namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// Window data property form.
    /// </summary>
    internal class CO : PropertyListForm
    {
        public CO()
        {
            SuspendLayout();
            PropertyItem[] items = { new IntPropertyItem("Monitor", "Monitor", string.Empty, 0, Screen.AllScreens.Length - 1) };
            PropertyList.AddPropertyItems(items);
            ResumeLayout(true);
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WindowObject OH
        {
            get
            {
                return ParentObject as WindowObject;
            }
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }
                ParentObject = value;
            }
        }

        public override void EnableControls()
        {
            PropertyList.SetItemEnabled(0, ParentObject is WindowObject && Initialized);
        }
    }
}
