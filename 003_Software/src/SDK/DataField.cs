using System;
using CydaRo.SDK.Links;

namespace CydaRo.SDK
{
	/// <summary>
	/// A field named by a data link or a ticker, ordered by that name.
	/// </summary>
	public class DataField : IComparable<DataField>
	{
		private string						m_fields;

		public DataField(IDataLink pFields)
		{
			m_fields = (pFields != null) ? pFields.Name : null;
		}

		public DataField(string sFields)
		{
			m_fields = sFields;
		}

		public string Fields
		{
			get
			{
				return m_fields;
			}
		}

		public virtual int CompareTo(DataField other)
		{
			return String.Compare(m_fields, (other != null) ? other.m_fields : null, StringComparison.OrdinalIgnoreCase);
		}
	}
}
