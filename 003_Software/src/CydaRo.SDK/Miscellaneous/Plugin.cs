using System;
using System.ComponentModel;
using System.Xml.Serialization;

using CydaRo.SDK.Miscellaneous;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Provides a base class all plugin writers should derive from in order to
	/// expose interfaces that are recognized by SandBox, and keyed under
	/// interface-specific registry keys. SandBox dynamically loads plugins
	/// when it queries the registry. All dll files placed in the SandBox directory
	/// are checked for compilance if the registry says so. If the relevant
	/// interface is keyed in the registry for that plguin def file, then the plugin
	/// will be loaded when the proper hooks are available in the main running
	/// application.
	/// </summary>
	/// <seealso cref="PluginEventArgs"/>
	/// <seealso cref="PluginCancelEventArgs"/>
	/// <seealso cref="PluginCollection"/>
	/// <seealso cref="PluginUserControl"/>
	/// <seealso cref="IDataSourcePlugin"/>
	/// <seealso cref="IFormsPlugin"/>
	/// <seealso cref="IGraphPlugin"/>
	/// <seealso cref="IImportPlugin"/>
	/// <seealso cref="IProviderPlugin"/>
	/// <seealso cref="IScreenPlugin"/>
	/// <seealso cref="ISymbolLookupPlugin"/>
	public abstract class Plugin : Settable, ILockObject, IPluginGetPersistenceData
	{
		public Plugin()
		{
		}

		//	I sure wish I could restrict this property based on the derived,
		//	concrete plugin class types, but this is not possible in .NET. But
		//	when the plugin gets hooked up in the App framework, the
		//	XPluginWrapper ensures the relevant interface of the derived plugin
		//	class correctly reports the applicable location for this plugin
		//	(e.g. TaskBar vs StatusBar vs TickerTape etc.)
		//
		//	I can rectify this problem by changing the plugin framework and
		//	not allow different plugin interfaces to be implemented in the
		//	same derived class, but I want to leave my options open for more
		//	complicated plugins.
		[XmlIgnore()]
		[Browsable(false)]
		public virtual PluginPosition Position
		{
			get
			{
				return PluginPosition.None;
			}
			set
			{
				// Assigning None is accepted and does nothing, so code that resets the position
				// does not throw. Derived plugins override both accessors to support a real
				// location.
				if (value != PluginPosition.None)
					throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
			}
		}

		#region IPluginGetPersistenceData Members
		/// <summary>
		/// The persisted data is exactly the serialized Settable settings. Members marked
		/// XmlIgnore, such as Position, are not in it.
		/// </summary>
		public string GetPersistenceData()
		{
			return SerializeSettings();
		}
		#endregion
	} // Plugin

} // CydaRo.SDK.Plugins
