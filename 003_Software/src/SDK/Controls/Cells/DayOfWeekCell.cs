using System;
using System.Windows.Forms;

#pragma warning disable CS1591

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// A cell for picking the day of the week.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public class DayOfWeekCell : EnumCell<DayOfWeek>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DayOfWeekCell"/> class.
        /// </summary>
        public DayOfWeekCell()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DayOfWeekCell"/> class.
        /// </summary>
        public DayOfWeekCell(CellStyle style) : base(style)
        {
        }

        public override string FormatValue(DayOfWeek value)
        {
            return GetTypeString(value);
        }

        /// <summary>
        /// Translates the value of the <see cref="DayOfWeek"/> type to
        /// a localized string.
        /// </summary>
        /// <param name="type">The <see cref="DayOfWeek"/> value to translate.</param>
        /// <returns>A localized string containing the name of the day.</returns>
        public static string GetTypeString(DayOfWeek type)
        {
            return PSDateTime.GetDayOfWeekName(type);
        }

        /// <summary>
        /// Returns "Wednesday" as the maximum string for a day of week cell.
        /// </summary>
        public override string MaxDisplayText
        {
            get
            {
                return GetTypeString(DayOfWeek.Wednesday);
            }
        }

        public override bool Sortable => false;
    }
}
