using System;
using System.IO;

namespace App.Interop
{
	/// <summary>
	/// Helpers for the folders of files.
	/// </summary>
	public static class DirectoryHelper
	{
		/// <summary>
		/// Makes the path absolute and creates its folder if it does not exist.
		/// </summary>
		public static void PrepareFilePath(ref string path)
		{
			path = Path.GetFullPath(path);
			string directory = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
		}
	}
}
