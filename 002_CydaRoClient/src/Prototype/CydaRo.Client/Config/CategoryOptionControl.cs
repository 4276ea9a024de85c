using System.Windows.Forms;

namespace CydaRo.Client
{
    /// <summary>
    /// An option control shared by several categories, told which one it shows.
    /// </summary>
    public class CategoryOptionControl : UserControl
    {
        private string m_sCategory = string.Empty;

        public string Category
        {
            get { return m_sCategory; }
            set { m_sCategory = value ?? string.Empty; }
        }
    }
}
