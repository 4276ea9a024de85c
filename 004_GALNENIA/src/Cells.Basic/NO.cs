using System;
using System.Windows.Forms;

using CydaRo.Client.Objects;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

using PN = CydaRo.SDK.PropertyName;

namespace A
{
	/// <summary>
	/// Object editor plugin.
	/// </summary>
	public class NO : ObjectEditPlugin
	{
		/// <summary>
		/// Object edit constructor.
		/// </summary>
		public NO()
		{
		}
		/// <summary>
		/// Plugin item.
		/// </summary>
		public static readonly PluginItem A = new PluginItem(typeof(NO), PluginType.ObjectEdit, PluginNames.ObjectEditor, 0);
		/// <summary>
		/// Override plugin item.
		/// </summary>
		public override PluginItem Item
		{
			get
			{
				return A;
			}
		}
		/// <summary>
		/// Override topic.
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 51;
			}
		}
		/// <summary>
		/// Edit object.
		/// </summary>
		/// <param name="control">Parent control.</param>
		/// <param name="namedObject">Object.</param>
		/// <returns>Execution status flag.</returns>
		public override bool Edit(Control control, INamedObject namedObject)
		{
			return GALNENIA.Cells.Basic.ObjectManager.ObjectSettingsForm.EditObject(control, namedObject as NamedObject);
		}
	}
}
