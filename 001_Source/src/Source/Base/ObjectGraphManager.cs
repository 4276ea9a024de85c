using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace App.Interop
{
	/// <summary>
	/// Tracks the objects of a graph by their ids, together with the deferred fixups and the
	/// serialization callbacks of their types.
	/// </summary>
	internal sealed class ObjectGraphManager
	{
		/// <summary>
		/// The id of the first object registered since the last reset.
		/// </summary>
		long currentId;

		/// <summary>
		/// NextId is the counter for objectId's assigned by this instance.
		/// </summary>
		long nextId = 1;

		StreamingContext m_context = new StreamingContext();                    //The context from the formatter
		Dictionary<long, object> m_objects = new Dictionary<long, object>();    //The registered objects

		//Used for callbacks to the serialization methods
		Dictionary<int, CallbackSet> m_registeredTypes = new Dictionary<int, CallbackSet>();

		//Used for the fixups
		Stack<FixupBase> m_fixupQueue = new Stack<FixupBase>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectGraphManager"/> class.
		/// </summary>
		public ObjectGraphManager()
		{
		}

		/// <summary>
		/// Does a callback on serializing.
		/// </summary>
		/// <param name="obj">The object being serialized.</param>
		/// <param name="type">The type of the object being serialized.</param>
		public void InvokeOnSerializing(Object obj, Type type)
		{
			CallbackSet cache = Register(type);
			if (cache.OnSerializing != null)
			{
				MethodInfo method = cache.OnSerializing;
				object[] args = new object[1];
				args[0] = m_context;
				method.Invoke(obj, args);
			}
		}

		/// <summary>
		/// Does a callback on serialized.
		/// </summary>
		/// <param name="obj">The object being serialized.</param>
		/// <param name="type">The type of the object being serialized.</param>
		public void InvokeOnSerialized(Object obj, Type type)
		{
			CallbackSet cache = Register(type);
			if (cache.OnSerialized != null)
			{
				MethodInfo method = cache.OnSerialized;
				object[] args = new object[1];
				args[0] = m_context;
				method.Invoke(obj, args);
			}
		}

		//Does a callback on deserializing.
		public void InvokeOnDeserializing(Object obj, Type type)
		{
			CallbackSet cache = Register(type);
			if (cache.OnDeserializing != null)
			{
				MethodInfo method = cache.OnDeserializing;
				object[] args = new object[1];
				args[0] = m_context;
				method.Invoke(obj, args);
			}
		}

		//Does a callback on deserialized.
		public void InvokeOnDeserialized(Object obj, Type type)
		{
			CallbackSet cache = Register(type);
			if (cache.OnDeserialized != null)
			{
				MethodInfo method = cache.OnDeserialized;
				object[] args = new object[1];
				args[0] = m_context;
				method.Invoke(obj, args);
			}
		}

		/// <summary>
		/// Calls OnDeserialization on every registered object that implements
		/// <see cref="System.Runtime.Serialization.IDeserializationCallback"/>.
		/// </summary>
		public void FireDeserializationEvents()
		{
			foreach (object obj in m_objects.Values)
			{
				if (obj is IDeserializationCallback)
				{
					((IDeserializationCallback)obj).OnDeserialization(this);
				}
			}
		}

		/// <summary>
		/// Performs the queued fixups.
		/// </summary>
		public void ResolveFixups()
		{
			while (m_fixupQueue.Count > 0)
			{
				FixupBase fixup = m_fixupQueue.Pop();
				if (fixup is MemberFixup)
				{
					this.PerformsFieldFixup((MemberFixup)fixup);
				}
				else if (fixup is ArrayFixup)
				{
					this.PerformsArrayFixup((ArrayFixup)fixup);
				}
				else
				{
					this.PerformsArrayFixupItem((ListFixup)fixup);
				}
			}
		}

		/// <summary>
		/// Performs the actual fixup of the field.
		/// </summary>
		/// <param name="fixup">The fixup to perform.</param>
		/// <exception cref="FormatterException">Thrown if the member is neither a field nor a property.</exception>
		private void PerformsFieldFixup(MemberFixup fixup)
		{
			//Resolve the referenced object
			IObjectReference reference = (IObjectReference)m_objects[fixup.ReferenceId];
			object value = reference.GetRealObject(m_context);

			//Retrieve the registered object
			object fixupObj = m_objects[fixup.TargetId];

			//We need to know what type of MemberInfo we have
			if (fixup.Member is FieldInfo)
			{
				FieldInfo field = (FieldInfo)fixup.Member;
				field.SetValue(fixupObj, value);
			}
			else if (fixup.Member is PropertyInfo)
			{
				PropertyInfo property = (PropertyInfo)fixup.Member;
				property.SetValue(fixupObj, value, null);
			}
			else
			{
				throw new FormatterException(FormatterErrorCode.UnknownMember);
			}
		}

		/// <summary>
		/// Performs the actual fixup of the array item.
		/// </summary>
		/// <param name="fixup">The ArrayFixup.</param>
		private void PerformsArrayFixup(ArrayFixup fixup)
		{
			IObjectReference reference = (IObjectReference)m_objects[fixup.ReferenceId];
			object value = reference.GetRealObject(m_context);
			fixup.TargetArray.SetValue(value, fixup.ArrayIndex);
		}

		/// <summary>
		/// Performs the actual fixup of the list item.
		/// </summary>
		/// <param name="fixup">The ListFixup.</param>
		private void PerformsArrayFixupItem(ListFixup fixup)
		{
			IObjectReference reference = (IObjectReference)m_objects[fixup.ReferenceId];
			object value = reference.GetRealObject(m_context);
			fixup.TargetList.Insert(fixup.ListIndex, value);
		}

		/// <summary>
		/// Gets or sets the id of the first object registered since the last reset.
		/// </summary>
		/// <remarks>The value can only be set while it is not yet assigned.</remarks>
		public long ObjectID
		{
			get
			{
				return currentId;
			}
			set
			{
				if (currentId == 0)
				{
					currentId = value;
				}
			}
		}

		/// <summary>
		/// Finds the first method carrying the given attribute, searching the given type and then its base types.
		/// </summary>
		/// <param name="t">The class type that contains methods with the given attribute.</param>
		/// <param name="attr">An attribute to look for with the methods of the given class.</param>
		/// <returns>The <see cref="MethodInfo"/> with the given attribute, or <see langword="null"/>.</returns>
		private MethodInfo GetMethodInfo(Type t, Type attr)
		{
			MethodInfo[] methods;
			object[] attributes;

			do
			{
				methods = t.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic);

				//Loop through methods
				foreach (MethodInfo curr in methods)
				{
					attributes = curr.GetCustomAttributes(attr, false);
					if (attributes.Length > 0)
					{
						return curr;
					}
				}
				t = t.BaseType;
			}
			while (t != null && t != typeof(object));
			return null;
		}

		/// <summary>
		/// Returns the object associated with the given objectId.
		/// </summary>
		/// <param name="objectId">The id of the object to retrieve.</param>
		/// <returns>The registered object.</returns>
		public object GetObject(long objectId)
		{
			return m_objects[objectId];
		}

		/// <summary>
		/// Returns the objectId associated with the given object.
		/// </summary>
		/// <param name="obj">The object to locate id.</param>
		/// <returns>If the object is registered then its objectId, otherwise 0.</returns>
		public long GetId(object obj)
		{
			foreach (KeyValuePair<long, object> pair in m_objects)
			{
				if (pair.Value.Equals(obj))
				{
					return pair.Key;
				}
			}
			return 0;
		}

		public long RegisterObject(object test_obj, out bool firstTime)
		{
			long objId = 0;
			firstTime = false;

			if (m_objects.ContainsValue(test_obj))
			{
				objId = this.GetId(test_obj);
			}
			else
			{
				firstTime = true;
				objId = nextId;
				nextId++;    //objectId can only be positive
				m_objects.Add(objId, test_obj);
				this.ObjectID = objId;
			}

			return objId;
		}

		/// <summary>
		/// Registers an object under the given objectId.
		/// </summary>
		/// <param name="obj">The object to register.</param>
		/// <param name="objectId">The id to register the object under.</param>
		/// <exception cref="FormatterException">Thrown if the objectID
		/// was already used to register an object.</exception>
		public void RegisterObjectWithId(object obj, long objectId)
		{
			if (m_objects.ContainsKey(objectId))
			{
				throw new FormatterException(FormatterErrorCode.ObjectExists, objectId.ToString());
			}

			//we need to say we've seen this objectId, so we can increment nextId to the latest (so we avoid duplicating later)
			if (nextId <= objectId)
			{
				nextId = objectId + 1;
			}
			m_objects.Add(objectId, obj);
			this.ObjectID = objectId;
		}

		/// <summary>
		/// Records the need for a deferred fixup of a member.
		/// </summary>
		/// <param name="referenceId">The id of the registered object reference whose real object is the value.</param>
		/// <param name="targetId">The id of the registered object whose member receives the value.</param>
		/// <param name="field">The field or property that receives the value.</param>
		public void AddMemberFixup(long referenceId, long targetId, MemberInfo field)
		{
			if (targetId > 0 && field != null)
			{
				MemberFixup fixup = new MemberFixup();
				fixup.ReferenceId = referenceId;
				fixup.TargetId = targetId;
				fixup.Member = field;
				m_fixupQueue.Push(fixup);
			}
		}

		/// <summary>
		/// Records the need for a deferred fixup of an array element.
		/// </summary>
		/// <param name="referenceId">The id of the registered object reference whose real object is the value.</param>
		/// <param name="array">The array that receives the value.</param>
		/// <param name="index">The index in the array at which the value is placed.</param>
		public void AddArrayFixup(long referenceId, Array array, int index)
		{
			if (array != null)
			{
				ArrayFixup fixup = new ArrayFixup();
				fixup.ReferenceId = referenceId;
				fixup.TargetArray = array;
				fixup.ArrayIndex = index;
				m_fixupQueue.Push(fixup);
			}
		}

		public void AddListFixup(long referenceId, IList list, int index)
		{
			if (list != null)
			{
				ListFixup fixup = new ListFixup();
				fixup.ReferenceId = referenceId;
				fixup.TargetList = list;
				fixup.ListIndex = index;
				m_fixupQueue.Push(fixup);
			}
		}

		/// <summary>
		/// Returns the cached serialization callbacks of the given type, looking them up on first use.
		/// </summary>
		/// <param name="type">The type of an object to check for callbacks.</param>
		private CallbackSet Register(Type type)
		{
			CallbackSet cache = null;
			int hash = type.GetHashCode();
			if (m_registeredTypes.ContainsKey(hash))
			{
				cache = m_registeredTypes[hash];
			}
			else
			{
				cache = new CallbackSet();
				cache.TargetType = type;
				cache.OnSerializing = GetMethodInfo(type, typeof(OnSerializingAttribute));
				cache.OnSerialized = GetMethodInfo(type, typeof(OnSerializedAttribute));
				cache.OnDeserializing = GetMethodInfo(type, typeof(OnDeserializingAttribute));
				cache.OnDeserialized = GetMethodInfo(type, typeof(OnDeserializedAttribute));
				m_registeredTypes.Add(hash, cache);
			}

			return cache;
		}

		/// <summary>
		/// Associates an objectId with an object.
		/// </summary>
		/// <remarks>Associating an id with an object removes the id's previous association.</remarks>
		/// <param name="obj">The object to re-id.</param>
		/// <param name="objectId">The id of the object to re-id.</param>
		/// <exception cref="FormatterException">
		/// Thrown if the objectId is not registered</exception>
		public void ReplaceObject(object obj, long objectId)
		{
			if (!m_objects.ContainsKey(objectId))
			{
				throw new FormatterException(FormatterErrorCode.MissingReferencedObject, objectId.ToString());
			}
			m_objects[objectId] = obj;
		}


		/// <summary>
		/// Sets the streaming context and clears the registered objects and queued fixups.
		/// </summary>
		/// <param name="context">The new streaming context.</param>
		public void Reset(StreamingContext context)
		{
			m_context = context;
			nextId = 1;
			m_objects.Clear();
			currentId = 0;
			m_fixupQueue.Clear();
		}

		private class CallbackSet
		{
			public Type TargetType;
			public MethodInfo OnSerializing;
			public MethodInfo OnSerialized;
			public MethodInfo OnDeserializing;
			public MethodInfo OnDeserialized;
		}

		private class FixupBase
		{
			public long ReferenceId;
		}

		/// <summary>
		/// MemberFixup tracks deferred fixups of member fields and properties.
		/// </summary>
		private class MemberFixup : FixupBase
		{
			public long TargetId;
			public MemberInfo Member;
		}

		/// <summary>
		/// ArrayFixup tracks deferred fixups of arrays.
		/// </summary>
		private class ArrayFixup : FixupBase
		{
			public Array TargetArray;
			public int ArrayIndex;
		}

		private class ListFixup : FixupBase
		{
			public IList TargetList;
			public int ListIndex;
		}
	}
}
