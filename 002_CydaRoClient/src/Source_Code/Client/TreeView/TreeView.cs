using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.Client.CellTables;

namespace A
{
	public class ControlTreeNode : TreeNode
	{
		#region Fields
		Control m_ctlBase;
		CellNode m_node;
		#endregion

		#region Constructors
		public ControlTreeNode()
		{ }

		public ControlTreeNode(Control ctl, CellNode node)
		{
			m_ctlBase = ctl;
			m_node = node;
		}
		#endregion

		#region Properties
		public CellNode Node
		{
			get { return m_node; }
			set { m_node = value; }
		}

		public Control BaseControl
		{
			get { return m_ctlBase; }
			set { m_ctlBase = value; }
		}
		#endregion
	}
}
