/*
 * Pairs a value of type T with the text shown for it in a combo box.
 */
using System;

namespace CydaRo.SDK.Controls
{
    public class EnumItem<T> : ComboBoxItem, IComparable<EnumItem<T>>
    {
        private T _value;

        public EnumItem(T value, string sText)
            : base(sText)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
        }

        #region IComparable<EnumItem<T>> Members

        public int CompareTo(EnumItem<T> other)
        {
            // Compares only the text, case-sensitively, as the inherited comparison does. Two
            // items with equal text compare as 0 whatever their values.
            return string.Compare(Text, other.Text, false);
        }

        #endregion
    }
}
