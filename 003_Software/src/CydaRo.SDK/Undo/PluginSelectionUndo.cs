using System;
using CydaRo.SDK;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// Undo class for plugin selection.
	/// </summary>
	public class PluginSelectionUndo : BaseUndo
	{
        #region Construction
        /// <summary>Instantiate object required for close to be called.</summary>
        /// <param name="allowType">The undo type that is being allowed</param>
        public PluginSelectionUndo(AllowUndoType allowType) : base(allowType)
        {}
        #endregion

        #region Fields
		/// <summary>
		/// Holds the copy taken by GetInfo(true), which SetInfo(true) puts back. m_plugin holds the
		/// GetInfo(false) copy.
		/// </summary>
		Plugin	i_previousProperties = null;
		int		m_nIndex;
		Plugin	m_plugin = null;
		PluginType m_type = PluginType.MaxType;
        #endregion

        #region Methods
        /// <summary>Will retrieve the new or old values from the object as necessary.</summary>
 		/// <param name="bNew">true means that we should load the new values.</param>
        public override void GetInfo(bool bNew)
        {
            IPluginParent parent = Object as IPluginParent;
            // Object must be an IPluginParent. Clones are stored so later edits to the live plugin
            // do not alter the snapshot. A null plugin leaves the earlier snapshot in place.
            Plugin plugin = parent.GetPlugin(m_nIndex);
            if (plugin != null)
            {
                //make a copy of the style object
                Plugin copy = plugin.Clone(false, true) as Plugin;
                //store it for later
                if (bNew)
                    i_previousProperties = copy;
                else
                    m_plugin = copy;

            }
        }
		/// <summary>Will place properties onto the object.</summary>
		/// <param name="bNew">true means set new properties</param>
        public override void SetInfo(bool bNew)
        {
            // The change notice goes before the swap and the update notice after it.
            NotifyObjectChange();

            IPluginParent parent = Object as IPluginParent;
            if (parent != null)
            {
                //switch plugins
                if (bNew)
                    parent.SetPlugin(m_nIndex, i_previousProperties);
                else
                    parent.SetPlugin(m_nIndex, m_plugin);

		        NotifyObjectUpdate();
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
        }
        /// <summary>
        /// Start the undo process
        /// </summary>
        /// <param name="pluginParent">The plugin parent</param>
        /// <param name="undoParent">The undo parent</param>
        /// <param name="sMenuText">The menu text</param>
        /// <param name="pluginType">The plugin type</param>
        /// <param name="nIndex">The index</param>
        /// <returns>An undo instance, or null if undo is not possible</returns>
        public static PluginSelectionUndo Start(IPluginParent pluginParent, IUndoParent undoParent, string sMenuText, PluginType pluginType, int nIndex)
        {
            //determine if undo is possible
            AllowUndoType allow = BaseUndo.Allow(undoParent);

            //if not then give up now
            if (allow == AllowUndoType.None)
                return null;

            PluginSelectionUndo undo = null;

            //build the undo using the required information
            try
            {
                if(pluginParent == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                undo = new PluginSelectionUndo(allow); 
                undo.Object = pluginParent; //<-The object we will restore
                undo.Parent = undoParent; //<-The place to put the undo when complete
                undo.MenuText = sMenuText;
                undo.m_type = pluginType;
                undo.m_nIndex = nIndex;
                undo.Begin();
            }
            catch(Exception e)
            {
                undo = null;
                if(!BaseUndo.IgnoreError)
                    throw e;
            }
            
            return undo;
        }
		///<summary>Called by the base class at finalisation.</summary>
		///<param name="bCommit">True if the operation completed successfully</param>
		///<param name="bRestore">Restores any custom object into it's pre-undo state if ust called to undo an operation.
		///This should just be a direct invocation of SetInfo(true) really.</param>
        public override void Finish(bool bCommit, bool bRestore)
        {
            bool bCommitted = false;
            //else we get no notification of the end of the operation
            Plugin pluginStore = i_previousProperties;
            //we dont need to be able to restore to this state
            i_previousProperties = null;
            try
            {
                if (bCommit)
                {
                    Commit();
                    bCommitted = true;
                }
                else
                {
                    // On rollback, the GetInfo(false) copy goes back only if a GetInfo(true) copy
                    // had been taken.
                    if (pluginStore != null)
                    {
                        IPluginParent pluginParent = Object as IPluginParent;
                        pluginParent.SetPlugin(m_nIndex, m_plugin);
                    }
                }
            }
            finally
            {
                // Whether or not the commit succeeded, the field ends null when Finish returns.
                if (!bCommitted)
                {
                    //restore the reference if we js unhooked it wrongly.
                    i_previousProperties = pluginStore;
                    //then get out of it - so we dont dispose it twice.
                    i_previousProperties = null;
                }
            }
        }
        #endregion
	}
}
