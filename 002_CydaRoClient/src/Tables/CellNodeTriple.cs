/*
 * Groups three CellNode references into one unchangeable value. The constructor stores them once,
 * and the First, Second and Third properties only read them back.
 */
namespace CydaRo.Client.CellTables
{
    /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="CellNodeTriple"]/*' />
    public class CellNodeTriple
    {
        private CellNode m_second;
        private CellNode m_first;
        private CellNode m_third;

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="CellNodeTriple.CellNodeTriple"]/*' />
        public CellNodeTriple(CellNode first, CellNode second, CellNode third)
        {
            // No argument is checked, so null nodes are stored and returned as given.
            this.m_first = first;
            this.m_second = second;
            this.m_third = third;
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="CellNodeTriple.Second"]/*' />
        public CellNode Second
        {
            get
            {
                return this.m_second;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="CellNodeTriple.First"]/*' />
        public CellNode First
        {
            get
            {
                return this.m_first;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/CellTables/DC[@name="CellNodeTriple.Third"]/*' />
        public CellNode Third
        {
            get
            {
                return this.m_third;
            }
        }
    }
}
