using System;
using System.Windows.Forms;
using A;

namespace GALNENIA.Providers.ASCII {
	/// <summary>
	/// Chooses the parts of a time and the separator between them.
	/// </summary>
	internal class ASCIITimeTypeComboBox : ComboBox {
		public void Fill() {
			Items.Clear();
			foreach (ASCIITimeType timeType in Enum.GetValues(typeof(ASCIITimeType))) {
				foreach (ASCIITimeSeparator separator in Enum.GetValues(typeof(ASCIITimeSeparator))) {
					string text = string.Format(ASCIIIntervalFormat.GetTimeTypeString(timeType), ASCIIIntervalFormat.GetTimeSeparatorString(separator));
					Items.Add(new TimeTypeItem(timeType, separator, text));
				}
			}
		}

		public void Value(ASCIITimeType timeType, ASCIITimeSeparator separator) {
			foreach (TimeTypeItem item in Items) {
				if (item.Value == timeType && item.TimeSeparator == separator) {
					SelectedItem = item;
				}
			}
		}

		public ASCIITimeType TimeType {
			get { return ((TimeTypeItem)SelectedItem).Value; }
		}

		public ASCIITimeSeparator TimeSeparator {
			get { return ((TimeTypeItem)SelectedItem).TimeSeparator; }
		}
	}
}
