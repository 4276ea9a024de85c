/*
 * Decides whether a log message passes by its style flags and by its context and subcontext. A
 * message passes when its style contains every required flag, shares at least one allowed flag
 * unless the style is None, and shares no forbidden flag. Each context or subcontext that is not
 * empty must also match case-insensitively. By default all styles are allowed, nothing is required
 * or forbidden, and there is no context restriction.
 */
using System;

namespace CydaRo.SDK.MessageLog
{
    [Serializable]
    public class MessageFilter :
        IFilter<IMessage>
    {
        /// <summary>
        /// Both start at the zero value, which makes the required check always pass and the
        /// forbidden check never fail.
        /// </summary>
        MessageStyle        m_notAllowedStyle;
        MessageStyle        m_requiredStyle;
        MessageStyle        m_allowedStyle  = MessageStyle.All;
        string              m_sContext      = string.Empty;
        string              m_sSubcontext   = string.Empty;

        public MessageFilter()
        {
        }

        #region IFilter<IMessage> Members

        public bool IsAllowed(IMessage message)
        {
            // Null messages never pass.
            if (message == null || !IsStyleAllowed(message.Style))
            {
                return false;
            }

            // An empty context accepts any message context; otherwise the comparison ignores case.
            if (!string.IsNullOrEmpty(m_sContext) &&
                 string.Compare   (m_sContext, message.Context, true) != 0)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(m_sSubcontext) &&
                 string.Compare   (m_sSubcontext, message.Subcontext, true) != 0)
            {
                return false;
            }

            return true;
        }

        public MessageStyle AllowedStyle
        {
            get
            {
                return m_allowedStyle;
            }
            set
            {
                m_allowedStyle = value;
            }
        }

        public string Context
        {
            get
            {
                return m_sContext;
            }
            set
            {
                m_sContext = value;
            }
        }

        public MessageStyle NotAllowedStyle
        {
            get
            {
                return m_notAllowedStyle;
            }
            set
            {
                m_notAllowedStyle = value;
            }
        }

        public MessageStyle RequiredStyle
        {
            get
            {
                return m_requiredStyle;
            }
            set
            {
                m_requiredStyle = value;
            }
        }

        public string Subcontext
        {
            get
            {
                return m_sSubcontext;
            }
            set
            {
                m_sSubcontext = value;
            }
        }

        #endregion IFilter<IMessage> Members
    
        #region Methods

        public bool IsStyleAllowed(MessageStyle style)
        {
            // Every required flag must be present: if flags X and Y are required, a style with
            // only X gives X, not X|Y, and is rejected.
            if ((style & m_requiredStyle) != m_requiredStyle)
            {
                return false;
            }

            // A None style skips the allowed-set test but still faces the required and forbidden
            // tests.
            if (style != MessageStyle.None &&
                (style & m_allowedStyle) == 0)
            {
                return false;
            }

            return (style & m_notAllowedStyle) == 0;
        }

        #endregion Methods
    }
}
