using System.Windows.Forms;

namespace CydaRo.Client.FEZAV
{
	/// <summary>
	/// A node of a <see cref="TreeViewEx"/> that shows a dialog page and the control holding it.
	/// </summary>
	public class TreeNodeEx : TreeNode
	{
		private Control m_control;
		private BaseDialogPage m_dialogPage;

		public TreeNodeEx()
		{
		}

		public TreeNodeEx(Control control, BaseDialogPage dialogPage)
		{
			m_control = control;
			m_dialogPage = dialogPage;
		}

		public Control Control
		{
			get { return m_control; }
		}

		public BaseDialogPage DialogPage
		{
			get { return m_dialogPage; }
		}
	}
}
