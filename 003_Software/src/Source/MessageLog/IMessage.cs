/*
 * Declares one read-only message-log entry: its text, timestamp, index and style flags, its
 * context, subcontext and full context, a symbol, text and back colours, and an image index.
 */
using System;
using System.Drawing;

namespace CydaRo.SDK.MessageLog
{
	/// <summary>
	/// Summary description for IMessage.
	/// </summary>
	public interface IMessage
	{
		Color			BackColor
		{
			get;
		}
		string			Context
		{
			get;
		}
		string			FullContext
		{
			get;
		}
		ushort			ImageIndex
		{
			get;
		}
		int				Index
		{
			get;
		}
		string			Message
		{
			get;
		}
		MessageStyle	Style
		{
			get;
		}
		string			Subcontext
		{
			get;
		}
		string			Symbol
		{
			get;
		}
		Color			TextColor
		{
			get;
		}
		DateTime		Timestamp
		{
			get;
		}
	}
}
