using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using CydaRo.SDK;

namespace App.Interop
{
	/// <summary>
	/// Xml serializer for object graphs. Supports surrogates, ISerializable and public read/write properties.
	/// </summary>
	public class XmlGraphSerializer : SerializerBase
	{
		#region private constant definitions

		private const long NO_REFERENCE_ID										= -1L;				///< Object is not stored in the reference table.
		private const int COLOR_PARSER_CAPACITY									= 5;				///< Capacity of the color parser.
		private const int RECTANGLE_PARSER_CAPACITY								= 4;				///< Capacity of the rectangle parser.

		private static readonly string XML_ENCODED_ELEMENT_NAME_ITEM			= "_Item";			///< Suffix for collection item elements.
		private static readonly string CONST_ROOT_NAME							= "PSFile";			///< Name used for xml file root element node.
		private static readonly string CONST_XML_NULL							= "Null";			///< Inner text of an element holding a null value.
		private static readonly string CONST_DEFAULT_ELEMENT_NAME				= "Default";		///< Element name used if no other name can be determined.
		private static readonly string CONST_XML_REFID_ATTR						= "RefId";			///< XML Attribute name.
		private static readonly string CONST_XML_REF_ATTR						= "Ref";			///< XML Attribute name.
		private static readonly string CONST_XML_SURROGATE						= "Surrogate";		///< XML Attribute name (surrogate selector type).
		private static readonly string CONST_XML_SERIALIZABLE					= "Serializable";	///< XML Attribute name (ISerializable marker).
		private static readonly string CONST_XML_TYPE_ID_ATTR					= "TypeId";			///< XML Attribute name (type given by the SerializationInfo).
		private static readonly string CONST_FIXED_INTEGER						= "FixedInteger";	///< XML Attribute name.
		private static readonly string CONST_XML_TYPE_REG_ATTR					= "RegisterType";	///< XML Attribute name (surrogate type).
		private static readonly string CONST_XML_TRUE							= "true";			///< XML Attribute value.
		private static readonly string CONST_XML_TYPE_ELEMENT					= "type";			///< XML Element name of a type table entry.
		private static readonly string CONST_XML_TYPE_ATTR_NAME					= "type";			///< XML Attribute name.
		private static readonly string CONST_TYPE_TABLE_ELEMENT					= "TypeTable";		///< XML Element name.
		private static readonly string CONST_XML_VERSION_ATTR					= "Serializable";	///< XML Attribute name of the document version.
		private static readonly string CONST_NUMBERBASE_10						= "D";				///< Enum format: decimal value.

		#endregion

		#region private member variables

		private System.Type m_rootType = null;																// root element type (only "type-checking")
		private ISurrogateSelector m_Surrogate = null;
		private XmlDocument m_Document = null;																// Xml document
		private XmlWriter m_xmlWriter = null;																// Instance of writer used for saving to XML.
		private TypeBinder m_Binder = new TypeBinder();														// binds type names of the type table
		private ObjectGraphManager m_ObjectManager = new ObjectGraphManager();								// object references and serialization callbacks
		private string m_root = CONST_ROOT_NAME;															// name of xml root element, defaults to CONST_ROOT_NAME
		private ComponentParser m_ColorParser = new ComponentParser(COLOR_PARSER_CAPACITY);					// used for Color type decoding
		private ComponentParser m_RectangleParser = new ComponentParser(RECTANGLE_PARSER_CAPACITY);			// used for Rectangle type decoding
		private StreamingContext m_Context = new StreamingContext(StreamingContextStates.All);				// context information
		private TypeRegistry m_TypeRegistry = new TypeRegistry();											// type table
		private System.Version m_currentDocumentVersion = new System.Version(1, 0);							// version of the document format
		private XmlWriterSettings m_xmlWriterSettings = new XmlWriterSettings();
		private System.Type m_PendingValueType = null;														// type written into the next value element

		private static bool m_bSerializationChanged = false;
		private static object m_LastDecodedHolder = null;													// object currently being decoded
		private static IList m_CurrentCollection = null;													// list currently being decoded
		private static NamedLock m_Lock = new NamedLock("StaticUniversalWriter");							//! Locking object - static -> used during deserialization.
		private static int m_currentIndex = 0;
		private static object m_CurrentCollectionHolderDecode = null;										// parent of the object currently being decoded

		#endregion

