using System.Windows.Forms;
using CydaRo.SDK.Controls;

namespace A
{
	public class ControlTreeNode : TreeNode
	{
		#region Fields
		Control m_ctlBase;
		BH m_node;
		#endregion

		#region Constructors
		public ControlTreeNode()
		{ }

		public ControlTreeNode(Control ctl, BH node)
		{
			m_ctlBase = ctl;
			m_node = node;
		}
		#endregion

		#region Properties
		public BH Node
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
