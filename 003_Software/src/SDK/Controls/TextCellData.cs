using System;
using System.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Data of a text cell: the text, its colors and the size it last measured.
	/// </summary>
	public class TextCellData : CellInstanceData
	{
		private string m_text = string.Empty;
		private TextCellStyle m_style = TextCellStyle.None;
		private Color m_backColor = Color.Empty;
		private Color m_textColor = Color.Empty;
		private Size m_lastSize = Size.Empty;

		public TextCellData()
		{
		}

		public TextCellData(TextCellStyle style)
		{
			m_style = style;
		}

		public override int CompareTo(CellInstanceData other)
		{
			return string.Compare(DisplayText, (other != null) ? other.DisplayText : null, false);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			TextCellData data = o as TextCellData;
			if (data != null)
			{
				Text = data.m_text;
				m_style = data.m_style;
				m_backColor = data.m_backColor;
				m_textColor = data.m_textColor;
			}
		}

		private void SetStyle(TextCellStyle style, bool set)
		{
			if (set)
				m_style |= style;
			else
				m_style &= ~style;
		}

		public override string Text
		{
			get { return m_text; }
			set
			{
				string text = (value != null) ? value : string.Empty;
				if (NoLineBreaks)
					text = text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
				if (m_text != text)
				{
					m_text = text;
					m_lastSize = Size.Empty;
				}
			}
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		public Color TextColor
		{
			get { return m_textColor; }
			set { m_textColor = value; }
		}

		public bool Bold
		{
			get { return (m_style & TextCellStyle.Bold) != 0; }
			set
			{
				SetStyle(TextCellStyle.Bold, value);
				m_lastSize = Size.Empty;
			}
		}

		public bool NoLineBreaks
		{
			get { return (m_style & TextCellStyle.NoLineBreaks) != 0; }
			set { SetStyle(TextCellStyle.NoLineBreaks, value); }
		}

		public bool UseBackColor
		{
			get { return (m_style & TextCellStyle.UseBackColor) != 0 && (m_style & TextCellStyle.NoUseColors) == 0; }
			set { SetStyle(TextCellStyle.UseBackColor, value); }
		}

		public bool UseTextColor
		{
			get { return (m_style & TextCellStyle.UseTextColor) != 0 && (m_style & TextCellStyle.NoUseColors) == 0; }
			set { SetStyle(TextCellStyle.UseTextColor, value); }
		}

		public Size LastSize
		{
			get { return m_lastSize; }
			set { m_lastSize = value; }
		}

		public TextCellStyle Style
		{
			get { return m_style; }
			set { m_style = value; }
		}
	}
}
