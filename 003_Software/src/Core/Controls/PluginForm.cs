/*
 * A base Form for plugin windows that ties a Plugin, its IPluginContainer and a FormPluginList to
 * the dialog. Help context comes from the plugin when one is set. Show(true) opens the form as a
 * dialog over the container's control between PSSDK.EnterForm and PSSDK.LeaveForm, and Show(false)
 * closes it. The undo starters return null, and the object change and edit notifications do
 * nothing. The plugin, container, list and desired size are hidden from the designer, the property
 * browser and XML serialization.
 */
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Controls
{
    public class PluginForm : Form, IPluginForm,
        IHelpContext, IPluginEditParent, IPropertyEditParent, IUndoParent
    {
        private IPluginContainer _parent;
        private Plugin _plugin;
        private FormPluginList _pluginList;
        private Size _desiredSize = Size.Empty;

        public PluginForm()
        {
        }

        #region IHelpContext Members

        public virtual string HelpFile
        {
            // With no plugin set, HelpFile is null and TopicId is 0.
            get { return (_plugin != null ? _plugin.HelpFile : null); }
        }

        public virtual int TopicId
        {
            get { return (_plugin != null ? _plugin.TopicId : 0); }
        }

        #endregion

        #region IPluginForm Members

        public void ChangeObject(object o)
        {
        }

        public void UpdateObject(object o)
        {
        }

        #endregion

        #region IPluginEditParent Members

        public void EditPropertyUpdate()
        {
        }

        #endregion

        #region IPropertyEditParent Members

        public void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
        {
            // Whatever the commit or restore flags say, finishing a property edit only refreshes
            // control states through EnableControls.
            EnableControls();
        }

        public IUndo StartPropertyUndo(object o, string sMenuText)
        {
            return null;
        }

        #endregion

        #region IUndoParent

        public IUndo StartPluginUndo(IPluginParent parent,
            string sMenuText, PluginType pluginType, int nIndex)
        {
            return null;
        }

        #endregion

        [XmlIgnore, Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Size DesiredSize
        {
            // Starts as Size.Empty and is stored exactly as set.
            get { return _desiredSize; }
            set { _desiredSize = value; }
        }

        public void Show(bool bShow)
        {
            // Calls asking for the state the form is already in have no effect.
            if (Visible != bShow)
            {
                if (bShow)
                {
                    PSSDK.EnterForm();
                    Control controlParent = null;
                    try
                    {
                        // _parent must be set before showing, because its Control is read without
                        // a null check. If that read throws, controlParent stays null, so
                        // LeaveForm still runs but Update is skipped. If the dialog call throws,
                        // both LeaveForm and the parent's Update still run.
                        controlParent = _parent.Control;
                        PSSDK.ShowDialog(this, controlParent);
                    }
                    finally
                    {
                        PSSDK.LeaveForm();
                        if (controlParent != null)
                        {
                            controlParent.Update();
                        }
                    }
                }
                else
                {
                    Close();
                }
            }
        }

        public virtual void UpdateData(bool bSave)
        {
        }

        [XmlIgnore, Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plugin Plugin
        {
            get { return _plugin; }
            set { _plugin = value; }
        }

        [XmlIgnore, Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPluginContainer PluginContainer
        {
            get { return _parent; }
            set { _parent = value; }
        }

        [XmlIgnore, Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FormPluginList PluginList
        {
            get { return _pluginList; }
            set { _pluginList = value; }
        }

        public bool Sizable
        {
            // Always false for this form; the property is not virtual, so subclasses cannot change
            // the answer through an override.
            get { return false; }
        }

        /// <summary>
        /// Called each time a property undo finishes; it does nothing here, and subclasses can
        /// override it to update their own controls.
        /// </summary>
        public virtual void EnableControls()
        {
        }
    }
}
