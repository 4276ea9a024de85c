/*
 * Checks at run time that the executing assembly has the expected public key token and a valid
 * strong-name signature, and throws if either check fails. Validate reads the expected token from
 * StringTable and picks one of two paths by runtime major version. Runtimes before 4 call the
 * mscoree.dll export directly. Version 4 and later go through Net4Validator, which walks from the
 * CLR meta host to the runtime info to the strong-name COM interface. Both paths catch their own
 * failures, put them into a single exception message and rethrow.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Text;
using A;

namespace GALNENIA.Cells.Boxes
{
    internal class StrongNameValidator
    {
        /// <summary>
        /// fForceVerification asks for the check to run even where it might otherwise be skipped.
        /// pfWasVerified reports whether a check actually took place.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool
         StrongNameSignatureVerificationEx(
         [MarshalAs(UnmanagedType.LPWStr)] String wszFilePath,
         [MarshalAs(UnmanagedType.U1)] bool fForceVerification,
         [MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

        public StrongNameValidator() {}

        /// <summary>
        /// The expected token string comes from StringTable.Get(4119). This method returns normally
        /// only when the chosen validator raises nothing.
        /// </summary>
        internal static void Validate()
        {
            String publicKeystring = StringTable.Get(4119);
            // The 4.0 runtime reaches strong-name services through the hosting COM interfaces, so
            // it takes the Net4Validator path.
            if (Environment.Version.Major >= 4)
            {
                StrongNameValidator.Net4Validator.Validate(publicKeystring);
            }
            else
            {
               ValidateLegacy(publicKeystring);
            }
        }

        /// <summary>
        /// Sets ret to true only after the token check and the signature check both succeed. Any
        /// exception raised inside the try is kept in exception and added to the final message.
        /// </summary>
        internal static void ValidateLegacy(string publicKeyString)
        {
            Exception exception = null;
            bool ret = false;
            try
            {
            // A null or empty key string skips the token comparison entirely. Validation then
            // rests on the signature check alone.
            if (publicKeyString != null && publicKeyString.Length > 0)
            {
                byte[] retBytes = Convert.FromBase64String(publicKeyString);
                if (retBytes != null)
                {
                    byte[] thisDomainByte = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                    // Compares byte by byte over the length of the decoded key. The first mismatch
                    // throws, and the catch below turns that into a failure.
                    for (int i = 0; i < retBytes.Length; ++i)
                    {
                        if (retBytes[i] != thisDomainByte[i])
                        {
                            throw new Exception(StringTable.Get(4144));
                        }
                    }
                }
            }
            bool wasVerified = false;

                string path = Assembly.GetExecutingAssembly().Location;
                // An assembly with no file location has nothing to verify on disk, so it counts as
                // valid.
                if (path == null || path.Length == 0)
                {
                    ret = true;
                }
                else
                {
                    bool sVerified = StrongNameValidator.StrongNameSignatureVerificationEx(path, true, ref wasVerified);
                    // Passes only when the runtime actually ran the check and it succeeded. A
                    // skipped check counts as failure even if the call returned true.
                    ret = wasVerified ? sVerified : false;
                    if (!ret)
                    {
                        throw new Exception(string.Format(StringTable.Get(4185), wasVerified, sVerified, path));
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // The combined message is the name of the executing assembly between two StringTable
            // strings, plus the inner message when there is one.
            if (!ret)
            {
                String message = StringTable.Get(4325) + Assembly.GetExecutingAssembly().GetName().Name + StringTable.Get(4408);
                if (exception != null)
                    message += exception.Message;
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Verifies signatures on .NET 4 and later through the COM hosting interfaces declared
        /// below. StrongNameVerify does the COM work, and Validate adds the token check around it.
        /// </summary>
        private class Net4Validator
        {
            // Interface for net 4.0 runtime class interface 
            // ICLRRuntimeInfo
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface ICLRRuntimeInfo
            {
                /// <summary>
                /// COM calls go through vtable slots in declaration order, so every method must
                /// stay in its position. Only GetInterface is called, and only it has real
                /// parameters.
                /// </summary>
                [PreserveSig] Int32 GetVersionString();
                [PreserveSig] Int32 GetRuntimeDirectory();
                [PreserveSig] Int32 IsLoaded();
                [PreserveSig] Int32 LoadErrorString();
                [PreserveSig] Int32 LoadLibrary();
                [PreserveSig] Int32 GetProcAddress();
                [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
                Int32 GetInterface(ref Guid riid, ref Guid clsid, ref IntPtr ppv);
                [PreserveSig] Int32 IsLoadable();
                [PreserveSig] Int32 SetDefaultStartupFlags();
                [PreserveSig] Int32 GetDefaultStartupFlags();
                [PreserveSig] Int32 BindAsLegacyV2Runtime();
                [PreserveSig] Int32 IsStarted();
            }


            // Interface for net 4.0 runtime class interface 
            // ICLRMetaHost
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface ICLRMetaHost
            {
                /// <summary>
                /// GetRuntime turns a version string into an ICLRRuntimeInfo pointer. The other
                /// members only hold their vtable slots.
                /// </summary>
                [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
                Int32 GetRuntime([MarshalAs(UnmanagedType.LPWStr)] string pwzVersion, ref Guid riid, out IntPtr ppRuntime);
                [PreserveSig]
                Int32 GetVersionFromFile([MarshalAs(UnmanagedType.LPWStr)] string pwzVersion, [Optional] StringBuilder pwzBuffer, ref uint pcchBuffer);
                [PreserveSig] Int32 EnumerateInstalledRuntimes();
                [PreserveSig] Int32 EnumerateLoadedRuntimes();
                [PreserveSig] Int32 RequestRuntimeLoadedNotification();
                [PreserveSig] Int32 QueryLegacyV2RuntimeBinding();
                [PreserveSig] Int32 ExitProcess();
            }


            // Interface for net 4.0 runtime class interface 
            // ICLRStrongName
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            private interface ICLRStrongName
            {
                /// <summary>
                /// The order must match the native interface up to
                /// StrongNameSignatureVerificationEx, the only member called here.
                /// </summary>
                [PreserveSig] Int32 GetHashFromAssemblyFile();
                [PreserveSig] Int32 GetHashFromAssemblyFileW();
                [PreserveSig] Int32 GetHashFromBlob();
                [PreserveSig] Int32 GetHashFromFile();
                [PreserveSig] Int32 GetHashFromFileW();
                [PreserveSig] Int32 GetHashFromHandle();
                [PreserveSig] Int32 StrongNameCompareAssemblies();
                [PreserveSig] Int32 StrongNameFreeBuffer();
                [PreserveSig] Int32 StrongNameGetBlob();
                [PreserveSig] Int32 StrongNameGetBlobFromImage();
                [PreserveSig] Int32 StrongNameGetPublicKey();
                [PreserveSig] Int32 StrongNameHashSize();
                [PreserveSig] Int32 StrongNameKeyDelete();
                [PreserveSig] Int32 StrongNameKeyGen();
                [PreserveSig] Int32 StrongNameKeyGenEx();
                [PreserveSig] Int32 StrongNameKeyInstall();
                [PreserveSig] Int32 StrongNameSignatureGeneration();
                [PreserveSig] Int32 StrongNameSignatureGenerationEx();
                [PreserveSig] Int32 StrongNameSignatureSize();
                [PreserveSig] Int32 StrongNameSignatureVerification();
                [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
                Int32 StrongNameSignatureVerificationEx([MarshalAs(UnmanagedType.LPWStr)] string pwzFilePath,
                            byte fForceVerification,
                            out byte pfWasVerified);
                [PreserveSig] Int32 StrongNameSignatureVerificationFromImage();
                [PreserveSig] Int32 StrongNameTokenFromAssembly();
                [PreserveSig] Int32 StrongNameTokenFromAssemblyEx();
                [PreserveSig] Int32 StrongNameTokenFromPublicKey();
            }


            /// <summary>
            /// Class and interface identifiers passed by ref to CLRCreateInstance, GetRuntime and
            /// GetInterface.
            /// </summary>
            private static Guid CLSID_CLRStrongName = new Guid(0xb79b0acd, 0xf5cd, 0x409b, 0xb5, 0xa5, 0xa1, 0x62, 0x44, 0x61, 0x0b, 0x92);
            private static Guid CLSID_CLRMetaHost = new Guid(0x9280188d, 0xe8e, 0x4867, 0xb3, 0xc, 0x7f, 0xa8, 0x38, 0x84, 0xe8, 0xde);
            private static Guid IID_ICLRMetaHost = new Guid(0xD332DB9E, 0xB9B3, 0x4125, 0x82, 0x07, 0xA1, 0x48, 0x84, 0xF5, 0x32, 0x16);
            private static Guid IID_ICLRStrongName = new Guid(0x9fd93ccf, 0x3280, 0x4391, 0xb3, 0xa9, 0x96, 0xe1, 0xcd, 0xe7, 0x7c, 0x8d);
            private static Guid IID_ICLRRuntimeInfo = new Guid(0xbd39d1d2, 0xba2f, 0x486a, 0x89, 0xb0, 0xb4, 0xb0, 0xcb, 0x46, 0x68, 0x91);


            //Metahost function
            [DllImport("mscoree.dll")]
            private static extern int CLRCreateInstance(
                ref Guid clsid,
                ref Guid riid,
                ref IntPtr ppInterface);




            /// <summary>
            /// Works like ValidateLegacy, but the signature check goes through StrongNameVerify. A
            /// false result there throws, so it becomes a failure carrying an inner message.
            /// </summary>
            internal static void Validate(string publicKeyString)
            {
                bool ret = false;
                Exception exception = null;

                try
                {
                    if (publicKeyString != null && publicKeyString.Length > 0)
                    {
                        byte[] retBytes = Convert.FromBase64String(publicKeyString);
                        if (retBytes != null)
                        {
                            byte[] thisDomainByte = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            for (int i = 0; i < retBytes.Length; ++i)
                            {
                                if (retBytes[i] != thisDomainByte[i])
                                {
                                    throw new Exception(StringTable.Get(4515));
                                }
                            }
                        }
                    }
                    String path = Assembly.GetExecutingAssembly().Location;
                    if (path == null || path.Length == 0)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = StrongNameVerify(path);
                        if (!ret)
                        {
                            throw new Exception(StringTable.Get(4556));
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                if (!ret)
                {
                    String message = StringTable.Get(4325) + Assembly.GetExecutingAssembly().GetName().Name + StringTable.Get(4408);
                    if (exception != null)
                        message += exception.Message;
                    throw new Exception(message);
                }
            }
            /// <summary>
            /// Returns true only when every COM step returns 0 with a non-null pointer and the
            /// verification call reports success. Any step that fails drops through to return
            /// false.
            /// </summary>
            private static Boolean StrongNameVerify(String path)
            {
                ICLRMetaHost clrv2 = null;
                ICLRRuntimeInfo info = null;
                ICLRStrongName sn = null;

                try
                {
                    IntPtr metaHost = IntPtr.Zero;
                    //Get metaHost instance
                    int returnV2 = CLRCreateInstance(ref CLSID_CLRMetaHost, ref IID_ICLRMetaHost, ref metaHost);
                    // A nonzero HRESULT or a null pointer skips every later step.
                    if ((returnV2 == 0) && (metaHost != IntPtr.Zero))
                    {
                        clrv2 = Marshal.GetObjectForIUnknown(metaHost) as ICLRMetaHost;
                        // The runtime callable wrapper now holds the object, so the raw pointer's
                        // own reference is released here.
                        Marshal.Release(metaHost);

                        //Get runtimeInfo instance for .net runtime
                        String version = Environment.Version.ToString();
                        // Environment.Version gives four parts. For example, "4.0.30319.42000" is
                        // cut at its last dot to "4.0.30319", then StringTable.Get(4613) is put in
                        // front.
                        version = StringTable.Get(4613) + version.Substring(0, version.LastIndexOf('.'));
                        metaHost = IntPtr.Zero;
                        returnV2 = clrv2.GetRuntime(version, ref IID_ICLRRuntimeInfo, out metaHost);
                        if ((returnV2 == 0) && (metaHost != IntPtr.Zero))
                        {
                            info = Marshal.GetObjectForIUnknown(metaHost) as ICLRRuntimeInfo;
                            Marshal.Release(metaHost);

                            // The pointer is reset so that a null result from GetInterface can be
                            // detected.
                            metaHost = IntPtr.Zero;
                            //Get StrongName instance
                            returnV2 = info.GetInterface(ref CLSID_CLRStrongName, ref IID_ICLRStrongName, ref metaHost);

                            if ((returnV2 == 0) && (metaHost != IntPtr.Zero))
                            {
                                sn = Marshal.GetObjectForIUnknown(metaHost) as ICLRStrongName;
                                Marshal.Release(metaHost);

                                byte bResult = 0x0;
                                // Passing 1 forces verification. bResult turns nonzero only when a
                                // verification was actually performed.
                                returnV2 = sn.StrongNameSignatureVerificationEx(path, 1, out bResult);
                                // Both a success HRESULT and a positive result are needed. The
                                // finally block still runs after this return.
                                return (returnV2 == 0 && bResult != 0x0);
                            }

                        }
                    }

                }
                finally
                {
                    // Wrappers are released from the last acquired to the first, and only the ones
                    // that were created.
                    if (sn != null)
                    {
                        Marshal.ReleaseComObject(sn);
                        sn = null;
                    }
                    if (info != null)
                    {
                        Marshal.ReleaseComObject(info);
                        info = null;
                    }
                    if (clrv2 != null)
                    {
                        Marshal.ReleaseComObject(clrv2);
                        clrv2 = null;
                    }
                }
                // Reached when any COM step returned a failure HRESULT or a null interface
                // pointer.
                return false;
            }

        }

    }

}
