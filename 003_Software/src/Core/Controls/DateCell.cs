/*
 * A combo-box-style cell that edits its date through the standard DateTimeEditor instead of a
 * drop-down control. The cell's data is a DateCellData, and only a changed date is written back
 * and reported through Changed.
 */
using System;

using System.ComponentModel.Design;

namespace CydaRo.SDK.Controls
{
    public class DateCell : ComboBoxCell
    {
        public DateCell()
        {
        }

        public DateCell(CellStyle style)
            : base(style)
        {
        }

        public DateCellData DateTimeData
        {
            get { return Data as DateCellData; }
        }

        public override ObjectInstanceData CreateData()
        {
            return new DateCellData();
        }

        public override IDropDownControl CreateDropDown()
        {
            return null;
        }

        protected override bool OnLaunchDropDown()
        {
            DateCellData data = DateTimeData;
            DateTime value = data.Date;
            DateTimeEditor dte = new DateTimeEditor();
            // Parent is passed as the service provider only if it implements IServiceProvider;
            // otherwise null is passed. The return value says whether the date changed: picking
            // the same date returns false and calls nothing.
            DateTime dt = (DateTime)dte.EditValue(Parent as IServiceProvider, value);

            if (value != dt)
            {
                data.Date = dt;
                Changed();
                return true;
            }
            return false;
        }
    }
}
