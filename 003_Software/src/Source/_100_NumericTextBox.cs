/*
 * A text box that filters keystrokes to numbers and keeps a clamped numeric value alongside its
 * text. OnKeyDown classifies each key, and OnKeyPress then drops the typed character when that key
 * was not allowed. Reading Value reparses the text, clamps it to [Minimum, Maximum], and rewrites
 * the text in its normal form.
 */
namespace CydaRo.SDK.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	// NumericTextBox is a text box accepting only numeric input, derived from
	// class PSTextBox, which includes clipboard support. 
	//
	public class NumericTextBox : PSTextBox
	{
		[NonSerialized]
		private bool m_bValidInput = true;
		private bool m_bAllowNegative;
		private bool m_bAllowReal;
		private double m_doubleValue;
		private double m_maximum = double.MaxValue;
		private double m_minimum = double.MinValue;

		public NumericTextBox()
		{
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			this.m_bValidInput = true;
			bool isDigit = (((e.KeyCode >= Keys.D0)
				&& (e.KeyCode <= Keys.D9))
				|| ((e.KeyCode >= Keys.NumPad0)
				&& (e.KeyCode <= Keys.NumPad9)));
			bool isEditKey = (((e.KeyCode == Keys.Back)
				|| (e.KeyCode == Keys.Delete))
				|| (((e.KeyCode == Keys.Left)
				|| (e.KeyCode == Keys.Right))
				|| ((e.KeyCode == Keys.Home)
				|| (e.KeyCode == Keys.End))));
			if (!isDigit && !isEditKey)
			{
				// Period and the plus key are allowed only with AllowReal, and minus only with
				// AllowNegative; every other non-digit, non-edit key is rejected.
				if ((e.KeyCode == Keys.OemPeriod) || (e.KeyCode == Keys.Oemplus))
				{
					this.m_bValidInput = this.m_bAllowReal;
				}
				else if (e.KeyCode == Keys.OemMinus)
				{
					this.m_bValidInput = this.m_bAllowNegative;
				}
				else
				{
					this.m_bValidInput = false;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!this.m_bValidInput)
			{
				e.Handled = true;
			}
		}

		public bool AllowNegative
		{
			get
			{
				return this.m_bAllowNegative;
			}
			set
			{
				this.m_bAllowNegative = value;
			}
		}

		public bool AllowReal
		{
			get
			{
				return this.m_bAllowReal;
			}
			set
			{
				this.m_bAllowReal = value;
			}
		}

		[Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int IntValue
		{
			get
			{
				double num = this.Value;
				if (!double.IsNaN(num))
				{
					// Convert.ToInt32 rounds to the nearest integer with halves to even, so 2.5
					// gives 2 and 3.5 gives 4; values beyond the int range throw
					// OverflowException.
					return Convert.ToInt32(num);
				}
				return 0;
			}
			set
			{
				this.Value = Convert.ToDouble(value);
			}
		}

		public double Maximum
		{
			get
			{
				return this.m_maximum;
			}
			set
			{
				this.m_maximum = value;
			}
		}

		public double Minimum
		{
			get
			{
				return this.m_minimum;
			}
			set
			{
				this.m_minimum = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public uint UIntValue
		{
			get
			{
				double num = this.Value;
				if (!double.IsNaN(num))
				{
					return Convert.ToUInt32(num);
				}
				return 0;
			}
			set
			{
				this.Value = Convert.ToDouble(value);
			}
		}

		public double Value
		{
			get
			{
				// Text is reparsed only while the box is visible; a hidden box returns the last
				// stored value.
				if (this.Visible)
				{
					double num;
					if (!double.TryParse(this.Text, out num))
					{
						// NaN makes the setter keep the previous value, so unparseable text snaps
						// back to it.
						num = double.NaN;
					}
					this.Value = num;
				}
				return this.m_doubleValue;
			}
			set
			{
				double x = value;
				if (double.IsNaN(x))
				{
					x = this.m_doubleValue;
				}
				// Example: Minimum 0, Maximum 10 and text "15" store 10 and show "10".
				if (x < this.m_minimum)
				{
					x = this.m_minimum;
				}
				else if (x > this.m_maximum)
				{
					x = this.m_maximum;
				}
				this.m_doubleValue = x;
				string str = string.Empty;
				if (this.m_bAllowReal)
				{
					str = x.ToString();
				}
				else
				{
					// Without AllowReal, the text shows the value truncated toward zero while the
					// stored double keeps its fraction: 3.7 shows "3".
					str = ((int)x).ToString();
				}
				// Text is assigned only when it differs, so matching text is left as it is.
				if (string.Compare(this.Text, str, false) != 0)
				{
					this.Text = str;
				}
			}
		}
	}
}
