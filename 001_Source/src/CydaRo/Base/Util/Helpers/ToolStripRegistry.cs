namespace App.Interop {
    using S=CydaRo.SDK;
    using P=CydaRo.Controls;

    public class ToolStripRegistry {
        private ToolItem[] m_items = null;
        private P.ToolStripSettings[] m_settings = null;

        public ToolStripRegistry(int p_nSize) {
            m_items = new ToolItem[p_nSize];
            m_settings = new P.ToolStripSettings[p_nSize];
        }

        public int Count {
            get {
                if (m_items != null) {
                    return m_items.Length;
                } else {
                    return 0;
                }
            }
        }
        public P.ToolStripSettings GetSettings(int p_idx) {
            if (p_idx < 0 || p_idx >= m_settings.Length) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.OutOfRange);
            }
            return m_settings[p_idx];
        }
        public void SetSettings(int p_idx, P.ToolStripSettings p_ts) {
            if (p_idx < 0 || p_idx >= m_settings.Length) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.OutOfRange);
            }
            m_settings[p_idx] = p_ts;
        }
        public ToolItem GetItem(int p_idx) {
            if (p_idx < 0 || p_idx >= m_items.Length) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.OutOfRange);
            }
            return m_items[p_idx];
        }
        public void SetItem(int p_idx, ToolItem p_val) {
            if (p_idx < 0 || p_idx >= m_items.Length) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.OutOfRange);
            }
            m_items[p_idx] = p_val;
        }
    }
}
