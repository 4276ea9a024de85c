/*
 * Implements a combo cell whose value is an item of type T, plus a month picker built on it.
 * EnumCell creates EnumCellData<T> as its data, offers an EnumListBox<T> sized to the launching
 * cell, and on selection stores both the item's value and text when the value changed. MonthCell
 * formats values with PSDateTime.GetMonthName on the month's integer value.
 */
using System;
using System.Windows.Forms;

using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    public abstract class EnumCell<T> : ComboBoxCell
    {
        public abstract string FormatValue(T value);

        public EnumCell() : base()
        {
        }

        public EnumCell(CellStyle style) : base(style)
        {
        }

        public override ObjectInstanceData CreateData()
        {
            return new EnumCellData<T>(this);
        }

        public EnumCellData<T> EnumData
        {
            get
            {
                return Data as EnumCellData<T>;
            }
        }

        /// <summary>
        /// Hook for filtering items; the base allows every value.
        /// </summary>
        public virtual bool AllowItem(T value)
        {
            return true;
        }

        /// <summary>
        /// Sizes the list from _dropCellRect, which LaunchDropDown sets, so this must run after a
        /// launch.
        /// </summary>
        public override IDropDownControl CreateDropDown()
        {
            EnumCellData<T> enumData = EnumData;
            return new EnumListBox<T>(this, _dropCellRect.Width, _dropCellRect.Height);
        }

        /// <summary>
        /// Change is detected with Object.Equals on the values rather than on the text, and both
        /// the value and its text are written before Changed is reported.
        /// </summary>
        protected override bool OnLaunchDropDown()
        {
            EnumCellData<T> enumData = EnumData;
            ComboBoxEditor comboBoxEditor = new ComboBoxEditor(this);
            EnumItem<T> newItem = comboBoxEditor.EditValue(Parent as System.IServiceProvider, enumData) as EnumItem<T>;
            if (newItem != null && !Object.Equals(enumData.Value, newItem.Value))
            {
                enumData.Value = newItem.Value;
                enumData.Text = newItem.Text;
                Changed();
                return true;
            }
            return false;
        }
    }

    public class MonthCell : EnumCell<Month>
    {
        public MonthCell() : base()
        {
        }

        public MonthCell(CellStyle style) : base(style)
        {
        }

        #region Implementation of ICell stuff

        public override string FormatValue(Month value)
        {
            return MonthCell.GetTypeString(value);
        }

        public static string GetTypeString(Month type)
        {
            return PSDateTime.GetMonthName((int)type);
        }

        /// <summary>
        /// Uses the September name, not the current value, as the text GetMinWidth measures.
        /// </summary>
        public override string MaxDisplayText
        {
            get
            {
                return GetTypeString(Month.September);
            }
        }

        /// <summary>
        /// Turns off the sorting that ComboBoxCell enables.
        /// </summary>
        public override bool Sortable
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
