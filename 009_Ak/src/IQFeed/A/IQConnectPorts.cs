using Microsoft.Win32;

namespace A
{
	/// <summary>The ports IQConnect listens on, as its setting in the user's registry gives them; -1 when unset.</summary>
	internal static class IQConnectPorts
	{
		private const string StartupKey = @"Software\DTN\IQFeed\Startup";

		public static int A => GetPort("AdminPort");

		public static int B => GetPort("Level1Port");

		public static int E => GetPort("LookupPort");

		private static int GetPort(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StartupKey))
			{
				int port;
				if (key != null && FeedFieldParser.C(out port, key.GetValue(name) as string, 1, 65535))
				{
					return port;
				}
			}
			return -1;
		}
	}
}
