using System;
using System.IO;
using App.Interop;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// Reads and writes library object files with an object graph serializer.
	/// </summary>
	public static class ObjectFile
	{
		public static object Read(string path, Type type, XmlGraphSerializer serializer)
		{
			using (StreamReader reader = new StreamReader(path))
			{
				object o = serializer.ReadObject(reader, null);
				if (o != null && !type.IsInstanceOfType(o))
				{
					throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidType);
				}
				return o;
			}
		}

		public static bool Write(object item, string path, bool overwrite, XmlGraphSerializer serializer)
		{
			if (!overwrite && File.Exists(path))
			{
				return false;
			}
			DirectoryHelper.PrepareFilePath(ref path);
			string tempPath = path + ".tmp";
			try
			{
				using (StreamWriter writer = new StreamWriter(tempPath, false))
				{
					serializer.WriteObject(writer, item);
				}
			}
			catch
			{
				File.Delete(tempPath);
				throw;
			}
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(tempPath, path);
			return true;
		}
	}
}
