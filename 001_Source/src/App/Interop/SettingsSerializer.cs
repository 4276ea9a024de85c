using System;
using System.IO;
using System.Xml.Serialization;

namespace App.Interop
{
	/// <summary>
	/// Saves and loads settings objects as XML files.
	/// </summary>
	public static class SettingsSerializer
	{
		public static readonly string Extension = ".settings";

		public static object Load(string fileName, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return serializer.Deserialize(stream);
			}
		}

		public static void Save(object settings, string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(settings.GetType());
			DirectoryHelper.PrepareFilePath(ref fileName);
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				serializer.Serialize(stream, settings);
			}
		}
	}
}
