using System.Reflection;
using CydaRo.SDK.Plugins;

[assembly: AssemblyVersion("2.3.5065")]
[assembly: PluginProvider("GALNENIA.Providers.ASCII.PluginProvider")]
