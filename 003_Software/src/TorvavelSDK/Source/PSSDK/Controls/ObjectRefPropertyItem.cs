using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using Drawing = System.Drawing;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Defines a grid item for editing and browsing a object reference with
    /// a link property.
    /// </summary>
    public class ObjectRefPropertyItem : PropertyItem
    {
        #region Constructors
        /// <summary>
        ///  Serialization Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="nIndex">Index of the object in the object library</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        public ObjectRefPropertyItem(int nIndex, string sLinkProperty, string sName)
            : this(nIndex, sLinkProperty, sName, string.Empty, CellStyle.SingleLine)
        {
        }


        /// <summary>
        ///  Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="sIndexProperty">Reference index property name</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        public ObjectRefPropertyItem(string sIndexProperty, string sLinkProperty, string sName)
            : this(sIndexProperty, sLinkProperty, sName, string.Empty, CellStyle.SingleLine)
        {
        }

        /// <summary>
        /// Serialization Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="nIndex">Index of the object in the object library</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="style">Cell style</param>
        public ObjectRefPropertyItem(int nIndex, string sLinkProperty, string sName, CellStyle style)
            : this(nIndex, sLinkProperty, sName, string.Empty, style)
        {
        }


        /// <summary>
        ///  Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="sIndexProperty">Reference index property name</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="style">Cell style</param>
        public ObjectRefPropertyItem(string sIndexProperty, string sLinkProperty, 
            string sName, CellStyle style)
            : this(sIndexProperty, sLinkProperty, sName, string.Empty, style)
        {
        }

        /// <summary>
        /// Serialization Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="nIndex">Index of the object in the object library</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="sCaption">Caption that appears in the items name cell</param>
        public ObjectRefPropertyItem(int nIndex, string sLinkProperty, string sName, string sCaption)
            : this(nIndex, sLinkProperty, sName, sCaption, CellStyle.SingleLine)
        {
        }


        /// <summary>
        ///  Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="sIndexProperty">Reference index property name</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="sCaption">Caption that appears in the items name cell</param>
        public ObjectRefPropertyItem(string sIndexProperty, string sLinkProperty, 
            string sName, string sCaption)
            : this(sIndexProperty, sLinkProperty, sName, sCaption, CellStyle.SingleLine)
        {
        }

        /// <summary>
        ///  Serialization Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="nIndex">Index of the object in the object library</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="sCaption">Caption that appears in the items name cell</param>
        /// <param name="style">Cell style</param>
        public ObjectRefPropertyItem(int nIndex, string sLinkProperty, 
            string sName, string sCaption, CellStyle style)
            : base(string.Empty, sName, sCaption)
        {
            // The base gets an empty property name because this item is bound through the object
            // index and link property. Cell is created first because the ObjectIndex setter writes
            // into the cell's data.
            Cell = new ObjectRefCell(style);
            m_linkproperty = sLinkProperty;
            ObjectIndex = nIndex;
        }


        /// <summary>
        ///  Constructor for ObjectRefPropertyItem.
        /// </summary>
        /// <param name="sIndexProperty">Reference index property name</param>
        /// <param name="sLinkProperty">Link property name within the object</param>
        /// <param name="sName">Property display name</param>
        /// <param name="sCaption">Caption that appears in the items name cell</param>
        /// <param name="style">Cell style</param>
        public ObjectRefPropertyItem(string sIndexProperty, string sLinkProperty, 
            string sName, string sCaption, CellStyle style)
            : base(string.Empty, sName, sCaption)
        {
            // Cell is created before ObjectIndex is set, since the setter only writes when
            // ObjectRefCellData exists.
            Cell = new ObjectRefCell(style);
            m_indexproperty = sIndexProperty;
            m_linkproperty = sLinkProperty;
            // -1 marks the index as not yet read. The ObjectIndex getter then fetches it lazily
            // from the property named by m_indexproperty.
            ObjectIndex = -1;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data link stored in this property item.
        /// </summary>
        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        XmlIgnore]
        public IDataLink DataLink
        {
            get
            {
                // Returns null when the cell data is not ObjectRefCellData, and the setter then
                // does nothing.
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    return data.DataLink;
                return null;
            }
            set
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    data.DataLink = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the editor allows
        /// changes to the link.
        /// </summary>
        /// <remarks>
        /// The DefaultLinkOnly and NoLinks attributes to not affect other
        /// systems retrieving data from the link service.
        /// </remarks>
        public bool DefaultLinkOnly
        {
            get
            {
                ObjectRefCell cell = ObjectRefCell;
                // Returns false when the cell is not an ObjectRefCell, and the setter then does
                // nothing.
                return (cell != null) && cell.DefaultLinkOnly;
            }
            set
            {
                ObjectRefCell cell = ObjectRefCell;
                if (cell != null)
                    cell.DefaultLinkOnly = value;
            }
        }


        /// <summary>
        /// Gets or sets the link resolution flate on the current
        /// object reference list.
        /// </summary>
        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        XmlIgnore]
        public LinkResolution LinkResolution
        {
            get
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    return data.LinkResolution;
                // Returns None when there is no object-reference cell data.
                return LinkResolution.None;
            }
            set
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    data.LinkResolution = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the editor allows
        /// changes to the link.
        /// </summary>
        /// <remarks>
        /// The DefaultLinkOnly and NoLinks attributes to not affect other
        /// systems retrieving data from the link service.
        /// </remarks>
        public bool NoLinks
        {
            get
            {
                ObjectRefCell cell = ObjectRefCell;
                return (cell != null) && cell.NoLinks;
            }
            set
            {
                ObjectRefCell cell = ObjectRefCell;
                if (cell != null)
                    cell.NoLinks = value;
            }
        }


        /// <summary>
        /// Gets or sets the current index (copied from the object reference)
        /// into the object library.
        /// </summary>
        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        XmlIgnore]
        public int ObjectIndex
        {
            get
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                {
                    int index = data.Index;
                    // An item built with an index property resolves -1 from ParentObject on first
                    // read. An item built with a direct index of -1 and no index property throws
                    // ObjectInit.
                    if (index == -1)
                    {
                        // property was set directly for cell... just update the object reference
                        if (!string.IsNullOrEmpty(m_indexproperty))
                        {
                            // The index is stored through the setter and then reread from the
                            // data. If the property itself holds -1, the getter returns -1 and
                            // will read again next time.
                            ObjectIndex = PSReflection.GetProperty<int>(ParentObject, m_indexproperty);
                            index = data.Index;
                        }
                        else
                            throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
                    }
                    return index;
                }
                // Having no cell data gives -1, the same as an unloaded index.
                return -1;
            }
            set
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    data.Index = value;
            }
        }

        /// <summary>
        /// Gets the object reference in the cell. Retrieving this value will actually
        /// create the object (if a valid index).
        /// </summary>
        public ObjectRef ObjectRef
        {
            get
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    return data.ObjectRef;
                return null;
            }
        }

        /// <summary>
        /// Gets the object reference cell behind this object.
        /// </summary>
        public ObjectRefCell ObjectRefCell
        {
            get { return Cell as ObjectRefCell; }
        }


        /// <summary>
        /// Gets or sets the bound ObjectRefList attached to this cell. Setting the
        /// list reference will assign the instance to the CellData object.
        /// </summary>
        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        XmlIgnore]
        public ObjectRefList ObjectRefList
        {
            get
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null)
                    return data.ObjectRefList;
                return null;
            }
            set
            {
                ObjectRefCellData data = ObjectRefData;
                if (data != null) data.ObjectRefList = value;
            }
        }


        /// <summary>
        /// Gets the object reference cell data behind this grid item.
        /// </summary>
        public ObjectRefCellData ObjectRefData
        {
            get { return CellData as ObjectRefCellData; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Serializes and deserializes attributes in the object from the
        /// target container with a specified function.
        /// </summary>
        /// <param name="bSave">Value indicating whether to save data</param>
        public override void UpdateData(bool bSave)
        {
            ObjectRefCellData data = ObjectRefData;
            // Reading ObjectIndex here may trigger the lazy reflection read or throw ObjectInit.
            // Nothing is saved or loaded while the index is -1.
            if (data != null && ObjectIndex != -1)
            {
                if (bSave)
                {
                    // save link to object
                    if (!string.IsNullOrEmpty(m_linkproperty))
                    {
                        // The link is written to ParentObject only when a link property name was
                        // given.
                        IDataLink link = data.DataLink;
                        PSReflection.SetProperty<IDataLink>(ParentObject, m_linkproperty, link);
                    }

                    // changes actually saved through object reference...
					// update object reference
					ObjectRef reference = ObjectRef; // retrieves actual object 
					reference.GetObject(true);		// save the actual object back to library
                }
                else
                {
                    // fetch link from object (must happen before obtaining reference below)

                    // use this to initialize LinkList the first time the link
                    // is selected
					if (data.ObjectRefList == null)
					{
						// On first load the list comes from ParentObject, which must implement
						// IObjectRefListParent here. Later loads keep the list already assigned.
						IObjectRefListParent reflistParent = ParentObject as IObjectRefListParent;
						data.ObjectRefList = reflistParent.ObjectRefList;
					}
					
					if (!string.IsNullOrEmpty(m_linkproperty))
					{
						// With no link property named, the cell keeps whatever link it already
						// holds.
						IDataLink link = PSReflection.GetProperty<IDataLink>(ParentObject, m_linkproperty);
						data.DataLink = link;
					}
                }

                // update strings
                data.UpdateText();
                // The repaint comes after UpdateText, so both save and load show the refreshed
                // text.
                Invalidate(false);
            }
        }


        /// <summary>
        /// Raised when the user chooses to edit this object
        /// </summary>
        /// <returns>always returns false since this function cannot have changed the object</returns>
        public override bool OnEdit()
        {
            // get host form for edit dialog
            IPropertyItemParent obj = Parent as IPropertyItemParent;
            // Parent must implement IPropertyItemParent. It supplies the description shown in the
            // edit dialog.
            CydaRo.SDK.Plugins.FormPluginList pluginList = obj.PluginList; // get the objects plugin list

			// Get Name of Object being edited.
			string description = obj.GetDescription(this);

            // Get object, edit it, and set it back.
            // reasses reference to object just incase edit pool wants to redirect
            // the change to another object...
            ObjectRef reference = ObjectRef;
            // GetObject(false) fetches the object without saving it back. The edit dialog works on
            // this instance.
            INamedObject namedobject = reference.GetObject(false);


            IObjectLibrary library = PSSDK.ObjectLibrary;
            Control parentControl = obj as Control;
            // The parent is passed as the dialog owner only when it is a Control; otherwise null
            // is passed.
            bool bEdited = library.EditObject(parentControl, namedobject, description, true);

            // Update object to reflect any changes
            UpdateData(false);
            // UpdateData(false) above reloads the link and text whether or not anything changed.
            // The result is what EditObject reported.
            return bEdited;
        }

        /// <summary>
        /// Raised when the user chooses to pick this object
        /// </summary>
        /// <returns>True if the object was picked, false otherwise</returns>
        public override bool OnPick()
        {
            // Get host form for edit dialog
            Control parentControl = Parent as Control;

            // Get object
            ObjectRef reference = ObjectRef;

            // Pick 'From Library'
            IObjectLibrary pluginList = PSSDK.ObjectLibrary;
            // Nothing in the cell changes unless the pick succeeds.
            if (pluginList.PickObject(parentControl, reference, PickObjectType.Choose))
            {
                // Update object and object cell
                ObjectRefCellData data = ObjectRefData;
                // A new pick drops any link. UpdateData(true) then writes that null link to the
                // link property, if one is named, and saves the reference.
                data.DataLink = null;
                data.Text = reference.NestedName;	// update temporary text only
                UpdateData(true);
                return true;
            }
            return false;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Empty means unbound. With no index property, the index must come from the constructor.
        /// With no link property, links are neither read nor written.
        /// </summary>
        string m_indexproperty = string.Empty;
        string m_linkproperty = string.Empty;

        #endregion
    }
}
