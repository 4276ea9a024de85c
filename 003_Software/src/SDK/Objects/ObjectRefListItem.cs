using CydaRo.SDK.Links;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Describes the object an <see cref="ObjectRef"/> of an <see cref="ObjectRefList"/> refers to and how it is linked.
	/// </summary>
	public sealed class ObjectRefListItem
	{
		private ObjectType m_objectType;
		private TypeStyles m_typeStyles;
		private LinkResolution m_linkResolution;
		private int m_nIndex;

		public ObjectRefListItem(ObjectType objectType, TypeStyles typeStyles) : this(objectType, typeStyles, LinkResolution.None)
		{
		}

		public ObjectRefListItem(ObjectType objectType, TypeStyles typeStyles, LinkResolution linkResolution)
			: this(objectType, typeStyles, linkResolution, DataLink.DefaultIndex)
		{
		}

		public ObjectRefListItem(ObjectType objectType, TypeStyles typeStyles, LinkResolution linkResolution, int nIndex)
		{
			m_objectType = objectType;
			m_typeStyles = typeStyles;
			m_linkResolution = linkResolution;
			m_nIndex = nIndex;
		}

		public int Index
		{
			get { return m_nIndex; }
		}

		public LinkResolution LinkResolution
		{
			get { return m_linkResolution; }
		}

		public ObjectType ObjectType
		{
			get { return m_objectType; }
		}

		public TypeStyles TypeStyles
		{
			get { return m_typeStyles; }
		}
	}
}
