using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A property list form that edits the properties of any parent object, not only of a plugin.
	/// </summary>
	[ToolboxItem(false)]
	public class PropertyListForm : PluginPropertyListForm
	{
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public object ParentObject
		{
			get { return PropertyList.ParentObject; }
			set { PropertyList.ParentObject = value; }
		}

		public override void UpdateData(bool bSave)
		{
			if (ParentObject != null)
			{
				PropertyList.UpdateData(bSave);
				EnableControls();
			}
		}
	}
}
