/*
 * Stores bar references and integer positions and sizes as plain fields behind property accessors.
 * The only logic is in the ContextBars setter, which also resets two of the coordinates. Every
 * integer field starts at int.MinValue. CellBars and ContextBars both expose the same m_ctxBars
 * field, the first read-only and the second writable.
 */
using System.Drawing.Imaging;
using CydaRo.SDK.Controls;

namespace CydaRo.Client.CellTables
{
    /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell"]/*' />
    internal class UnderCell
    {
        private CydaRo.SDK.Plugins.IBarReference m_ctxBarReference;
        private CydaRo.SDK.Plugins.IBars m_ctxBars;
        private bool m_bDiplayActivationKey;
        /// <summary>
        /// int.MinValue is the starting value of every coordinate field here, and the ContextBars
        /// setter writes it back into CellWidth and ParentFormY.
        /// </summary>
        private int m_cxCtxBar = -2147483648;
        private int m_cyCtxBar = -2147483648;
        private int m_pxCtxBar = -2147483648;
        private int m_pyCtxBar = -2147483648;
        private int m_yCtxBar = -2147483648;
        private int m_yLastMenuBar = -2147483648;

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.UnderCell"]/*' />
        public UnderCell(bool bBlotter)
        {
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.CellHeight"]/*' />
        public int CellHeight
        {
            get
            {
                // CellHeight is backed by m_cyCtxBar, and CellWidth by m_cxCtxBar.
                return this.m_cyCtxBar;
            }

            set
            {
                this.m_cyCtxBar = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.CellBarReference"]/*' />
        public CydaRo.SDK.Plugins.IBarReference CellBarReference
        {
            get
            {
                return this.m_ctxBarReference;
            }

            set
            {
                this.m_ctxBarReference = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.CellBars"]/*' />
        public CydaRo.SDK.Plugins.IBars CellBars
        {
            // Read-only view of the same field that ContextBars sets.
            get
            {
                return this.m_ctxBars;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.CellWidth"]/*' />
        public int CellWidth
        {
            get
            {
                return this.m_cxCtxBar;
            }

            set
            {
                this.m_cxCtxBar = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.DisplayActivationKey"]/*' />
        public bool DisplayActivationKey
        {
            get
            {
                return this.m_bDiplayActivationKey;
            }

            set
            {
                this.m_bDiplayActivationKey = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.ParentFormX"]/*' />
        public int ParentFormX
        {
            get
            {
                // ParentFormX and ParentFormY are backed by m_pxCtxBar and m_pyCtxBar.
                return this.m_pxCtxBar;
            }

            set
            {
                this.m_pxCtxBar = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.ParentFormY"]/*' />
        public int ParentFormY
        {
            get
            {
                return this.m_pyCtxBar;
            }

            set
            {
                this.m_pyCtxBar = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.CellY"]/*' />
        public int CellY
        {
            get
            {
                // CellY is backed by m_yCtxBar. MenuBarLastY has its own field, m_yLastMenuBar.
                return this.m_yCtxBar;
            }

            set
            {
                this.m_yCtxBar = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.ContextBars"]/*' />
        public CydaRo.SDK.Plugins.IBars ContextBars
        {
            get
            {
                return this.m_ctxBars;
            }

            set
            {
                // Assigning bars returns CellWidth and ParentFormY to int.MinValue, their starting
                // value. CellHeight, ParentFormX, CellY and MenuBarLastY keep the values they
                // held.
                this.m_ctxBars = value;
                this.CellWidth = int.MinValue;
                this.ParentFormY = int.MinValue;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="UnderCell.MenuBarLastY"]/*' />
        public int MenuBarLastY
        {
            get
            {
                return this.m_yLastMenuBar;
            }

            set
            {
                this.m_yLastMenuBar = value;
            }
        }
    }
}
