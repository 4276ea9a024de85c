namespace CydaRo.SDK.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Undo;


    /// <summary>
    /// This class can be used as the base class when creating editing controls for plugins.
    /// </summary>
    public class PluginUserControl : System.Windows.Forms.UserControl, IPluginUserControl, ICellParent, IPluginForm, IHelpContext, IPluginEditParent, IPropertyEditParent, IUndoParent {
        //-----------------------------------------------------------------------------------------
        //--- Public.

        /// <exclude />
        public PluginUserControl() {
        } // PluginUserControl

        /// <summary>
        /// Gets the value of a named plugin property.
        /// </summary>
        /// <param name="sPropertyName">Name of plugin property being retrieved.</param>
        /// <returns>The value of the property.</returns>
        protected T GetPluginProperty<T>(string sPropertyName) {
            return PSReflection.GetProperty<T>(_plugin, sPropertyName);
        }

        /// <summary>
        /// Sets the value of a named plugin property.
        /// </summary>
        /// <param name="sPropertyName">Name of the property being set.</param>
        /// <param name="value">The new value of the property.</param>
        protected void SetPluginProperty<T>(string sPropertyName, T value) {
            PSReflection.SetProperty<T>(_plugin, sPropertyName, value);
        }

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a checkbox control.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="checkBox">Checkbox containing the value of the property.</param>
        protected void SetBoolProperty(string sPropertyName, string sMenuText, System.Windows.Forms.CheckBox checkBox) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                bool value = checkBox.Checked;
                if (value == GetPluginProperty<bool>(sPropertyName)) {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                } // if

                SetPluginProperty<bool>(sPropertyName, value);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // SetBoolProperty

        /// <summary>
        /// Updates a plugin after a property has been modified.
        /// </summary>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        protected void PluginPropertyChanged(string sMenuText) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);
                UpdateData(true);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // PluginPropertyChanged

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        protected void SetDoubleProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control) {
            SetDoubleProperty(sPropertyName, sMenuText, control, double.MinValue, double.MaxValue);
        }

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// Limits the value to the specified minimum and maximum values.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        /// <param name="minimum">Minimum value.</param>
        /// <param name="maximum">Maximum value.</param>
        protected void SetDoubleProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control, double minimum, double maximum) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                double value = double.Parse(control.Text);
                if (value < minimum) {
                    value = minimum;
                } else if (value > maximum) {
                    value = maximum;
                } // if
                control.Text = value.ToString();

                if (value == GetPluginProperty<double>(sPropertyName)) {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                } // if

                SetPluginProperty<double>(sPropertyName, value);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // SetDoubleProperty

        /// <summary>
        /// Edits an object which is referenced by a plugin.
        /// </summary>
        /// <param name="refObject">Reference to the object.</param>
        /// <param name="sMenuText">Name of the plugin property as displayed in an Undo/Redo menu item.</param>
        protected void EditObjectProperty(ObjectRef refObject, string sMenuText) {
            if (!Initialized) throw new PSSDKException(PSSDKExceptionCode.Aborted);

            INamedObject namedObject = refObject.GetObject(false);
            IObjectLibrary objectLibrary = PSSDK.ObjectLibrary;
            objectLibrary.EditObject(this, namedObject, sMenuText, true);
            UpdateParent();
            EnableControls();
        } // EditObjectProperty

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        protected void SetIntProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control) {
            SetIntProperty(sPropertyName, sMenuText, control, int.MinValue, int.MaxValue);
        }

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// Limits the value to the specified minimum and maximum values.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        /// <param name="minimum">Minimum value.</param>
        /// <param name="maximum">Maximum value.</param>
        protected void SetIntProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control, int minimum, int maximum) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                int value = int.Parse(control.Text);
                if (value < minimum) {
                    value = minimum;
                } else if (value > maximum) {
                    value = maximum;
                } // if
                control.Text = value.ToString();

                if (value == GetPluginProperty<int>(sPropertyName)) {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                } // if

                SetPluginProperty<int>(sPropertyName, value);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // SetIntProperty

        /// <summary>
        /// Picks an object which is referenced by a plugin.
        /// Unlinks the specified property name if it is a data link.
        /// </summary>
        /// <param name="cell">Cell containing object reference to change.</param>
        /// <param name="sMenuText">Name of the plugin property as displayed in an Undo/Redo menu item.</param>
        /// <param name="sDataLink">Name of the data link property to unlink, or null.</param>
        protected void PickObjectProperty(ObjectRefCell cell, string sMenuText, string sDataLink) {
            if (!Initialized) throw new PSSDKException(PSSDKExceptionCode.Aborted);
            ObjectRefCellData cellData = cell.ObjectRefData;
            ObjectRef refObject = cellData.ObjectRef;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                IObjectLibrary objectLibrary = PSSDK.ObjectLibrary;
                if (objectLibrary.PickObject(this, refObject, PickObjectType.Choose)) {
                    if (!string.IsNullOrEmpty(sDataLink)) {
                        this.SetPluginProperty<IDataLink>(sDataLink, null);
                    }
                    bDone = true;
                } // if

                UpdateParent();
                cellData.UpdateText();
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // PickObjectProperty

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        protected void SetStringProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                string value = control.Text.Trim();
                control.Text = value;

                if (value == GetPluginProperty<string>(sPropertyName)) {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                } // if

                SetPluginProperty<string>(sPropertyName, value);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // SetStringProperty

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        protected void SetUIntProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control) {
            SetUIntProperty(sPropertyName, sMenuText, control, uint.MinValue, uint.MaxValue);
        }

        /// <summary>
        /// Sets the value of a named plugin property, getting the value from a text control.
        /// Limits the value to the specified minimum and maximum values.
        /// </summary>
        /// <param name="sPropertyName">Name of the plugin property being set.</param>
        /// <param name="sMenuText">Name of the property as displayed in an Undo/Redo menu item.</param>
        /// <param name="control">Text control containing the value of the property.</param>
        /// <param name="minimum">Minimum value.</param>
        /// <param name="maximum">Maximum value.</param>
        protected void SetUIntProperty(string sPropertyName, string sMenuText, System.Windows.Forms.TextBox control, uint minimum, uint maximum) {
            if (!Initialized) return;

            bool bDone = false;

            IUndo undo = null;
            try {
                undo = StartPropertyUndo(_plugin, sMenuText);

                uint value = uint.Parse(control.Text);
                if (value < minimum) {
                    value = minimum;
                } else if (value > maximum) {
                    value = maximum;
                } // if
                control.Text = value.ToString();

                if (value == GetPluginProperty<uint>(sPropertyName)) {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                } // if

                SetPluginProperty<uint>(sPropertyName, value);
                UpdateParent();

                bDone = true;
            }
            finally {
                FinishPropertyUndo(undo, bDone, false);
            } // try
        } // SetUIntProperty

        /// <summary>
        /// This method should be overridden to perform custom actions that occur when a cell's data changes.
        /// Typically, this involves calling the Cell.UpdateLinks() method or the Cell.UpdateStyle() method.
        /// Or, if a display keyword cell has changed, this method should refresh the currently selected pane.
        /// </summary>
        public virtual void CellChanged(Cell cell, CellChangeStyle change) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // CellChanged

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control. The method returns a parent container that defines a namespace for cell links and that owns the drop-down editor. If this method returns NULL, the namespace for the cell links will be the cell's sheet.
        /// </summary>
        /// <param name="cell">The cell which is requesting the parent container.</param>
        /// <returns>Returns the control which will be the parent of the drop-down control for the specified cell.</returns>
        public virtual Control CellParentControl(Cell cell) {
            return this;
        } // CellParentControl

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control. The method returns a dropdown interface for the sheet cell.
        /// </summary>
        /// <param name="cell">Cell which is changing style.</param>
        /// <returns>Drop-down style.</returns>
        public virtual CellDropStyle CellDropDownStyle(Cell cell) {
            return CellDropStyle.Parent;
        } // CellDropDownStyle

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control. The method returns a heading font used to draw the cell.
        /// </summary>
        /// <param name="cell">The cell which is requesting the font.</param>
        /// <param name="bBold">Set to True if bold text.</param>
        /// <returns>Returns the font that should be used to draw the specified cell.</returns>
        public virtual Font CellFont(Cell cell, bool bBold) {
            FontType type = bBold ? FontType.BoldLabel : FontType.Label;
            return PSSDK.GetFont(type);
        } // CellFont

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control. The method returns a link to self used to initialize cell links.
        /// </summary>
        /// <param name="cell">The cell which is requesting the self link.</param>
        /// <returns>Returns a data link to 'self' for the specified cell.</returns>
        public virtual IDataLink CellSelfLink(Cell cell) {
            return null;
        } // CellSelfLink

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control and a 'Copy' command is executed for the cell.
        /// This typically involves changing the clipboard data.
        /// This method should change the state of the specified cell to support 'Copy'.
        /// For example, if the cell's data value is not valid, this method should call Cell.ClearValue(), or set the cell value to a valid value.
        /// </summary>
        /// <param name="cell">The cell which is changing to a copying state.</param>
        public virtual void CopyCell(Cell cell) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // CopyCell

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control and an 'Edit' command is executed for the cell.
        /// This method typically changes the state of the cell to an editing state.
        /// </summary>
        /// <param name="cell">The cell which is changing to an editing state.</param>
        public virtual bool EditCell(Cell cell) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // EditCell

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control. The method returns an indication of whether the cell is enabled, regardless of the cell's link state.
        /// </summary>
        /// <param name="cell">The cell which is requesting the enabled state.</param>
        /// <returns>Returns True if the cell is enabled.</returns>
        public virtual bool IsCellEnabled(Cell cell) {
            return Enabled;
        } // IsCellEnabled

        /// <summary>
        /// This method is invoked when the specified cell has an assigned value that should be parsed based on the plugin's property limits.
        /// </summary>
        /// <param name="cell">The cell which is parsing a value.</param>
        public virtual void ParseCell(Cell cell) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // ParseCell

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control and a 'Paste' command is executed for the cell.
        /// This typically involves changing the clipboard data.
        /// This method will change the state of the specified cell to support 'Paste'.
        /// For example, if the cell's data value is not valid, this method will call Cell.ClearValue(),
        /// or set the cell value to some valid value.
        /// </summary>
        /// <param name="cell">The cell which is changing to a pasting state.</param>
        public virtual void PasteCell(Cell cell) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // PasteCell

        /// <summary>
        /// This method is invoked when the specified cell is associated with a control.
        /// </summary>
        /// <param name="cell">The cell which is requesting the pick action.</param>
        public virtual void PickCell(Cell cell) {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        } // PickCell

        //-----------------------------------------------------------------------------------------
        //--- Public.

        /// <summary>
        /// This method returns the name of the current plugin's help file.
        /// This method has a default behavior of returning Plugin.HelpFile or NULL if this instance is not present.
        /// </summary>
        /// <exclude />
        public virtual string HelpFile {
            get {
                if (_plugin != null) {
                    return _plugin.HelpFile;
                } // if

                return null;
            } // get HelpFile
        } // HelpFile

        /// <summary>
        /// Returns the help topic identifier of the current plugin.
        /// This method has a default behavior of returning Plugin.TopicId or zero if this instance is not present.
        /// </summary>
        /// <exclude />
        public virtual int TopicId {
            get {
                if (_plugin != null) {
                    return _plugin.TopicId;
                } // if

                return 0;
            } // get TopicId
        } // TopicId

        //-----------------------------------------------------------------------------------------

        /// <exclude />
        ~PluginUserControl() {
            System_Dispose();
        } // ~PluginUserControl

        /// <exclude />
        protected virtual void System_Dispose() {
        } // System_Dispose

        /// <exclude />
        protected override void Dispose(bool disposing) {
            if (disposing) {
                System_Dispose();
            } // if

            base.Dispose(disposing);
        } // Dispose

        //-----------------------------------------------------------------------------------------
        //--- IPluginEditParent.

        /// <summary>
        /// Changes an object which is referenced by a plugin.
        /// </summary>
        /// <param name="o">New object value for an object reference.</param>
        public virtual void ChangeObject(object o) {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                editParent.ChangeObject(o);
            }
        } // ChangeObject

        /// <summary>
        /// Updates an object which is referenced by a plugin.
        /// </summary>
        /// <param name="o">New object value for an object reference.</param>
        public virtual void UpdateObject(object o) {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                editParent.UpdateObject(o);
            }
        } // UpdateObject

        /// <summary>
        /// Notifies the parent container that the plugin is updated, but no property undo is generated.
        /// </summary>
        public virtual void EditPropertyUpdate() {
            UpdateParent();
        } // EditPropertyUpdate

        /// <summary>
        /// Finishes an undo action started with StartPropertyUndo().
        /// </summary>
        public virtual void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore) {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                editParent.FinishPropertyUndo(undo, bCommit, bRestore);
            } else {
                EnableControls();
            } // if
        } // FinishPropertyUndo

        /// <summary>
        /// Creates an undo object which tracks the current plugin form.
        /// </summary>
        public virtual IUndo StartPropertyUndo(object o, string sMenuText) {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                return editParent.StartPropertyUndo(o, sMenuText);
            } // if
            return null;
        } // StartPropertyUndo

        /// <summary>
        /// Creates an undo object which can be used to track changes to plugins in a list.
        /// </summary>
        public virtual IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex) {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                return editParent.StartPluginUndo(parent, sMenuText, pluginType, nIndex);
            } // if
            return null;
        } // StartPluginUndo

        //-----------------------------------------------------------------------------------------
        //--- IPluginUserControl.

        /// <summary>
        /// The preferred size of this control as a form.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual Size DesiredSize {
            get {
                return _size;
            } // get DesiredSize
            set {
                _size = value;
            } // set DesiredSize
        } // DesiredSize

        /// <summary>
        /// This method should do whatever it takes to enable all editing controls.
        /// </summary>
        public virtual void EnableControls() {
        } // EnableControls

        /// <summary>
        /// The plugin instance that this form was created to edit.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual Plugin Plugin {
            get {
                return _plugin;
            } // get Plugin
            set {
                _plugin = value;
            } // set Plugin
        } // Plugin

        /// <summary>
        /// The plugin container instance that this form should use when managing plugin items.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual IPluginContainer PluginContainer {
            get {
                return _container;
            } // get PluginContainer
            set {
                _container = value;
            } // set PluginContainer
        } // PluginContainer

        /// <summary>
        /// A form that manages a FormPluginList plugin must set this member before making the
        /// form visible. This list contains all the plugin pages displayed in the form.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public FormPluginList PluginList {
            get {
                return _pluginList;
            } // get PluginList
            set {
                _pluginList = value;
            } // set PluginList
        } // PluginList

        /// <summary>
        /// This method shows or hides the plugin form.
        /// This method exists so that plugin forms can be shown through an IPluginUserControl interface.
        /// </summary>
        /// <param name="bShow">New value of the Visible property.</param>
        public void Show(bool bShow) {
            if (bShow && !_bInitialized) {
                Initialized = true;
                EnableControls();
            }

            Visible = bShow;
        } // Show

        /// <summary>
        /// Returns True if a plugin can be resized.
        /// </summary>
        public virtual bool Sizable {
            get {
                return false;
            } // get Sizable
        } // Sizable
        /// <summary>
        /// This method should transfer data between the form controls and the underlying plugin.
        /// </summary>
        /// <param name="bSave">
        /// If True, this method should transfer data to the plugin from the form.
        /// If False, this method should transfer data from the plugin to the form.
        /// </param>
        public virtual void UpdateData(bool bSave) {
        } // UpdateData

        // Data
        bool _bInitialized;
        IPluginContainer _container;
        IPluginEditParent _editParent;
        Plugin _plugin;
        FormPluginList _pluginList;
        Size _size = Size.Empty;

        //-----------------------------------------------------------------------------------------
        //--- Public.

        /// <summary>
        /// Returns or sets the edit parent for this plugin.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual IPluginEditParent EditParent {
            get {
                if (_editParent != null) {
                    return _editParent;
                } else {
                    // When no edit parent has been set, find IPluginEditParent through parent-child hierarchy.
                    for (Control parent = Parent; parent != null; parent = parent.Parent) {
                        IPluginEditParent editParent = parent as IPluginEditParent;
                        if (editParent != null) {
                            return editParent;
                        } // if
                    } // for

                    IPluginEditParent parentEditParent = ParentForm as IPluginEditParent;
                    if (parentEditParent != null) {
                        return parentEditParent;
                    } // if

                    return null;
                } // if
            } // get EditParent
            set {
                _editParent = value;
            } // set EditParent
        } // EditParent

        /// <summary>
        /// Returns or sets whether this plugin has been initialized.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual bool Initialized {
            get {
                return _bInitialized;
            } // get Initialized
            set {
                _bInitialized = value;
            } // set Initialized
        } // Initialized

        //-----------------------------------------------------------------------------------------
        //--- Protected.

        /// <summary>
        /// Ensures that the specified size is at least as large as the minimum size.
        /// </summary>
        /// <param name="size">Size to be constrained.</param>
        /// <param name="minimumSize">Minimum size.</param>
        protected void ConstrainSize(ref Size size, Size minimumSize) {
            if (size.Height < minimumSize.Height) {
                size.Height = minimumSize.Height;
            }

            if (size.Width < minimumSize.Width) {
                size.Width = minimumSize.Width;
            }
        }

        /// <summary>
        /// Updates a parent plugin dialog after the plugin editor has modified the plugin.
        /// </summary>
        public virtual void UpdateParent() {
            IPluginEditParent editParent = EditParent;
            if (editParent != null) {
                editParent.EditPropertyUpdate();
            } // if
        } // UpdateParent
    } // PluginUserControl
} // CydaRo.SDK.Controls
