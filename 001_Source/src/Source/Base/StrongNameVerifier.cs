using System;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;

namespace App.Interop
{
	class StrongNameVerifier
	{
		private class RuntimeHost
		{
			[DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
			private static extern int CLRCreateInstance(
			  ref Guid clsid,
			  ref Guid riid,
			  ref IntPtr pInterface);

			private static Guid StrongNameClassId = new Guid("B79B0ACD-F5CD-409B-B5A5-A16244610B92");
			private static Guid StrongNameInterfaceId = new Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D");
			private static Guid MetaHostClassId = new Guid("9280188D-0E8E-4867-B30C-7FA83884E8DE");
			private static Guid MetaHostInterfaceId = new Guid("D332DB9E-B9B3-4125-8207-A14884F53216");
			private static Guid RuntimeInfoInterfaceId = new Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891");

			/// <summary>
			/// Verifies the strong-name signature of the executing assembly through the runtime host.
			/// </summary>
			/// <param name="publicKey">the public key</param>
			internal static void VerifyAssemblyInHost(string publicKey)
			{
				bool verifyResult = false;
				Exception exception = null;
				try
				{
					byte[] key;
					if (publicKey != null && publicKey.Length > 0)
					{
						key = Convert.FromBase64String(publicKey);
						if (key != null)
						{
							byte[] aKey = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

							for (int i = 0; i < key.Length; i++)
								if (key[i] != aKey[i])
									throw new Exception(StringPool.ReadString(3917));
						}
					}

					string AssemblyLocation = Assembly.GetExecutingAssembly().Location;
					if (AssemblyLocation == null || AssemblyLocation.Length == 0)
						verifyResult = true; //Because it is in memory assembly.

					else
					{
						verifyResult = CheckSignature(AssemblyLocation);
						if (!verifyResult)
							throw new Exception(StringPool.ReadString(3958));
					}
				}
				catch (Exception e)
				{
					exception = e;
				}

				if (!verifyResult)
				{
					string prompt = StringPool.ReadString(3727) + Assembly.GetExecutingAssembly().GetName().Name + StringPool.ReadString(3810);
					if (exception != null)
					{
						prompt += exception.Message;
					}

					throw new Exception(prompt);
				}
			}

			[ComImport]
			[Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IRuntimeHost
			{
				[PreserveSig]
				int ReservedA();

				[PreserveSig]
				int ReservedB();

				[PreserveSig]
				int ReservedC();

				[PreserveSig]
				int ReservedD();

				[PreserveSig]
				int ReservedE();

				[PreserveSig]
				int ReservedF();

				[PreserveSig]
				int GetRuntime(ref Guid rclsid, ref Guid riid, ref IntPtr ppUnk);

				[PreserveSig]
				int ReservedH();

				[PreserveSig]
				int ReservedI();

				[PreserveSig]
				int ReservedJ();

				[PreserveSig]
				int ReservedK();

				[PreserveSig]
				int ReservedL();
			}

			[ComImport]
			[Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IMetaHost
			{
				[PreserveSig]
				int GetRuntimeInterface(string pwzVersion, ref Guid riid, out IntPtr ppRuntime);

				[PreserveSig]
				int GetVersionString(string pwzFilePath, StringBuilder pwzBuffer, ref uint pcchBuffer);

				[PreserveSig]
				int ReservedC();

				[PreserveSig]
				int ReservedD();

				[PreserveSig]
				int ReservedE();

				[PreserveSig]
				int ReservedF();

				[PreserveSig]
				int ReservedG();
			}

			[ComImport]
			[Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IStrongNameChecker
			{
				[PreserveSig]
				int ReservedA();

				[PreserveSig]
				int ReservedB();

				[PreserveSig]
				int ReservedC();

				[PreserveSig]
				int ReservedD();

				[PreserveSig]
				int ReservedE();

				[PreserveSig]
				int ReservedF();

				[PreserveSig]
				int ReservedG();

				[PreserveSig]
				int ReservedH();

				[PreserveSig]
				int ReservedI();

				[PreserveSig]
				int ReservedJ();

				[PreserveSig]
				int ReservedK();

				[PreserveSig]
				int ReservedL();

				[PreserveSig]
				int ReservedM();

				[PreserveSig]
				int ReservedN();

				[PreserveSig]
				int ReservedO();

				[PreserveSig]
				int ReservedP();

				[PreserveSig]
				int ReservedQ();

				[PreserveSig]
				int ReservedR();

				[PreserveSig]
				int ReservedS();

				[PreserveSig]
				int ReservedT();

				[PreserveSig]
				int VerifySignature(string wszFilePath, byte fForceVerification, ref byte pfWasVerified);

				[PreserveSig]
				int ReservedV();

				[PreserveSig]
				int ReservedW();

				[PreserveSig]
				int ReservedX();

				[PreserveSig]
				int ReservedY();
			}

			/// <summary>
			/// Checks the strong-name signature of the given file through the runtime of the current version.
			/// </summary>
			private static bool CheckSignature(string sPath)
			{
				IMetaHost metaHost = null;
				IRuntimeHost meta = null;
				IStrongNameChecker verifier = null;
				try
				{
					IntPtr pUnknown = IntPtr.Zero;
					int hr = CLRCreateInstance(ref MetaHostClassId, ref MetaHostInterfaceId, ref pUnknown);
					if (hr == 0 && pUnknown != IntPtr.Zero)
					{
						metaHost = Marshal.GetObjectForIUnknown(pUnknown) as IMetaHost;
						Marshal.Release(pUnknown);

						string sVersion = System.Environment.Version.ToString();
						sVersion = StringPool.ReadString(4015) + sVersion.Substring(0, sVersion.LastIndexOf('.'));

						pUnknown = IntPtr.Zero;
						hr = metaHost.GetRuntimeInterface(sVersion, ref RuntimeInfoInterfaceId, out pUnknown);
						if (hr == 0 && pUnknown != IntPtr.Zero)
						{
							meta = Marshal.GetObjectForIUnknown(pUnknown) as IRuntimeHost;
							Marshal.Release(pUnknown);

							pUnknown = IntPtr.Zero;
							hr = meta.GetRuntime(ref StrongNameClassId, ref StrongNameInterfaceId, ref pUnknown);
							if (hr == 0 && pUnknown != IntPtr.Zero)
							{
								verifier = Marshal.GetObjectForIUnknown(pUnknown) as IStrongNameChecker;
								Marshal.Release(pUnknown);

								Byte vfExeSigned = 0;
								hr = verifier.VerifySignature(sPath, 1, ref vfExeSigned);

								return (hr == 0 && vfExeSigned != 0);
							}
						}
					}
				}
				finally
				{
					if (verifier != null)
					{
						Marshal.ReleaseComObject(verifier);
						verifier = null;
					}
					if (meta != null)
					{
						Marshal.ReleaseComObject(meta);
						meta = null;
					}
					if (metaHost != null)
					{
						Marshal.ReleaseComObject(metaHost);
						metaHost = null;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Verifies the strong-name signature of the executing assembly.
		/// </summary>
		internal static void VerifyStrongName()
		{
			string strToken = StringPool.ReadString(3521);

			if (System.Environment.Version.Major >= 4)
				RuntimeHost.VerifyAssemblyInHost(strToken);
			else
				VerifyAssembly(strToken);
		}

		[DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U1)]
		extern internal static bool StrongNameSignatureVerificationEx(string wszFilePath, [MarshalAs(UnmanagedType.U1)] bool fForceVerification, [MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

		internal static void VerifyAssembly(string publicKey)
		{
			bool verifyResult = false;
			Exception exception = null;
			try
			{
				byte[] key;
				if (publicKey != null && publicKey.Length > 0)
				{
					key = Convert.FromBase64String(publicKey);
					if (key != null)
					{                           
						byte[] aKey = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

						for (int i = 0; i < key.Length; i++)
							if (key[i] != aKey[i])
								throw new Exception(StringPool.ReadString(3546));
					}
				}

				bool MethodCallSuccess = false;
				string AssemblyLocation = Assembly.GetExecutingAssembly().Location;
				if (AssemblyLocation == null || AssemblyLocation.Length == 0)
					verifyResult = true; //Because it is in memory assembly.

				else
				{
					bool signatureValid = StrongNameSignatureVerificationEx(AssemblyLocation, true, ref MethodCallSuccess);
					verifyResult = MethodCallSuccess && signatureValid;
					if (!verifyResult)
						throw new Exception(string.Format(StringPool.ReadString(3587), MethodCallSuccess, signatureValid, AssemblyLocation));
				}
			}
			catch (Exception e)
			{
				exception = e;
			}

			if (!verifyResult)
			{
				string prompt = StringPool.ReadString(3727) + Assembly.GetExecutingAssembly().GetName().Name + StringPool.ReadString(3810);
				if (exception != null)
				{
					prompt += exception.Message;
				}

				throw new Exception(prompt);
			}
		}
	}
}
