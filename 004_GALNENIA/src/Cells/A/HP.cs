using System;
using System.Windows.Forms;
using Fx0 = System.Windows.Forms.DataFormats.Format;

using System.ComponentModel.Design.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.Client.Objects;
using GALNENIA.Cells.Basic.Forms;

namespace A
{
	public sealed class HP : ObjectItemList
	{
		public HP()
		{
            AddColumn(new TextColumn("I/O " + Resources.sName + "I/O ", CellStyle.SingleLine | CellStyle.AllowParse, 32));
			AddColumn(new InputTypeColumn(Resources.sInputType));
            AddColumn(new VariantColumn(Resources.sDefault, GridColumn.DefaultStyle | GridColumnStyle.PadWidth));

			RefreshGrid();
		}

        public TextCell         NameCell            { get { return GetCell(0) as TextCell;            } }
        public CheckboxCell     DefaultCheckboxCell { get { return GetCell(2) as CheckboxCell;        } }

        protected override ObjectItem NewItem()
        {
            return new InputRow(this);
        }

        private static DataFormats.Format InputFormat = DataFormats.GetFormat(typeof(Input).FullName);
        protected override DataFormats.Format ClipboardFormat { get { return InputFormat; } } 

        public override object CreateObject(object nextObject)
        {
            IInput objNext = nextObject as IInput;
            IInput input = Inputs.CreateObject(objNext);
            OnAddObject(input);
            return input;
        }

        public override void ForEachObject(System.Action<object> action)
        {
            InputManager inputs = this.Inputs;
            { 
                int nCount = inputs.ObjectCount;
                for (int nObject = 0; nObject < nCount; nObject++)
                {
                    IInput objInput = inputs.GetObject(nObject);
                    action(objInput);
                }
            }
        }

        public override object GetObject(int nObject)
        {
            return Inputs.GetObject(nObject);
        }

        public override int GetObjectIndex(object o)
        {
            IInput input = o as IInput;
            return Inputs.GetObjectIndex(input);
        }

        public override void InsertObject(object o, object nextObject)
        {
            IInput input = o as IInput;
            IInput objNext = nextObject as IInput;
            Inputs.InsertObject(input, objNext);
        }

        public override void MoveObject(object o, object nextObject)
        {
            IInput input = o as IInput;
            IInput objNext = nextObject as IInput;
            Inputs.MoveObject(input, objNext);
        }

        public override int ObjectCount
        {
            get
            {
                InputManager inputs = this.Inputs;
                return inputs.ObjectCount;
            }
        }
        public override void RemoveObject(object o)
        {
            IInput input = o as IInput;
            Inputs.RemoveObject(input);
        }

        public override void ReplaceObject(object oNew, object oOld)
        {
            IInput input = oNew as IInput;
            IInput objOld = oOld as IInput;
            Inputs.ReplaceObject(input, objOld);
        }

        public override void SetObjectEnabled(object o, bool bEnabled)
        {
            IInput input = o as IInput;
            Inputs.SetObjectEnabled(input, bEnabled);
        }

        public InputTypeCell   InputTypeCell { get { return GetCell(1) as InputTypeCell;  } }
        public InputManager    Inputs        { get { EvaluationObject eo = Object as EvaluationObject; return eo.GetInputManager(true);  } }
        public override string ObjectName    { get { return Input.ObjectTypeName; } }
        
        public PluginCell      DefaultCell   { get { return GetCell(2) as PluginCell;     } }
    }
}
