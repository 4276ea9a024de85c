using System;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// Tells of an object added to or removed from the object library.
	/// </summary>
	public class NamedObjectEventArgs : EventArgs
	{
		private NamedObject m_object;
		private object m_data;

		public NamedObjectEventArgs(NamedObject namedObject)
			: this(namedObject, null)
		{
		}

		public NamedObjectEventArgs(NamedObject namedObject, object data)
		{
			m_object = namedObject;
			m_data = data;
		}

		public NamedObject Object
		{
			get { return m_object; }
		}

		public object Data
		{
			get { return m_data; }
		}
	}
}
