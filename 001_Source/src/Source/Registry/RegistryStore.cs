using System;
using Microsoft.Win32;

namespace App.Interop
{
	public static class RegistryStore
	{
		/// <summary>
		/// Converts string to bool.
		/// </summary>
		/// <param name="keyName">Full name of the registry key</param>
		/// <param name="valueName">Name of the registry value</param>
		/// <param name="fallback">Fall back value</param>
		/// <returns>Returns converted bool value</returns>
		public static bool ReadBool(string keyName, string valueName, bool fallback)
		{
			try
			{
				int oldValue = fallback ? 1 : 0;
				string str = (string)Registry.GetValue(keyName, valueName, oldValue.ToString());

				int val;

				if(str != null && LongTextParser.TryParse(out val, str))
				{
					return val == 1;
				}
			}
			catch
			{
			}

			return fallback;
		}

		public static int ReadInt(string keyName, string valueName, int fallback)
		{
			try
			{
				string str = (string)Registry.GetValue(keyName, valueName, fallback.ToString());

				int val;

				if(str != null && LongTextParser.TryParse(out val, str))
				{
					return val;
				}
			}
			catch
			{
			}

			return fallback;
		}

		public static bool ReadDWordBool(string keyName, string valueName, bool fallback)
		{
			try
			{
				uint oldValue = (uint)(fallback ? 1 : 0);
				object raw = Registry.GetValue(keyName, valueName, oldValue);
				uint val = (raw is int) ? unchecked((uint)(int)raw) : (uint)raw;
				return val == 1;
			}
			catch
			{
			}

			return fallback;
		}

		public static int ReadIntFromString(string keyName, string valueName, int fallback)
		{
			try
			{
				string str = (string)Registry.GetValue(keyName, valueName, fallback.ToString());

				int val;
				if(str != null && LongTextParser.TryParse(out val, str))
				{
					return val;
				}
			}
			catch
			{
			}

			return fallback;
		}

		public static long ReadLong(string keyName, string valueName, long fallback)
		{
			try
			{
				return (long)Registry.GetValue(keyName, valueName, fallback);
			}
			catch
			{
			}

			return fallback;
		}

		public static string ReadString(string keyName, string valueName, string fallback)
		{
			try
			{
				string str = (string)Registry.GetValue(keyName, valueName, fallback);

				if(str != null)
					return str;
			}
			catch
			{
			}

			return fallback;
		}

		public static uint ReadUInt(string keyName, string valueName, uint fallback)
		{
			try
			{
				object raw = Registry.GetValue(keyName, valueName, fallback);
				return (raw is int) ? unchecked((uint)(int)raw) : (uint)raw;
			}
			catch
			{
			}

			return fallback;
		}

		public static bool WriteBool(string keyName, string valueName, bool newValue)
		{
			try
			{
				uint newVal = (uint)(newValue ? 1 : 0);
				Registry.SetValue(keyName, valueName, newVal, RegistryValueKind.DWord);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Write integer value to registry
		/// </summary>
		public static bool WriteInt(string keyName, string valueName, int newValue)
		{
			try
			{
				Registry.SetValue(keyName, valueName, newValue);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool WriteLong(string keyName, string valueName, long newValue)
		{
			try
			{
				Registry.SetValue(keyName, valueName, newValue, RegistryValueKind.QWord);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool WriteString(string keyName, string valueName, string newValue)
		{
			try
			{
				Registry.SetValue(keyName, valueName, newValue, RegistryValueKind.String);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool WriteUInt(string keyName, string valueName, uint newValue)
		{
			try
			{
				Registry.SetValue(keyName, valueName, newValue, RegistryValueKind.DWord);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