		#region public constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aType">Type to Serialize/Deserialize (root element type after Deserialization)</param>
		public XmlGraphSerializer(System.Type aType)
		{
			m_rootType = aType;
			this.m_xmlWriterSettings.Indent = true;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aType">Type to Serialize/Deserialize (root element type after Deserialization)</param>
		/// <param name="rootElementName">Name of root element in document (xml only)</param>
		/// <param name="version">Version of File used</param>
		public XmlGraphSerializer(System.Type aType, string rootElementName, System.Version version) : this(aType)
		{
			m_root = rootElementName;
			this.m_currentDocumentVersion = version;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aType">Type to Serialize/Deserialize (root element type after Deserialization)</param>
		/// <param name="rootElementName">Name of root element in document (xml only)</param>
		/// <param name="version">Version of File used</param>
		/// <param name="aSelector">Surrogate Selector Instance</param>
		/// <param name="aContext">Streaming context</param>
		public XmlGraphSerializer(System.Type aType, string rootElementName, System.Version version, ISurrogateSelector aSelector, StreamingContext aContext)
												: this(aType, rootElementName, version)
		{
			m_Surrogate = aSelector;
			m_Context = aContext;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aType">Type to Serialize/Deserialize (root element type after Deserialization)</param>
		/// <param name="aSelector">Surrogate Selector Instance</param>
		/// <param name="aContext">Streaming context</param>
		public XmlGraphSerializer(System.Type aType, ISurrogateSelector aSelector, StreamingContext aContext)
												: this(aType)
		{
			m_Surrogate = aSelector;
			m_Context = aContext;
		}

		#endregion

		#region public methods

		/// <summary>
		/// Reads an object from a Stream
		/// </summary>
		/// <param name="sr">Stream that is read</param>
		/// <param name="oParam">Optional parameter, available as parent of the root object while decoding.</param>
		/// <returns>The object read from the stream.</returns>
		public object ReadObject(StreamReader sr, object oParam)
		{
			object obj = null;

			lock (m_Lock)
			{
				System.IO.Stream fileStream = sr.BaseStream;

				try
				{
					m_Document = new XmlDocument();
					m_Document.XmlResolver = null;
					m_Document.Load(fileStream);												// load xml into memory
					m_bSerializationChanged = false;

					XmlNode rootElem = m_Document.SelectSingleNode(m_root);
					if (rootElem == null)
						throw new PSSDKException(PSSDKExceptionCode.InvalidFileFormat);

					XmlAttribute versionAttr = rootElem.Attributes[CONST_XML_VERSION_ATTR];
					if (versionAttr == null)
						throw new FormatterException(FormatterErrorCode.MissingAttribute, CONST_XML_VERSION_ATTR, m_root);

					System.Version ver = new System.Version(versionAttr.InnerText);
					if (ver > m_currentDocumentVersion)
						throw new FormatterException(FormatterErrorCode.VersionNotSupported);		// can not load files created with a newer version

					XmlNodeList childNodes = rootElem.ChildNodes;
					if (childNodes == null || childNodes.Count < 2)
						throw new PSSDKException(PSSDKExceptionCode.InvalidFileFormat);

					XmlNode baseElem = childNodes[0];

					if (baseElem == null)
						throw new FormatterException(FormatterErrorCode.MissingElement, this.RootTypeElementName);

					XmlNode typeTable = childNodes[1];							// type table element

					if (typeTable == null || string.Compare(typeTable.Name, CONST_TYPE_TABLE_ELEMENT, true) != 0)
						throw new FormatterException(FormatterErrorCode.MissingElement, CONST_TYPE_TABLE_ELEMENT);		// type table is mandatory!

					m_TypeRegistry.Clear();
					m_ObjectManager.Reset(m_Context);
					decodeTypeTable(typeTable);
					m_CurrentCollectionHolderDecode = null;
					m_LastDecodedHolder = oParam;			// store optional parameter

					// get object serialization information for the root element
					m_currentIndex = 0;
					object result = decodeObject(baseElem, m_rootType);	// deserialize

					m_ObjectManager.ResolveFixups();

					if (result == null && m_ObjectManager.ObjectID > 0L)
					{
						result = m_ObjectManager.GetObject(m_ObjectManager.ObjectID);
					}

					// replace object references by the real objects
					if (result is IObjectReference)
					{
						result = (result as IObjectReference).GetRealObject(m_Context);
					}

					m_ObjectManager.FireDeserializationEvents();

					if (result == null)
						throw new PSSDKException(PSSDKExceptionCode.TypeNotCreated);

					// Both types must match or one must be derived from the other
					if (!m_rootType.IsAssignableFrom(result.GetType()))
						throw new PSSDKException(PSSDKExceptionCode.RootTypeMismatch);

					obj = result;
				}

				catch (TargetInvocationException exc)
				{
					throw exc.InnerException;			///< unpack passed on exception
				}

				finally
				{
					m_Document = null;
					m_CurrentCollectionHolderDecode = null;
					m_LastDecodedHolder = null;
				}
			}

			return obj;
		}


		/// <summary>
		/// Writes an object to a Stream in XML format.
		/// </summary>
		/// <param name="sw">Stream to write to</param>
		/// <param name="aObj">Object instance to write</param>
		public void WriteObject(StreamWriter sw, object aObj)
		{
			System.IO.Stream fileStream = sw.BaseStream;

			try
			{
				// init serialization
				m_TypeRegistry.Clear();
				m_ObjectManager.Reset(m_Context);

				m_xmlWriter = XmlWriter.Create(fileStream, m_xmlWriterSettings);
				m_xmlWriter.WriteStartDocument();											// start xml document
				m_xmlWriter.WriteStartElement(m_root);
				m_xmlWriter.WriteAttributeString(CONST_XML_VERSION_ATTR, m_currentDocumentVersion.ToString());

				this.encodeMemberElement(this.RootTypeElementName, aObj);									// serialize object to _root

				// everything went well - write out collected types.
				this.writeTypeTable();

				// write final closing tag for root element.
				m_xmlWriter.WriteEndElement();
				m_xmlWriter.WriteEndDocument();

				m_xmlWriter.Flush();
			}
			catch (TargetInvocationException exc)
			{
				throw exc.InnerException;			///< unpack passed on exception
			}
			finally
			{
				if (null != m_xmlWriter)
				{
					m_xmlWriter.Close();
					m_xmlWriter = null;
				}
			}
		}

		/// <summary>
		/// Returns the parent of the given object, if the object is the one currently being deserialized.
		/// </summary>
		public static object GetParentFor(object thisObj)
		{
			if (m_LastDecodedHolder == thisObj)
			{
				return m_CurrentCollectionHolderDecode;
			}

			return null;
		}

		/// <summary>
		/// Type filter: compares a type with the given criteria.
		/// </summary>
		public bool TypeEquals(System.Type typeObj, object typeCriteria)
		{
			return typeObj.Equals(typeCriteria);
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets or sets the binder used to resolve type declarations.
		/// </summary>
		public TypeBinder Binder
		{
			get
			{
				return m_Binder;
			}
			set
			{
				m_Binder = value;
			}
		}


		/// <summary>
		/// Returns the current index of a list being deserialized (e.g. the list it self or an array).
		/// </summary>
		public static int CurrentIndex
		{
			get
			{
				return m_currentIndex;
			}
		}


		/// <summary>
		/// Gets the object currently being deserialized
		/// </summary>
		public static object SerializedObject
		{
			get
			{
				return m_LastDecodedHolder;
			}
		}


		/// <summary>
		/// The streaming context used for serialization
		/// </summary>
		public StreamingContext Context
		{
			set
			{
				m_Context = value;
			}

			get
			{
				return m_Context;
			}
		}


		/// <summary>
		/// Name of the root element in the xml document
		/// </summary>
		public string rootElementName
		{
			get
			{
				return m_root;
			}
			set
			{
				m_root = value;
			}
		}


		/// <summary>
		/// Gets the list currently being deserialized
		/// </summary>
		public static IList CurrentCollection
		{
			get
			{
				return m_CurrentCollection;
			}
		}


		/// <summary>
		/// Gets or sets whether a read-only marked property was restored during the last deserialization.
		/// </summary>
		public static bool SerializationChanged
		{
			get
			{
				return m_bSerializationChanged;
			}
			set
			{
				m_bSerializationChanged = value;
			}
		}


		/// <summary>
		/// Gets the parent of the object currently being deserialized
		/// </summary>
		public static object CurrentCollectionHolderDecode
		{
			get
			{
				return m_CurrentCollectionHolderDecode;
			}
		}


		/// <summary>
		/// Gets or sets the surrogate selector to use for custom serialization.
		/// </summary>
		public ISurrogateSelector Surrogate
		{
			set
			{
				m_Surrogate = value;
			}
			get
			{
				return m_Surrogate;
			}
		}


		/// <summary>
		/// Sets the current document version
		/// </summary>
		public System.Version currentDocumentVersion
		{
			set
			{
				m_currentDocumentVersion = value;
			}
		}


		/// <summary>
		/// Get Xml Writer Settings
		/// </summary>
		public System.Xml.XmlWriterSettings XmlWriterSettings
		{
			get
			{
				return m_xmlWriterSettings;
			}
		}

		#endregion

		#region private properties

		/// <summary>
		/// Element name of the root object: name from XmlRoot attribute or the type name.
		/// </summary>
		private string RootTypeElementName
		{
			get
			{
				object[] attrs = m_rootType.GetCustomAttributes(typeof(XmlRootAttribute), false);
				if (attrs.Length > 0)
				{
					XmlRootAttribute rootAttr = attrs[0] as XmlRootAttribute;
					if (!string.IsNullOrEmpty(rootAttr.ElementName))
						return rootAttr.ElementName;
				}

				string[] parts = m_rootType.FullName.Split(new char[] { '.' });
				if (parts.Length > 0)
					return parts[parts.Length - 1];

				return CONST_DEFAULT_ELEMENT_NAME;
			}
		}

		#endregion

		#region private methods

		#region PropertyInfo element names

		/// <summary>
		/// Gets the item element name, accounting for attributes declared by using XmlArrayItem attribute.
		/// </summary>
		/// <param name="aElemName"></param>
		/// <param name="aPropInfo"></param>
		/// <returns></returns>
		private string getPropElementName_Item(string aElemName, MemberInfo aPropInfo)
		{
			string elemName = string.Empty;

			Attribute aAttr = Attribute.GetCustomAttribute(aPropInfo, typeof(XmlArrayItemAttribute));
			if (aAttr != null)
			{
				XmlArrayItemAttribute aArrayItemAttr = aAttr as XmlArrayItemAttribute;
				elemName = aArrayItemAttr.ElementName;
			}

			if (string.IsNullOrEmpty(elemName))
				elemName = aElemName + XML_ENCODED_ELEMENT_NAME_ITEM;

			return elemName;
		}

		/// <summary>
		/// Gets the property element name, accounting for attributes declared by using XmlArray attribute.
		/// </summary>
		/// <param name="aElemName"></param>
		/// <param name="aPropInfo"></param>
		/// <returns></returns>
		private string getPropElementName_Array(string aElemName, MemberInfo aPropInfo)
		{
			string elemName = string.Empty;

			Attribute aAttr = Attribute.GetCustomAttribute(aPropInfo, typeof(XmlArrayAttribute));
			if (aAttr != null)
			{
				XmlArrayAttribute aArrayAttr = aAttr as XmlArrayAttribute;
				elemName = aArrayAttr.ElementName;
			}

			if (string.IsNullOrEmpty(elemName))
				elemName = aElemName;

			return elemName;
		}

		/// <summary>
		/// Will get an Xml Element name based on PropertyInfo and it's assigned attributes.
		/// </summary>
		/// <param name="aPropInfo"></param>
		/// <returns></returns>
		private string getPropertyElementName(MemberInfo aPropInfo)
		{
			Attribute aAttr;
			string elemName = string.Empty;

			aAttr = Attribute.GetCustomAttribute(aPropInfo, typeof(XmlElementAttribute));
			if (aAttr != null)
			{
				XmlElementAttribute _attr = aAttr as XmlElementAttribute;
				elemName = _attr.ElementName;
			}
			else
			{
				aAttr = Attribute.GetCustomAttribute(aPropInfo, typeof(XmlRootAttribute));
				if (aAttr != null)
				{
					XmlRootAttribute _attr = aAttr as XmlRootAttribute;
					elemName = _attr.ElementName;
				}
			}

			// if no name assigned use member name instead
			if (string.IsNullOrEmpty(elemName))
				elemName = aPropInfo.Name;

			return elemName;
		}

		#endregion

		#region decoding

		/// <summary>
		/// handles creation of arrays and its members (both native and complex ones)
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="type">Array type</param>
		/// <returns>Array with its' values (if none null)</returns>
		private object handleArray(XmlNode aNode, System.Type type)
		{
			Array arrayType = null;

			if (string.Compare(aNode.InnerXml, CONST_XML_NULL, true) != 0)
			{
				XmlNodeList nl = aNode.ChildNodes;
				int len = nl.Count;
				System.Type arrayElementType = type.GetElementType();
				arrayType = Array.CreateInstance(arrayElementType, len);

				int oldIndex = m_currentIndex;
				for (int i = 0; i < len; i++)
				{
					m_currentIndex = i;
					object obj = decodeObject(nl[i], arrayElementType);

					if (obj is IObjectReference)
					{
						long posFinal = m_ObjectManager.GetId(obj);
						m_ObjectManager.AddArrayFixup(posFinal, arrayType, i);
					}
					else
					{
						arrayType.SetValue(obj, i);
					}
				}
				m_currentIndex = oldIndex;
			}

			return arrayType;
		}

		/// <summary>
		/// Decode an IList
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="aType"></param>
		/// <returns></returns>
		private object handleIList(XmlNode aNode, System.Type aType)
		{
			IList collection = null;

			if (string.Compare(aNode.InnerXml, CONST_XML_NULL, true) != 0)
			{
				collection = PSReflection.CreateInstance(aType) as IList;
				m_ObjectManager.InvokeOnDeserializing(collection, aType);

				IList previousCollection = m_CurrentCollection;
				m_CurrentCollection = collection;

				Type arrayType = aType.GetElementType();
				if (null == arrayType)
				{
					// see if type has index member in it
					PropertyInfo pi = aType.GetProperty("Item", new Type[] { typeof(int) });
					if (null != pi)
						arrayType = pi.PropertyType;
				}

				int oldIndex = m_currentIndex;
				XmlNodeList nl = aNode.ChildNodes;
				for (int i = 0, len = nl.Count; i < len; i++)
				{
					m_currentIndex = i;
					object internalObj = decodeObject(nl[i], arrayType);

					if (internalObj is IObjectReference)
					{
						long posFinal = m_ObjectManager.GetId(internalObj);
						m_ObjectManager.AddListFixup(posFinal, collection, i);
					}
					else
					{
						collection.Add(internalObj);
					}
				}
				m_currentIndex = oldIndex;

				m_ObjectManager.InvokeOnDeserialized(collection, aType);
				m_CurrentCollection = previousCollection;
			}

			return collection;
		}

		/// <summary>
		/// Create base object for later deserialization of sub elements
		/// </summary>
		/// <param name="pos">reference id of object - if == -1, then reference is not stored.</param>
		/// <param name="cl">Class to create</param>
		/// <returns></returns>
		private object createBaseForSerializable(long pos, System.Type cl)
		{
			object rold = PSReflection.CreateInstance(cl);

			m_LastDecodedHolder = rold;

			if (pos != NO_REFERENCE_ID)
			{
				m_ObjectManager.RegisterObjectWithId(rold, pos);
			}

			m_ObjectManager.InvokeOnDeserializing(rold, cl);
			return rold;
		}

		/// <summary>
		/// Finds a node that matches a property.
		/// </summary>
		/// <param name="aNode">Containernode instance</param>
		/// <param name="aPropInfo">Property info object to find value for</param>
		/// <returns>Node that matched the property</returns>
		private XmlNode getNodeSubNode(XmlNode aNode, PropertyInfo aPropInfo)
		{
			string elemName = getPropertyElementName(aPropInfo);
			XmlNode node = aNode.SelectSingleNode(XmlConvert.EncodeName(elemName));
			if (null == node)
			{
				elemName = getPropElementName_Array(elemName, aPropInfo);
				node = aNode.SelectSingleNode(XmlConvert.EncodeName(elemName));
			}

			return node;
		}

		/// <summary>
		/// Handles complex types (objects that are referenced, surrogated, ISerializable or restored via properties)
		/// </summary>
		/// <param name="aNode">Container node</param>
		/// <param name="aType">type of instance to create</param>
		/// <returns>Newly instantiated object with appropriate values assigned to it.</returns>
		private object handleComplex(XmlNode aNode, System.Type aType)
		{
			// the object decoded last becomes the parent of the objects decoded now
			object previousCollectionHolderForDecode = m_CurrentCollectionHolderDecode;
			m_CurrentCollectionHolderDecode = m_LastDecodedHolder;
			m_LastDecodedHolder = null;

			object result = null;

			if (string.Compare(aNode.InnerText, CONST_XML_NULL, true) != 0 || (null != aNode.FirstChild && string.Compare(aNode.InnerXml, CONST_XML_NULL, true) != 0))
			{
				bool isRedirect = false;
				long pos = getReferenceId(aNode, out isRedirect);
				if (false == isRedirect)
				{
					aType = decodeSerializedType(aNode, aType);

					result = deserializeSurrogate(pos, aNode, aType);
					if (null == result)
					{
						if (false == aType.IsSerializable)
							throw new FormatterException(FormatterErrorCode.TypeNotSerializable, aType.FullName);
						result = deserializeISerializable(pos, aNode, aType);
						if (null == result)
						{
							result = deserializeProperties(pos, aNode, aType);
						}
					}
				}
				else
				{
					result = m_ObjectManager.GetObject(pos);
					if (result == null)
					{
						throw new FormatterException(FormatterErrorCode.MissingReferencedObject, pos.ToString());
					}
				}
			}

			m_LastDecodedHolder = m_CurrentCollectionHolderDecode;
			m_CurrentCollectionHolderDecode = previousCollectionHolderForDecode;

			return result;
		}

		/// <summary>
		/// Deserializes an object using a serialization surrogate.
		/// </summary>
		/// <param name="rold">reference id of the object</param>
		/// <param name="aNode">Node to decode</param>
		/// <param name="aType">Type to create</param>
		/// <returns>The object, or null if no surrogate was used.</returns>
		private object deserializeSurrogate(long rold, XmlNode aNode, System.Type aType)
		{
			object ret = null;

			XmlAttribute attr = aNode.Attributes[CONST_XML_TYPE_REG_ATTR];
			if (null != attr)
			{
				System.Type serType = m_TypeRegistry.FindType(Convert.ToInt64(attr.Value));
				if (null != serType)
				{
					ISerializationSurrogate srg = this.getSurrogate(aType, serType);
					if (srg != null)
					{
						SerializationInfo info = buildSerializationStream(aNode, aType);							// reassemble the serializable information
						ret = createBaseForSerializable(rold, aType);
						object obj = srg.SetObjectData(ret, info, m_Context, m_Surrogate);
						if (null != obj)			/// surrogate returned another instance
						{
							ret = obj;
							m_ObjectManager.ReplaceObject(obj, rold);
						}
						m_ObjectManager.InvokeOnDeserialized(ret, aType);
					}
				}
				else
				{
					throw new FormatterException(FormatterErrorCode.SurrogateTypeNotRegistered, aNode.Name);
				}
			}

			return ret;
		}


		/// <summary>
		/// Deserializes ISerializable objects via their serialization constructor.
		/// </summary>
		/// <param name="rold">reference id of the object</param>
		/// <param name="aNode">Node to decode</param>
		/// <param name="aType">Type to create</param>
		/// <returns>The object, or null if the type is not handled as ISerializable.</returns>
		private object deserializeISerializable(long rold, XmlNode aNode, System.Type aType)
		{
			object ret = null;

			if (aType.FindInterfaces(new TypeFilter(this.TypeEquals), typeof(ISerializable)).Length > 0)
			{
				XmlAttribute attr = aNode.Attributes[CONST_XML_SERIALIZABLE];
				if (null != attr && attr.Value.ToLower() == CONST_XML_TRUE)
				{
					ConstructorInfo ci = aType.GetConstructor(
						BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
						new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);

					if (null != ci)
					{
						SerializationInfo info = buildSerializationStream(aNode, aType);										// reassemble the serializable information
						ret = createBaseForSerializable(rold, aType);
						ci.Invoke(ret, new object[] { info, m_Context });
						m_ObjectManager.InvokeOnDeserialized(ret, aType);
					}
					else
						throw new FormatterException(FormatterErrorCode.MissingSerializationConstructor, aType.AssemblyQualifiedName);
				}
			}

			return ret;
		}


		/// <summary>
		/// Creates the object and fills its serializable properties from the xml node.
		/// </summary>
		/// <param name="rold">reference id of the object</param>
		/// <param name="aNode">Container node to deserialize values from.</param>
		/// <param name="aType">Type of object</param>
		/// <returns>Deserialized object</returns>
		private object deserializeProperties(long rold, XmlNode aNode, System.Type aType)
		{
			object subInstance;
			subInstance = createBaseForSerializable(rold, aType);

			PropertyInfo currentProp = null;
			PropertyInfo[] props = aType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			try
			{
				int nLength = props.Length;
				for (int x = 0; x < nLength; ++x)
				{
					currentProp = props[x];
					if (true == isSerializable(currentProp))
					{
						XmlNode node = getNodeSubNode(aNode, currentProp);
						if (null != node)
						{
							object obj = decodeObject(node, currentProp.PropertyType);

							if (obj is IObjectReference)
							{
								long posFinal = m_ObjectManager.GetId(obj);
								m_ObjectManager.AddMemberFixup(posFinal, rold, currentProp);
							}
							else
							{
								currentProp.SetValue(subInstance, obj, null);
							}

							if (isReadOnlyProperty(currentProp))
								m_bSerializationChanged = true;
						}
					}
				}
			}
			catch (Exception exc)
			{
				FormatterException e = exc as FormatterException;
				if (null != e && e.ErrorCode == FormatterErrorCode.NestedError)
				{
					throw exc;
				}
				else
				{
					throw new FormatterException(FormatterErrorCode.NestedError, aNode.Name, (currentProp != null) ? currentProp.Name : "<none>", exc.InnerException ?? exc);
				}
			}

			m_ObjectManager.InvokeOnDeserialized(subInstance, aType);
			return subInstance;
		}

		/// <summary>
		/// Builds a SerializationInfo from the child nodes of the xml node
		/// </summary>
		/// <param name="aNode">container node</param>
		/// <param name="type">type</param>
		/// <returns>decoded SerializationInfo object instance</returns>
		private SerializationInfo buildSerializationStream(XmlNode aNode, System.Type type)
		{
			SerializationInfo info = new SerializationInfo(type, new FormatterConverter());

			XmlNodeList children = aNode.ChildNodes;
			int len = children.Count;

			for (int i = 0; i < len; i++)
			{
				XmlNode child = children[i];
				object ret = decodeObject(child, null);									// type is taken from the node
				info.AddValue(XmlConvert.DecodeName(child.Name), ret);
			}

			return info;
		}

		/// <summary>
		/// Get color from string
		/// </summary>
		/// <param name="aNode"></param>
		/// <returns></returns>
		private System.Drawing.Color handleColor(XmlNode aNode)
		{
			int result = m_ColorParser.Tokenize(aNode.InnerText, ',', '.');
			if (result == 1)									/// named color
			{
				return System.Drawing.Color.FromName(m_ColorParser.getDecodedString(0));
			}
			else if (result == 3)
			{
				byte r, g, b;
				if (m_ColorParser.TryGetUInt8(0, out r) && m_ColorParser.TryGetUInt8(1, out g) && m_ColorParser.TryGetUInt8(2, out b))
				{
					return System.Drawing.Color.FromArgb(r, g, b);
				}

				throw new PSSDKException(PSSDKExceptionCode.ParseError);
			}

			return System.Drawing.Color.Empty;
		}

		/// <summary>
		/// Get DateTime value from string
		/// </summary>
		/// <param name="aNode"></param>
		/// <returns></returns>
		private System.DateTime handleDateTime(XmlNode aNode)
		{
			long result;
			if (LongTextParser.TryParse(out result, aNode.InnerText))
				return DateTime.FromBinary(result);

			throw new PSSDKException(PSSDKExceptionCode.ParseError);
		}

		/// <summary>
		/// Get enumeration value from string
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="aType"></param>
		/// <returns></returns>
		private object decodeEnum(XmlNode aNode, System.Type aType)
		{
			return Enum.Parse(aType, aNode.InnerText, true);
		}

		/// <summary>
		/// Get rectangle value from string
		/// </summary>
		/// <param name="aNode"></param>
		/// <returns></returns>
		private System.Drawing.Rectangle handleRectangle(XmlNode aNode)
		{
			int result = m_RectangleParser.Tokenize(aNode.InnerText, ',');

			if (result == 4)
			{
				int x, y, h, w;
				if (m_RectangleParser.TryGetInt32(0, out x) && m_RectangleParser.TryGetInt32(1, out y) && m_RectangleParser.TryGetInt32(2, out w) && m_RectangleParser.TryGetInt32(3, out h))
				{
					return new System.Drawing.Rectangle(x, y, w, h);
				}

				throw new PSSDKException(PSSDKExceptionCode.ParseError);
			}

			return System.Drawing.Rectangle.Empty;
		}

		/// <summary>
		/// Get TimeSpan value from string
		/// </summary>
		/// <param name="aNode"></param>
		/// <returns></returns>
		private System.TimeSpan handleTimeSpan(XmlNode aNode)
		{
			long result;
			if (LongTextParser.TryParse(out result, aNode.InnerText))
				return TimeSpan.FromTicks(result);

			throw new PSSDKException(PSSDKExceptionCode.ParseError);
		}

		/// <summary>
		/// Will determine if a node holds a fixed integer encoded double or float number.
		/// </summary>
		/// <param name="aNode"></param>
		/// <returns></returns>
		private bool isDeprecatedType_FixedIntegerType(XmlNode aNode)
		{
			XmlAttribute typeDef = aNode.Attributes[CONST_FIXED_INTEGER];
			return (null != typeDef && false == string.IsNullOrEmpty(typeDef.Value));
		}

		/// <summary>
		/// Analyze node to determine encoding. The type given in the node is used instead of the default one, if present.
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		private object decodeObject(XmlNode aNode, System.Type type)
		{
			XmlAttribute typeDef = aNode.Attributes[CONST_XML_TYPE_ATTR_NAME];
			if (typeDef != null)
			{
				type = m_TypeRegistry.FindType(Convert.ToInt64(typeDef.Value));
				if (type == null)
					throw new FormatterException(FormatterErrorCode.InvalidTypeId, aNode.Name);
			}
			else if (type == null)
				throw new FormatterException(FormatterErrorCode.MissingAttribute, CONST_XML_TYPE_ATTR_NAME, aNode.Name);

			object ret = null;
			if (type.IsValueType)
				ret = handleValueType(aNode, type);
			else if (type == typeof(string))
				ret = (null == typeDef && aNode.InnerXml == CONST_XML_NULL) ? null : aNode.InnerText;
			else if (typeof(Array).IsAssignableFrom(type))					/// array? int[], etc.
				ret = this.handleArray(aNode, type);
			else if (typeof(IList).IsAssignableFrom(type))
				ret = this.handleIList(aNode, type);
			else
				ret = this.handleComplex(aNode, type);

			return ret;
		}

		/// <summary>
		/// Decodes ValueType into appropriate instance (e.g. enumeration, color, etc)
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="aType"></param>
		/// <returns></returns>
		private object handleValueType(XmlNode aNode, System.Type aType)
		{
			object obj = null;
			if (aType == typeof(bool))
			{
				obj = Convert.ToBoolean(aNode.InnerText);
			}
			else if (aType.IsEnum)
			{
				obj = decodeEnum(aNode, aType);
			}
			else if (aType == typeof(float))
			{
				if (isDeprecatedType_FixedIntegerType(aNode))
					obj = NumberFormatter.ParseSingle(aNode.InnerText);
				else
					obj = Convert.ToSingle(aNode.InnerText, CultureInfo.InvariantCulture);
			}
			else if (aType == typeof(double))
			{
				if (isDeprecatedType_FixedIntegerType(aNode))
					obj = NumberFormatter.ParseDouble(aNode.InnerText);
				else
					obj = Convert.ToDouble(aNode.InnerText, CultureInfo.InvariantCulture);
			}
			else if (aType == typeof(int))
			{
				obj = Convert.ToInt32(aNode.InnerText);
			}
			else if (aType == typeof(UInt32))
			{
				obj = NumberFormatter.ParseUInt32(aNode.InnerText);
			}
			else if (aType == typeof(System.Drawing.Color))
			{
				obj = this.handleColor(aNode);
			}
			else if (aType == typeof(System.DateTime))
			{
				obj = this.handleDateTime(aNode);
			}
			else if (aType == typeof(System.Drawing.Rectangle))
			{
				obj = this.handleRectangle(aNode);
			}
			else if (aType == typeof(System.TimeSpan))
			{
				obj = this.handleTimeSpan(aNode);
			}
			else if (aType == typeof(byte))
			{
				obj = Convert.ToByte(aNode.InnerText);
			}
			else if (aType == typeof(sbyte))
			{
				obj = Convert.ToSByte(aNode.InnerText);
			}
			else if (aType == typeof(char))
			{
				obj = (char)Convert.ToInt32(aNode.InnerText);
			}
			else if (aType == typeof(ushort))
			{
				obj = NumberFormatter.ParseUInt16(aNode.InnerText);
			}
			else if (aType == typeof(System.Int16))
			{
				obj = Convert.ToInt16(aNode.InnerText);
			}
			else if (aType == typeof(ulong))
			{
				obj = NumberFormatter.ParseUInt64(aNode.InnerText);
			}
			else if (aType == typeof(System.Int64))
			{
				obj = Convert.ToInt64(aNode.InnerText);
			}
			else if (aType == typeof(System.Decimal))
			{
				obj = Convert.ToDecimal(aNode.InnerText, CultureInfo.InvariantCulture);
			}
			else
				obj = handleComplex(aNode, aType);

			return obj;
		}

		/// <summary>
		/// Reads the type table and registers its types with their ids.
		/// </summary>
		/// <param name="aTypeTable">Type table element</param>
		private void decodeTypeTable(XmlNode aTypeTable)
		{
			XmlNodeList children = aTypeTable.ChildNodes;
			int len = children.Count;

			for (int i = 0; i < len; i++)
			{
				XmlNode child = children[i];
				if (child.Name == CONST_XML_TYPE_ELEMENT)
				{
					XmlAttribute idAttr = child.Attributes[CONST_XML_TYPE_ATTR_NAME];
					if (idAttr != null)
					{
						long id = Convert.ToInt64(idAttr.Value);
						string typeName = child.InnerText;
						System.Type type = null;
						if (m_Binder != null)
						{
							AssemblyTypeName name = new AssemblyTypeName(typeName);
							type = m_Binder.BindToType(name.AssemblyName, name.TypeName);
						}
						else
						{
							type = System.Type.GetType(typeName, false);
						}

						if (type != null)
							m_TypeRegistry.RegisterWithKey(type, id);
						else
							throw new FormatterException(FormatterErrorCode.TypeNotResolved, typeName);
					}
					else
						throw new FormatterException(FormatterErrorCode.MissingAttribute, CONST_XML_TYPE_ATTR_NAME, CONST_XML_TYPE_ELEMENT);
				}
			}
		}

		/// <summary>
		/// Gets a value that indicates whether a member (PropertyInfo object) is serializable.
		/// </summary>
		/// <param name="aProp">PropertyInfo object to test if is is serializable</param>
		/// <returns>true if member/property is serializable.</returns>
		private bool isSerializable(PropertyInfo aProp)
		{
			if (aProp.MemberType != MemberTypes.Property || false == aProp.CanRead || false == aProp.CanWrite)
				return false;		// Read-only types

			if (Attribute.IsDefined(aProp, typeof(NonSerializedAttribute)) ||
			    Attribute.IsDefined(aProp, typeof(XmlIgnoreAttribute)))			// no-no serialization
				return false;

			return true;
		}

		/// <summary>
		/// Determine the type recorded by the serialization info of an element, or the given type if none is recorded.
		/// </summary>
		/// <param name="aNode">Node to parse for type information</param>
		/// <param name="aType">Type to use if the node has no type information</param>
		/// <returns>System.Type object to use for further deserialization.</returns>
		private System.Type decodeSerializedType(XmlNode aNode, System.Type aType)
		{
			XmlAttribute typeDef = aNode.Attributes[CONST_XML_TYPE_ID_ATTR];
			if (null != typeDef)
			{
				Type tp = m_TypeRegistry.FindType(Convert.ToInt64(typeDef.Value));
				if (null != tp)
				{
					aType = tp;
				}
				else
				{
					throw new FormatterException(FormatterErrorCode.BindFailed, aNode.Name);
				}
			}

			return aType;
		}

		/// <summary>
		/// Gets the reference id of a node.
		/// </summary>
		/// <param name="aNode">Node to examine</param>
		/// <param name="isRedirect">true if the node refers to an object stored elsewhere</param>
		/// <returns>Reference id, or -1 if none.</returns>
		private long getReferenceId(XmlNode aNode, out bool isRedirect)
		{
			long pos = NO_REFERENCE_ID;
			isRedirect = false;

			XmlAttribute attr = aNode.Attributes[CONST_XML_REFID_ATTR];
			if (attr != null)
			{
				pos = Convert.ToInt64(attr.Value);
			}
			else
			{
				attr = aNode.Attributes[CONST_XML_REF_ATTR];
				if (attr != null)
				{
					pos = Convert.ToInt64(attr.Value);
					isRedirect = true;
				}
			}

			return pos;
		}

		/// <summary>
		/// Gets a value that indicates whether a property value equals its declared default value.
		/// </summary>
		/// <param name="aProp">Property info object</param>
		/// <param name="value">Value of property</param>
		/// <returns>true if the value equals the DefaultValue attribute of the property</returns>
		private bool isDefaultValueSet(PropertyInfo aProp, object value)
		{
			DefaultValueAttribute attr = Attribute.GetCustomAttribute(aProp, typeof(DefaultValueAttribute)) as DefaultValueAttribute;
			if (null != attr)
			{
				if (null != value)
					return value.Equals(attr.Value);

				return object.Equals(value, attr.Value);
			}

			return false;
		}

		/// <summary>
		/// Determines whether a property is marked read-only
		/// </summary>
		/// <param name="aProp">Property info object</param>
		/// <returns>`true` if the property has a ReadOnly(true) attribute</returns>
		private bool isReadOnlyProperty(PropertyInfo aProp)
		{
			ReadOnlyAttribute attr = Attribute.GetCustomAttribute(aProp, typeof(ReadOnlyAttribute)) as ReadOnlyAttribute;
			return ((attr != null) && attr.IsReadOnly);
		}

		/// <summary>
		/// Gets the surrogate for a type from the surrogate selector.
		/// </summary>
		/// <param name="aType">Type to get the surrogate for</param>
		/// <param name="aSurrogateType">Type of the surrogate stored in the document</param>
		/// <returns>Surrogate or null.</returns>
		private ISerializationSurrogate getSurrogate(System.Type aType, System.Type aSurrogateType)
		{
			ISurrogateSelector recommended = null;
			ISerializationSurrogate reserved = null;

			if (m_Surrogate != null)
			{
				reserved = m_Surrogate.GetSurrogate(aType, m_Context, out recommended);
			}

			return reserved;
		}

		#endregion

		#region encoding

		/// <summary>
		/// Encodes an array property as an element with one element per item.
		/// </summary>
		/// <param name="aPropInfo">Property of the array</param>
		/// <param name="aValue">Value to encode</param>
		private void encodeSingleValue_SimpleArray(PropertyInfo aPropInfo, object aValue)
		{
			string elementName = getPropElementName_Array(getPropertyElementName(aPropInfo), aPropInfo);
			string itemName = getPropElementName_Item(elementName, aPropInfo);
			m_xmlWriter.WriteStartElement(XmlConvert.EncodeName(elementName));
			if (null != aValue)
			{
				System.Type tp = aValue.GetType();
				if (tp != aPropInfo.PropertyType)
					this.encodeType(tp);

				Array a = aValue as Array;
				foreach (object item in a)
				{
					encodeTypedMemberElement(itemName, item, tp.GetElementType());
				}
			}
			else
				m_xmlWriter.WriteValue(CONST_XML_NULL);		// array is null

			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Encodes an IList property as an element with one element per item.
		/// </summary>
		/// <param name="aPropInfo">Property of the list</param>
		/// <param name="aValue">IList object to encode</param>
		private void encodeSingleValue_Collection(PropertyInfo aPropInfo, object aValue)
		{
			string elementName = getPropElementName_Array(getPropertyElementName(aPropInfo), aPropInfo);
			string itemName = getPropElementName_Item(elementName, aPropInfo);
			m_xmlWriter.WriteStartElement(XmlConvert.EncodeName(elementName));

			if (null != aValue)
			{
				System.Type tp = aValue.GetType();									// get specific type of collection in use
				if (tp != aPropInfo.PropertyType)
				{
					this.encodeType(tp);
				}

				IList list = aValue as IList;
				PropertyInfo pi = tp.GetProperty("Item", new Type[] { typeof(int) });
				int nLength = list.Count;
				if (nLength > 0)
				{
					for (int i = 0; i < nLength; i++)
					{
						encodeTypedMemberElement(itemName, list[i], (null != pi) ? pi.PropertyType : null);
					}
				}
				else
				{
					m_xmlWriter.WriteValue(string.Empty);
				}
			}
			else
				m_xmlWriter.WriteValue(CONST_XML_NULL);		// collection is null

			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Encodes a complex object as an element. Objects already written are encoded as a reference.
		/// </summary>
		/// <param name="elementName">Name of element</param>
		/// <param name="value">value to write</param>
		/// <param name="aType">type of value</param>
		private void encodeComplexElement(string elementName, object value, System.Type aType)
		{
			m_xmlWriter.WriteStartElement(XmlConvert.EncodeName(elementName));
			m_PendingValueType = null;
			if (null != value)
			{
				bool bIsNewObject = false;

				bool bIsClass = aType.IsClass;
				long pos = 0L;
				if (bIsClass)
				{
					pos = m_ObjectManager.RegisterObject(value, out bIsNewObject);									// determine if we need to expand this object
				}

				if (false == bIsClass || bIsNewObject)
				{
					encodeType(value.GetType());
					m_ObjectManager.InvokeOnSerializing(value, aType);
					if (bIsClass)
						m_xmlWriter.WriteAttributeString(CONST_XML_REFID_ATTR, pos.ToString());

					if (false == encodeSurrogateData(value, aType))
					{
						if (false == aType.IsSerializable)
							throw new FormatterException(FormatterErrorCode.TypeNotSerializable, aType.FullName);

						if (false == encodeISerializable(value, aType))
						{
							encodeProperties(value, aType);
						}
					}

					m_ObjectManager.InvokeOnSerialized(value, aType);
				}
				else
				{
					m_xmlWriter.WriteAttributeString(CONST_XML_REF_ATTR, pos.ToString());
					m_xmlWriter.WriteValue(string.Empty);			/// no value is stored, because this is a reference
				}
			}
			else
				m_xmlWriter.WriteValue(CONST_XML_NULL);		// no-type marker

			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Encodes an object using a serialization surrogate, if one is available.
		/// </summary>
		/// <param name="aValue">Serializable object to serialize</param>
		/// <param name="aType">Type of this object</param>
		/// <returns>true for success</returns>
		private bool encodeSurrogateData(object aValue, System.Type aType)
		{
			ISurrogateSelector recommended = null;
			ISerializationSurrogate reserved = null;

			if (m_Surrogate != null)
			{
				reserved = m_Surrogate.GetSurrogate(aType, m_Context, out recommended);
				if (null != reserved)
				{
					FormatterConverter converter = new FormatterConverter();
					SerializationInfo info = new SerializationInfo(aType, converter);
					reserved.GetObjectData(aValue, info, m_Context);

					encodeSerializationType(aType, info);
					encodeType(reserved.GetType(), CONST_XML_TYPE_REG_ATTR);
					encodeType(recommended.GetType(), CONST_XML_SURROGATE);
					encodeSerializationInfo(info);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Encodes an object implementing ISerializable.
		/// </summary>
		/// <param name="aValue">Object to serialize</param>
		/// <param name="aType">Type of object to serialize</param>
		/// <returns>true if the object was serialized</returns>
		private bool encodeISerializable(object aValue, Type aType)
		{
			if (aValue is ISerializable)
			{
				FormatterConverter converter = new FormatterConverter();
				SerializationInfo info = new SerializationInfo(aType, converter);
				(aValue as ISerializable).GetObjectData(info, m_Context);

				encodeSerializationType(aType, info);

				m_xmlWriter.WriteAttributeString(CONST_XML_SERIALIZABLE, CONST_XML_TRUE);
				encodeSerializationInfo(info);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Encodes the serializable public properties of an object.
		/// </summary>
		/// <param name="aValue">Object to serialize</param>
		/// <param name="aType">Type of this object</param>
		private void encodeProperties(object aValue, System.Type aType)
		{
			PropertyInfo[] props = aType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			int nLength = props.Length;

			for (int x = 0; x < nLength; ++x)
			{
				PropertyInfo currentProp = props[x];
				if (null != currentProp && isSerializable(currentProp) && false == isReadOnlyProperty(currentProp))
				{
					object value = currentProp.GetValue(aValue, null);

					if (true == isDefaultValueSet(currentProp, value))		// skip values equal to their declared default
						continue;

					System.Type tp = currentProp.PropertyType;
					if (null != value)
					{
						System.Type _t = value.GetType();
						if (tp != _t)
							tp = _t;
					}

					if (typeof(Array).IsAssignableFrom(tp))
					{
						encodeSingleValue_SimpleArray(currentProp, value);
					}
					else if (typeof(IList).IsAssignableFrom(tp))
					{
						encodeSingleValue_Collection(currentProp, value);
					}
					else
					{
						encodeMemberElement(getPropertyElementName(currentProp), value);
					}
				}
			}
		}

		/// <summary>
		/// Writes the type recorded by a SerializationInfo, if it differs from the object type.
		/// </summary>
		/// <param name="aType">Type of the object</param>
		/// <param name="info">SerializationInfo of the object</param>
		private void encodeSerializationType(System.Type aType, SerializationInfo info)
		{
			System.Type serType = null;
			if (m_Binder != null)
			{
				serType = m_Binder.BindToType(info.AssemblyName, info.FullTypeName);
			}
			else
			{
				AssemblyTypeName name = new AssemblyTypeName(info.AssemblyName, info.FullTypeName);
				serType = System.Type.GetType(name.FullName, false);
			}

			if (serType != aType)
			{
				this.encodeType(serType, CONST_XML_TYPE_ID_ATTR);
			}
		}

		/// <summary>
		/// Encodes the entries of a SerializationInfo.
		/// </summary>
		/// <param name="info">SerializationInfo instance to encode</param>
		private void encodeSerializationInfo(SerializationInfo info)
		{
			foreach (SerializationEntry se in info)
			{
				encodeTypedMemberElement(se.Name, se.Value, null);
			}
		}

		/// <summary>
		/// Encode a bool as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, bool aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode a byte as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, byte aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode a char as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as its character code</param>
		private void encodeSingleValue(string aMemberName, char aValue)
		{
			writeStartValueElement(aMemberName);
			m_xmlWriter.WriteValue((int)aValue);
			m_xmlWriter.WriteEndElement();
		}


		/// <summary>
		/// Encode a decimal as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, decimal aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString(CultureInfo.InvariantCulture));
		}


		/// <summary>
		/// Encode a double as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, double aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString("R", CultureInfo.InvariantCulture));
		}


		/// <summary>
		/// Encode an enum as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as its decimal value</param>
		/// <param name="aType">Enum type</param>
		private void encodeEnumValue(string aMemberName, object aValue, System.Type aType)
		{
			this.rawWrite(aMemberName, Enum.Format(aType, aValue, CONST_NUMBERBASE_10));
		}


		/// <summary>
		/// Encode a short as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, short aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode an int as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, int aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode a long as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, long aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode a sbyte as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, sbyte aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString());
		}


		/// <summary>
		/// Encode a float as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, float aValue)
		{
			this.rawWrite(aMemberName, aValue.ToString("R", CultureInfo.InvariantCulture));
		}


		/// <summary>
		/// Encode a string as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, string aValue)
		{
			this.rawWrite(aMemberName, aValue);
		}


		/// <summary>
		/// Encode an ushort as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, ushort aValue)
		{
			this.rawWrite(aMemberName, NumberFormatter.Format(aValue));
		}


		/// <summary>
		/// Encode an Uint32 as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, UInt32 aValue)
		{
			this.rawWrite(aMemberName, NumberFormatter.Format(aValue));
		}


		/// <summary>
		/// Encode an UInt64 as an <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void encodeSingleValue(string aMemberName, UInt64 aValue)
		{
			this.rawWrite(aMemberName, NumberFormatter.Format(aValue));
		}


		/// <summary>
		/// Encode a System.Drawing.Color as <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as name or "r,g,b"</param>
		private void encodeSingleValue(string aMemberName, System.Drawing.Color aValue)
		{
			writeStartValueElement(aMemberName);
			if (false == aValue.IsEmpty)
			{
				String valueString;
				if (aValue.IsNamedColor)
					valueString = aValue.Name;
				else
					valueString = String.Format("{0},{1},{2}", aValue.R, aValue.G, aValue.B);
				m_xmlWriter.WriteValue(valueString);
			}
			else
				m_xmlWriter.WriteValue(string.Empty);
			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Encode a DateTime as an <Element>value</Element> (binary representation)
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write</param>
		private void encodeSingleValue(string aMemberName, System.DateTime aValue)
		{
			this.encodeSingleValue(aMemberName, aValue.ToBinary());
		}


		/// <summary>
		/// Encode a System.Drawing.Rectangle instance as <Element>value</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as "x,y,width,height"</param>
		private void encodeSingleValue(string aMemberName, System.Drawing.Rectangle aValue)
		{
			writeStartValueElement(aMemberName);
			if (false == aValue.IsEmpty)
			{
				String value = string.Format("{0},{1},{2},{3}", aValue.X, aValue.Y, aValue.Width, aValue.Height);
				m_xmlWriter.WriteValue(value);
			}
			else
				m_xmlWriter.WriteValue(string.Empty);
			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Encode a TimeSpan as an <Element>ticks</Element>
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write</param>
		private void encodeSingleValue(string aMemberName, System.TimeSpan aValue)
		{
			this.encodeSingleValue(aMemberName, aValue.Ticks);
		}

		/// <summary>
		/// Convenience method to write an <Element>value</Element>.
		/// </summary>
		/// <param name="aMemberName">Name of the element to encode a value directly into</param>
		/// <param name="aValue">Value to write as a raw string</param>
		private void rawWrite(string aMemberName, string aValue)
		{
			writeStartValueElement(aMemberName);
			m_xmlWriter.WriteValue(aValue);
			m_xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Starts a value element and writes the pending value type into it, if one is set.
		/// </summary>
		/// <param name="aMemberName">Name of the element</param>
		private void writeStartValueElement(string aMemberName)
		{
			m_xmlWriter.WriteStartElement(XmlConvert.EncodeName(aMemberName));
			if (null != m_PendingValueType)
			{
				encodeType(m_PendingValueType);
				m_PendingValueType = null;
			}
		}

		/// <summary>
		/// Encodes a value as an element that records its type if it is not the declared type, so it can be read back.
		/// </summary>
		/// <param name="aElemName">Name of element</param>
		/// <param name="aValue">Object instance to encode</param>
		/// <param name="aDeclaredType">Type the reader expects for the element, or null</param>
		private void encodeTypedMemberElement(string aElemName, object aValue, System.Type aDeclaredType)
		{
			m_PendingValueType = (null != aValue && aValue.GetType() != aDeclaredType) ? aValue.GetType() : null;
			encodeMemberElement(aElemName, aValue);
			m_PendingValueType = null;
		}

		/// <summary>
		/// Encodes a value (a property, collection item or serialization entry) as an element.
		/// </summary>
		/// <param name="aElemName">Name of element</param>
		/// <param name="aValue">Object instance to encode</param>
		private void encodeMemberElement(string aElemName, object aValue)
		{
			if (null == aValue)																	// value to encode is empty...
			{
				this.encodeComplexElement(aElemName, aValue, typeof(object));
				return;
			}

			System.Type tp = aValue.GetType();													// fetch type for element
			if (tp.IsValueType)
			{
				encodeMemberValueAsString(aElemName, aValue, tp);								// e.g. `int`, or `Enum` or `color`
				return;
			}

			if (tp == typeof(string))
			{
				this.encodeSingleValue(aElemName, (string)aValue);
				return;
			}

			if (typeof(Array).IsAssignableFrom(tp) || typeof(IList).IsAssignableFrom(tp))
				throw new PSSDKException(PSSDKExceptionCode.UnsupportedType);

			this.encodeComplexElement(aElemName, aValue, tp);
		}


		/// <summary>
		/// Encodes a value type as an element holding its text representation.
		/// </summary>
		/// <param name="aMemberName">Name of the element</param>
		/// <param name="aValue">Value to encode</param>
		/// <param name="aType">Type of the value to encode</param>
		private void encodeMemberValueAsString(string aMemberName, object aValue, System.Type aType)
		{
			if (typeof(bool) == aType)
			{
				this.encodeSingleValue(aMemberName, (bool)aValue);
			}
			else if (typeof(System.Int32) == aType)
			{
				this.encodeSingleValue(aMemberName, (int)aValue);
			}
			else if (aType.IsEnum)
			{
				this.encodeEnumValue(aMemberName, aValue, aType);
			}
			else if (typeof(System.Single) == aType)
			{
				this.encodeSingleValue(aMemberName, (float)aValue);
			}
			else if (typeof(System.Double) == aType)
			{
				this.encodeSingleValue(aMemberName, (double)aValue);
			}
			else if (typeof(System.UInt32) == aType)
			{
				this.encodeSingleValue(aMemberName, (UInt32)aValue);
			}
			else if (typeof(System.Drawing.Color) == aType)
			{
				this.encodeSingleValue(aMemberName, (System.Drawing.Color)aValue);
			}
			else if (typeof(System.DateTime) == aType)
			{
				this.encodeSingleValue(aMemberName, (System.DateTime)aValue);
			}
			else if (typeof(System.Drawing.Rectangle) == aType)
			{
				this.encodeSingleValue(aMemberName, (System.Drawing.Rectangle)aValue);
			}
			else if (typeof(System.TimeSpan) == aType)
			{
				this.encodeSingleValue(aMemberName, (System.TimeSpan)aValue);
			}
			else if (typeof(System.Byte) == aType)
			{
				this.encodeSingleValue(aMemberName, (Byte)aValue);
			}
			else if (typeof(System.SByte) == aType)
			{
				this.encodeSingleValue(aMemberName, (SByte)aValue);
			}
			else if (typeof(System.Char) == aType)
			{
				this.encodeSingleValue(aMemberName, (char)aValue);
			}
			else if (typeof(System.UInt16) == aType)
			{
				this.encodeSingleValue(aMemberName, (ushort)aValue);
			}
			else if (typeof(System.Int16) == aType)
			{
				this.encodeSingleValue(aMemberName, (Int16)aValue);
			}
			else if (typeof(System.UInt64) == aType)
			{
				this.encodeSingleValue(aMemberName, (UInt64)aValue);
			}
			else if (typeof(System.Int64) == aType)
			{
				this.encodeSingleValue(aMemberName, (Int64)aValue);
			}
			else if (typeof(System.Decimal) == aType)
			{
				this.encodeSingleValue(aMemberName, (decimal)aValue);
			}
			else
			{
				this.encodeComplexElement(aMemberName, aValue, aType);
			}
		}

		/// <summary>
		///  Encode a type object as a type table reference
		/// </summary>
		/// <param name="aType">Type to Encode</param>
		/// <returns>An Int64 value containing the encoded Type</returns>
		private long encodeType(System.Type aType)
		{
			return encodeType(aType, CONST_XML_TYPE_ATTR_NAME);
		}


		/// <summary>
		/// Encode a type object as a type table reference
		/// </summary>
		/// <param name="aType">Type to Encode</param>
		/// <param name="memberName">Name of the attribute to write the type id into</param>
		/// <returns>An Int64 value containing the encoded Type</returns>
		private long encodeType(System.Type aType, string memberName)
		{
			long lTypeIndex = m_TypeRegistry.Register(aType);
			m_xmlWriter.WriteAttributeString(memberName, lTypeIndex.ToString());				// i.e. type="55"

			return lTypeIndex;
		}

		/// <summary>
		/// Writes the type table: one entry with id and assembly qualified name per registered type.
		/// </summary>
		private void writeTypeTable()
		{
			this.m_xmlWriter.WriteStartElement(CONST_TYPE_TABLE_ELEMENT);

			foreach (KeyValuePair<long, System.Type> kvp in this.m_TypeRegistry)
			{
				this.m_xmlWriter.WriteStartElement(CONST_XML_TYPE_ELEMENT);
				this.m_xmlWriter.WriteAttributeString(CONST_XML_TYPE_ATTR_NAME, kvp.Key.ToString());
				this.m_xmlWriter.WriteValue(kvp.Value.AssemblyQualifiedName);
				this.m_xmlWriter.WriteEndElement();
			}
			this.m_xmlWriter.WriteEndElement();
		}

		#endregion

		#endregion
	}
}
