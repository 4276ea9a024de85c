using System;
using System.Windows.Forms;
using A;

namespace GALNENIA.Providers.ASCII {
	/// <summary>
	/// Chooses the order of a date and the separator between its parts.
	/// </summary>
	internal class ASCIIDateTypeComboBox : ComboBox {
		public void Fill() {
			Items.Clear();
			foreach (ASCIIDateType dateType in Enum.GetValues(typeof(ASCIIDateType))) {
				foreach (ASCIIDateSeparator separator in Enum.GetValues(typeof(ASCIIDateSeparator))) {
					string text = string.Format(ASCIIIntervalFormat.GetDateTypeString(dateType), ASCIIIntervalFormat.GetDateSeparatorString(separator));
					Items.Add(new DateTypeItem(dateType, separator, text));
				}
			}
		}

		public void Value(ASCIIDateType dateType, ASCIIDateSeparator separator) {
			foreach (DateTypeItem item in Items) {
				if (item.Value == dateType && item.DateSeparator == separator) {
					SelectedItem = item;
				}
			}
		}

		public ASCIIDateType DateType {
			get { return ((DateTypeItem)SelectedItem).Value; }
		}

		public ASCIIDateSeparator DateSeparator {
			get { return ((DateTypeItem)SelectedItem).DateSeparator; }
		}
	}
}
