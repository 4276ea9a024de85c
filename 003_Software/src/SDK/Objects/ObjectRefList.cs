/*
 * Holds one ObjectRef per list item supplied by the parent, the two arrays paired by index: item i
 * gives the object type, type styles, link resolution and data-link index for reference i. Setting
 * Parent fetches the items, and Clear, Copy and deserialization call Init to size the reference
 * array to match. UpdateLink pushes the referenced objects into an IDataLink, while UpdateObject
 * and UpdateObjectName pull objects back or repoint references after a rename.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Objects
{
  [Serializable]
  public class ObjectRefList : ChildObject, IEvaluator
  {
    
    #region Variables
    
    private ObjectRefListItem[] m_listItems;
    private ObjectRef[] m_objectRefs;
    public ObjectRefList()
    {
      
    }

    
    public ObjectRefList(IObjectRefListParent parent)
      
      
    : base(parent)
    {
    }

    
    /// <summary>
    /// Parent is set first so the list items are known before Clear sizes and resets the given
    /// references.
    /// </summary>
    public ObjectRefList(IObjectRefListParent parent, ObjectRef[] objectRefs)
    {
      Parent = parent;
      m_objectRefs = objectRefs;
      Clear();
    }
#endregion
    #region Functions
    
    /// <summary>
    /// Only the per-index overload can be evaluated; the list as a whole throws NotSupported.
    /// </summary>
    public bool Evaluate(Evaluation evaluation)
    {
      throw new PSSDKException(PSSDKExceptionCode.NotSupported);
    }

    
    /// <summary>
    /// One child Usage is reused: each reference fills it, it is added to usage, then cleared for
    /// the next reference.
    /// </summary>
    public void GetUsage(Usage usage)
    {
      Usage child = new Usage(usage);

      foreach (ObjectRef objectRef in m_objectRefs)
      {
        objectRef.GetUsage(child);
        usage.Add(child);
        child.Clear();
      }
    }

    /// <summary>
    /// Requires a parent and both arrays. A shorter reference array is padded: with three items and
    /// two stored references, Clear builds three fresh references and the first two are overwritten
    /// with the stored ones, leaving the third cleared; an empty or longer array throws.
    /// </summary>
    protected override void _OnDeserialized(StreamingContext context)
    {
      
      IObjectRefListParent parent = Parent as IObjectRefListParent;
      if ((parent == null) || (m_listItems == null) ||
          (m_objectRefs == null))
      {
        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
      }

      int nListItems = m_listItems.Length;
      int length = m_objectRefs.Length;

      if (nListItems != length)
      {
        if ((length == 0) || (length > nListItems))
        {
          throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }

        ObjectRef[] objectRefs = m_objectRefs;
        m_objectRefs = null;
        Clear();

        for (int k = 0; k < length; k++)
        {
          m_objectRefs[k] = objectRefs[k];
        }
      }

      int index = 0;

      // Each reference must be non-null and of its item's object type; type styles are taken from
      // the item rather than the stream.
      foreach (ObjectRef objectRef in m_objectRefs)
      {
        ObjectRefListItem item = m_listItems[index++];

        if ((objectRef == null) || (objectRef.ObjectType != item.ObjectType))
        {
          throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }

        objectRef.TypeStyles = item.TypeStyles;
      }
    }

    /// <summary>
    /// Leaves the references alone when there are no list items or the lengths already agree;
    /// otherwise replaces the whole array with new references marked Initialized.
    /// </summary>
    private void Init()
    {
      int length = (m_listItems != null) ? m_listItems.Length : 0;

      if (0 < length)
      {
        if ((m_objectRefs == null) || (m_objectRefs.Length != length))
        {
          m_objectRefs = new ObjectRef[length];

          for (int i = 0; i < length; i++)
          {
            m_objectRefs[i] = new ObjectRef();
            m_objectRefs[i].Initialized = true;
          }
        }
      }
    }

    /// <summary>
    /// Dereferences m_listItems, so a parent with list items must be set first; each reference is
    /// reset to its item's type and styles.
    /// </summary>
    public override void Clear()
    {
      base.Clear();
      Init();
      int nTypes = m_listItems.Length;
      int nObjectRefs = Count;

      for (int nObjectRef = 0; nObjectRef < nObjectRefs; nObjectRef++)
      {
        this[nObjectRef].Clear(m_listItems[nObjectRef].ObjectType,
                               m_listItems[nObjectRef].TypeStyles);
      }
    }

    /// <summary>
    /// The source must hold at least as many references as this list, since each index here is
    /// copied from the same index there.
    /// </summary>
    public override void Copy(object o, bool bSet, bool bTotal)
    {
      ObjectRefList list = o as ObjectRefList;
      
      base.Copy(o, bSet, bTotal);
      Init();
      int nTypes = list.Count;
      int nObjectRefs = Count;

      for (int nObjectRef = 0; nObjectRef < nObjectRefs; nObjectRef++)
      {
        {
          this[nObjectRef].Copy(list[nObjectRef]);
        }
      }
    }

    public bool Evaluate(int nObjectRef, Evaluation evaluation)
    {
      ObjectRef objectRef = this[nObjectRef];
      
      return objectRef.Evaluate(evaluation);
    }

    /// <summary>
    /// Returns the first item with the given resolution, or -1 when none matches or there are no
    /// items.
    /// </summary>
    public int FindItem(LinkResolution linkResolution)
    {
      if (m_listItems != null)
      {
        ObjectRefListItem item;
        int length = m_listItems.Length;

        for (int i = 0; i < length; i++)
        {
          item = m_listItems[i];

          if (linkResolution == item.LinkResolution)
          {
            return i;
          }
        }
      }
      return -1;
    }

    public INamedObject GetObject(int nObjectRef, bool bForceNew)
    {
      ObjectRef objectRef = this[nObjectRef];
      
      return objectRef.GetObject(bForceNew);
    }

    public bool IsObjectUsed(object o, bool bActiveOnly)
    {
      foreach (ObjectRef objectRef in m_objectRefs)
      {
        
        if (objectRef.IsObjectUsed(o, bActiveOnly))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// For SymbolList and Provider items, Unused records whether the data link already had a link
    /// at the item's index before the reference's object is set there, null being passed when the
    /// object is not of the expected kind; the other known resolutions are marked Unused, and
    /// unknown ones throw.
    /// </summary>
    public void UpdateLink(IDataLink dataLink)
    {
      bool bUnused;
      ObjectRefListItem item;
      int index;
      ObjectRef objectRef;
      IProviderObject providerObject;
      ISymbolListObject symbolListObject;
      int length = m_objectRefs.Length;

      for (int i = 0; i < length; i++)
      {
        objectRef = m_objectRefs[i];
        item = m_listItems[i];
        index = item.Index;

        switch (item.LinkResolution)
        {
          case LinkResolution.SymbolList:
            bUnused = (dataLink.GetSymbolListLink(index) != null);
            symbolListObject = objectRef.GetObject(false) as ISymbolListObject;
            dataLink.SetSymbolList(index, symbolListObject);
            break;
          case LinkResolution.Provider:
            bUnused = (dataLink.GetProviderLink(index) != null);
            providerObject = objectRef.GetObject(false) as IProviderObject;
            dataLink.SetProvider(index, providerObject);
            break;
          case LinkResolution.None:
          case LinkResolution.Interval:
          case LinkResolution.Symbol:
            bUnused = true;
            break;
          default:
            throw new PSSDKException(PSSDKExceptionCode.InvalidType);
        }

        objectRef.Unused = bUnused;
      }
    }

    /// <summary>
    /// Only SymbolList items can be refreshed; returns true when the data link supplies a different
    /// symbol list than the one referenced, and throws for an index outside the array.
    /// </summary>
    public bool UpdateObject(int nObject, IDataLink dataLink)
    {
      bool bChanged = false;

      if ((nObject >= 0) && (nObject < m_objectRefs.Length))
      {
        ObjectRef objectRef = m_objectRefs[nObject];
        ObjectRefListItem listItem = m_listItems[nObject];

        switch (listItem.LinkResolution)
        {
          case LinkResolution.SymbolList:
            ISymbolListObject sl = dataLink.GetSymbolList(listItem.Index);
            
            if (objectRef.Object != sl)
            {
              objectRef.Object = sl;
              bChanged = true;
            }
            break;
          case LinkResolution.None:
          case LinkResolution.Interval:
          case LinkResolution.Provider:
          case LinkResolution.Symbol:
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
          default:
            throw new PSSDKException(PSSDKExceptionCode.InvalidType);
        }
      }
      else
      {
        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
      }

      return bChanged;
    }

    /// <summary>
    /// Every reference of the same object type whose nested name equals the old name, ignoring
    /// case, is pointed at the renamed object.
    /// </summary>
    public bool UpdateObjectName(INamedObject namedObject, string sOldName)
    {
      bool bChanged = false;
      ObjectType objectType = namedObject.ObjectType;

      foreach (ObjectRef objectRef in m_objectRefs)
      {
        if ((objectType == objectRef.ObjectType) &&
            (string.Compare(objectRef.NestedName, sOldName, true) == 0))
        {
          objectRef.Object = namedObject;
          bChanged = true;
        }
      }
      return bChanged;
    }
    #endregion
    #region Properties
    
    public int Count
    {
      get
      {
        return m_objectRefs.Length;
      }
    }

    public ObjectRefListItem[] ListItems
    {
      get
      {
        return m_listItems;
      }
    }

    
    [XmlArrayItem("ObjectRef"), XmlArray("ObjectRefs")]
    public ObjectRef[] ObjectRefs
    {
      get
      {
        return m_objectRefs;
      }
      // Rejects a null or empty array and any null element; the length is not checked against the
      // list items here.
      set
      {
        if ((value == null) || (value.Length == 0))
        {
          throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }

        foreach (ObjectRef objectRef in value)
        {
          if (objectRef == null)
          {
            throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
          }
        }

        m_objectRefs = value;
      }
    }

    [ReadOnly(true)]
    public override object Parent
    {
      get
      {
        return base.Parent;
      }
      // A value that is not an IObjectRefListParent is stored as null and clears the list items.
      set
      {
        IObjectRefListParent p = value as IObjectRefListParent;

        base.Parent = p;

        if (p != null)
        {
          m_listItems = p.ListItems;
        }
        else
        {
          m_listItems = null;
        }
      }
    }
    
    /// <summary>
    /// The getter relies on the array's own bounds check; the setter throws ObjectInit for a
    /// missing array or an out-of-range index.
    /// </summary>
    [XmlIgnore]
    public ObjectRef this[int nIndex]
    {
      get
      {
        return m_objectRefs[nIndex];
      }

      set
      {
        if (m_objectRefs != null)
        {
          if ((nIndex >= 0) && (nIndex < m_objectRefs.Length))
          {
            m_objectRefs[nIndex] = value;
            return;
          }
        }

        throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
      }
    }

    public Type SeriesType
    {
      get { return null; }
    }
    #endregion
  }
}
