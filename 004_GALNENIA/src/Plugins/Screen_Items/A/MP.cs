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
using CydaRo.Cells.Basic;
using GALNENIA.Cells.Basic.SignalItems;

namespace A
{
    internal class MP : X
    {
        private YN overviewControl;
        private MarketEditor propertiesForm;
        private KP behaviorForm;
        private DSignalItemForm tagsForm;
        private SignalEditor displayForm;
        private SymbolListEditor errorForm;
        private CellItemParentControlBase nnfForm;
        private WindowEditor fileForm;
        private WorkspaceEditor weightsForm;

        public MP(System.Windows.Forms.Control control)
            : base(control)
        {
            overviewControl = new YN();

            overviewControl.Location = new System.Drawing.Point(0, 0);
            overviewControl.Margin = new System.Windows.Forms.Padding(0);
            overviewControl.Name = "overviewControl";
            overviewControl.Size = new System.Drawing.Size(304, 50);
            overviewControl.Visible = false;

            AddPage(overviewControl);

            propertiesForm = new MarketEditor();

            propertiesForm.Location = new System.Drawing.Point(0, 0);
            propertiesForm.Margin = new System.Windows.Forms.Padding(0);
            propertiesForm.Name = "propertiesForm";
            propertiesForm.Size = new System.Drawing.Size(303, 50);
            propertiesForm.Visible = false;

            AddPage(propertiesForm);

            behaviorForm = new KP();

            behaviorForm.Location = new System.Drawing.Point(0, 0);
            behaviorForm.Margin = new System.Windows.Forms.Padding(0);
            behaviorForm.Name = "behaviorForm";
            behaviorForm.Size = new System.Drawing.Size(303, 50);
            behaviorForm.Visible = false;

            AddPage(behaviorForm);

            tagsForm = new DSignalItemForm();

            tagsForm.Location = new System.Drawing.Point(0, 0);
            tagsForm.Margin = new System.Windows.Forms.Padding(0);
            tagsForm.Name = "tagsForm";
            tagsForm.Size = new System.Drawing.Size(303, 50);
            tagsForm.Visible = false;

            AddPage(tagsForm);

            displayForm = new SignalEditor();

            displayForm.Location = new System.Drawing.Point(0, 0);
            displayForm.Margin = new System.Windows.Forms.Padding(0);
            displayForm.Name = "displayForm";
            displayForm.Size = new System.Drawing.Size(303, 50);
            displayForm.Visible = false;

            AddPage(displayForm);

            errorForm = new SymbolListEditor();

            errorForm.Location = new System.Drawing.Point(0, 0);
            errorForm.Margin = new System.Windows.Forms.Padding(0);
            errorForm.Name = "errorForm";
            errorForm.Size = new System.Drawing.Size(303, 50);
            errorForm.Visible = false;

            AddPage(errorForm);

            nnfForm = new CellItemParentControlBase();

            nnfForm.Location = new System.Drawing.Point(0, 0);
            nnfForm.Margin = new System.Windows.Forms.Padding(0);
            nnfForm.Name = "nnfForm";
            nnfForm.Size = new System.Drawing.Size(303, 50);
            nnfForm.Visible = false;

            AddPage(nnfForm);

            fileForm = new WindowEditor();

            fileForm.Location = new System.Drawing.Point(0, 0);
            fileForm.Margin = new System.Windows.Forms.Padding(0);
            fileForm.Name = "fileForm";
            fileForm.Size = new System.Drawing.Size(303, 50);
            fileForm.Visible = false;

            AddPage(fileForm);

            weightsForm = new WorkspaceEditor();

            weightsForm.Location = new System.Drawing.Point(0, 0);
            weightsForm.Margin = new System.Windows.Forms.Padding(0);
            weightsForm.Name = "weightsForm";
            weightsForm.Size = new System.Drawing.Size(303, 50);
            weightsForm.Visible = false;

            AddPage(weightsForm);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public CellParentControlBase CurrentEditor
        {
            get { return base.Page as CellParentControlBase; }
            set { base.Page = value; }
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
            get { return nnfForm.EditObject; }
            set
            {
                overviewControl.EditObject = value;

                propertiesForm.EditObject = value;

                behaviorForm.EditObject = value;

                tagsForm.EditObject = value;

                displayForm.EditObject = value;

                errorForm.EditObject = value;

                nnfForm.EditObject = value;

                fileForm.EditObject = value;

                weightsForm.EditObject = value;
            }
        }

        public MarketEditor PropertiesForm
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

        public DSignalItemForm TagsForm
        {
            get
            {
                return this.tagsForm;
            }
        }

        public SignalEditor DisplayForm
        {
            get
            {
                return this.displayForm;
            }
        }

        public SymbolListEditor ErrorForm
        {
            get
            {
                return this.errorForm;
            }
        }

        public CellItemParentControlBase NnfForm
        {
            get
            {
                return this.nnfForm;
            }
        }

        public WindowEditor FileForm
        {
            get
            {
                return this.fileForm;
            }
        }

        public WorkspaceEditor WeightsForm
        {
            get
            {
                return this.weightsForm;
            }
        }

        public void UpdateCurrentEditor()
        {
            CellParentControlBase subObject = CurrentEditor;
            if (subObject != null)
            {
                subObject.RefreshItems();
            }
        }

        public CellParentControlBase AssociateEditGrid(NamedObject no, bool bForce)
        {
            CellParentControlBase subObject = null;

            if (no != null && !no.Group)
            {
                switch (no.ObjectType)
                {
                    case ObjectType.Cell:
                        subObject = overviewControl;
                        break;
                    case ObjectType.Market:
                        subObject = propertiesForm;
                        break;
                    case ObjectType.Provider:
                        subObject = behaviorForm;
                        break;
                    case ObjectType.Screen:
                        subObject = tagsForm;
                        break;
                    case ObjectType.Signal:
                        subObject = displayForm;
                        break;
                    case ObjectType.SymbolList:
                        subObject = errorForm;
                        break;
                    case ObjectType.Value:
                        subObject = nnfForm;
                        break;
                    case ObjectType.Window:
                        subObject = fileForm;
                        break;
                    case ObjectType.Workspace:
                        subObject = weightsForm;
                        break;
                    default:
                        subObject = null;
                        break;
                }

                if (subObject != null)
                {
                    if (bForce || CurrentEditor != subObject || subObject.NamedObject != no)
                    {
                        subObject.InUpdate = true;
                        subObject.NamedObject = no;
                    }
                }
            }

            return subObject;
        }

        internal void UpdateClipState()
        {
            CellParentControlBase subObject = CurrentEditor;
            if (null != subObject) 
            {
                subObject.UpdateClipState();
            }
        }
    }
}
