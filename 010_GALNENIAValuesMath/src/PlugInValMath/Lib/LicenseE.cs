using System;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GALNENIA.Values.Math.Resources;

namespace A
{
	/// <summary>
	/// Checks that the executing assembly has the expected public key token and a valid strong-name
	/// signature, and throws on any failure.
	/// </summary>
	internal class StrongNameValidator
	{
		[DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
		internal static extern bool StrongNameSignatureVerificationEx(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

		internal static void Validate()
		{
			// The expected token is read from the string table as Base64.
			string expectedToken = StringTable.GetString(4697);
			// On CLR 4 and later the check goes through the metahost strong-name interface; the
			// direct mscoree export is used only on earlier runtimes.
			if (Environment.Version.Major >= 4)
			{
				StrongNameValidator.ClrHostValidator.Verify(expectedToken);
				return;
			}
			StrongNameValidator.Verify(expectedToken);
		}

		internal static void Verify(string expectedToken)
		{
			System.Exception error = null;
			bool verified = false;
			try
			{
				// A null or empty token skips the token comparison, but the signature is still
				// checked.
				if (expectedToken != null && expectedToken.Length > 0)
				{
					byte[] expected = System.Convert.FromBase64String(expectedToken);
					if (expected != null)
					{
						byte[] publicKeyToken = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
						// Only the first expected.Length bytes are compared. A mismatch throws,
						// and the catch below folds that exception into the final message.
						for (int i = 0; i < expected.Length; i++)
						{
							if (expected[i] != publicKeyToken[i])
							{
								throw new System.Exception(StringTable.GetString(4722));
							}
						}
					}
				}
				bool wasVerified = false;
				string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
				// With no file location there is no file to verify, so this counts as verified.
				if (location == null || location.Length == 0)
				{
					verified = true;
				}
				else
				{
					// With forceVerification true, the signature is checked even where
					// verification would otherwise be skipped. Both output flags must be true.
					bool signatureValid = StrongNameValidator.StrongNameSignatureVerificationEx(location, true, ref wasVerified);
					verified = (wasVerified && signatureValid);
					if (!verified)
					{
						throw new System.Exception(string.Format(StringTable.GetString(4763), wasVerified, signatureValid, location));
					}
				}
			}
			catch (System.Exception ex)
			{
				// Every failure is captured here so that a single exception, naming the assembly,
				// is thrown below.
				error = ex;
			}
			if (!verified)
			{
				// The message is the prefix, the assembly simple name, the suffix, and then the
				// inner message if there is one.
				string text = StringTable.GetString(4903) + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + StringTable.GetString(4986);
				if (error != null)
				{
					text += error.Message;
				}
				throw new System.Exception(text);
			}
		}

		private class ClrHostValidator
		{
			[DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
			private static extern int CLRCreateInstance(ref System.Guid clsid, ref System.Guid riid, ref System.IntPtr instance);

			/// <summary>
			/// For an IUnknown COM interface, the methods must keep this exact declaration order so
			/// that each call hits the right vtable slot. Only StrongNameSignatureVerificationEx is
			/// called, but the entries before it cannot be removed.
			/// </summary>
			[ComImport]
			[Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface ICLRStrongName
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromAssemblyFile();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromAssemblyFileW();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromBlob();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromFile();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromFileW();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetHashFromHandle();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameCompressedSize();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameFreeBuffer();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameGetBlob();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameGetBlobFromImage();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameGetPublicKey();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameHashSize();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameKeyDelete();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameKeyGen();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameKeyGenEx();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameKeyInstall();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureGeneration();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureGenerationEx();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureSize();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureVerification();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureVerificationFromImage();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameTokenFromAssembly();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameTokenFromAssemblyEx();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameTokenFromPublicKey();
			}

			/// <summary>
			/// The declaration order fixes the vtable slot that GetInterface occupies.
			/// </summary>
			[ComImport]
			[Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface ICLRRuntimeInfo
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetVersionString();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetRuntimeDirectory();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int IsLoaded();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int LoadErrorString();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int LoadLibrary();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetProcAddress();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetInterface(ref System.Guid clsid, ref System.Guid riid, ref System.IntPtr unknown);
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int IsLoadable();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int SetDefaultStartupFlags();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetDefaultStartupFlags();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int BindAsLegacyV2Runtime();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int IsStarted();
			}

			/// <summary>
			/// The declaration order fixes the vtable slot that GetRuntime occupies.
			/// </summary>
			[ComImport]
			[Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface ICLRMetaHost
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetRuntime(string version, ref System.Guid riid, out System.IntPtr runtime);
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetVersionFromFile(string filePath, System.Text.StringBuilder buffer, ref uint bufferLength);
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int EnumerateInstalledRuntimes();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int EnumerateLoadedRuntimes();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int RequestRuntimeLoadedNotification();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int QueryLegacyV2RuntimeBinding();
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int ExitProcess();
			}

			/// <summary>
			/// Class and interface ids passed by ref to the COM activation calls below.
			/// </summary>
			private static System.Guid ClrStrongNameClsid = new System.Guid(3080391373u, 62925, 16539, 181, 165, 161, 98, 68, 97, 11, 146);
			
			private static System.Guid ClrStrongNameIid = new System.Guid(2681814223u, 12928, 17297, 179, 169, 150, 225, 205, 231, 124, 141);
			
			private static System.Guid ClrMetaHostClsid = new System.Guid(2457868429u, 3726, 18535, 179, 12, 127, 168, 56, 132, 232, 222);
			
			private static System.Guid ClrMetaHostIid = new System.Guid(3543325598u, 47539, 16677, 130, 7, 161, 72, 132, 245, 50, 22);
			
			private static System.Guid ClrRuntimeInfoIid = new System.Guid(3174683090u, 47663, 18538, 137, 176, 180, 176, 203, 70, 104, 145);

			/// <summary>
			/// Same flow as the outer Verify, except that the signature check goes through
			/// IsSignatureValid.
			/// </summary>
			internal static void Verify(string expectedToken)
			{
				bool verified = false;
				System.Exception error = null;
				try
				{
					if (expectedToken != null && expectedToken.Length > 0)
					{
						byte[] expected = System.Convert.FromBase64String(expectedToken);
						if (expected != null)
						{
							byte[] publicKeyToken = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
							for (int i = 0; i < expected.Length; i++)
							{
								if (expected[i] != publicKeyToken[i])
								{
									throw new System.Exception(StringTable.GetString(5093));
								}
							}
						}
					}
					string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
					if (location == null || location.Length == 0)
					{
						verified = true;
					}
					else
					{
						// A false result covers both a failed COM step and a signature that did
						// not verify.
						verified = ClrHostValidator.IsSignatureValid(location);
						if (!verified)
						{
							throw new System.Exception(StringTable.GetString(5134));
						}
					}
				}
				catch (System.Exception ex)
				{
					error = ex;
				}
				if (!verified)
				{
					string text = StringTable.GetString(4903) + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + StringTable.GetString(4986);
					if (error != null)
					{
						text += error.Message;
					}
					throw new System.Exception(text);
				}
			}

			/// <summary>
			/// Returns false if any step fails: metahost creation, runtime lookup, interface query
			/// or verification.
			/// </summary>
			private static bool IsSignatureValid(string filePath)
			{
				ICLRMetaHost metaHost = null;
				ICLRRuntimeInfo runtimeInfo = null;
				ICLRStrongName strongName = null;
				bool result;
				try
				{
					System.IntPtr intPtr = System.IntPtr.Zero;
					int hr = ClrHostValidator.CLRCreateInstance(ref ClrHostValidator.ClrMetaHostClsid, ref ClrHostValidator.ClrMetaHostIid, ref intPtr);
					if (hr == 0 && intPtr != System.IntPtr.Zero)
					{
						metaHost = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(intPtr) as ICLRMetaHost);
						// The runtime callable wrapper holds its own reference, so the raw pointer
						// is released at once; the same pattern follows below.
						System.Runtime.InteropServices.Marshal.Release(intPtr);
						string text = System.Environment.Version.ToString();
						// Drops the last version component, e.g. "4.0.30319.42000" becomes
						// "4.0.30319", then adds the string-table prefix.
						text = StringTable.GetString(5191) + text.Substring(0, text.LastIndexOf('.'));
						// Reset so that a failed call cannot leave an already released pointer
						// looking valid.
						intPtr = System.IntPtr.Zero;
						hr = metaHost.GetRuntime(text, ref ClrHostValidator.ClrRuntimeInfoIid, out intPtr);
						if (hr == 0 && intPtr != System.IntPtr.Zero)
						{
							runtimeInfo = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(intPtr) as ICLRRuntimeInfo);
							System.Runtime.InteropServices.Marshal.Release(intPtr);
							intPtr = System.IntPtr.Zero;
							hr = runtimeInfo.GetInterface(ref ClrHostValidator.ClrStrongNameClsid, ref ClrHostValidator.ClrStrongNameIid, ref intPtr);
							if (hr == 0 && intPtr != System.IntPtr.Zero)
							{
								strongName = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(intPtr) as ICLRStrongName);
								System.Runtime.InteropServices.Marshal.Release(intPtr);
								byte wasVerified = 0;
								// Verification is forced. Success needs an HRESULT of 0 and a
								// nonzero wasVerified.
								hr = strongName.StrongNameSignatureVerificationEx(filePath, 1, ref wasVerified);
								result = (hr == 0 && wasVerified != 0);
								return result;
							}
						}
					}
				}
				finally
				{
					// Released in reverse order of acquisition; this runs on both the success and
					// the failure return paths.
					if (strongName != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(strongName);
						strongName = null;
					}
					if (runtimeInfo != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(runtimeInfo);
						runtimeInfo = null;
					}
					if (metaHost != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(metaHost);
						metaHost = null;
					}
				}
				// Reached only when some step of the COM chain failed.
				result = false;
				return result;
			}
		}
	}
}
