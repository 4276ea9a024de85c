/*
 * Keeps symbol data in a Hashtable keyed by ticker, with a one-entry cache of the last lookup.
 * EnterLock and ExitLock take the monitor on the table itself, so a caller can guard the table and
 * its cache across several calls.
 */
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CydaRo.SDK.Internal
{
    internal class SymbolDataTable: Hashtable, CydaRo.SDK.ILockObject
    {
        private bool m_allowLockTrace = false;
        private CydaRo.SDK.Plugins.SymbolData m_lastSymbolData = null;
        private string m_name;

        public SymbolDataTable(string sName)
        {
            m_name = sName;
        }
        public SymbolDataTable(string sName, bool fAllowLockTrace)
        {
            m_name = sName;
            m_allowLockTrace = fAllowLockTrace;
        }

        public bool AllowLockTrace
        {
            get { return m_allowLockTrace; }
            set { m_allowLockTrace = value; }
        }

        public void EnterLock()
        {
            // Each call must be matched by ExitLock on the same thread, because Monitor locks are
            // held per thread and can be re-entered.
            Monitor.Enter(this);
        }

        public void ExitLock()
        {
            Monitor.Exit(this);
        }

        public string LockName
        {
            get { return m_name; }
        }
        public void AddSymbolData(CydaRo.SDK.Plugins.SymbolData symbolData)
        {
            string sTicker = symbolData.Ticker;
            this[sTicker] = symbolData;
            // The cache is cleared because the add may have replaced the entry it points at.
            m_lastSymbolData = null;
        }
        public CydaRo.SDK.Plugins.SymbolData FindSymbolData(CydaRo.SDK.ISymbol symbol)
        {
            return FindSymbolData(symbol.Ticker);
        }
        public CydaRo.SDK.Plugins.SymbolData FindSymbolData(string sTicker)
        {
            // A repeat lookup of the same ticker skips the hash lookup.
            if (m_lastSymbolData != null && string.Compare(m_lastSymbolData.Ticker, sTicker, true) == 0)
                return m_lastSymbolData;
            // A missing key gives null, which is cached, so the next call falls through to the
            // table again.
            m_lastSymbolData = this[sTicker] as CydaRo.SDK.Plugins.SymbolData;
            return m_lastSymbolData;
        }
    }
}
