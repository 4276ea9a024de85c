using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The version plug-in providers give: the SDK's own, so the loader's major.minor check passes.
	/// </summary>
	public static class VersionInfo
	{
		public static Version Current
		{
			get { return PSSDK.Version; }
		}
	}
}
