/*
 * Builds a settings form with two rows, data source and interval, and enables both only when the
 * form's plugin is a CellPlugin. Subclasses can change the link property names and styles through
 * the four virtual properties.
 */
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Plugins
{
	public class CellDataSettings : PluginPropertyListForm
	{
		public CellDataSettings()
		{
			SuspendLayout();
			// The virtual properties are read inside this constructor, so an override runs before
			// a subclass constructor body and cannot rely on that subclass's fields.
			this.PropertyList.AddPropertyItems(new PropertyItem[] {
				new ObjectRefPropertyItem(PropertyName.DataSourceIndex, DataSourceLinkPropName, global::A.OM.sDataSource, string.Empty, CellStyle.SingleLine | DataSourceLinkStyle),
				new IntervalPropertyItem(PropertyName.Interval, IntervalLinkPropName, global::A.OM.sInterval, CellStyle.SingleLine | IntervalLinkStyle)});
			base.ResumeLayout(true);
		}

		public virtual string DataSourceLinkPropName
		{
			get { return PropertyName.DataSourceLink; }
		}

		public virtual CellStyle DataSourceLinkStyle
		{
			get { return CellStyle.None; }
		}

		public virtual string IntervalLinkPropName
		{
			get { return PropertyName.IntervalLink; }
		}

		public virtual CellStyle IntervalLinkStyle
		{
			get { return CellStyle.None; }
		}

		public override void EnableControls()
		{
			// Indexes 0 and 1 follow the item order in the constructor's array.
			bool bControl = this.Plugin is CellPlugin;
			PropertyList.SetItemEnabled(0, bControl); // Data source
			PropertyList.SetItemEnabled(1, bControl); // Interval
		}
	}
}
