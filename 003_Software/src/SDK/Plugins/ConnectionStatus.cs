/*
 * Connection states numbered implicitly from NotConnected = 0 to Reconnecting = 6, so the
 * declaration order fixes each serialized value.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for ConnectionStatus.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true)]
	public enum ConnectionStatus
	{
		NotConnected = 0,
		Connecting,
		Connected,
		Disconnecting,
		Disconnected,
		Error,
		Reconnecting,
	}
}
