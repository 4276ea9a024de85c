using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace A
{
	/// <summary>
	/// A drop-down list of the plug-in items that may fill one slot of a plug-in parent;
	/// choosing an item puts a new plug-in of it in the slot.
	/// </summary>
	public class PluginComboBox : ComboBox
	{
		private IPluginParent m_pluginParent;
		private int m_nIndex;
		private PluginType m_pluginType = PluginType.None;
		private TypeStyles m_typeStyles;

		public void SetPlugin(IPluginParent pluginParent, int nIndex)
		{
			m_pluginParent = pluginParent;
			m_nIndex = nIndex;
			if (pluginParent != null)
				SetPluginType(pluginParent.GetChildType(nIndex), pluginParent.GetChildStyles(nIndex));
			else
				SelectCurrent();
		}

		public void SetPluginType(PluginType pluginType, TypeStyles typeStyles)
		{
			m_pluginType = pluginType;
			m_typeStyles = typeStyles;

			BeginUpdate();
			try
			{
				Items.Clear();
				IPluginManager pluginManager = PSSDK.PluginManager;
				if (pluginManager != null && PluginTypes.IsPlugin(pluginType))
					pluginManager.ForEachPlugin(pluginType, typeStyles ?? TypeStyles.Full, item => Items.Add(item));
			}
			finally
			{
				EndUpdate();
			}
			SelectCurrent();
		}

		/// <summary>
		/// Puts a plug-in of the chosen item in the slot; false when the slot already holds one.
		/// </summary>
		public bool UpdatePlugin()
		{
			PluginItem item = SelectedItem as PluginItem;
			Plugin plugin = Plugin;
			if (m_pluginParent != null && item != null && (plugin == null || plugin.GetType() != item.Type))
			{
				IPluginEditParent editParent = Parent as IPluginEditParent;
				IUndo undo = (editParent != null) ? editParent.StartPluginUndo(m_pluginParent, item.Name, m_pluginType, m_nIndex) : null;
				PSSDK.PluginManager.SetPlugin(m_pluginParent, m_nIndex, item);
				if (editParent != null)
					editParent.FinishPropertyUndo(undo, true, false);
				return true;
			}
			SelectCurrent();
			return false;
		}

		private void SelectCurrent()
		{
			Plugin plugin = Plugin;
			int nSelect = -1;
			if (plugin != null)
			{
				for (int i = 0; i < Items.Count; i++)
				{
					PluginItem item = Items[i] as PluginItem;
					if (item != null && item.Type == plugin.GetType())
					{
						nSelect = i;
						break;
					}
				}
			}
			if (SelectedIndex != nSelect)
				SelectedIndex = nSelect;
			Enabled = Items.Count > 1;
		}

		public int Index
		{
			get { return m_nIndex; }
			set
			{
				m_nIndex = value;
				SelectCurrent();
			}
		}

		public Plugin Plugin
		{
			get { return (m_pluginParent != null) ? m_pluginParent.GetPlugin(m_nIndex) : null; }
		}

		public IPluginParent PluginParent
		{
			get { return m_pluginParent; }
			set
			{
				if (value != null && !PluginTypes.IsPlugin(m_pluginType))
				{
					SetPlugin(value, m_nIndex);
					return;
				}
				m_pluginParent = value;
				SelectCurrent();
			}
		}

		public PluginType PluginType
		{
			get { return m_pluginType; }
		}

		public TypeStyles TypeStyles
		{
			get { return m_typeStyles; }
		}
	}
}
