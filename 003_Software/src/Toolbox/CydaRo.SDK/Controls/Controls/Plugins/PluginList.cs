using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Plugins
{
	/// 
	/// A class that represents a list of plugins.
	/// 
	[Serializable]
	public class PluginList : ChildObject, IPluginListParent, IEvaluator
	{
		/// <summary>
		/// m_listItems is reloaded from the parent whenever Parent is set. InitPluginList keeps
		/// m_plugins at the same length, and slot i in one matches slot i in the other.
		/// </summary>
		private PluginListItem[] m_listItems;
		private Plugin[] m_plugins;

		/// 
		/// Default constructor.
		/// 
		public PluginList()
		{
		}

		/// 
		/// Constructor.
		/// 
		/// The parent plugin.
		public PluginList(IPluginListParent parent)
		{
			// Parent must be set before Clear, because the setter loads m_listItems and
			// InitPluginList sizes m_plugins from it.
			Parent = parent;
			Clear();
		}

		/// 
		/// Constructor.
		/// 
		/// The parent plugin.
		/// The plugins.
		public PluginList(IPluginListParent parent, Plugin[] plugins)
		{
			Parent = parent;
			// The given array survives Clear only if its length equals the list item count;
			// otherwise it is replaced by an empty array of that length.
			m_plugins = plugins;
			Clear();
		}

		/// 
		/// Copies the plugin.
		/// 
		public void CopyPlugin(PluginPropertyItem item)
		{
			IPluginForm form = Form;
			IPluginListParent parent = Parent as IPluginListParent;
			if (parent == null || form == null)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);

			int nIndex = item._PluginIndex;
			PSSDK.PluginManager.CopyPlugin(this[nIndex]);
		}

		/// 
		/// Edits the plugin based on the row.
		/// 
		/// 
		public void EditPlugin(PluginPropertyItem item)
		{
			System.Windows.Forms.Control form = Form as System.Windows.Forms.Control;
			IPluginEditParent parent = EditParent;
			IPluginListParent plugins = Parent as IPluginListParent;
			if (form == null || parent == null || plugins == null)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);

			// FinishPropertyUndo runs even if StartPluginUndo or the editor throws. In that case
			// undo may still be null and bSuccess is false.
			bool bSuccess = false;
			IUndo undo = null;
			int nIndex = item._PluginIndex;
			try
			{
				PluginType pluginType = GetPluginType(nIndex);
				string sDesc = GetDescription(nIndex);
				undo = parent.StartPluginUndo(plugins, sDesc, pluginType, nIndex);
				if (PSSDK.PluginManager.EditPlugin(form, (IPluginParent)plugins, nIndex, true, sDesc))
				{
					// Replacing a plugin can leave a DefaultType slot pointing at an incompatible
					// default, so defaults are rechecked before the row is refreshed.
					CheckDefaultPlugins();
					item.UpdateData(false);
					item.Invalidate(false);
					bSuccess = true;
				}
			}
			finally
			{
				parent.FinishPropertyUndo(undo, bSuccess, true);
			}
		}

		/// 
		/// Parses the plugin from a "codestr" in the property row.
		/// 
		/// 
		public void ParsePlugin(PluginPropertyItem item)
		{
			IPluginEditParent parent = EditParent;
			IPluginListParent plugins = Parent as IPluginListParent;
			if (parent == null || plugins == null)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);

			bool bSuccess = false;
			int nIndex = item._PluginIndex;
			string sValue = item._PluginText;
			IUndo undo = null;

			try
			{
				string sDesc = GetDescription(nIndex);
				undo = parent.StartPropertyUndo(plugins, sDesc);
				PSSDK.PluginManager.ParsePlugin(plugins, nIndex, sValue);
				CheckDefaultPlugins();
				item.UpdateData(false);
				item.Invalidate(false);
				bSuccess = true;
			}
			finally
			{
				parent.FinishPropertyUndo(undo, bSuccess, false);
			}
		}

		/// 
		/// Pastes the plugin.
		/// 
		public void PastePlugin(PluginPropertyItem item)
		{
			IPluginEditParent parent = EditParent;
			IPluginListParent plugins = Parent as IPluginListParent;
			if (parent == null || plugins == null)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);

			bool bSuccess = false;
			int nIndex = item._PluginIndex;
			IUndo undo = null;

			try
			{
				string sDesc = GetDescription(nIndex);
				undo = parent.StartPropertyUndo(plugins, sDesc);
				PSSDK.PluginManager.PastePlugin(plugins, nIndex);
				CheckDefaultPlugins();
				item.UpdateData(false);
				item.Invalidate(false);
				bSuccess = true;
			}
			finally
			{
				parent.FinishPropertyUndo(undo, bSuccess, false);
			}
		}

		#region IEvaluator Members

		/// 
		/// The evaluation call.
		/// 
		/// The evaluation.
		/// True if a value was returned; false if there is no value.
		/// 
		public bool Evaluate(Evaluation evaluation)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// 
		/// Gets the usage of this evaluator and all of its children evaluators.
		/// 
		/// The usage.
		public void GetUsage(Usage usage)
		{
			Usage listUsage = new Usage(usage);
			// Each evaluation plugin reports into a scratch Usage, which is merged into the
			// caller's and cleared so the next plugin starts empty. Other plugin kinds are
			// skipped.
			for (int i = 0; i < m_plugins.Length; i++)
			{
				EvaluationPlugin plugin = m_plugins[i] as EvaluationPlugin;
				if (plugin != null)
				{
					plugin.GetUsage(listUsage);
					usage.Add(listUsage);
					listUsage.Clear();
				}
			}
		}

		/// 
		/// Gets the series type.
		/// 
		public Type SeriesType
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region ILockObject Members

		/// 
		/// Gets the lock name.
		/// 
		/// The lock name.
		public override string LockName
		{
			get
			{
				return Name;
			}
		}

		#endregion

		#region IMessageHandler Members

		/// 
		/// Called when a message should be processed.
		/// 
		/// The message code.
		/// The message arguments.
		/// 
		/// A  that can be returned; null if a result is not available.
		/// 
		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			// Slots are consulted only when list items exist and both arrays have the same length.
			// The first non-null result wins, so lower slots take precedence.
			if ((m_listItems != null) && (m_listItems.Length > 0) && (m_plugins.Length == m_listItems.Length))
			{
				int nCount = Count;
				for (int i = 0; i < nCount; ++i)
				{
					Plugin plugin = this[i];
					MessageResult result = plugin.OnMessage(code, m);
					if (result != null)
						return result;
				}
			}
			return null;
		}

		#endregion

		/// 
		/// Handles the UI object after deserialization.
		/// 
		/// The streaming context.
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);

			IPluginListParent parent = Parent as IPluginListParent;
			if ((parent == null) || (m_plugins == null) || (m_listItems == null))
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

			// The list items come from the parent's current definition, and m_plugins holds what
			// was stored. The stored array may be shorter but never longer or empty. For example,
			// with 3 stored plugins and 5 defined items, slots 3 and 4 are filled from
			// parent.GetPlugin(3) and parent.GetPlugin(4).
			int nListNewCount = m_listItems.Length;
			int nListOldCount = m_plugins.Length;

			// validate length
			if ((nListOldCount <= 0) || (nListNewCount <= 0) || (nListOldCount > nListNewCount))
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

			int nIndex;
			if (nListOldCount < nListNewCount)
			{
				Plugin[] saveOld = m_plugins;
				m_plugins = new Plugin[nListNewCount];
				for (nIndex = 0; nIndex < nListOldCount; ++nIndex)
					m_plugins[nIndex] = saveOld[nIndex];

				for (; nIndex < nListNewCount; ++nIndex)
					m_plugins[nIndex] = parent.GetPlugin(nIndex);
			}

			// validate contents
			for (nIndex = 0; nIndex < nListNewCount; ++nIndex)
			{
				Plugin plugin = this[nIndex];
				if (plugin == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

				// Parent is reattached before Validate, which rejects a plugin whose Parent
				// differs from this list's Parent. Index is not reassigned here, so the stored
				// Index must already equal the slot.
				plugin.Parent = parent;
				Validate(nIndex, plugin);
			}
		}

		/// <summary>
		/// With no list items, m_plugins is left as it is and may stay null. An array that already
		/// has the right length is kept along with its contents.
		/// </summary>
		private void InitPluginList()
		{
			int nCount = (m_listItems != null) ? m_listItems.Length : 0;
			if (nCount > 0)
				if ((m_plugins == null) || (m_plugins.Length != nCount))
					m_plugins = new Plugin[nCount];
		}

		#region IPluginListParent Members
		/// 
		/// Gets the child plugin parent.
		/// 
		/// The child plugin.
		public PluginList ChildPlugins
		{
			get
			{
				return this;
			}
		}

		/// 
		/// Gets the  list defining the plugins.
		/// 
		/// The list of plugin items.
		public PluginListItem[] ListItems
		{
			get
			{
				return m_listItems;
			}
		}

		/// 
		/// Gets the child plugin of the specified type of plugin.
		/// 
		/// The plugin type.
		/// The child plugin is it exists; null if there is no such child of the type specified.
		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			// Searches the slots in order, delegating to each plugin, and returns the first match
			// found at any depth.
			if ((m_listItems != null) && (m_listItems.Length > 0) && (m_plugins.Length == m_listItems.Length))
			{
				int nCount = Count;
				for (int i = 0; i < nCount; ++i)
				{
					Plugin plugin = this[i];
					plugin = plugin.GetChildPlugin(pluginType, lInstanceStyle);
					if (plugin != null)
						return plugin;
				}
			}
			return null;
		}

		/// 
		/// Gets the specified child plugin type styles.
		/// 
		/// The index.
		/// The type styles.
		public TypeStyles GetChildStyles(int nIndex)
		{
			if ((m_listItems != null) && (m_listItems.Length > 0) && (m_plugins.Length == m_listItems.Length) && (nIndex >= 0) && (nIndex < Count))
				return GetAllowedTypeStyles(nIndex);
			throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
		}

		/// 
		/// Gets the specified child's plugin type.
		/// 
		/// The index.
		/// The plugin type.
		public PluginType GetChildType(int nIndex)
		{
			if ((m_listItems != null) && (m_listItems.Length > 0) && (m_plugins.Length == m_listItems.Length) && (nIndex >= 0) && (nIndex < Count))
				return GetPluginType(nIndex);
			throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
		}

		/// 
		/// Gets the inherited styles.
		/// 
		/// Type of the plugin.
		/// The index.
		/// The type styles.
		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			TypeStyles styles;
			// The enclosing list is asked with index -1, so its own position is not part of the
			// query. With no list parent the result starts from TypeStyles.Empty.
			IPluginListParent plugins = Parent as IPluginListParent;
			if (plugins != null)
				styles = plugins.GetInheritedStyles(pluginType, -1);
			else
				styles = TypeStyles.Empty;

			// ValuePlugin self check specials
			if (pluginType == PluginType.Value)
			{
				TypeStyles selfStyles = GetTypeStyles(nIndex);
				if (selfStyles.IsPartialStyleAllowed(576460752303423488L))
				{
					styles.SetAllowedStyle(576460752303423488L, true);
					styles.SetNotAllowedStyle(576460752303423488L, false);
				}
				if (selfStyles.IsPartialStyleAllowed(288230376151711744L))
				{
					styles.SetAllowedStyle(288230376151711744L, true);
					styles.SetNotAllowedStyle(288230376151711744L, false);
				}
			}
			return styles;
		}

		/// 
		/// Gets the plugin for the index.
		/// 
		/// The index of the plugin to get.
		/// 
		/// The plugin on success;  null if the index specified is invalid.
		/// 
		public Plugin GetPlugin(int nIndex)
		{
			// An out-of-range index throws InvalidPlugin; null is never returned for it.
			if ((nIndex >= 0) && (nIndex < Count))
				return this[nIndex];
			throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
		}

		/// 
		/// Gets the  collection type name.
		/// 
		/// The name of the collection.
		public string Name
		{
			get
			{
				return global::A.OM.sPluginList;
			}
		}

		/// 
		/// Gets the named parent.
		/// 
		/// 
		/// The named parent.
		/// 
		public INamedObject NamedParent
		{
			get
			{
				IPluginListParent parent = Parent as IPluginListParent;
				if (parent != null)
					return parent.NamedParent;
				return null;
			}
		}

		/// 
		/// Sets the specified plugin to the index specified.
		/// 
		/// The index of the plugin to set.
		/// The plugin to set.
		public virtual void SetPlugin(int nIndex, Plugin plugin)
		{
			// The plugin's type must match the slot definition; any other case throws
			// InvalidPlugin.
			if ((nIndex >= 0) && (nIndex < Count) && (plugin != null) && (plugin.PluginType == GetPluginType(nIndex)))
				this[nIndex] = plugin;
			else
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
		}

		#endregion

		/// 
		/// Clears the plugin list item.
		/// 
		public override void Clear()
		{
			InitPluginList();
			base.Clear();
		}

		/// 
		/// Copies the specified source into this .
		/// 
		/// The source plugin list item.
		/// if set to true [B]  must be copied.
		/// if set to true [B]  total must be copied.
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			PluginList source = o as PluginList;
			// The source must be a PluginList with at least this list's Count slots. Clones go
			// through the indexer, so each one is reparented, reindexed and validated.
			base.Copy(o, bSet, bTotal);
			InitPluginList();
			int nCount = source.Count;

			int nLength = Count;
			for (int i = 0; i < nLength; ++i)
				this[i] = (source[i]).Clone(bSet, true) as Plugin;
		}

		/// 
		/// Validates the specified plugin.
		/// 
		/// The index of the plugin in the list.
		/// The plugin to validate.
		private void Validate(int nIndex, Plugin plugin)
		{
			// A plugin is accepted only if its Index, Parent and type match the slot and the
			// plugin manager accepts it under the slot's allowed styles.
			if ((plugin == null) || (plugin.Index != nIndex) || (plugin.Parent != Parent) || (plugin.PluginType != GetPluginType(nIndex)))
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
			TypeStyles styles = GetAllowedTypeStyles(nIndex);
			if (!PSSDK.PluginManager.IsValidPlugin(plugin, styles))
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
		}

		/// 
		/// Gets the name of the plugin at the index specified.
		/// 
		/// The index.
		/// 
		/// The name of the plugin.
		/// 
		public string GetName(int nIndex)
		{
			return m_listItems[nIndex].Name;
		}

		/// 
		/// Gets the plug-in type at the index specified.
		/// 
		/// The index.
		/// 
		/// The plugin type.
		/// 
		public PluginType GetPluginType(int nIndex)
		{
			return m_listItems[nIndex].PluginType;
		}

		/// 
		/// Gets the description of the plugin at the index specified, (PluginList.Name plugin.Name)
		/// 
		/// The index.
		/// 
		/// The description of the plugin.
		/// 
		public string GetDescription(int nIndex)
		{
			string sName = GetName(nIndex);
			IPluginListParent parent = Parent as IPluginListParent;
			// With a list parent, the parent's Name and the slot name are joined by JoinSpace;
			// without one, only the slot name is returned.
			if (parent != null)
				return PSString.JoinSpace(parent.Name, sName);
			return sName;
		}

		/// 
		/// Gets the short name of the plugin at the index specified.
		/// 
		/// The index.
		/// 
		/// The short name of the plugin.
		/// 
		public string GetShortName(int nIndex)
		{
			Plugin plugin = this[nIndex];
			// An index out of range throws; a null slot gives an empty string.
			if (plugin != null)
				return plugin.ShortName;
			return string.Empty;
		}

		/// 
		/// Gets the text of the plugin at the index specified.
		/// 
		/// The index.
		/// 
		/// The text.
		/// 
		public string GetText(int nIndex)
		{
			Plugin plugin = this[nIndex];
			if (plugin != null)
				return plugin.Text;
			return string.Empty;
		}

		/// 
		/// Gets the text of the plugin at the index specified.
		/// 
		/// The index.
		/// The level.
		/// The total levels.
		/// if set to true [B]  allow wrap.
		/// The text.
		public string GetText(int nIndex, int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			Plugin plugin = this[nIndex];
			if (plugin != null)
				return plugin.GetText(nLevel, nTotalLevels, bAllowWrap);
			return string.Empty;
		}

		/// 
		/// Gets a value indicating whether the object is used in this plugin, or any child plugins.
		/// 
		/// The objct to check.
		/// if set to true [B]  only active .
		/// True if the object is used; false if not.
		public bool IsObjectUsed(object o, bool bActiveOnly)
		{
			// Every slot must be non-null.
			foreach (Plugin plugin in m_plugins)
			{
				if (plugin.IsObjectUsed(o, bActiveOnly))
					return true;
			}
			return false;
		}

		/// 
		/// Updates the specified plugin object.
		/// 
		/// The index of the plugin.
		public virtual void Update(int nIndex)
		{
		}


		#region Locked Properties
		/// 
		/// Gets the  objects count.
		/// 
		/// 
		/// The number of objects in the collection.
		/// 
		public int Count
		{
			get
			{
				// Reflects m_plugins, not the list items, and throws while m_plugins is null.
				return m_plugins.Length;
			}
		}

		/// 
		/// Gets the edit parent.
		/// 
		public IPluginEditParent EditParent
		{
			get
			{
				// Form is null in this class, so CopyPlugin, EditPlugin, ParsePlugin and
				// PastePlugin throw ObjectInit unless a derived class overrides Form.
				return Form;
			}
		}

		/// 
		/// Gets the form.
		/// 
		public virtual IPluginForm Form
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region Serializable Properties
		/// 
		/// Gets or sets the parent object for undo tracking.
		/// 
		/// The parent object.
		[ReadOnly(true)]
		public override object Parent
		{
			get
			{
				return base.Parent;
			}
			set
			{
				// A value that is not an IPluginListParent is stored as null and clears
				// m_listItems. m_plugins is not resized here; that happens in Clear.
				IPluginListParent parent = value as IPluginListParent;
				base.Parent = parent;
				if (parent != null)
					m_listItems = parent.ListItems;
				else
					m_listItems = null;
			}
		}

		/// 
		/// Gets or sets the plugins array.
		/// 
		/// The plugins array.
		[XmlArray("Plugins")]
		[XmlArrayItem("Plugin")]
		public Plugin[] Plugins
		{
			get
			{
				return m_plugins;
			}
			set
			{
				// Assigned as is, with no reparenting or validation. _OnDeserialized checks
				// lengths and contents afterwards.
				m_plugins = value;
			}
		}

		/// 
		/// Gets or sets the  at the specified index..
		/// 
		/// 
		[XmlIgnore]
		public Plugin this[int nIndex]
		{
			get
			{
				return m_plugins[nIndex];
			}
			set
			{
				// Parent and Index are assigned before Validate because Validate checks both. The
				// slot is written only after validation passes, so a rejected value leaves the old
				// plugin in place.
				if ((m_plugins != null) && (nIndex >= 0) && (nIndex < m_plugins.Length))
				{
					if (value == null)
						throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);

					IPluginListParent parent = Parent as IPluginListParent;
					value.Parent = parent;
					value.Index = nIndex;
					Validate(nIndex, value);
					m_plugins[nIndex] = value;
				}
				else
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
			}
		}
		#endregion

		#region Public Methods
		/// 
		/// Sets the color plugin at the index specified to a color value.
		/// 
		/// The index.
		/// The color value.
		/// True on success; false if the index is not a color plugin.
		public bool SetColorPlugin(int nIndex, Color clrValue)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			return PSSDK.PluginManager.SetColorValuePlugin(parent, nIndex, clrValue);
		}

		/// 
		/// Sets the condition plugin at the index specified to a bool condition value.
		/// 
		/// The index.
		/// True if condition; false if not.
		/// True on success; false if the index is not a condition plugin.
		public bool SetConditionPlugin(int nIndex, bool bCondition)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			return PSSDK.PluginManager.SetConditionValuePlugin(parent, nIndex, bCondition);
		}

		/// 
		/// Sets the default  into a specified 
		/// value plugin.
		/// 
		/// The index.
		/// The default.
		public void SetDefaultPlugin(int nIndex, int nDefaultIndex)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			PSSDK.PluginManager.SetDefaultPlugin(parent, nIndex, nDefaultIndex);
		}

		/// 
		/// Sets the fill plugin at the index specified.
		/// 
		/// The index.
		/// The type.
		/// The color.
		/// The color 2.
		/// The hatch style.
		public void SetFillPlugin(int nIndex, FillType type, Color clr, Color clr2, HatchStyle hatchStyle)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			// If the slot does not already hold a fill plugin, it is replaced with a ChartFill and
			// fetched again before its fields are set.
			ChartFillPlugin fill = parent.GetPlugin(nIndex) as ChartFillPlugin;
			if (fill == null)
			{
				PSSDK.PluginManager.SetPlugin((IPluginParent)parent, nIndex, PluginItems.ChartFill);
				fill = parent.GetPlugin(nIndex) as ChartFillPlugin;
			}
			fill.FillType = type;
			fill.Color = clr;
			fill.Color2 = clr2;
			fill.HatchStyle = hatchStyle;
		}

		/// 
		/// Sets the line plugin at the index specified.
		/// 
		/// The index.
		/// The color.
		public void SetLinePlugin(int nIndex, Color clr)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			ChartLinePlugin line = parent.GetPlugin(nIndex) as ChartLinePlugin;
			if (line == null)
			{
				PSSDK.PluginManager.SetPlugin((IPluginParent)parent, nIndex, PluginItems.ChartLine);
				line = parent.GetPlugin(nIndex) as ChartLinePlugin;
			}
			line.Color = clr;
			// The dash style and thickness are always reset, not preserved.
			line.DashStyle = DashStyle.Solid;
			line.Thickness = 1.0f;
		}

		/// 
		/// Sets the numeric plugin at the index specified to numeric value.
		/// 
		/// The index.
		/// The numeric value.
		/// True on success; false if the index is not a numeric plugin.
		public bool SetNumericPlugin(int nIndex, double dValue)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			return PSSDK.PluginManager.SetNumericValuePlugin(parent, nIndex, dValue);
		}

		/// 
		/// Sets the specified plugin at the index specified.
		/// 
		/// The index.
		/// The item.
		public void SetPlugin(int nIndex, PluginItem item)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			PSSDK.PluginManager.SetPlugin((IPluginParent)parent, nIndex, 0, item);
		}

		/// 
		/// Sets the point plugin at the index specified.
		/// 
		/// The index.
		/// The fill.
		/// Color of the CLR fill.
		/// Color of the CLR frame.
		/// The type.
		public void SetPointPlugin(int nIndex, PointFill fill, Color clrFill, Color clrFrame, PointType type)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			ChartPointPlugin point = parent.GetPlugin(nIndex) as ChartPointPlugin;
			if (point == null)
			{
				PSSDK.PluginManager.SetPlugin((IPluginParent)parent, nIndex, PluginItems.ChartPoint);
				point = parent.GetPlugin(nIndex) as ChartPointPlugin;
			}
			point.PointFill = fill;
			point.FillColor = clrFill;
			point.FrameColor = clrFrame;
			point.PointType = type;
		}
		#endregion

		#region Common Methods

		/// 
		/// Checks the default plugins against the plugin being replace to make sure the new plugin
		/// can accept that default.
		/// 
		public void CheckDefaultPlugins()
		{
			bool bUpdate = false;

			int nCount = Count;
			for (int i = 0; i < nCount; i++)
			{
				// For each value slot marked DefaultType, the slot's instance style is compared
				// with that of its default slot. If the style is not allowed there, or the masked
				// parts do not overlap, the slot is reset through SetDefaultPlugin with default 0
				// and Update is called for it.
				if (IsStyle(i, PluginListItemStyle.DefaultType))
				{
					PluginType type = GetPluginType(i);
					if (type == PluginType.Value)
					{
						ValuePlugin plugin = this[i] as ValuePlugin;
						int index = GetPluginDefaultIndex(i);
						ValuePlugin defaultPlugin = this[index] as ValuePlugin;
						long lStyle = plugin.InstanceStyle;
						long lDefStyle = defaultPlugin.InstanceStyle;
						if (lStyle != lDefStyle)
						{
							TypeStyles styles = GetAllowedTypeStyles(index);
							bool bReset = !styles.IsStyleAllowed(lStyle);
							if (!bReset)
							{
								// 4286578703 and -4286578704 are bitwise complements, so a style
								// splits into two disjoint bit groups. A reset happens when the
								// slot's and the default's masked groups share no bit at all.
								long temp = lStyle & 4286578703L;
								long tempDef = lDefStyle & 4286578703L;
								bReset = ((temp & tempDef) == 0);
								if (bReset)
									styles.Allowed = (styles.Allowed & -4286578704L) | tempDef;
							}
							if (bReset)
							{
								PSSDK.PluginManager.SetDefaultPlugin(this, i, 0);
								Update(i);
								bUpdate = true;
							}
						}
					}
				}
			}
		}

		/// 
		/// Gets the allowed plugin type styles at the index specified.
		/// 
		/// The index.
		/// 
		/// The allowed type styles.
		/// 
		public TypeStyles GetAllowedTypeStyles(int nIndex)
		{
			// A DefaultType slot takes the allowed styles of its default slot, recursively. The
			// chain of default references must end at a slot without DefaultType.
			if (IsStyle(nIndex, PluginListItemStyle.DefaultType))
			{
				int nDefIndex = GetPluginDefaultIndex(nIndex);
				return GetAllowedTypeStyles(nDefIndex);
			}

			TypeStyles styles = null;
			TypeStyles allowed;
			if (IsStyle(nIndex, PluginListItemStyle.ParentType))
			{
				allowed = GetParentStyles(nIndex);
				styles = allowed;
			}
			else
				allowed = new TypeStyles(GetTypeStyles(nIndex));

			if (GetPluginType(nIndex) == PluginType.Value)
			{
				bool isScaleOffsetOk;
				// If the parent requires the flag, the slot must allow and require it. The
				// parent's not-allowed bits in the low mask group are removed from allowed, and
				// the high-group bits are cleared from not-allowed.
				if (IsStyle(nIndex, PluginListItemStyle.ParentRequiredConstant))
				{
					if (styles == null)
						styles = GetParentStyles(nIndex);
					isScaleOffsetOk = styles.IsStyleRequired(2305843009213693952L);
					allowed.SetAllowedStyle(2305843009213693952L, isScaleOffsetOk);
					allowed.SetRequiredStyle(2305843009213693952L, isScaleOffsetOk);
					long lSaveNotAllowed = styles.NotAllowed;
					if (lSaveNotAllowed != 0)
					{
						long lRealNotAllowed = lSaveNotAllowed & -4286578704L;
						long lRealAllowed = lSaveNotAllowed & 4286578703L;
						allowed.SetAllowedStyle(lRealAllowed, false);
						allowed.SetNotAllowedStyle(lRealNotAllowed, false);
					}
				}
				if (IsStyle(nIndex, PluginListItemStyle.ParentRequiredTypes))
				{
					if (styles == null)
						styles = GetParentStyles(nIndex);
					long lSaveRequired = styles.Required;
					long lRealRequired = lSaveRequired & 4286578703L;
					if (lRealRequired != 0)
						allowed.SetRequiredStyle(lRealRequired, true);
				}

				TypeStyles inherited = GetInheritedStyles(PluginType.Value, nIndex);
				// Styles inherited from the enclosing lists are merged in, limited to the bits of
				// this mask.
				allowed.Combine(inherited, 2022045863945175040L);
			}

			return allowed;
		}

		/// 
		/// Gets the def index.
		/// 
		/// The index.
		/// 
		private int GetPluginDefaultIndex(int nIndex)
		{
			// An explicit Default0 to Default5 style picks that slot; otherwise the previous slot
			// is used, so slot 3 with none of them gives 2. Slot 0 with none of them gives -1,
			// which this[-1] and m_listItems[-1] reject with an exception.
			int nDefIndex;
			if (IsStyle(nIndex, PluginListItemStyle.Default0))
				nDefIndex = 0;
			else if (IsStyle(nIndex, PluginListItemStyle.Default1))
				nDefIndex = 1;
			else if (IsStyle(nIndex, PluginListItemStyle.Default2))
				nDefIndex = 2;
			else if (IsStyle(nIndex, PluginListItemStyle.Default3))
				nDefIndex = 3;
			else if (IsStyle(nIndex, PluginListItemStyle.Default4))
				nDefIndex = 4;
			else if (IsStyle(nIndex, PluginListItemStyle.Default5))
				nDefIndex = 5;
			else
				nDefIndex = nIndex - 1;
			return nDefIndex;
		}

		/// 
		/// Gets the allowed parent styles for the specified index.
		/// 
		/// The index of the plugin.
		/// 
		/// The type styles of the parent.
		/// 
		public TypeStyles GetParentStyles(int nIndex)
		{
			IPluginListParent parent = Parent as IPluginListParent;
			if (parent != null)
			{
				// Walks up two levels: this list's parent plugin, then that plugin's parent, which
				// is asked for the child styles at the plugin's index. Any missing link gives
				// TypeStyles.Full.
				Plugin plugin = parent as Plugin;
				if (plugin != null)
				{
					IPluginParent plugins = plugin.Parent as IPluginParent;
					if (plugins != null)
						return plugins.GetChildStyles(plugin.Index);
				}
			}
			return TypeStyles.Full;
		}

		/// 
		/// Gets the real value type of the plugin at the index specified.
		/// 
		/// The index.
		/// 
		/// The real value type.
		/// 
		public ValuePluginStyle GetRealValueType(int nIndex)
		{
			ValuePluginStyle value = ValuePluginStyle.Real;
			ValuePlugin plugin = this[nIndex] as ValuePlugin;
			if (plugin != null)
			{
				// -12 is the complement of 11, so the bits in 11 are cleared before Real is added.
				// A slot that is not a ValuePlugin reports plain Real.
				value = (ValuePluginStyle)plugin.InstanceStyle;
				// we need real values coming in...
				value = (value & (ValuePluginStyle)(-12L)) | ValuePluginStyle.Real;
			}
			return value;
		}

		/// 
		/// Gets the type styles from the plugin list.
		/// 
		/// The index.
		/// 
		/// The type styles.
		/// 
		public TypeStyles GetTypeStyles(int nIndex)
		{
			return m_listItems[nIndex].TypeStyles;
		}

		/// 
		/// Determines whether the partial plugin at the specified index is allowed.
		/// 
		/// The index.
		/// The style.
		/// 
		/// True if the plugin is allowed; otherwise false
		/// 
		public bool IsPartialStyleAllowed(int nIndex, long lStyle)
		{
			TypeStyles styles = GetAllowedTypeStyles(nIndex);
			return styles.IsPartialStyleAllowed(lStyle);
		}

		/// 
		/// Determines whether the plugin at the index is style type specified.
		/// 
		/// The index.
		/// The style.
		/// 
		/// True if the plugin is of the style type; otherwise false
		/// 
		public bool IsStyle(int nIndex, PluginListItemStyle style)
		{
			return m_listItems[nIndex].IsStyle(style);
		}

		/// 
		/// Determines whether the plugin at the specified index is allowed.
		/// 
		/// The index.
		/// The style.
		/// 
		/// True if the plugin is allowed; otherwise false
		/// 
		public bool IsStyleAllowed(int nIndex, long lStyle)
		{
			TypeStyles styles = GetAllowedTypeStyles(nIndex);
			return styles.IsStyleAllowed(lStyle);
		}
		#endregion
	}
}
