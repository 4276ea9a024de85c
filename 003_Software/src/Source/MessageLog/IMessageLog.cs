/*
 * Declares the message log. One AddMessage overload takes only text, context and style; the other
 * also takes a subcontext, symbol, colours and image index. GetMessages returns a virtual
 * collection chosen by a MessageFilter.
 */
namespace CydaRo.SDK.MessageLog
{
	/// <summary>
	/// Summary description for IMessageLog.
	/// </summary>
	public interface IMessageLog
	{
		void				AddMessage(string sMessage, string sContext, MessageStyle style);
		void				AddMessage(string sMessage, string sContext, string sSubcontext, string sSymbol, MessageStyle style,
										System.Drawing.Color clrText, System.Drawing.Color clrBack, ushort uImageIndex);
		void				Clear();
		IVirtualCollection<IMessage>	GetMessages(MessageFilter messageFilter);
	}
}
