using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Shows one page control at a time in a rectangle of its parent control.
    /// </summary>
    internal class X
    {
        private readonly Control m_parent;
        private Control m_page;
        private Rectangle m_bounds = Rectangle.Empty;
        private int m_nTabIndex;

        public X(Control parent)
        {
            m_parent = parent;
        }

        public int PageStyle
        {
            get { return m_nTabIndex; }
            set
            {
                m_nTabIndex = value;
                if (m_page != null)
                    m_page.TabIndex = value;
            }
        }

        public Rectangle PageBounds
        {
            get { return m_bounds; }
            set
            {
                m_bounds = value;
                if (m_page != null)
                    m_page.Bounds = value;
            }
        }

        public Size PageSize
        {
            get { return m_bounds.Size; }
        }

        public Control Page
        {
            get { return m_page; }
            set
            {
                if (m_page == value)
                    return;
                if (m_page != null)
                    m_page.Visible = false;
                m_page = value;
                if (m_page != null)
                {
                    m_page.Bounds = m_bounds;
                    m_page.TabIndex = m_nTabIndex;
                    m_page.Visible = true;
                }
            }
        }

        public void AddPage(Control page)
        {
            page.Visible = false;
            m_parent.Controls.Add(page);
        }

        public void RemovePage(Control page)
        {
            m_parent.Controls.Remove(page);
        }
    }
}
