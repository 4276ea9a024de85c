/*
 * Declares the base plugin identity: its name, item, plugin type and .NET Type, with the instance
 * and plugin styles held as long values.
 */
using System;
using Microsoft.Win32;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IPlugin.
	/// </summary>
	public interface IPlugin					: ILockObject
	{
		long				InstanceStyle
		{
			get;
		}
		PluginItem			Item
		{
			get;
		}
		string				Name
		{
			get;
		}
		PluginType			PluginType
		{
			get;
		}
		long				PluginStyle
		{
			get;
		}
		Type				Type
		{
			get;
		}
	}
}
