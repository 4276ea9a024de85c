namespace CydaRo.Data {
    using CydaRo.SDK;
    using System;
    using System.ComponentModel;

    [Serializable()]
    public abstract class DBRow : DisposableObject {
        public const int NotSet = -1;
        public const int Empty = -1;

        private int m_nIndex = NotSet;

        public DBRow() {}
        [DefaultValue(NotSet)]
        public int Index { get { return m_nIndex; } set { m_nIndex = value; } }
    }
}
