using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// +A cell object instance.
	/// </summary>
	[Serializable]
	public sealed class CellObject : NamedObject, ICellObject, IPluginParent
	{
		/// <summary>
		/// +Cell object plugin.
		/// </summary>
		private CellPlugin m_cellPlugin = null;

		/// <summary>
		/// +Constructor.
		/// </summary>
		public CellObject()
			: base()
		{
		}

		/// <summary>
		/// See +ICellObject.Cell.
		/// </summary>
		public CydaRo.SDK.Plugins.ICellPlugin Cell
		{
			get { return m_cellPlugin; }
			set
			{
				// Only a CellPlugin is accepted; null or any other plugin throws InvalidType. The
				// plugin is reparented to this object in slot 0, the only child slot.
				CellPlugin cellPlugin = value as CellPlugin;
				if (cellPlugin == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				m_cellPlugin = cellPlugin;
				m_cellPlugin.Parent = this;
				m_cellPlugin.Index = 0;
			}
		}

		/// <summary>
		/// See +ICellObject.Control.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICellUserControl Control
		{
			get
			{
				if (m_cellPlugin != null)
					return m_cellPlugin.Control;
				return null;
			}
		}

		/// <summary>
		/// +Process a message.
		/// </summary>
		/// <param name="code">Message code.</param>
		/// <param name="m">Message arguments.</param>
		/// <returns>Return value.</returns>
		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			// With no plugin the message goes unhandled, which is signalled by a null result.
			if (m_cellPlugin != null)
				return (m_cellPlugin as Plugin).OnMessage(code, m);
			return null;
		}

		/// <summary>
		/// +Finalize deserialization.
		/// </summary>
		/// <param name="context"></param>
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			// A deserialized cell must carry a plugin whose Parent is this object, as the Cell
			// setter would have set it. Anything else is rejected.
			if (m_cellPlugin == null || m_cellPlugin.Parent != this)
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
		}

		/// <summary>
		/// +Dispose managed objects.
		/// </summary>
		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			// The plugin is disposed only when base disposal reports that it ran. The field is
			// then cleared so later calls skip it.
			if (result)
			{
				if (m_cellPlugin != null)
				{
					m_cellPlugin.Dispose();
					m_cellPlugin = null;
				}
			}
			return result;
		}

		#region IPluginParent Members

		/// <summary>
		/// Get a child plugin of the specified type and style.
		/// </summary>
		/// <param name="pluginType">Child plug-in type.</param>
		/// <param name="lInstanceStyle">Child plug-in style.</param>
		/// <returns>Plug-in with type and style found.</returns>
		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			if (m_cellPlugin != null)
				return m_cellPlugin.GetChildPlugin(pluginType, lInstanceStyle);
			return null;
		}

		/// <summary>
		/// Get the valid style flags for the child at the specified index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public TypeStyles GetChildStyles(int nIndex)
		{
			// Slot 0 is the only child. Every other index throws InvalidIndex, here and in
			// GetChildType, GetPlugin and SetPlugin.
			switch (nIndex)
			{
				case 0:	return CellStyles;
				default: break;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// Get the valid type of child at the specified index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public PluginType GetChildType(int nIndex)
		{
			switch (nIndex)
			{
				case 0: return PluginType.Cell;
				default: break;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// Get styles to be inherited by the child plugin.
		/// </summary>
		/// <param name="pluginType">Plug-in type.</param>
		/// <param name="nIndex">Childi index.</param>
		/// <returns>Style to be inherited.</returns>
		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			// Value plugins inherit a fixed style mask; every other plugin type inherits nothing.
			if (pluginType == PluginType.Value)
				return new TypeStyles(0L, 0x1c00000000000000, 0);
			return TypeStyles.Empty;
		}

		/// <summary>
		/// Get the plugin at the specified index.
		/// </summary>
		/// <param name="nIndex">Index.</param>
		/// <returns>Plugin found.</returns>
		public Plugin GetPlugin(int nIndex)
		{
			// The loop body runs once. Any index other than 0 breaks out and throws.
			while (true)
			{
				switch (nIndex)
				{
					case 0: return Cell as Plugin;
					default: break;
				}
				break;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// See +IObject.NamedParent.
		/// </summary>
		public CydaRo.SDK.Objects.INamedObject NamedParent
		{
			get { return this; }
		}

		/// <summary>
		/// Set a plugin anywhere in the plugin tree.
		/// </summary>
		/// <param name="nIndex">Plugin index.</param>
		/// <param name="plugin">Plugin to be set.</param>
		public void SetPlugin(int nIndex, Plugin plugin)
		{
			switch (nIndex)
			{
				case 0:
					// At index 0, a plugin that is not a CellPlugin also throws, and it throws
					// InvalidIndex rather than InvalidType.
					CellPlugin cell = plugin as CellPlugin;
					if (cell != null)
					{
						Cell = cell;
						return;
					}
					break;
				default:
					break;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		#endregion

		#region ICloneable	Members

		/// <summary>
		/// See +NamedObject.Clear.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			// After the base reset, a chart cell plugin is reinstalled in slot 0, so a cleared
			// cell still has a plugin.
			PSSDK.PluginManager.SetPlugin(this, 0, PluginItems.ChartCell);
		}

		/// <summary>
		/// +Copy propeties from another object.
		/// </summary>
		/// <param name="o">Obkect from which to copy.</param>
		/// <param name="bSet">Copy set flag.</param>
		/// <param name="bTotal">Total copy flag.</param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			CellObject cellObject = o as CellObject;
			base.Copy(o, bSet, bTotal);
			// The plugin is cloned only on a total copy; otherwise this cell keeps its own.
			// Assigning through Cell reparents the clone to this object.
			if (bTotal)
				Cell = cellObject.m_cellPlugin.Clone(bSet, true) as CellPlugin;
		}
		#endregion

	#region IClientObject Members

		/// <summary>
		/// See +IClientObject.ChangeObject.
		/// </summary>
		/// <param name="o"></param>
		public void ChangeObject(object o)
		{
		}

		/// <summary>
		/// See +IClientObject.UpdateObject.
		/// </summary>
		/// <param name="o"></param>
		public void UpdateObject(object o)
		{
			PSSDK.BroadcastMessage(MessageCode.ObjectChanged,
				new ObjectChangedMessageArgs(o, true));
		}

		#endregion

		/// <summary>
		/// +Updates all links.
		/// </summary>
		/// <param name="bAdd"></param>
		public void UpdateAllLinks(bool bAdd)
		{
			if (m_cellPlugin != null)
				m_cellPlugin.UpdateAllLinks(bAdd);
		}
 
		/// <summary>
		/// +Whether the specified object is used.
		/// </summary>
		/// <param name="o">Object to test.</param>
		/// <param name="bActiveOnly">Active itmes only.</param>
		/// <returns>TRUE if specified object is used.</returns>
		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
			// Without a plugin, no object is reported as used.
			if (m_cellPlugin != null
				&& m_cellPlugin.IsObjectUsed(o, bActiveOnly))
				return true;
			return false;
		}

	#region IClientObject (Implementation)

		/// <summary>
		/// +The valid cell object subtypes.
		/// </summary>
		public TypeStyles CellStyles
		{
			get { return TypeStyles.Full; }
		}

		/// <summary>
		/// See +NamedObject.DefaultName.
		/// </summary>
		public override string DefaultName
		{
			get { return global::A.IH.sCell; }
		}

		/// <summary>
		/// See +NamedObject.InstanceStyle.
		/// </summary>
		public override long InstanceStyle
		{
			get
			{
				if (m_cellPlugin != null)
					return m_cellPlugin.InstanceStyle;
				// A cell without a plugin reports style 0.
				return 0;
			}
		}

		/// <summary>
		/// The type is fixed and does not depend on the plugin.
		/// </summary>
		public override ObjectType ObjectType
		{
			get { return ObjectType.Cell; }
		}

		/// <summary>
		/// See +NamedObject.ObjectType.
		/// </summary>
		public override string ObjectTypeName
		{
			get { return global::A.IH.sCell; }
		}
		#endregion
	}
}
