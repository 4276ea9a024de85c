/*
 * Holds the state of one combo-box cell that points at an entry of an object reference list,
 * chosen by an index and optionally bound to a data link. ObjectRef, ObjectType and LinkResolution
 * all read the list at the current index, so they return their fallbacks (null, MaxType, None)
 * until ObjectRefList is set. A data link takes precedence over the reference: DisplayText shows
 * the link's name, AllowEdit is false, and UpdateText clears the plain Text. UpdateObjectName and
 * UpdateText keep Text in step with the referenced object's nested name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for ObjectRefCellData.
	/// </summary>
	public class ObjectRefCellData : ComboBoxCellData
	{
		public const int BadIndex = -1;

		private IDataLink m_dataLink;
		private DataLinkManager m_linkManager;
		private int m_nIndex;
		private ObjectRefList m_objectRefList;

		private Rectangle m_rcBounds = Rectangle.Empty;

		public ObjectRefCellData()
		{
		}

		public override int CompareTo(CellInstanceData other)
		{
			// Orders cells by their display text, case-sensitively, so a linked cell sorts by its
			// link name rather than by its object name.
			ObjectRefCellData objectData = other as ObjectRefCellData;
			// compare the ObjectRef attributes
			return String.Compare(DisplayText, objectData.DisplayText, false);
		}

		public bool IsObjectUsed(Object o, bool bActiveOnly)
		{
			if (m_objectRefList != null && m_objectRefList.IsObjectUsed(o, bActiveOnly))
				return true;

			return false;
		}

		public bool AllowEdit
		{
			get
			{
				ObjectRef objRef = ObjectRef;
				// Editing needs a reference that resolves to an object and no data link; any one
				// of these missing makes the cell read-only here.
				return objRef != null && objRef.GetObject(false) != null && m_dataLink == null;
			}
		}

		public override Rectangle Bounds
		{
			get { return m_rcBounds; }
			set { m_rcBounds = value; }
		}

		public IDataLink DataLink
		{
			get { return m_dataLink; }
			set { m_dataLink = value; }
		}

		public override string DisplayText
		{
			get
			{
				if (m_dataLink != null)
					return m_dataLink.Name;
				else
					return Text;
			}
		}

		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		public Color LinkColor
		{
			get { return m_dataLink != null ? m_dataLink.Color : Color.Empty; }
		}

		public DataLinkManager LinkManager
		{
			get { return m_linkManager; }
			set { m_linkManager = value; }
		}

		public LinkResolution LinkResolution
		{
			// Reports the resolution of the list item at the current index, or None when there is
			// no list or no item at that index.
			get
			{
				if (m_objectRefList != null)
				{
					ObjectRefListItem item = m_objectRefList.ListItems[m_nIndex];
					if (item != null)
						return item.LinkResolution;
				}
				return LinkResolution.None;
			}
			set
			{
				// Moves the index to whatever item FindItem returns for the given resolution; with
				// no list, the index is left unchanged.
				if (m_objectRefList != null)
					m_nIndex = m_objectRefList.FindItem(value);
			}
		}

		public Bitmap ObjectBitmap
		{
			get 
			{
				IObjectLibrary objLibrary = PSSDK.ObjectLibrary;
				if (objLibrary != null)
					return objLibrary.GetObjectTypeImage(ObjectType);
				return null;
			}
		}

		public Size ObjectBitmapSize
		{
			get
			{
				IObjectLibrary objLibrary = PSSDK.ObjectLibrary;
				if (objLibrary != null)
					return objLibrary.ObjectImageSize;
				return new Size(0, 0);
			}
		}

		public ObjectRef ObjectRef
		{
			get
			{
				if (m_objectRefList != null)
					return m_objectRefList[m_nIndex];
				return null;
			}
		}

		public ObjectRefList ObjectRefList
		{
			get { return m_objectRefList; }
			set { m_objectRefList = value; }
		}

		public ObjectType ObjectType
		{
			get
			{
				if (m_objectRefList != null)
				{
					ObjectRef objRef = m_objectRefList[m_nIndex];
					if (objRef != null)
						return objRef.ObjectType;
				}

				// MaxType is the "no type" result when there is no list or no reference at the
				// index.
				return ObjectType.MaxType;
			}
		}

		#region Setting Properties ...

		/// <summary>
		/// Update the object name, and fix the object name in the ValueText
		/// </summary>
		/// <param name="namedObject"></param>
		public bool UpdateObjectName(INamedObject namedObject, String sOldName)
		{
			ObjectRef objectRef = ObjectRef;
			// Rebinds only when the object types match and the reference's nested name equals the
			// old name ignoring case; an old name of "abc" therefore matches a reference named
			// "ABC".
			if (objectRef != null &&
				namedObject.ObjectType == objectRef.ObjectType &&
				String.Compare(objectRef.NestedName, sOldName, true) == 0)
			{
				objectRef.Object = namedObject;
				UpdateText();
                return true;
			}

            return false;
		}

		public void UpdateText()
		{
			// A linked cell ends up with empty Text, because DisplayText shows the link name
			// instead.
			string sText = String.Empty;
			ObjectRef objRef = ObjectRef;
			if (objRef != null && m_dataLink == null)
			{
				// The result of GetObject(false) is discarded; only the reference's NestedName is
				// used for the text.
				objRef.GetObject(false);
				sText = objRef.NestedName;

				// make sure we have something to display
				if (string.IsNullOrEmpty(sText))
					sText = PSSDK.NoObject;
			}
            Text = sText;
		}

		#endregion Setting Properties ...
	}
}
