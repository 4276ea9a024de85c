using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Controls
{
    public class InputCellData : ComboBoxCellData
    {
        //-====-====
        // Fields
        IInput                  m_input;

        //-====-====-
        // Operators
        public InputCellData()
        {
        }
        public InputCellData(InputComboBoxCell cell) : base(cell)
        {
        }

        //-====-====
        // Properties
        public IInput Input
        {
            get
            {
                return m_input;
            }
            set
            {
                // Text is kept in step with the input, so the cell shows its name; a null input
                // shows an empty cell.
                m_input = value;
                if (m_input != null)
                {
                    Text = m_input.InputName;
                }
                else
                {
                    Text = string.Empty;
                }
            }
        }
    }
}
