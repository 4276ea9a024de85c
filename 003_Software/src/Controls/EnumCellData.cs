/*
 * Combo-box cell data that holds one value of enum type T and keeps the displayed text in step
 * with it.
 */
namespace CydaRo.SDK.Controls
{
    using System;

    public class EnumCellData<T> : ComboBoxCellData
    {
        private T m_Value;

        public EnumCellData(EnumCell<T> cell) : base(cell)
        {
            // Starts at the enum value whose number is 0, even if T names no such member.
            this.m_Value = (T) Enum.ToObject(typeof(T), 0);
        }

        public T Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                this.m_Value = value;
                EnumCell<T> parent = base.Parent as EnumCell<T>;
                if (parent != null)
                {
                    // The text is refreshed only when the parent is an EnumCell<T>; otherwise it
                    // keeps its old value.
                    base.Text = parent.FormatValue(this.m_Value);
                }
            }
        }
    }
}
