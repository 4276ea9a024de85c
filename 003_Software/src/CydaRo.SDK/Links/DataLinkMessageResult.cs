/*
 * Carries one IDataLink as a message result; the link is set at construction and can only be read
 * afterwards.
 */
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Links
{
    public class DataLinkMessageResult : MessageResult
    {
        public DataLinkMessageResult(IDataLink dataLink)
        {
            this.m_dataLink = dataLink;
        }

        public IDataLink DataLink
        {
            get { return m_dataLink; }
        }

        private IDataLink m_dataLink;
    }
}
