using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace A
{
    /// <summary>
    /// Checks the public key token and strong name signature of this assembly.
    /// </summary>
    class StrongNameCheck
    {
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx([MarshalAs(UnmanagedType.LPWStr)]string filePath, [MarshalAs(UnmanagedType.U1)]bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        /// <summary>
        /// Checks the public key token and the strong name signature of the executing assembly.
        /// </summary>
        /// <remarks>
        /// If the check fails, an exception is thrown.
        /// </remarks>
        internal static void Verify()
        {
            string publicKeyToken = ResourceStringTable.GetString(21945);

            if (Environment.Version.Major >= 4)
            {
                StrongNameCheck.ClrHostVerifier.Verify(publicKeyToken);
            }
            else
            {
                VerifyLegacy(publicKeyToken);
            }
        }

        internal static void VerifyLegacy(string publicKeyToken)
        {
            Exception error = null;
            bool verified = false;

            try
            {
                if ((publicKeyToken != null) && (publicKeyToken.Length > 0))
                {
                    byte[] expected = Convert.FromBase64String(publicKeyToken);
                    if (expected != null)
                    {
                        byte[] actual = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                        for (int i = 0; i < expected.Length; i++)
                        {
                            if (expected[i] != actual[i])
                            {
                                throw new Exception(ResourceStringTable.GetString(21970));
                            }
                        }
                    }
                }

                bool wasVerified = false;
                string location = Assembly.GetExecutingAssembly().Location;
                if ((location == null) || (location.Length == 0))
                {
                    verified = true;
                }
                else
                {
                    bool result = StrongNameSignatureVerificationEx((location), true, ref wasVerified);

                    verified = wasVerified && result;

                    if (!verified)
                    {
                        throw new Exception(string.Format(ResourceStringTable.GetString(22011), wasVerified, result, location));
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }

            if (!verified)
            {
                string message = ResourceStringTable.GetString(22151) + Assembly.GetExecutingAssembly().GetName().Name + ResourceStringTable.GetString(22234);

                if (error != null)
                {
                    message += error.Message;
                }
                throw new Exception(message);
            }
        }

        private class ClrHostVerifier
        {
            [DllImport("mscoree.dll")]
            private static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);

            #region Local Variables

            private static Guid ClsidClrStrongName = new Guid(0xB79B0ACD, 0xF5CD, 0x409B, 0xB5, 0xA5, 0xA1, 0x62, 0x44, 0x61, 0x0B, 0x92);
            private static Guid IidClrStrongName = new Guid(0x9FD93CCF, 0x3280, 0x4391, 0xB3, 0xA9, 0x96, 0xE1, 0xCD, 0xE7, 0x7C, 0x8D);
            private static Guid ClsidClrMetaHost = new Guid(0x9280188D, 0x0E8E, 0x4867, 0xB3, 0x0C, 0x7F, 0xA8, 0x38, 0x84, 0xE8, 0xDE);

            private static Guid IidClrMetaHost = new Guid(0xD332DB9E, 0xB9B3, 0x4125, 0x82, 0x07, 0xA1, 0x48, 0x84, 0xF5, 0x32, 0x16);
            private static Guid IidClrRuntimeInfo = new Guid(0xBD39D1D2, 0xBA2F, 0x486A, 0x89, 0xB0, 0xB4, 0xB0, 0xCB, 0x46, 0x68, 0x91);

            #endregion

            #region Methods

            internal static void Verify(string publicKeyToken)
            {
                bool verified = false;
                Exception error = null;

                try
                {
                    if ((publicKeyToken != null) && (publicKeyToken.Length > 0))
                    {
                        byte[] expected = Convert.FromBase64String(publicKeyToken);
                        if (expected != null)
                        {
                            byte[] actual = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            for (int i = 0; i < expected.Length; i++)
                            {
                                if (expected[i] != actual[i])
                                {
                                    throw new Exception(ResourceStringTable.GetString(22341));
                                }
                            }
                        }
                    }

                    string location = Assembly.GetExecutingAssembly().Location;
                    if ((location == null) || (location.Length == 0))
                    {
                        verified = true;
                    }
                    else
                    {
                        verified = IsSignatureValid(location);

                        if (!verified)
                        {
                            throw new Exception(ResourceStringTable.GetString(22382));
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                if (!verified)
                {
                    string message = ResourceStringTable.GetString(22151) + Assembly.GetExecutingAssembly().GetName().Name + ResourceStringTable.GetString(22234);

                    if (error != null)
                    {
                        message += error.Message;
                    }
                    throw new Exception(message);
                }
            }

            #endregion

            #region Private functions

            static bool IsSignatureValid(string filePath)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;

                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    int hr = CLRCreateInstance(ref ClsidClrMetaHost, ref IidClrMetaHost, ref pointer);

                    if ((hr == 0) && (pointer != IntPtr.Zero))
                    {
                        metaHost = Marshal.GetObjectForIUnknown(pointer) as ICLRMetaHost;
                        Marshal.Release(pointer);

                        string version = ResourceStringTable.GetString(22439) +
                            Environment.Version.ToString().Substring(0,
                            Environment.Version.ToString().LastIndexOf('.'));
                        pointer = IntPtr.Zero;

                        hr = metaHost.GetRuntime(version, ref IidClrRuntimeInfo, out pointer);

                        if ((hr == 0) && (pointer != IntPtr.Zero))
                        {
                            runtimeInfo = Marshal.GetObjectForIUnknown(pointer) as ICLRRuntimeInfo;
                            Marshal.Release(pointer);

                            pointer = IntPtr.Zero;
                            hr = runtimeInfo.GetInterface(ref ClsidClrStrongName, ref IidClrStrongName, ref pointer);

                            if ((hr == 0) && (!pointer.Equals(IntPtr.Zero)))
                            {
                                strongName = Marshal.GetObjectForIUnknown(pointer) as ICLRStrongName;
                                Marshal.Release(pointer);

                                byte wasVerified = 0;
                                hr = strongName.StrongNameSignatureVerificationEx((filePath), 1, ref wasVerified);

                                return ((hr == 0) && (wasVerified != 0));
                            }
                        }
                    }
                }
                finally
                {
                    if (strongName != null)
                    {
                        Marshal.ReleaseComObject(strongName);
                        strongName = null;
                    }

                    if (runtimeInfo != null)
                    {
                        Marshal.ReleaseComObject(runtimeInfo);
                        runtimeInfo = null;
                    }

                    if (metaHost != null)
                    {
                        Marshal.ReleaseComObject(metaHost);
                        metaHost = null;
                    }
                }

                return false;
            }

            #endregion

            #region private interfaces

            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface ICLRMetaHost
            {
                [PreserveSig]
                int GetRuntime(string version, ref Guid riid, out IntPtr runtime);
                [PreserveSig]
                int GetVersionFromFile(string filePath, System.Text.StringBuilder buffer, ref uint bufferLength);
                [PreserveSig]
                int EnumerateInstalledRuntimes();
                [PreserveSig]
                int EnumerateLoadedRuntimes();
                [PreserveSig]
                int RequestRuntimeLoadedNotification();
                [PreserveSig]
                int QueryLegacyV2RuntimeBinding();
                [PreserveSig]
                int ExitProcess();
            }

            [ComImport]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRRuntimeInfo
            {
                [PreserveSig]
                int GetVersionString();
                [PreserveSig]
                int GetRuntimeDirectory();
                [PreserveSig]
                int IsLoaded();
                [PreserveSig]
                int LoadErrorString();
                [PreserveSig]
                int LoadLibrary();
                [PreserveSig]
                int GetProcAddress();
                [PreserveSig]
                int GetInterface(ref Guid clsid, ref Guid riid, ref IntPtr unknown);
                [PreserveSig]
                int IsLoadable();
                [PreserveSig]
                int SetDefaultStartupFlags();
                [PreserveSig]
                int GetDefaultStartupFlags();
                [PreserveSig]
                int BindAsLegacyV2Runtime();
                [PreserveSig]
                int IsStarted();
            }

            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            private interface ICLRStrongName
            {
                [PreserveSig]
                int GetHashFromAssemblyFile();
                [PreserveSig]
                int GetHashFromAssemblyFileW();
                [PreserveSig]
                int GetHashFromBlob();
                [PreserveSig]
                int GetHashFromFile();
                [PreserveSig]
                int GetHashFromFileW();
                [PreserveSig]
                int GetHashFromHandle();
                [PreserveSig]
                int StrongNameCompareAssemblies();
                [PreserveSig]
                int StrongNameFreeBuffer();
                [PreserveSig]
                int StrongNameGetBlob();
                [PreserveSig]
                int StrongNameGetBlobFromImage();
                [PreserveSig]
                int StrongNameGetPublicKey();
                [PreserveSig]
                int StrongNameHashSize();
                [PreserveSig]
                int StrongNameKeyDelete();
                [PreserveSig]
                int StrongNameKeyGen();
                [PreserveSig]
                int StrongNameKeyGenEx();
                [PreserveSig]
                int StrongNameKeyInstall();
                [PreserveSig]
                int StrongNameSignatureGeneration();
                [PreserveSig]
                int StrongNameSignatureGenerationEx();
                [PreserveSig]
                int StrongNameSignatureSize();
                [PreserveSig]
                int StrongNameSignatureVerification();
                [PreserveSig]
                int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);
                [PreserveSig]
                int StrongNameSignatureVerificationFromImage();
                [PreserveSig]
                int StrongNameTokenFromAssembly();
                [PreserveSig]
                int StrongNameTokenFromAssemblyEx();
                [PreserveSig]
                int StrongNameTokenFromPublicKey();
            }

            #endregion
        }

    }
}
