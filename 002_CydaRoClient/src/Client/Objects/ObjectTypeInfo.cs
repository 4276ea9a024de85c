using System;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// An object type registered in the object library: its name, class and images.
	/// </summary>
	public sealed class ObjectTypeInfo : IDisposable
	{
		private ObjectType m_objectType;
		private string m_sName;
		private Type m_type;
		private ObjectImage m_image;
		private ObjectImage m_groupImage;

		public ObjectTypeInfo(ObjectType objectType, string name, Type type, ObjectImage image, ObjectImage groupImage)
		{
			m_objectType = objectType;
			m_sName = name;
			m_type = type;
			m_image = image;
			m_groupImage = groupImage;
		}

		public void Dispose()
		{
			m_type = null;
			m_sName = null;
		}

		public ObjectType ObjectType
		{
			get { return m_objectType; }
		}

		public string Name
		{
			get { return m_sName; }
		}

		public Type Type
		{
			get { return m_type; }
		}

		public ObjectImage ImageIndex
		{
			get { return m_image; }
		}

		public ObjectImage GroupImageIndex
		{
			get { return m_groupImage; }
		}
	}
}
