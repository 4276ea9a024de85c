using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;

namespace CydaRo.Client.Controls
{
    /// <summary>
    /// Combo box cell choosing one of the inputs its owner allows.
    /// </summary>
    public class InputComboBoxCell : ComboBoxCell
    {
        //-====-====
        // Fields
        private IInputOwner m_owner;

        //-====-====-
        // Operators
        public InputComboBoxCell()
        {
        }
        public InputComboBoxCell(IInputOwner owner)
        {
            m_owner = owner;
        }

        //-====-====-
        // ComboBoxCell overrides
        public override IDropDownControl CreateDropDown()
        {
            return new CydaRo.Client.Utilities.InputListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
        }

        public override ObjectInstanceData CreateData()
        {
            return new InputCellData(this);
        }

        protected override bool OnLaunchDropDown()
        {
            InputCellData data = InputData;
            ComboBoxEditor editor = new ComboBoxEditor(this);
            SelectableTextValue value = editor.EditValue(Parent as System.IServiceProvider, data) as SelectableTextValue;
            IInput input = (value != null) ? value.Input as IInput : null;
            if (input != null && input != data.Input)
            {
                data.Input = input;
                Changed();
                return true;
            }
            return false;
        }

        //-====-====
        // Properties
        public InputCellData InputData
        {
            get
            {
                return Data as InputCellData;
            }
        }

        public IInputOwner Owner
        {
            get
            {
                return m_owner;
            }
            set
            {
                m_owner = value;
            }
        }
    }
}
