using System;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.Client.FEZAV;

namespace CydaRo.Client.Controls
{
    public class MessageRow : CellRow
    {
        //-====-====
        // Fields
        private LogMessage          m_message;
        
        //-====-====-
        // Operators
        public MessageRow(LogMessage msg)
        {
            m_message = msg;
        }

        //-====-====
        // Properties
        public LogMessage Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }
        
        //-====-====
        // Methods
        public override void UpdateData(bool bSave)
        {
            SetNumeric(0, m_message.Index);
            SetDateTime(1, m_message.Timestamp, true, false);
            SetText(2, m_message.FullContext);
            SetNoLineBreaksText(3, m_message.Message, true);
        }
    }
}
