using System;
using System.Xml.Serialization;
using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// A reference by nested name to a named object of the object library.
	/// </summary>
	[Serializable]
	public class ObjectRef
	{
		#region Member Variables

		private ObjectType m_objectType = ObjectType.MaxType;
		private TypeStyles m_typeStyles = TypeStyles.Full;
		private string m_sNestedName = string.Empty;
		private bool m_bInitialized;
		private bool m_bUnused;

		[NonSerialized]
		private INamedObject m_object;

		#endregion

		#region Construction

		public ObjectRef()
		{
		}

		public ObjectRef(ObjectType objectType)
		{
			m_objectType = objectType;
		}

		public ObjectRef(ObjectRef objectRef)
		{
			Copy(objectRef);
		}

		#endregion

		#region Methods

		public void Clear(ObjectType objectType, TypeStyles typeStyles)
		{
			m_objectType = objectType;
			m_typeStyles = typeStyles;
			m_sNestedName = string.Empty;
			m_object = null;
			m_bUnused = false;
		}

		public void Copy(ObjectRef objectRef)
		{
			m_objectType = objectRef.m_objectType;
			m_typeStyles = objectRef.m_typeStyles;
			m_sNestedName = objectRef.m_sNestedName;
			m_object = objectRef.m_object;
			m_bInitialized = objectRef.m_bInitialized;
			m_bUnused = objectRef.m_bUnused;
		}

		public bool Evaluate(Evaluation evaluation)
		{
			IEvaluator evaluator = GetObject(false) as IEvaluator;
			return (evaluator != null) && evaluator.Evaluate(evaluation);
		}

		// resolves the object from the object library by its nested name; bForceNew drops the one resolved before
		public INamedObject GetObject(bool bForceNew)
		{
			if (bForceNew || m_object == null)
			{
				m_object = null;
				IObjectLibrary objectLibrary = PSSDK.ObjectLibrary;
				if (objectLibrary != null && !string.IsNullOrEmpty(m_sNestedName))
					m_object = objectLibrary.GetObject(m_objectType, m_sNestedName);
			}
			return m_object;
		}

		public void GetUsage(Usage usage)
		{
			IEvaluator evaluator = GetObject(false) as IEvaluator;
			if (evaluator != null)
				evaluator.GetUsage(usage);
		}

		public bool IsObjectUsed(object o, bool bActiveOnly)
		{
			if (bActiveOnly && m_bUnused)
				return false;

			INamedObject namedObject = GetObject(false);
			if (namedObject == null)
				return false;

			return object.ReferenceEquals(namedObject, o) || namedObject.IsObjectUsed(o, bActiveOnly);
		}

		#endregion

		#region Properties

		public bool Initialized
		{
			get { return m_bInitialized; }
			set { m_bInitialized = value; }
		}

		public string Name
		{
			get { return (m_object != null) ? m_object.Name : m_sNestedName; }
		}

		public string NestedName
		{
			get { return m_sNestedName; }
			set
			{
				m_sNestedName = (value != null) ? value : string.Empty;
				m_object = null;
			}
		}

		[XmlIgnore]
		public INamedObject Object
		{
			get { return m_object; }
			set
			{
				m_object = value;
				m_sNestedName = (value != null) ? value.NestedName : string.Empty;
			}
		}

		public ObjectType ObjectType
		{
			get { return m_objectType; }
			set { m_objectType = value; }
		}

		public TypeStyles TypeStyles
		{
			get { return m_typeStyles; }
			set { m_typeStyles = value; }
		}

		// the object is not used while a data link supplies it
		public bool Unused
		{
			get { return m_bUnused; }
			set { m_bUnused = value; }
		}

		#endregion
	}
}
