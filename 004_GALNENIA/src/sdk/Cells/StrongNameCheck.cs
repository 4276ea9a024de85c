/*
 * Checks at run time that the executing assembly carries an expected public key token and a valid
 * strong-name signature, and throws an exception if either check fails. Verify chooses the path by
 * runtime major version: version 4 or later goes through RuntimeStrongName, which reaches the
 * strong-name API through the CLR hosting COM interfaces; earlier runtimes call the mscoree export
 * directly in VerifyLegacy. Both paths compare the token bytes first and then verify the signature
 * of the file on disk. Any failure is collected into one exception whose message contains the
 * assembly name and the inner error text. An assembly with no file location is treated as
 * verified.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
namespace A{
internal class StrongNameCheck
{
        /// <summary>
        /// The flat mscoree export is declared with one-byte booleans (U1) because its native flag
        /// parameters are single-byte BOOLEAN values rather than four-byte BOOL.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        public StrongNameCheck()
        {
        }

        internal static void Verify()
        {
            // The expected token is a base64 string that the token comparison decodes with
            // Convert.FromBase64String.
            string publicKeyToken = NQ.A(7933);

            // From runtime 4 onward the hosting interfaces are the supported way to reach the
            // strong-name functions, so only older runtimes use the flat export.
            if (System.Environment.Version.Major >= 4)
            {
                RuntimeStrongName.Verify(publicKeyToken);
            }
            else
            {
                VerifyLegacy(publicKeyToken);
            }
        }

        /// <summary>
        /// Works like RuntimeStrongName.Verify but calls the mscoree export directly. Every
        /// failure, whether thrown or reported, leaves verified false and ends in the single
        /// exception thrown at the end.
        /// </summary>
        internal static void VerifyLegacy(string expectedToken)
        {
            Exception error = null;
            bool verified = false;

            try
            {
                // A null or empty expected token skips the token comparison, and only the
                // signature check runs.
                if (expectedToken != null && expectedToken.Length > 0)
                {
                    byte[] expected = Convert.FromBase64String(expectedToken);
                    if (expected != null)
                    {
                        byte[] actual = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                        // Each decoded expected byte is compared with the byte at the same index
                        // of the assembly's own token. If the assembly has a shorter or missing
                        // token, the indexing throws, and the catch below records that as a
                        // failure.
                        for (int i = 0; i < expected.Length; ++i)
                        {
                            if (expected[i] != actual[i])
                                throw new Exception(NQ.A(7958));
                        }
                    }
                }

                bool wasVerified = false;
                string path = Assembly.GetExecutingAssembly().Location;
                // Location is empty for an assembly loaded from a byte array, so there is no file
                // to check and the signature step is treated as passed.
                if (path == null || path.Length == 0)
                    verified = true;
                else
                {
                    bool result = StrongNameSignatureVerificationEx(path, true, ref wasVerified);
                    // Success requires that the call returned true and also reported that
                    // verification actually took place. A true result with wasVerified false still
                    // counts as a failure.
                    verified = wasVerified ? result : false;
                    if (!verified)
                        throw new Exception(string.Format(NQ.A(7999), wasVerified, result, path));
                }
            }
            catch (Exception exception)
            {
                // The exception is kept rather than rethrown so that its message can be added to
                // the combined failure message below.
                error = exception;
            }

            // Any exit from the try with verified still false lands here, including a
            // FormatException from a malformed base64 token.
            if (!verified)
            {
                string message = NQ.A(8139) + Assembly.GetExecutingAssembly().GetName().Name + NQ.A(8222);
                if (error != null)
                    message += error.Message;
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Reaches ICLRStrongName through CLRCreateInstance, ICLRMetaHost and ICLRRuntimeInfo, in
        /// that order, because each interface is obtained from the one before it.
        /// </summary>
        private class RuntimeStrongName
        {
            [DllImport("mscoree.dll")]
            private static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);

            private static Guid CLSID_CLRStrongName = new Guid(0xB79B0ACD, 0xF5CD, 0x409B, 0xB5, 0xA5, 0xA1, 0x62, 0x44, 0x61, 0x0B, 0x92);
            /// <summary>
            /// Each IID here matches the Guid attribute of the interface with the same name below,
            /// so the casts after GetObjectForIUnknown resolve to those declarations.
            /// </summary>
            private static Guid IID_ICLRStrongName = new Guid(0x9FD93CCF, 0x3280, 0x4391, 0xB3, 0xA9, 0x96, 0xE1, 0xCD, 0xE7, 0x7C, 0x8D);
            private static Guid CLSID_CLRMetaHost = new Guid(0x9280188D, 0x0E8E, 0x4867, 0xB3, 0x0C, 0x7F, 0xA8, 0x38, 0x84, 0xE8, 0xDE);
            private static Guid IID_ICLRMetaHost = new Guid(0xD332DB9E, 0xB9B3, 0x4125, 0x82, 0x07, 0xA1, 0x48, 0x84, 0xF5, 0x32, 0x16);
            private static Guid IID_ICLRRuntimeInfo = new Guid(0xBD39D1D2, 0xBA2F, 0x486A, 0x89, 0xB0, 0xB4, 0xB0, 0xCB, 0x46, 0x68, 0x91);

            /// <summary>
            /// For these IUnknown-based interfaces COM binds methods by declaration order, so every
            /// slot before a used method must be declared. Methods without parameters only fill
            /// their slots and must not be called.
            /// </summary>
            [ComImport, Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRMetaHost
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntime(string version, ref Guid riid, out IntPtr runtime);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);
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

            [ComImport, Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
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
                int GetInterface(ref Guid clsid, ref Guid riid, ref IntPtr result);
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
            /// The numbered comments give slot positions. StrongNameSignatureVerificationEx has to
            /// stay 21st or the call would reach a different native function.
            /// </summary>
            [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRStrongName
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromAssemblyFile(); // 1
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromAssemblyFileW(); // 2
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromBlob(); // 3
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromFile(); // 4
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromFileW(); // 5
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromHandle(); // 6
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameCompareAssemblies(); // 7
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameFreeBuffer(); // 8
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetBlob(); // 9
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetBlobFromImage(); // 10
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetPublicKey(); // 11
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameHashSize(); // 12
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyDelete(); // 13
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyGen(); // 14
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyGenEx(); // 15
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyInstall(); // 16
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureGeneration(); // 17
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureGenerationEx(); // 18
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureSize(); // 19
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerification(); // 20
                /// <summary>
                /// Byte parameters carry the native one-byte BOOLEAN values; 1 means true.
                /// </summary>
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified); // 21
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerificationFromImage(); // 22
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromAssembly(); // 23
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromAssemblyEx(); // 24
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromPublicKey(); // 25
            }

            /// <summary>
            /// Performs the same token comparison and empty-location handling as VerifyLegacy, but
            /// gets the signature result from StrongNameSignatureVerification below, which returns
            /// false instead of throwing on most COM failures.
            /// </summary>
            internal static void Verify(string expectedToken)
            {
                bool verified = false;
                Exception error = null;

                try
                {
                    if (expectedToken != null && expectedToken.Length > 0)
                    {
                        byte[] expected = Convert.FromBase64String(expectedToken);
                        if (expected != null)
                        {
                            byte[] actual = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            for (int i = 0; i < expected.Length; ++i)
                            {
                                // A shorter or null actual token makes this indexing throw, and
                                // the catch turns that into a verification failure.
                                if (expected[i] != actual[i])
                                    throw new Exception(NQ.A(8329));
                            }
                        }
                    }

                    string path = Assembly.GetExecutingAssembly().Location;
                    if (path == null || path.Length == 0)
                        verified = true;
                    else
                    {
                        verified = StrongNameSignatureVerification(path);
                        if (!verified)
                            throw new Exception(NQ.A(8370));
                    }
                }
                catch (Exception exception)
                {
                    error = exception;
                }

                if (!verified)
                {
                    string message = NQ.A(8139) + Assembly.GetExecutingAssembly().GetName().Name + NQ.A(8222);
                    if (error != null)
                        message += error.Message;
                    throw new Exception(message);
                }
            }

            /// <summary>
            /// Returns true only when every COM step succeeds and the runtime reports that it
            /// actually verified the file. Any non-zero HRESULT or null interface pointer returns
            /// false early, and the finally block releases whatever was obtained up to that point.
            /// </summary>
            private static bool StrongNameSignatureVerification(string filePath)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;
                try
                {
                    //
                    // Get ICLRMetaHost interface
                    //
                    IntPtr interfacePtr = IntPtr.Zero;
                    int ans = CLRCreateInstance(ref CLSID_CLRMetaHost, ref IID_ICLRMetaHost, ref interfacePtr);
                    if (ans != 0 || interfacePtr == IntPtr.Zero)
                    {
                        return false;
                    }

                    // Cast to ICLRMetaHost
                    metaHost = Marshal.GetObjectForIUnknown(interfacePtr) as ICLRMetaHost;
                    // GetObjectForIUnknown gives the wrapper its own reference, so the raw pointer
                    // returned by CLRCreateInstance is released here to keep the count balanced.
                    Marshal.Release(interfacePtr);

                    //
                    // Get the interface corresponding to the current version of the Runtime
                    //
                    string runtimeVersion = Environment.Version.ToString();
                    // The last version component is dropped before the fixed prefix is added. For
                    // example, 4.0.30319.42000 becomes 4.0.30319.
                    runtimeVersion = NQ.A(8427) + runtimeVersion.Substring(0, runtimeVersion.LastIndexOf('.'));
                    interfacePtr = IntPtr.Zero;
                    ans = metaHost.GetRuntime(runtimeVersion, ref IID_ICLRRuntimeInfo, out interfacePtr);
                    if (ans != 0 || interfacePtr == IntPtr.Zero)
                    {
                        return false;
                    }

                    runtimeInfo = Marshal.GetObjectForIUnknown(interfacePtr) as ICLRRuntimeInfo;
                    // As with the meta host, the out pointer's own reference is released once the
                    // wrapper holds one.
                    Marshal.Release(interfacePtr);

                    //
                    // Get ICLRStrongName interface
                    //
                    interfacePtr = IntPtr.Zero;
                    ans = runtimeInfo.GetInterface(ref CLSID_CLRStrongName, ref IID_ICLRStrongName, ref interfacePtr);
                    if (ans != 0 || interfacePtr == IntPtr.Zero)
                    {
                        return false;
                    }

                    // Cast to ICLRStrongName
                    strongName = Marshal.GetObjectForIUnknown(interfacePtr) as ICLRStrongName;
                    Marshal.Release(interfacePtr);

                    byte bWasVerified = 0;
                    // Passing 1 forces verification. The file counts as verified only if the call
                    // returns S_OK and sets the was-verified byte to nonzero.
                    ans = strongName.StrongNameSignatureVerificationEx(filePath, 1, ref bWasVerified);
                    return ans == 0 && bWasVerified != 0;
                }
                finally
                {
                    // The wrappers are released in the reverse order of acquisition. A null check
                    // skips any wrapper that an early return never created.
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
            }
        }
    }
}
