using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Basic.ObjectManager
{
	[Serializable]
	public class ObjectManagerCell : CellPlugin
	{
		public const CellPluginStyle DefaultStyle = CellPluginStyle.None;

		private double m_dDividerScale = 0.3;

		/*************************************************************************************
		 * Constructors
		 */
		public ObjectManagerCell()
		{
		}

		/*************************************************************************************
		 * Plugin Implementation
		 */
		public static readonly PluginItem ItemDescriptor = new PluginItem(typeof(ObjectManagerCell), PluginType.Cell, PluginNames.ObjectManagerCell, 0L);

		public override PluginItem Item
		{
			get { return ItemDescriptor; }
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
		}

		[DefaultValue(0.3)]
		public double DividerScale
		{
			get { return m_dDividerScale; }
			set { m_dDividerScale = value; }
		}

		public override MenuStrip Menu
		{
			get
			{
				ObjectManagerControl control = ObjectManagerControl;
				if (control != null)
				{
					return control.Menu;
				}
				return null;
			}
		}

		internal ObjectManagerControl ObjectManagerControl
		{
			get { return base.Control as ObjectManagerControl; }
		}

		public override int TopicId
		{
			get { return 1750; }
		}

		protected override ICellUserControl CreateNewControl()
		{
			return new ObjectManagerControl(this);
		}

		public override int GetMinHeight(Graphics graphics, int nWidth)
		{
			return 40;
		}

		public override int GetMinWidth(Graphics graphics)
		{
			return 40;
		}
	}
}
