/*
 * Reports a drive's capacity and free space through a WMI management object built for the drive
 * letter of a given path. Setting DeviceId disposes any previous object and builds a new one from
 * pooled strings around that drive letter. Each getter calls Get first, so every read returns
 * fresh values. Disposal clears DeviceId, which releases the object.
 */
using System;
using System.Management;

using CydaRo.SDK;
using System.IO;

namespace App.Interop
{
	public class DiskVolume : DisposableObject
	{
		ManagementObject disk;
		public DiskVolume(){}
		public DiskVolume(string path)
		{
			this.DeviceId = path;
		}
		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if (result)
			{
				this.DeviceId = string.Empty;
			}
			return result;
		}
		public string DeviceId
		{
			set
			{
				if (this.disk != null)
				{
					this.disk.Dispose();
					this.disk = null;
				}
				if (!string.IsNullOrEmpty(value))
				{
					string text = StringPool.ReadString(3018) + this.GetVolumeName(value) + StringPool.ReadString(3075);
					this.disk = new ManagementObject(text);
				}
			}
			get
			{
				this.disk.Get();
				return this.disk[StringPool.ReadString(3106)].ToString();
			}
		}
		public ulong Capacity
		{
			get
			{
				this.disk.Get();
				return (ulong)this.disk[StringPool.ReadString(3097)];
			}
		}
		public ulong FreeSpace
		{
			get
			{
				this.disk.Get();
				return (ulong)this.disk[StringPool.ReadString(3078)];
			}
		}
		/// <summary>
		/// Cuts the path down to its drive letter and colon: C:\data\x.txt has root C:\ and returns
		/// C:. A root with no colon, such as a UNC share root, throws an argument error.
		/// </summary>
		string GetVolumeName(string path)
		{
			string directoryRoot = Directory.GetDirectoryRoot(path);
			if (!string.IsNullOrEmpty(directoryRoot))
			{
				int num = directoryRoot.IndexOf(':');
				if (num >= 1)
				{
					return directoryRoot.Substring(0, num + 1);
				}
			}
			throw new PSSDKException(PSSDKExceptionCode.ArgumentError, path);
		}
	}
}
