using System;
using System.IO;
using CydaRo.SDK;

namespace A
{
	/// <summary>Path helper for the client's library folders and object file names.</summary>
	internal static class AC
	{
		private static readonly char[] s_invalidNameChars=Path.GetInvalidFileNameChars();
		public static string A(string sFolder)
		{
			if(!string.IsNullOrEmpty(sFolder) && !Directory.Exists(sFolder))
			{
				Directory.CreateDirectory(sFolder);
			}
			return sFolder;
		}
		public static string A(string sFolder,string sName)
		{
			if(string.IsNullOrEmpty(sFolder))
			{
				return sName;
			}
			return Path.Combine(sFolder,sName);
		}
		public static string B(string sPath)
		{
			if(string.IsNullOrEmpty(sPath))
			{
				return string.Empty;
			}
			return sPath.Replace('\\',Path.DirectorySeparatorChar).Replace('/',Path.DirectorySeparatorChar);
		}
		public static string C(string sFolder)
		{
			return Path.Combine(PSSDK.ApplicationPath,B(sFolder));
		}
		public static string D(string sName)
		{
			if(string.IsNullOrEmpty(sName))
			{
				return string.Empty;
			}
			char[] ac=sName.Trim().ToCharArray();
			for(int i=0;i < ac.Length;i++)
			{
				if(Array.IndexOf(s_invalidNameChars,ac[i]) >= 0)
				{
					ac[i]='_';
				}
			}
			return new string(ac);
		}
	}
}
