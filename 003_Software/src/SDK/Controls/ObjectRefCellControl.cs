/*
 * Wraps an ObjectRefCell in a cell control and exposes its link settings as properties. Most
 * properties forward to one of two views of the base cell: the cell cast to ObjectRefCell, or its
 * cell data cast to ObjectRefCellData. When that cast yields null, getters fall back to null,
 * false, -1 or LinkResolution.None, and setters do nothing. UpdateData moves the data link between
 * the cell data and a named property on a parent object, then refreshes the cell text and repaints
 * the control.
 */
namespace CydaRo.SDK.Controls
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using CydaRo.SDK.Links;
	using CydaRo.SDK.Objects;

	/// <summary>
	/// Provides an ObjectRef cell control.
	/// </summary>
	public class ObjectRefCellControl : CellControl
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public ObjectRefCellControl()
			: base()
		{
			// The cell is created before Init is called, so it already exists when Init runs.
			m_cell = new ObjectRefCell();
			Init();
		}

		/// <summary>
		/// Gets or sets the data link.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink DataLink
		{
			get
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					return cell.DataLink;
				}
				else
				{
					return null;
				}
			}
			set
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					cell.DataLink = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the default-link-only state.
		/// </summary>
		public bool DefaultLinkOnly
		{
			get
			{
				ObjectRefCell cell = ObjectRefCell;
				if (cell != null)
				{
					return cell.DefaultLinkOnly;
				}
				else
				{
					return false;
				}
			}
			set
			{
				ObjectRefCell cell = ObjectRefCell;
				if (cell != null)
				{
					cell.DefaultLinkOnly = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the child index. (-1 = not set.)
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index
		{
			get
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					return cell.Index;
				}
				else
				{
					// Returns -1, the same value as "not set", so a control without
					// ObjectRefCellData reads as having no child index.
					return -1;
				}
			}
			set
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					cell.Index = value;
				}
			}
		}

		/// <summary>
		/// Defines the resolution that took place.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinkResolution LinkResolution
		{
			get
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					return cell.LinkResolution;
				}
				return LinkResolution.None;
			}
			set
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					cell.LinkResolution = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the no links state.
		/// </summary>
		public bool NoLinks
		{
			get
			{
				ObjectRefCell cell = ObjectRefCell;
				if (cell != null)
				{
					return cell.NoLinks;
				}
				else
				{
					return false;
				}
			}
			set
			{
				ObjectRefCell cell = ObjectRefCell;
				if (cell != null)
				{
					cell.NoLinks = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the object reference.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ObjectRef ObjectRef
		{
			get
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					return cell.ObjectRef;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Gets the object-reference cell control data.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ObjectRefCell ObjectRefCell
		{
			get
			{
				// An "as" cast: a cell of another type yields null instead of throwing, and each
				// forwarding property above relies on that null for its fallback.
				return Cell as ObjectRefCell;
			}
		}

		/// <summary>
		/// Gets the object-reference cell control data.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ObjectRefCellData ObjectRefData
		{
			get
			{
				return CellData as ObjectRefCellData;
			}
		}

		/// <summary>
		/// Gets or sets the object-reference link list.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ObjectRefList ObjectRefList
		{
			get
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					return cell.ObjectRefList;
				}
				else
				{
					return null;
				}
			}
			set
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					cell.ObjectRefList = value;
				}
			}
		}

		/// <summary>
		/// Updates the control data.
		/// </summary>
		public void UpdateData(bool bSave, object parentObject, string sLinkProperty, DataLinkManager linkManager)
		{
			// A null parent makes the whole call do nothing: the link manager is not assigned and
			// the text is not refreshed.
			if (parentObject != null)
			{
				ObjectRefCellData cell = ObjectRefData;
				if (cell != null)
				{
					// The link manager is assigned on both load and save, before the link is read
					// or written.
					cell.LinkManager = linkManager;
					if (bSave)
					{
						IDataLink dataLink = cell.DataLink;
						// When the cell has no data link, the object reference is resolved
						// instead: its nested name is taken from the cell's display text, and then
						// GetObject(true) is called.
						if (dataLink == null)
						{
							ObjectRef oRef = ObjectRef;
							oRef.NestedName = cell.DisplayText;
							oRef.GetObject(true);
						}
						// Saving writes the cell's data link into the parent's property of this
						// name through reflection; a null or empty name skips the write.
						if (!string.IsNullOrEmpty(sLinkProperty))
						{
							PSReflection.SetProperty<IDataLink>(parentObject, sLinkProperty, dataLink);
						}
					}
					else
					{
						// Loading is the reverse: the parent's property value replaces the cell's
						// data link, again only when a property name is given.
						if (!string.IsNullOrEmpty(sLinkProperty))
						{
							cell.DataLink = PSReflection.GetProperty<IDataLink>(parentObject, sLinkProperty);
						}
					}
					// Runs after either branch so the displayed text and the repaint reflect the
					// link just loaded or saved.
					cell.UpdateText();
					Invalidate();
				}
			}
		}
	}
}
