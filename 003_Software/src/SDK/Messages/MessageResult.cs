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
	/// Summary description for MessageResult.
	/// </summary>
	public delegate MessageResult	MHOnMessageCallback(MessageCode code, MessageArgs m);

	/// <summary>
	/// The answer of a message handler to a message; derived classes carry the value.
	/// </summary>
	public abstract class MessageResult
	{
	}
}
