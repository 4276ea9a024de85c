namespace App.Interop {
    using System;

    internal class MenuItemView {
        private ToolMenuItem m_item = null;
        private int m_nOrder = 0;

        public MenuItemView(ToolMenuItem p_item) {
            m_item = p_item;
        }
        public string Caption {
            get {
                string displayName = m_item.Caption;
                if (displayName.Contains(StringPool.ReadString(3312))) {
                    displayName = displayName.Replace(StringPool.ReadString(3312), StringPool.ReadString(3317));
                }
                return displayName;
            }
        }

        public bool Enabled { get { return m_item.Enabled; } }

        public ToolMenuItem Item { get { return m_item; } }

        public int Order {
            get { return m_nOrder; }
            set { m_nOrder = value; }
        }
    }
}
