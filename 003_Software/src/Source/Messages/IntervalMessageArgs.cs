/*
 * Message arguments carrying an interval and a data link, both fixed at construction and
 * read-only.
 */
namespace CydaRo.SDK.Messages
{
    public class IntervalMessageArgs : 
        MessageArgs
    {
        Interval m_interval;
        Links.IDataLink m_dataLink;

        public IntervalMessageArgs(Interval interval, Links.IDataLink dataLink)
        {
            m_interval = interval;
            // The link is stored without a null check.
            m_dataLink = dataLink;
        }

        public Interval Interval
        {
            get
            {
                return m_interval;
            }
        }

        public Links.IDataLink Link
        {
            get
            {
                return m_dataLink;
            }
        }
    }
}
