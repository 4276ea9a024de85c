using System.Windows.Forms;

namespace CydaRo.Client
{
    /// <summary>
    /// A category of options and the control that edits them.
    /// </summary>
    public class ConfigTreeNode : TreeNode
    {
        private readonly string m_sCategory;
        private readonly Control m_optionControl;

        public ConfigTreeNode(string sCategory, Control optionControl)
            : base(sCategory)
        {
            m_sCategory = sCategory;
            m_optionControl = optionControl;
        }

        public string Category
        {
            get { return m_sCategory; }
        }

        public Control OptionControl
        {
            get { return m_optionControl; }
        }
    }
}
