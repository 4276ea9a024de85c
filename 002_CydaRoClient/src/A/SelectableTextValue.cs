using System;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A text shown in a list together with the value it selects.
	/// </summary>
	public class SelectableTextValue : IComparable<SelectableTextValue>, IComparable
	{
		private string m_text;
		private object m_input;

		public SelectableTextValue(string sText, object input)
		{
			m_text = (sText != null) ? sText : string.Empty;
			m_input = input;
		}

		public int CompareTo(SelectableTextValue other)
		{
			return string.Compare(m_text, (other != null) ? other.m_text : null, StringComparison.CurrentCultureIgnoreCase);
		}

		public int CompareTo(object obj)
		{
			return CompareTo(obj as SelectableTextValue);
		}

		public override string ToString()
		{
			return m_text;
		}

		public string Text
		{
			get { return m_text; }
		}

		public object Input
		{
			get { return m_input; }
		}
	}

	/// <summary>
	/// A text shown in a list for a named object of the object library.
	/// </summary>
	public class FirstClassTextValue : SelectableTextValue
	{
		public FirstClassTextValue(string sText, NamedObject o)
			: base(sText, o)
		{
		}

		public NamedObject Object
		{
			get { return Input as NamedObject; }
		}
	}
}
