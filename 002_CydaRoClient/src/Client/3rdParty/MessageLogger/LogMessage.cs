/*
 * Holds one log entry as a table row: message, context, optional subcontext and symbol, style,
 * colors, image index and timestamp. The constructors fill progressively more fields. Anything
 * left unset keeps its default: empty strings, Color.Empty, style None, and the time of
 * construction. MessageLog reads and writes these properties by position, using StyleValue for the
 * style.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;

using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;

using System.Xml.Serialization;

#endregion

namespace CydaRo.Client.FEZAV
{
	/******************************************************************/
	public sealed class LogMessage : DBRow, IMessage
	{
		public LogMessage()
		{
		}

		public LogMessage(string sMessage)
		{
			m_sMessage = sMessage;
		}
		
		public LogMessage(string sMessage, string sContext)
		{
			m_sMessage = sMessage;
			m_sContext = sContext;
		}

		public LogMessage
		(
			string			sMessage, 
			string			sContext, 
			MessageStyle	style
		)
		{
			m_sMessage = sMessage;
			m_sContext = sContext;
			m_style = style;
		}

		public LogMessage
		(
			string			sMessage, 
			string			sContext, 
			string			sSubcontext, 
			string			sSymbol, 
			MessageStyle	style, 
			Color			clrText, 
			Color			clrBack, 
			ushort			uImageIndex
		)
		{
			m_sMessage = sMessage;
			m_sContext = sContext;
			m_sSubcontext = sSubcontext;
			m_sSymbol = sSymbol;
			m_style = style;
			m_clrText = clrText;
			m_clrBack = clrBack;
			m_uImageIndex = uImageIndex;
		}

		public Color BackColor
		{
			get
			{
				return m_clrBack;
			}
			set
			{
				m_clrBack = value;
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

		/// <summary>
		/// With a null or empty subcontext this is the context alone; otherwise
		/// PSString.JoinSpaceMinus joins the two.
		/// </summary>
		public string FullContext
		{
			get
			{
				return (String.IsNullOrEmpty(m_sSubcontext)
					? m_sContext
					: PSString.JoinSpaceMinus(m_sContext, m_sSubcontext)
				);
			}
		}

		public ushort ImageIndex
		{
			get
			{
				return m_uImageIndex;
			}
			set
			{
				m_uImageIndex = value;
			}
		}

		/// <summary>
		/// The int view of the style used for storage; Enum.ToObject accepts integers that name no
		/// member, so stored values survive a round trip unchanged.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[XmlIgnore]
		internal int StyleValue
		{
			get
			{
				return (int)m_style;
			}
			set
			{
				m_style = (MessageStyle)Enum.ToObject(typeof(MessageStyle), value);
			}
		}

		public string Message
		{
			get
			{
				return m_sMessage;
			}
			set
			{
				m_sMessage = value;
			}
		}

		public MessageStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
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

		public string Symbol
		{
			get
			{
				return m_sSymbol;
			}
			set
			{
				m_sSymbol = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return m_clrText;
			}
			set
			{
				m_clrText = value;
			}
		}

		public DateTime Timestamp
		{
			get
			{
				return m_datetime;
			}
			set
			{
				m_datetime = value;
			}
		}

		#region Interface CydaRo.SDK.MessageLog.IMessage

		/// <summary>
		/// The explicit interface member exposes the row index kept by the base row.
		/// </summary>
		int IMessage.Index
		{
			get
			{
				return base.Index;
			}
		}

		#endregion

		private Color		m_clrBack	= Color.Empty;
		private Color		m_clrText	= Color.Empty;
		private ushort		m_uImageIndex;
		private string		m_sContext	= String.Empty;
		private string		m_sMessage	= String.Empty;
		private string		m_sSubcontext = String.Empty;
		private string		m_sSymbol	= String.Empty;
		private MessageStyle m_style	= MessageStyle.None;
		/// <summary>
		/// Set at construction; rows loaded by MessageLog.CreateRow overwrite it with the stored
		/// timestamp.
		/// </summary>
		private DateTime	m_datetime	= DateTime.Now;
	}
}
