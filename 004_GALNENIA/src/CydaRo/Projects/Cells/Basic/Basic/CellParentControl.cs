using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo.Cells.Basic
{
    /// <summary>
    /// Cell parent control.
    /// <para>Internal use only</para>
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    internal class CellParentControlBase : UserControl, ICellParent, IObjectEditParent, IObjectUndoParent, IPluginEditParent, IPropertyEditParent, IUndoParent
    {
        private IContainer components;

        /// <summary>
        /// In update
        /// </summary>
        private bool inUpdate;

        /// <summary>
        /// Target of every forwarded undo and edit call below; it is set through EditObject. Only
        /// InObjectCreate checks it for null.
        /// </summary>
        private IObjectEditParent objectEditParent;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellParentControlBase"/> class.
        /// </summary>
        public CellParentControlBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        /// <typeparam name="T">Property data type</typeparam>
        /// <param name="name">Property name</param>
        /// <returns>Value of property</returns>
        /// <exception cref="PSSDKException">An error occurred getting the property
        /// </exception>
        /// <exception cref="ArgumentNullException">The requested property does not exist
        /// in the object</exception>
        /// <exception cref="ArgumentNullException">name is null</exception>
        /// <exception cref="NotSupportedException">Type is not supported</exception>
        /// <exception cref="ArgumentException">name is empty</exception>
        ///	<exception cref="UnauthorizedAccessException">Access to the property is denied</exception>
        protected T GetPropertyValue<T>(string name)
        {
            // The property is looked up on NamedObject, which this base class returns as null;
            // derived classes override NamedObject to supply the edited object.
            return PSReflection.GetProperty<T>(this.NamedObject, name);
        }

        /// <summary>
        /// Sets the value of the specified property.
        /// </summary>
        /// <typeparam name="T">Data type of property</typeparam>
        /// <param name="name">Property name</param>
        /// <param name="value">Value to set</param>
        /// <exception cref="PSSDKException">
        /// An error occurred setting the property</exception>
        /// <exception cref="ArgumentNullException">The requested property does not exist
        /// in the object</exception>
        /// <exception cref="ArgumentNullException">name is null</exception>
        /// <exception cref="NotSupportedException">Type is not supported</exception>
        /// <exception cref="ArgumentException">name is empty</exception>
        ///	<exception cref="UnauthorizedAccessException">Access to the property is denied</exception>
        protected void SetPropertyValue<T>(string name, T value)
        {
            PSReflection.SetProperty<T>(this.NamedObject, name, value);
        }

        /// <summary>
        /// Check box changed.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="checkBox">Check box</param>
        protected void CheckBoxChanged(
            string propertyName,
            string menuText,
            CheckBox checkBox)
        {
            this.CheckBoxChanged(propertyName, menuText, checkBox, false);
        }

        /// <summary>
        /// Check box changed.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="checkBox">Check box</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void CheckBoxChanged(
            string propertyName,
            string menuText,
            CheckBox checkBox,
            bool bAllowLast)
        {
            // The change is handled only while InUpdate is true; otherwise it is dropped without
            // starting an undo.
            if (!this.InUpdate)
            {
                return;
            }

            // success stays false on any exception, including the Aborted raised for an unchanged
            // value. The finally block then finishes the undo without committing it.
            bool success = false;
            IUndo undo = null;
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // New checked state
                bool value = checkBox.Checked;

                // If value unchanged
                if (value == this.GetPropertyValue<bool>(propertyName))
                {
                    // Aborted leaves the property untouched. The exception still reaches the
                    // caller after the undo has been finished uncommitted.
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // Set property
                this.SetPropertyValue(propertyName, value);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                // Runs on every path, including when StartObjectUndo itself threw and undo is
                // still null.
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// Update property.
        /// </summary>
        /// <param name="menuText">Menu text</param>
        protected void UpdateProperty(
            string menuText)
        {
            this.UpdateProperty(menuText, false);
        }

        /// <summary>
        /// Update property.
        /// </summary>
        /// <param name="menuText">Menu text</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void UpdateProperty(
            string menuText,
            bool bAllowLast)
        {
            // No old/new comparison here. SwitchCheckStates(true) makes the change, and the undo
            // commits unless something throws.
            if (!this.InUpdate)
            {
                return;
            }

            bool success = false;
            IUndo undo = null;
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // Toggle property
                this.SwitchCheckStates(true);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// Double property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        protected void DoubleValueChanged(
            string cellName,
            string menuText,
            TextBox textBox)
        {
            // The short overloads supply the full double range and disallow appending to the last
            // undo.
            this.DoubleValueChanged(
                cellName,
                menuText,
                textBox,
                Double.MinValue,
                Double.MaxValue,
                false);
        }

        /// <summary>
        /// Double property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void DoubleValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            bool bAllowLast)
        {
            this.DoubleValueChanged(
                cellName,
                menuText,
                textBox,
                Double.MinValue,
                Double.MaxValue,
                bAllowLast);
        }

        /// <summary>
        /// Double property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        protected void DoubleValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            double minValue,
            double maxValue)
        {
            this.DoubleValueChanged(
                cellName,
                menuText,
                textBox,
                minValue,
                maxValue,
                false);
        }

        /// <summary>
        /// Double property value changed.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void DoubleValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            double minValue,
            double maxValue,
            bool bAllowLast)
        {
            if (!this.InUpdate)
            {
                return;
            }

            bool success = false;
            IUndo undo = null;
            try
            {
                // Undo                
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // Value
                double value = Double.Parse(textBox.Text);
                // Clamps into [minValue, maxValue]. For example, min 0, max 100 and text "150"
                // give 100, and the text box is rewritten to "100". Text that Double.Parse rejects
                // throws before this, with success still false.
                if (value < minValue)
                {
                    value = minValue;
                }
                else if (value > maxValue)
                {
                    value = maxValue;
                }

                // Correct value
                textBox.Text = value.ToString();

                // If value unchanged
                if (value == this.GetPropertyValue<double>(cellName))
                {
                    // The comparison uses the clamped value, so text that clamps back to the
                    // stored value aborts as unchanged.
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // Set property
                this.SetPropertyValue(cellName, value);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// Object picked.
        /// </summary>
        /// <param name="cell">Object reference cell</param>
        /// <param name="menuText">Menu text</param>
        /// <returns>True if the referenced object was changed</returns>
        /// <exception cref="PSSDKException">Edit is not active</exception>
        protected bool CellPicked(ObjectRef cell, string menuText)
        {
            // Unlike the value handlers, an inactive control raises Aborted here instead of
            // returning silently.
            if (!this.InUpdate)
            {
                throw new PSSDKException(PSSDKExceptionCode.Aborted);
            }

            // Get referenced object
            INamedObject ro = cell.GetObject(false);

            // Object library
            IObjectLibrary o = PSSDK.ObjectLibrary;

            // Edit referenced object
            bool bChanged = o.EditObject(this, ro, menuText, true);
            // The control is refreshed whether or not the library reported a change. This method
            // starts no undo of its own.
            this.UpdateControl();
            return bChanged;
        }

        /// <summary>
        /// Int property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        protected void IntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox)
        {
            // The short overloads supply the full Int32 range and disallow appending to the last
            // undo.
            this.IntValueChanged(
                cellName,
                menuText,
                textBox,
                Int32.MinValue,
                Int32.MaxValue,
                false);
        }

        /// <summary>
        /// Int property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void IntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            bool bAllowLast)
        {
            this.IntValueChanged(
                cellName,
                menuText,
                textBox,
                Int32.MinValue,
                Int32.MaxValue,
                bAllowLast);
        }

        /// <summary>
        /// Int property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        protected void IntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            int minValue,
            int maxValue)
        {
            this.IntValueChanged(
                cellName,
                menuText,
                textBox,
                minValue,
                maxValue,
                false);
        }

        /// <summary>
        /// Int property value changed.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void IntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            int minValue,
            int maxValue,
            bool bAllowLast)
        {
            if (!this.InUpdate)
            {
                return;
            }

            bool success = false;
            IUndo undo = null;
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // Value
                int value = Int32.Parse(textBox.Text);
                // For example, min 1, max 10 and text "0" give 1. Text outside the Int32 range
                // throws OverflowException in Int32.Parse before any clamping.
                if (value < minValue)
                {
                    value = minValue;
                }
                else if (value > maxValue)
                {
                    value = maxValue;
                }

                // Correct value
                textBox.Text = value.ToString();

                // If value unchanged
                if (value == this.GetPropertyValue<int>(cellName))
                {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // Set property
                this.SetPropertyValue(cellName, value);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// ObjectRefCell changed.
        /// </summary>
        /// <param name="cell">Reference cell</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="linkPropertyName">Object link property name</param>
        protected void CellChanged(
            ObjectRefCell cell,
            string menuText,
            string linkPropertyName)
        {
            this.CellChanged(cell, menuText, linkPropertyName, false);
        }

        /// <summary>
        /// ObjectRefCell changed.
        /// </summary>
        /// <param name="cell">Reference cell</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="linkPropertyName">Object link property name</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void CellChanged(
            ObjectRefCell cell,
            string menuText,
            string linkPropertyName,
            bool bAllowLast)
        {
            // An inactive control raises Aborted rather than ignoring the change.
            if (!this.InUpdate)
            {
                throw new PSSDKException(PSSDKExceptionCode.Aborted);
            }

            // Object reference
            ObjectRefCellData rcd = cell.ObjectRefData;
            // Read before the undo starts, so a failure here leaves no undo open.
            ObjectRef or = rcd.ObjectRef;

            // Success
            bool success = false;

            // Undo
            IUndo undo = null;
            // bTotal is true here, so the undo covers the whole object, not just this item.
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, true, bAllowLast);

                // Pick object
                IObjectLibrary o = PSSDK.ObjectLibrary;
                // Only a confirmed pick commits. A cancelled pick finishes the undo uncommitted,
                // but the control and the cell text are still refreshed.
                if (o.PickObject(this, or, PickObjectType.Choose))
                {
                    // Delete link value
                    if (!String.IsNullOrEmpty(linkPropertyName))
                    {
                        // A newly picked object takes over from any data link: the named link
                        // property is set to null. A null or empty name skips this step.
                        this.SetPropertyValue<IDataLink>(linkPropertyName, null);
                    }

                    success = true;
                }

                // Notify object changed
                this.UpdateControl();

                // Update value
                rcd.UpdateText();
            }
            finally
            {
                // Finish object undo
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// String property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        protected void StringValueChanged(
            string cellName,
            string menuText,
            TextBox textBox)
        {
            this.StringValueChanged(cellName, menuText, textBox, false);
        }

        /// <summary>
        /// String property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void StringValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            bool bAllowLast)
        {
            if (!this.InUpdate)
            {
                return;
            }

            bool success = false;
            IUndo undo = null;
            // Text is trimmed and written back before comparing, so " a " against a stored "a"
            // aborts as unchanged.
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // Value
                string value = textBox.Text.Trim();

                // Correct value
                textBox.Text = value;

                // If value unchanged
                if (value == this.GetPropertyValue<string>(cellName))
                {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // Set property
                this.SetPropertyValue(cellName, value);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }

        /// <summary>
        /// UInt property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        protected void UIntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox)
        {
            // The short overloads supply the full UInt32 range, 0 to UInt32.MaxValue.
            this.UIntValueChanged(
                cellName,
                menuText,
                textBox,
                UInt32.MinValue,
                UInt32.MaxValue,
                false);
        }

        /// <summary>
        /// UInt property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void UIntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            bool bAllowLast)
        {
            this.UIntValueChanged(
                cellName,
                menuText,
                textBox,
                UInt32.MinValue,
                UInt32.MaxValue,
                bAllowLast);
        }

        /// <summary>
        /// UInt property value.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        protected void UIntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            uint minValue,
            uint maxValue)
        {
            this.UIntValueChanged(
                cellName,
                menuText,
                textBox,
                minValue,
                maxValue,
                false);
        }

        /// <summary>
        /// UInt property value changed.
        /// </summary>
        /// <param name="cellName">Cell name</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="textBox">Text box</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        protected void UIntValueChanged(
            string cellName,
            string menuText,
            TextBox textBox,
            uint minValue,
            uint maxValue,
            bool bAllowLast)
        {
            if (!this.InUpdate)
            {
                return;
            }

            bool success = false;
            IUndo undo = null;
            try
            {
                // Undo
                undo = this.StartObjectUndo(menuText, false, bAllowLast);

                // Value
                uint value = UInt32.Parse(textBox.Text);
                // Negative text is rejected by UInt32.Parse with an exception before clamping. For
                // example, min 5, max 50 and text "60" give 50.
                if (value < minValue)
                {
                    value = minValue;
                }
                else if (value > maxValue)
                {
                    value = maxValue;
                }

                // Correct value
                textBox.Text = value.ToString();

                // If value unchanged
                if (value == this.GetPropertyValue<uint>(cellName))
                {
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // Set property
                this.SetPropertyValue(cellName, value);

                // Object changed
                this.UpdateControl();

                success = true;
            }
            finally
            {
                this.FinishObjectUndo(undo, success, false, false, false);
            }
        }
        #region Input edit
        /// <summary>
        /// Cell was changed
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> that value was changed in</param>
        /// <param name="change"><see cref="CydaRo.SDK.Controls.CellChangeStyle"/> of cell change</param>
        /// <exception cref="CydaRo.SDK.PSSDKException">Cell is not allowed to change</exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="change"/> is null</para></exception>
        public virtual void CellChanged(Cell cell, CellChangeStyle change)
        {
            // The base cell callbacks reject by default; derived controls override the ones they
            // support.
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Get parent control of cell
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to get parent of</param>
        /// <returns>Cell's parent</returns>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual Control CellParentControl(Cell cell)
        {
            // Every cell gets this control as its parent.
            return this;
        }

        /// <summary>
        /// Get cell's drop down style
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> that contains value</param>
        /// <returns><see cref="CydaRo.SDK.Controls.CellDropStyle"/> indicating if cell is drop down and if it has limited values</returns>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual CellDropStyle CellDropDownStyle(Cell cell)
        {
            return CellDropStyle.Parent;
        }

        /// <summary>
        /// Get font for cell
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to get font for</param>
        /// <param name="bBold">True if to use bold font</param>
        /// <returns>Font style</returns>
        public virtual Font CellFont(Cell cell, bool bBold)
        {
            // The bold flag only selects which shared font PSSDK returns.
            FontType type = bBold ? FontType.Bold : FontType.Normal;
            return PSSDK.GetFont(type);
        }

        /// <summary>
        /// Get self link for cell value
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> having value</param>
        /// <returns>Link to value in cell</returns>
        public virtual IDataLink CellSelfLink(Cell cell)
        {
            return null;
        }

        /// <summary>
        /// Copy cell to clipboard
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to copy to clipboard</param>
        /// <exception cref="NotSupportedException"><para>Cell cannot be copied to clipboard</para></exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual void CopyCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Edit cell
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to edit</param>
        /// <returns>True if cell was edited</returns>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        /// <exception cref="NotSupportedException"><para>Cell cannot be edited in main grid</para></exception>
        public virtual bool EditCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Determine if cell is enabled
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to check</param>
        /// <returns>True if cell is enabled</returns>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual bool IsCellEnabled(Cell cell)
        {
            // A cell's enabled state follows the control's Enabled state.
            return this.Enabled;
        }

        /// <summary>
        /// Parse cell value
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to parse value in</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual void ParseCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Paste cell from clipboard
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to paste in from clipboard</param>
        /// <exception cref="NotSupportedException">Cell cannot be pasted from clipboard</exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        public virtual void PasteCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Pick object
        /// </summary>
        /// <param name="cell"><see cref="CydaRo.SDK.Controls.Cell"/> to pick new object into</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="cell"/> is null</para></exception>
        /// <exception cref="NotSupportedException"><para>Object cannot be picked from.</para></exception>
        public virtual void PickCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        #endregion
        #region IObjectEditParent Members

        /// <summary>
        /// Finish object undo
        /// </summary>
        /// <param name="undo">Undo to finish</param>
        /// <param name="bCommit">If true, commit undo; otherwise restore undo</param>
        /// <param name="bRestore">If true, restore values after undo restore</param>
        /// <param name="bApplyChildren">If true, apply changes to children</param>
        /// <param name="bForceUpdate">Force object update even if no change</param>
        public void FinishObjectUndo(IUndo undo, bool bCommit, bool bRestore, bool bApplyChildren, bool bForceUpdate)
        {
            // Requires EditObject to be set; this and the other forwarders below call through
            // without a null check.
            this.objectEditParent.FinishObjectUndo(undo, bCommit, bRestore, bApplyChildren, bForceUpdate);
        }

        /// <summary>
        /// Determine if in object creation
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InObjectCreate
        {
            get
            {
                // With no edit parent, this reads as false and writes are ignored.
                return this.objectEditParent != null && this.objectEditParent.InObjectCreate;
            }

            set
            {
                if (this.objectEditParent != null)
                {
                    this.objectEditParent.InObjectCreate = value;
                }
            }
        }

        /// <summary>
        /// Update object item
        /// </summary>
        /// <param name="bApplyChildren">If true, apply changes to children</param>
        /// <param name="bForceUpdate">Force object update even if no change</param>
        public void ModifyObjectItem(bool bApplyChildren, bool bForceUpdate)
        {
            this.objectEditParent.ModifyObjectItem(bApplyChildren, bForceUpdate);
        }

        /// <summary>
        /// Sort objects
        /// </summary>
        public void SortObjects()
        {
            this.objectEditParent.SortObjects();
        }

        /// <summary>
        /// Start object undo
        /// </summary>
        /// <param name="sMenuText">Undo menu text</param>
        /// <param name="bTotal">If true, undo entire object, not just item</param>
        /// <param name="bAllowLast">Allow appending to last undo</param>
        /// <returns>Object undo, if available</returns>
        public IUndo StartObjectUndo(string sMenuText, bool bTotal, bool bAllowLast)
        {
            return this.objectEditParent.StartObjectUndo(sMenuText, bTotal, bAllowLast);
        }

        /// <summary>
        /// Update object type
        /// </summary>
        public void ObjectTypeChange()
        {
            this.objectEditParent.ObjectTypeChange();
        }

        #endregion
        #region IObjectUndoParent Members

        /// <summary>
        /// Undo object clip
        /// </summary>
        /// <param name="bInsert">If true, insert; otherwise delete</param>
        /// <param name="undo">Undo</param>
        /// <exception cref="PSSDKException"><para><paramref name="undo"/> item list count is zero</para>
        /// -or- <para>Unhandled object type</para></exception>
        /// <exception cref="ArgumentNullException"><para><paramref name="undo"/> is null</para></exception>
        public void UndoClip(bool bInsert, ObjectClipUndo undo)
        {
            this.objectEditParent.UndoClip(bInsert, undo);
        }
        #endregion
        #region IPluginEditParent Members

        /// <summary>
        /// Start plugin undo
        /// </summary>
        /// <param name="parent">Parent of plugin undo</param>
        /// <param name="sMenuText">Menu text</param>
        /// <param name="pluginType">Plugin type</param>
        /// <param name="nIndex">Index of plugin</param>
        /// <returns>Plugin undo; null if none</returns>
        public IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex)
        {
            // This control is passed as the undo's edit parent, with the caller's plugin type and
            // index.
            return PluginSelectionUndo.Start(parent, this, sMenuText, pluginType, nIndex);
        }
        #endregion
        #region IPropertyEditParent Members

        /// <summary>
        /// Edit property updated
        /// </summary>
        /// <exception cref="PSSDKException">This object cannot be edited</exception>
        public virtual void EditPropertyUpdate()
        {
            // Forwards only when the edit object also implements IPluginEditParent; otherwise
            // nothing happens.
            if (this.EditObject is IPluginEditParent iepp)
            {
                iepp.EditPropertyUpdate();
            }
        }

        /// <summary>
        /// Finish object 
        /// </summary>
        /// <param name="undo">Undo to finish</param>
        /// <param name="bCommit">If true, commit undo; otherwise restore undo</param>
        /// <param name="bRestore">If true, restore values after undo restore</param>
        public virtual void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
        {
            // Test for plugin 
            if (undo is PluginSelectionUndo)
            {
                // Commit or restore
                if (undo != null)
                {
                    // A plugin selection undo finishes itself instead of going through the edit
                    // parent.
                    undo.Finish(bCommit, bRestore);
                }

                // Modify item
                if (bCommit)
                {
                    // A committed plugin change is applied to children (bApplyChildren true)
                    // without forcing an update.
                    this.ModifyObjectItem(true, false);
                }
            }
            else
            {
                // Undo
                this.objectEditParent.FinishObjectUndo(undo, bCommit, bRestore, false, false);
            }

            // Update control
            this.UpdateControl();
        }

        /// <summary>
        /// Start property undo
        /// </summary>
        /// <param name="o">Property object (that implements plugins)</param>
        /// <param name="sMenuText">Menu text</param>
        /// <returns>Undo; null if none</returns>
        /// <exception cref="ArgumentNullException"><para><paramref name="o"/> is null</para>
        /// -or- <para><paramref name="sMenuText"/> is null</para></exception>
        public virtual IUndo StartPropertyUndo(object o, string sMenuText)
        {
            // A plugin gets a selection undo at index 0 under NamedObject. The parent is null when
            // NamedObject is not an IPluginParent.
            if (o is Plugin pi)
            {
                IPluginParent parent = this.NamedObject as IPluginParent;
                return PluginSelectionUndo.Start(parent, this, sMenuText, pi.PluginType, 0);
            }

            // Any other object gets an item-level object undo that never appends to the last one.
            return this.objectEditParent.StartObjectUndo(sMenuText, false, false);
        }
        #endregion

        #region IUndoParent Members

        /// <summary>
        /// Change object referenced by undo
        /// </summary>
        /// <param name="o">Referenced object</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="o"/> is null</para></exception>
        public virtual void ChangeObject(object o)
        {
            // Must intercept plugin calls and route changes to the plugin
            // parent of the specified plugin
            this.objectEditParent.ChangeObject(this.GetLocalObject(o));
        }

        /// <summary>
        /// Update referenced object
        /// </summary>
        /// <param name="o">Referenced object</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="o"/> is null</para></exception>
        public virtual void UpdateObject(object o)
        {
            // Must intercept plugin calls and route changes to the plugin
            // parent of the specified plugin
            this.objectEditParent.UpdateObject(this.GetLocalObject(o));
        }
        #endregion


        /// <summary>
        /// Get underlying object
        /// </summary>
        /// <param name="o">Object to get underlying object</param>
        /// <returns>Object derived from CydaRo.Client.Objects.NamedObject</returns>
        public object GetLocalObject(object o)
        {
            // Walks up the plugin parents to the first one that is both IPluginParent and
            // INamedObject. For example, plugin A under plugin B under named object N gives N.
            if (o is Plugin pi)
            {
                while (true)
                {
                    IPluginParent parent = pi.Parent as IPluginParent;
                    if (parent != null &&
                        parent is INamedObject)
                    {
                        o = parent;
                        break;
                    }

                    // The walk continues only through parents that are plugins themselves. If it
                    // ends without finding a named parent, the original object is returned
                    // unchanged.
                    pi = parent as Plugin;
                    if (pi == null)
                    {
                        break;
                    }
                }
            }

            return o;
        }


        /// <summary>
        /// Enabled
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public virtual bool InUpdate
        {
            get
            {
                return this.inUpdate;
            }

            set
            {
                this.inUpdate = value;
            }
        }

        /// <summary>
        /// Gets or sets saved size of control.
        /// </summary>
        /// <value>Saved size of control.</value>
        /// <remarks>
        /// This property stores the size of the control. This value is used
        /// when redisplaying a control in a dialog box, where appropriate.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public System.Drawing.Size UseSize { get; set; } = Size.Empty;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public bool __Minimum { get; set; }

        /// <summary>
        /// Gets or sets the class that implements the control's SystemObject.
        /// </summary>
        /// <value>The class that implements the control's SystemObject.</value>
        /// <remarks>
        /// This property must be set in a derived class
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public virtual NamedObject NamedObject
        {
            get
            {
                // The base has no object: the getter returns null and the setter raises
                // NotSupported, so a derived control must override both.
                return null;
            }

            set
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
        }

        /// <summary>
        /// Gets or sets object edit parent.
        /// </summary>
        /// <value>The object edit parent.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public virtual IObjectEditParent EditObject
        {
            get
            {
                return this.objectEditParent;
            }

            set
            {
                // Derived overrides must call this so the forwarding members have a target.
                this.objectEditParent = value;
            }
        }

        /// <summary>
        /// Updates the control.
        /// </summary>
        public virtual void UpdateControl()
        {
        }

        /// <summary>
        /// Adds the object.
        /// </summary>
        /// <param name="o">Object to add</param>
        public virtual void AddObject(object o)
        {
        }

        /// <summary>
        /// Removes the object.
        /// </summary>
        /// <param name="o">Object to remove</param>
        public virtual void RemoveObject(object o)
        {
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        public virtual void RefreshItems()
        {
        }

        /// <summary>
        /// Updates the clip state.
        /// </summary>
        public virtual void UpdateClipState()
        {
        }

        /// <summary>
        /// Switches the check states.
        /// </summary>
        /// <param name="bUpdate">If true, update the check states</param>
        public virtual void SwitchCheckStates(bool bUpdate)
        {
        }
    }
}
