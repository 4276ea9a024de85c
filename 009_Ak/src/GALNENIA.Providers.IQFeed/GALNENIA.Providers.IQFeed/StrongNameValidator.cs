namespace A
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    internal class StrongNameValidator
    {
        [System.Runtime.InteropServices.DllImport("mscoree.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint="StrongNameSignatureVerificationEx")]
        internal static extern bool StrongNameSignatureVerificationEx(string filePath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool forceVerification, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] ref bool wasVerified);

        internal static void Verify()
        {
            string publicKeyToken = DBB.A(0xD03);
            if (System.Environment.Version.Major >= 4)
            {
                ClrStrongNameValidator.Validate(publicKeyToken);
            }
            else
            {
                ValidateLegacy(publicKeyToken);
            }
        }

        internal static void ValidateLegacy(string publicKeyToken)
        {
            Exception exception = null;
            bool verified = false;
            try
            {
                if ((publicKeyToken != null) && (publicKeyToken.Length > 0))
                {
                    var data = Convert.FromBase64String(publicKeyToken);
                    if (data != null)
                    {
                        var assemblyPubKeyToken = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                        for (int i = 0; i < data.Length; i++)
                        {
                            if (data[i] != assemblyPubKeyToken[i])
                            {
                                throw new Exception(DBB.A(0xD1C));
                            }
                        }
                    }
                }
                bool pfWasVerified = false;
                string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                if ((location == null) || (location.Length == 0))
                {
                    verified = true;
                }
                else
                {
                    bool signatureValid = StrongNameSignatureVerificationEx(location, true, ref pfWasVerified);
                    verified = pfWasVerified && signatureValid;
                    if (!verified)
                    {
                        throw new Exception(string.Format(DBB.A(0xD45), pfWasVerified, signatureValid, location));
                    }
                }
            }
            catch (Exception caught)
            {
                exception = caught;
            }
            if (!verified)
            {
                string message = DBB.A(0xDD1) + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + DBB.A(0xE24);
                if (exception != null)
                {
                    message = message + exception.Message;
                }
                throw new Exception(message);
            }
        }

        private class ClrStrongNameValidator
        {
            [System.Runtime.InteropServices.DllImport("mscoree.dll", EntryPoint="CLRCreateInstance")]
            private static extern int CLRCreateInstance(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            private static Guid ClsidStrongName = new Guid(3080391373u, 62925, 16539, 0xb5, 0xa5, 0xa1, 0x62, 0x44, 0x61, 0x0b, 0x92);
            private static Guid IidStrongName = new Guid(2681814223u, 12928, 17297, 0xb3, 0xa9, 0x96, 0xe1, 0xcd, 0xe7, 0x7c, 0x8d);
            private static Guid ClsidMetaHost = new Guid(2457868429u, 3726, 18535, 0xb3, 0x0c, 0x7f, 0xa8, 0x38, 0x84, 0xe8, 0xde);
            private static Guid IidMetaHost = new Guid(3543325598u, 47539, 16677, 0x82, 0x07, 0xa1, 0x48, 0x84, 0xf5, 0x32, 0x16);
            private static Guid IidRuntimeInfo = new Guid(3174683090u, 47663, 18538, 0x89, 0xb0, 0xb4, 0xb0, 0xcb, 0x46, 0x68, 0x91);

            internal static void Validate(string publicKeyToken)
            {
                bool verified = false;
                Exception exception = null;
                try
                {
                    if ((publicKeyToken != null) && (publicKeyToken.Length > 0))
                    {
                        byte[] data = Convert.FromBase64String(publicKeyToken);
                        if (data != null)
                        {
                            byte[] assemblyPubKeyToken = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            for (int i = 0; i < data.Length; i++)
                            {
                                if (data[i] != assemblyPubKeyToken[i])
                                {
                                    throw new Exception(DBB.A(0xE8F));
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
                        verified = VerifySignature(location);
                        if (!verified)
                        {
                            throw new Exception(DBB.A(0xEB8));
                        }
                    }
                }
                catch (Exception caught)
                {
                    exception = caught;
                }
                if (!verified)
                {
                    string message = DBB.A(0xDD1) + Assembly.GetExecutingAssembly().GetName().Name + DBB.A(0xE24);
                    if (exception != null)
                    {
                        message = message + exception.Message;
                    }
                    throw new Exception(message);
                }
            }

            private static bool VerifySignature(string path)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;
                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    int result = CLRCreateInstance(ref ClsidMetaHost, ref IidMetaHost, ref pointer);
                    if ((result == 0) && (pointer != IntPtr.Zero))
                    {
                        metaHost = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ICLRMetaHost;
                        System.Runtime.InteropServices.Marshal.Release(pointer);
                        string version = Environment.Version.ToString();
                        version = DBB.A(0xEF1) + version.Substring(0, version.LastIndexOf('.'));
                        pointer = IntPtr.Zero;
                        result = metaHost.GetRuntime(version, ref IidRuntimeInfo, out pointer);
                        if ((result == 0) && (pointer != IntPtr.Zero))
                        {
                            runtimeInfo = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ICLRRuntimeInfo;
                            System.Runtime.InteropServices.Marshal.Release(pointer);
                            pointer = IntPtr.Zero;
                            result = runtimeInfo.GetInterface(ref ClsidStrongName, ref IidStrongName, ref pointer);
                            if ((result == 0) && (pointer != IntPtr.Zero))
                            {
                                strongName = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ICLRStrongName;
                                System.Runtime.InteropServices.Marshal.Release(pointer);
                                byte wasVerified = 0;
                                result = strongName.StrongNameSignatureVerificationEx(path, 1, ref wasVerified);
                                return (result == 0) && (wasVerified != 0);
                            }
                        }
                    }
                }
                finally
                {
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
                return false;
            }

            [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface ICLRRuntimeInfo
            {
                [PreserveSig] int GetVersionString();
                [PreserveSig] int GetRuntimeDirectory();
                [PreserveSig] int IsLoaded();
                [PreserveSig] int LoadErrorString();
                [PreserveSig] int LoadLibrary();
                [PreserveSig] int GetProcAddress();
                [PreserveSig] int GetInterface(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
                [PreserveSig] int IsLoadable();
                [PreserveSig] int SetDefaultStartupFlags();
                [PreserveSig] int GetDefaultStartupFlags();
                [PreserveSig] int BindAsLegacyV2Runtime();
                [PreserveSig] int IsStarted();
            }

            [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRMetaHost
            {
                [PreserveSig] int GetRuntime(string version, ref Guid interfaceId, out IntPtr runtime);
                [PreserveSig] int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);
                [PreserveSig] int EnumerateInstalledRuntimes();
                [PreserveSig] int EnumerateLoadedRuntimes();
                [PreserveSig] int RequestRuntimeLoadedNotification();
                [PreserveSig] int QueryLegacyV2RuntimeBinding();
                [PreserveSig] int ExitProcess();
            }

            [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRStrongName
            {
                [PreserveSig] int GetHashFromAssemblyFile();
                [PreserveSig] int GetHashFromAssemblyFileW();
                [PreserveSig] int GetHashFromBlob();
                [PreserveSig] int GetHashFromFile();
                [PreserveSig] int GetHashFromFileW();
                [PreserveSig] int GetHashFromHandle();
                [PreserveSig] int StrongNameCompressPublicKey();
                [PreserveSig] int StrongNameFreeBuffer();
                [PreserveSig] int StrongNameGetBlob();
                [PreserveSig] int StrongNameGetBlobFromImage();
                [PreserveSig] int StrongNameGetPublicKey();
                [PreserveSig] int StrongNameHashSize();
                [PreserveSig] int StrongNameKeyDelete();
                [PreserveSig] int StrongNameKeyGen();
                [PreserveSig] int StrongNameKeyGenEx();
                [PreserveSig] int StrongNameKeyInstall();
                [PreserveSig] int StrongNameSignatureGeneration();
                [PreserveSig] int StrongNameSignatureGenerationEx();
                [PreserveSig] int StrongNameSignatureSize();
                [PreserveSig] int StrongNameSignatureVerification();
                [PreserveSig] int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);
                [PreserveSig] int StrongNameSignatureVerificationFromImage();
                [PreserveSig] int StrongNameTokenFromAssembly();
                [PreserveSig] int StrongNameTokenFromAssemblyEx();
                [PreserveSig] int StrongNameTokenFromPublicKey();
            }
        }
    }
}
