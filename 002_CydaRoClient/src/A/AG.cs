using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Controls;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// +Client specific implementation of ListBox control used to populate selected
	/// object types.
	/// </summary>
	public class ClientObjectListBox : ListBox
	{
		/// <summary>
		/// +Index used when no item is selected.
		/// </summary>
		public const int InvalidIndex = -1;

		/// <summary>
		/// Caller specified filter delegate.
		/// </summary>
		public ObjectFilter Filter;

		/// <summary>
		/// +Object retrieved to select from the named object library.
		/// </summary>
		private List<FirstClassTextValue> m_items = new List<FirstClassTextValue>();

		/// <summary>
		/// +Constructor.
		/// </summary>
		public ClientObjectListBox()
			: base()
		{
		}

		/// <summary>
		/// +Get the first class text value object in m_items for the specified object.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public FirstClassTextValue Get(NamedObject o)
		{
			// A null object or an empty list returns null without scanning. Matching is by
			// reference, and the first match wins.
			if (o == null || m_items.Count == 0)
				return null;

			int nCount = m_items.Count;
			for (int i = 0; i < nCount; i++)
			{
				FirstClassTextValue fctv = m_items[i];
				if (fctv != null && fctv.Object == o)
					return fctv;
			}
			return null;
		}

		/// <summary>
		/// +Get the index of the item for the specified object.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public int GetIndex(NamedObject o)
		{
			// Returns -1, the same value as InvalidIndex, so assigning the result to SelectedIndex
			// clears the selection when the object is not listed.
			if (o == null || m_items.Count == 0)
				return -1;

			int nCount = m_items.Count;
			for (int i = 0; i < nCount; i++)
			{
				FirstClassTextValue fctv = m_items[i];
				if (fctv != null && fctv.Object == o)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// +Add an object to the list.
		/// </summary>
		/// <param name="o"></param>
		public void Add(INamedObject o)
		{
			NamedObject no = o as NamedObject;
			if (Filter(no))
			{
				// Group objects get a suffix so they can be told apart from other objects with the
				// same name in the list text.
				string sText = no.Name;
				if (no.ObjectType == ObjectType.Group)
					sText += global::A.IH.sGroupSuffix;
				m_items.Add(new FirstClassTextValue(sText, no));
			}
		}

		/// <summary>
		/// +Insert objects of the specified subtype into the list calling Add for 
		/// each object.
		/// </summary>
		/// <param name="objectLibrary"></param>
		/// <param name="type"></param>
		/// <param name="filter"></param>
		public void Insert(IObjectLibrary objectLibrary, ObjectType type,
			ObjectFilter filter)
		{
			// Add reads this field rather than a parameter, so the filter must be stored before
			// the library is enumerated.
			Filter = filter;

			// BeginUpdate and EndUpdate bracket the rebuild so the control repaints once, not once
			// per added item.
			BeginUpdate();
			m_items.Clear();
			objectLibrary.ForEachObject(type, false, Add);
			// The list is sorted before it is bound. Because DataSource is this same list
			// instance, positions from GetIndex match the control's indices.
			m_items.Sort();

			this.DataSource = m_items;
			this.DisplayMember = global::A.DK.A(1496);

			EndUpdate();
		}

		/// <summary>
		/// +Gets or sets the selected object.
		/// </summary>
		public NamedObject SelectedObject
		{
			get
			{
				FirstClassTextValue fctv = this.SelectedValue as FirstClassTextValue;
				if (fctv != null)
					return fctv.Object;
				return null;
			}
			set
			{
				FirstClassTextValue fctv = this.SelectedValue as FirstClassTextValue;
				// The selection is only changed when it differs, which avoids redundant
				// SelectedIndex changes. A null value selects the first item, or -1 when the list
				// is empty.
				if (fctv == null || fctv.Object != value)
				{
					int i;
					if (value != null)
						i = GetIndex(value);
					else if (m_items.Count > 0)
						i = 0;
					else
						i = -1;
					this.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// +Decides whether an object is added to the list.
		/// </summary>
		/// <param name="o">Object to test.</param>
		/// <returns>TRUE if the object is to be added.</returns>
		public delegate bool ObjectFilter(NamedObject o);
	}

	/// <summary>
	/// +Client specific implementation of the ComboBoxCell with text directly associated
	/// with a named CydaRo client object.
	/// </summary>
	public class ClientObjectCombo : ComboBoxCell
	{
		/// <summary>
		/// +Object type with data to select from.
		/// </summary>
		private ObjectType m_type;

		/// <summary>
		/// +Constructor.
		/// </summary>
		/// <param name="type"></param>
		public ClientObjectCombo(ObjectType type)
			: base()
		{
			m_type = type;
		}

		/// <summary>
		/// +Constructor.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="style"></param>
		public ClientObjectCombo(ObjectType type, CellStyle style)
			: base(style)
		{
			m_type = type;
		}

		/// <summary>
		/// See +CydaRo.SDK.Controls.CellBase.CreateDropDown().
		/// </summary>
		public override CydaRo.SDK.Controls.IDropDownControl CreateDropDown()
		{
			// The drop-down list is sized from the cell's drop rectangle.
			ClientObjectList list = new ClientObjectList(this, Cell._dropCellRect.Width,
				Cell._dropCellRect.Height);
			return list;
		}

		/// <summary>
		/// +See CydaRo.SDK.Controls.ComboBoxCell.ShowAndEditDropDown.
		/// </summary>
		/// <returns></returns>
		protected override bool OnLaunchDropDown()
		{
			ClientObjectData data = ObjectData;
			ComboBoxEditor editor = new ComboBoxEditor(this);

			SelectableTextValue dataTextValue = editor.EditValue(
				Parent as System.IServiceProvider, data) as SelectableTextValue;
			if (dataTextValue != null)
			{
				string sDataText = dataTextValue.Text;
				// Only a differing text counts as an edit. Choosing the current text returns false
				// and does not call Changed.
				if (data.Text.CompareTo(sDataText) != 0)
				{
					data.TextValueInput = dataTextValue.Input;
					Changed();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// +See CydaRo.SDK.Controls.ComboBoxCell.CreateData().
		/// </summary>
		/// <returns></returns>
		public override ObjectInstanceData CreateData()
		{
			// Returning ClientObjectData here is what lets the ObjectData and ComboText casts
			// succeed.
			return new ClientObjectData(this);
		}

		#region Properties

		/// <summary>
		/// +Client specific combo data.
		/// </summary>
		public ClientObjectData ObjectData
		{
			get { return Data as ClientObjectData; }
		}

		/// <summary>
		/// +Field text.
		/// </summary>
		public string ComboText
		{
			get
			{
				ClientObjectData data = Data as ClientObjectData;
				if (data != null)
					return data.Text;
				return string.Empty;
			}
			set
			{
				ClientObjectData data = Data as ClientObjectData;
				data.Text = value;
			}
		}

		/// <summary>
		/// +Object type with data to select from.
		/// </summary>
		public ObjectType ObjectType
		{
			get { return m_type; }
			set { m_type = value; }
		}

		#endregion
	}
}
