/*
 * Combo-box cell data holding a date that starts at DateTime.MinValue; setting Date also rewrites
 * the displayed Text as a short date.
 */
using System;
using CydaRo.SDK;
namespace CydaRo.SDK.Controls
{
	public class DateCellData : ComboBoxCellData
	{
		private DateTime date = DateTime.MinValue;
		public DateCellData()
		{
		}
		public DateTime Date
		{
			get
			{
				return this.date;
			}
			set
			{
				this.date = value;
				base.Text = PSDateTime.FormatShortDate(this.date);
			}
		}
	}
}
