using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace A
{
    internal class MP : X
    {
        private YN overviewControl;
        private PO propertiesForm;
        private KP behaviorForm;
        private RP tagsForm;
        private BO displayForm;
        private XP errorForm;
        private VN nnfForm;
        private BQ fileForm;
        private JO weightsForm;

        public MP(System.Windows.Forms.Control control)
            : base(control)
        {
            overviewControl = new YN();

            overviewControl.Location = new System.Drawing.Point(0, 0);
            overviewControl.Margin = new System.Windows.Forms.Padding(0);
            overviewControl.Name = "overviewControl";
            overviewControl.Size = new System.Drawing.Size(304, 50);
            overviewControl.Visible = false;

            A(overviewControl);

            propertiesForm = new PO();

            propertiesForm.Location = new System.Drawing.Point(0, 0);
            propertiesForm.Margin = new System.Windows.Forms.Padding(0);
            propertiesForm.Name = "propertiesForm";
            propertiesForm.Size = new System.Drawing.Size(303, 50);
            propertiesForm.Visible = false;

            A(propertiesForm);

            behaviorForm = new KP();

            behaviorForm.Location = new System.Drawing.Point(0, 0);
            behaviorForm.Margin = new System.Windows.Forms.Padding(0);
            behaviorForm.Name = "behaviorForm";
            behaviorForm.Size = new System.Drawing.Size(303, 50);
            behaviorForm.Visible = false;

            A(behaviorForm);

            tagsForm = new RP();

            tagsForm.Location = new System.Drawing.Point(0, 0);
            tagsForm.Margin = new System.Windows.Forms.Padding(0);
            tagsForm.Name = "tagsForm";
            tagsForm.Size = new System.Drawing.Size(303, 50);
            tagsForm.Visible = false;

            A(tagsForm);

            displayForm = new BO();

            displayForm.Location = new System.Drawing.Point(0, 0);
            displayForm.Margin = new System.Windows.Forms.Padding(0);
            displayForm.Name = "displayForm";
            displayForm.Size = new System.Drawing.Size(303, 50);
            displayForm.Visible = false;

            A(displayForm);

            errorForm = new XP();

            errorForm.Location = new System.Drawing.Point(0, 0);
            errorForm.Margin = new System.Windows.Forms.Padding(0);
            errorForm.Name = "errorForm";
            errorForm.Size = new System.Drawing.Size(303, 50);
            errorForm.Visible = false;

            A(errorForm);

            nnfForm = new VN();

            nnfForm.Location = new System.Drawing.Point(0, 0);
            nnfForm.Margin = new System.Windows.Forms.Padding(0);
            nnfForm.Name = "nnfForm";
            nnfForm.Size = new System.Drawing.Size(303, 50);
            nnfForm.Visible = false;

            A(nnfForm);

            fileForm = new BQ();

            fileForm.Location = new System.Drawing.Point(0, 0);
            fileForm.Margin = new System.Windows.Forms.Padding(0);
            fileForm.Name = "fileForm";
            fileForm.Size = new System.Drawing.Size(303, 50);
            fileForm.Visible = false;

            A(fileForm);

            weightsForm = new JO();

            weightsForm.Location = new System.Drawing.Point(0, 0);
            weightsForm.Margin = new System.Windows.Forms.Padding(0);
            weightsForm.Name = "weightsForm";
            weightsForm.Size = new System.Drawing.Size(303, 50);
            weightsForm.Visible = false;

            A(weightsForm);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public UN CurrentEditor
        {
            get { return base.A as UN; }
            set { base.A = value; }
        }
        
        public YN OverviewControl
        {
            get { return overviewControl; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [XmlIgnore]
        public CydaRo.SDK.Objects.IObjectEditParent ParentObject
        {
            get { return nnfForm.ZC; }
            set
            {
                overviewControl.ZC = value;

                propertiesForm.ZC = value;

                behaviorForm.ZC = value;

                tagsForm.ZC = value;

                displayForm.ZC = value;

                errorForm.ZC = value;

                nnfForm.ZC = value;

                fileForm.ZC = value;

                weightsForm.ZC = value;
            }
        }

        public PO PropertiesForm
        {
            get
            {
                return this.propertiesForm;
            }
        }

        public KP BehaviorForm
        {
            get
            {
                return this.behaviorForm;
            }
        }

        public RP TagsForm
        {
            get
            {
                return this.tagsForm;
            }
        }

        public BO DisplayForm
        {
            get
            {
                return this.displayForm;
            }
        }

        public XP ErrorForm
        {
            get
            {
                return this.errorForm;
            }
        }

        public VN NnfForm
        {
            get
            {
                return this.nnfForm;
            }
        }

        public BQ FileForm
        {
            get
            {
                return this.fileForm;
            }
        }

        public JO WeightsForm
        {
            get
            {
                return this.weightsForm;
            }
        }

        public void UpdateCurrentEditor()
        {
            UN subObject = CurrentEditor;
            if (subObject != null)
            {
                subObject.NG();
            }
        }

        public UN AssociateEditGrid(NamedObject no, bool bForce)
        {
            UN subObject = null;

            if (no != null && !no.Group)
            {
                switch (no.ObjectType)
                {
                    case ObjectType.ScreenItem:
                        subObject = overviewControl;
                        break;
                    case ObjectType.FormatScreenItem:
                        subObject = propertiesForm;
                        break;
                    case ObjectType.EvaluationScreenItem:
                        subObject = behaviorForm;
                        break;
                    case ObjectType.HeaderScreenItem:
                        subObject = tagsForm;
                        break;
                    case ObjectType.GraphicsScreenItem:
                        subObject = displayForm;
                        break;
                    case ObjectType.ConditionScreenItem:
                        subObject = errorForm;
                        break;
                    case ObjectType.FunctionScreenItem:
                        subObject = nnfForm;
                        break;
                    case ObjectType.PlotDataScreenItem:
                        subObject = fileForm;
                        break;
                    case ObjectType.SummaryScreenItem:
                        subObject = weightsForm;
                        break;
                    default:
                        subObject = null;
                        break;
                }

                if (subObject != null)
                {
                    if (bForce || CurrentEditor != subObject || subObject.JG != no)
                    {
                        subObject.IG = true;
                        subObject.JG = no;
                    }
                }
            }

            return subObject;
        }

        internal void UpdateClipState()
        {
            UN subObject = CurrentEditor;
            if (null != subObject) 
            {
                subObject.UpdateClipState();
            }
        }
    }
}
