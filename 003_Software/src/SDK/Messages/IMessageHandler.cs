/*
 * Declares the single dispatch entry point. OnMessage receives a MessageCode with its MessageArgs
 * and returns a MessageResult, the abstract answer type whose derived classes carry the value.
 */
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Summary description for IMessageHandler.
	/// </summary>
	public interface IMessageHandler
	{
		MessageResult		OnMessage(MessageCode code, MessageArgs m);
	}
}
