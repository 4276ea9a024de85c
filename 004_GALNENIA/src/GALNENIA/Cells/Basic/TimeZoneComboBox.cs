namespace A
{
    using CydaRo.Client.Objects;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Combo box of the system's time zones.
    /// </summary>
    internal class TimeZoneComboBox : ComboBox
    {
        public static TimeZoneCode[] AllTimeZones
        {
            get
            {
                List<TimeZoneCode> zones = new List<TimeZoneCode>();
                foreach (TimeZoneInfo info in TimeZoneInfo.GetSystemTimeZones())
                {
                    zones.Add(TimeZoneCode.Find(info.Id));
                }
                return zones.ToArray();
            }
        }

        public TimeZoneCode[] TimeZones
        {
            set
            {
                Items.Clear();
                Items.AddRange(value);
            }
        }

        public TimeZoneCode TimeZone
        {
            get
            {
                return SelectedItem as TimeZoneCode;
            }
            set
            {
                if (value != null && !Items.Contains(value))
                {
                    Items.Add(value);
                }
                SelectedItem = value;
            }
        }

        public bool HasTimeZone()
        {
            return SelectedItem is TimeZoneCode;
        }
    }
}
