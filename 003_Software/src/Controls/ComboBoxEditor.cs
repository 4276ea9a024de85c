/*
 * Design-time drop-down editor that edits a value through a control supplied by a ComboBoxCell.
 * EditValue asks the host for the Windows Forms editor service and seeds the cell's drop-down with
 * the current value. It then shows the drop-down and returns the value the drop-down holds after
 * it closes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace CydaRo.SDK.Controls
{
    public class ComboBoxEditor : System.Drawing.Design.UITypeEditor
    {
        ComboBoxCell m_Cell;

        public ComboBoxEditor(ComboBoxCell cell)
        {
            m_Cell = cell;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)
                   provider.GetService(typeof(IWindowsFormsEditorService));

            // When the provider offers no editor service, the value passes through unedited.
            if (svc != null)
            {
                IDropDownControl control = m_Cell.CreateDropDown();
                control.DefaultValue = value;

                Control c = control.Control;
                // DropDownControl does not return until the drop-down closes, so the value read
                // next is the one left by the user.
                svc.DropDownControl(c);

                value = control.DefaultValue;
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
