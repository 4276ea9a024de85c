/*
 * Holds a numeric cell value as a double, along with Minimum, Maximum, AllowNegative and AllowReal
 * settings, and supplies its display text and sort order.
 */
using System;

namespace CydaRo.SDK.Controls
{
    public class NumericCellData : CellInstanceData
    {
        bool pbAllowNegative;
        bool pbAllowReal;
        /// <summary>
        /// The limits default to the full double range and the value defaults to NaN, which marks a
        /// cell that has no value yet. The setters store values as given; nothing here clamps Value
        /// to Minimum and Maximum or checks the flags.
        /// </summary>
        double pdMax = double.MaxValue;
        double pdMin = double.MinValue;
        double pdValue = double.NaN;

        public NumericCellData()
        {
        }

        public bool AllowNegative
        {
            get
            {
                return pbAllowNegative;
            }

            set
            {
                pbAllowNegative = value;
            }
        }

        public bool AllowReal
        {
            get
            {
                return pbAllowReal;
            }

            set
            {
                pbAllowReal = value;
            }
        }

        public override string DisplayText
        {
            get
            {
                // Formats with the current culture, so an unset cell shows the NaN symbol rather
                // than a blank.
                return pdValue.ToString();
            }
        }

        public double Maximum
        {
            get
            {
                return pdMax;
            }

            set
            {
                pdMax = value;
            }
        }

        public double Minimum
        {
            get
            {
                return pdMin;
            }

            set
            {
                pdMin = value;
            }
        }

        public double Value
        {
            get
            {
                return pdValue;
            }

            set
            {
                pdValue = value;
            }
        }

        public override int CompareTo(CellInstanceData other)
        {
            NumericCellData ncd = other as NumericCellData;
            // double.CompareTo orders NaN before every number, so unset cells sort first. For
            // example, the order is NaN, -1.5, 3.
            return pdValue.CompareTo(ncd.pdValue);
        }
    }
}
