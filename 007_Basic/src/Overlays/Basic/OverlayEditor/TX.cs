using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Text;
using CydaRo.SDK;

namespace A
{
    internal class TX
    {
		[DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
		internal static extern bool StrongNameSignatureVerificationEx(string wszFilePath, 
			[In, MarshalAs(UnmanagedType.U1)] bool fForceVerification, 
			[In, Out, MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

        internal static void __EncryptInit()
        {
            String sPublicKeyToken = PSSDK.UIBuilderPkt;

            if (System.Environment.Version.Major >= 4)
            {
                StrongNameVerifier.Verify(sPublicKeyToken);                
            }
            else
                XInit(sPublicKeyToken);
        }
    
        internal static void XInit(String sPublicKeyToken)
        {
            Exception exceptionThrown = null;
            bool bValidAssembly = false;

            try
            {
                if (!string.IsNullOrEmpty(sPublicKeyToken))
                {
                    byte[] bytePublicKeyToken = System.Convert.FromBase64String(sPublicKeyToken);

                    if (bytePublicKeyToken != null)
                    {
                        byte[] bytePublicKeyToken2 = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

                        for (int i = 0; i < bytePublicKeyToken.Length; i++)
                        {
                            if (bytePublicKeyToken[i] != bytePublicKeyToken2[i])
                                throw new Exception(PSString.FactoryPacket);
                        }
                    }
                }

                bool bWasVerified = false;
                String assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                if (assemblyLocation == null || assemblyLocation.Length == 0)
                {
                    bValidAssembly = true;
                }
                else
                {
                    bool verified = StrongNameSignatureVerificationEx(assemblyLocation, true, ref bWasVerified);
                    bValidAssembly = bWasVerified && verified;
                    if (bValidAssembly == false)
                    {
                        throw new Exception(string.Format(PSString.VerificationFailedFormat, bWasVerified, verified, assemblyLocation));
                    }
                }

            }
            catch (Exception e)
            {
                exceptionThrown = e;
            }
            if (bValidAssembly == false)
            {
                string text = PSString.AssemblyPacket + Assembly.GetExecutingAssembly().GetName().Name + PSString.AuxAccessFailed;

                if (exceptionThrown != null)
                    text += exceptionThrown.Message;

                throw new Exception(text);
            }


        }

        /// <summary>
        /// Verifies the strong name signature through the CLR hosting interfaces of the running runtime.
        /// </summary>
        private class StrongNameVerifier
        {
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);

            private static Guid CLSID_CLRStrongName = new Guid("B79B0ACD-F5CD-409b-B5A5-A16244610B92");
            private static Guid IID_ICLRStrongName = new Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D");
            private static Guid CLSID_CLRMetaHost = new Guid("9280188D-0E8E-4867-B30C-7FA83884E8DE");
            private static Guid IID_ICLRMetaHost = new Guid("D332DB9E-B9B3-4125-8207-A14884F53216");
            private static Guid IID_ICLRRuntimeInfo = new Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891");

            internal static void Verify(String sPublicKeyToken)
            {
                bool bValidAssembly = false;
                Exception exceptionThrown = null;

                try
                {
                    if (!string.IsNullOrEmpty(sPublicKeyToken))
                    {
                        byte[] bytePublicKeyToken = System.Convert.FromBase64String(sPublicKeyToken);

                        if (bytePublicKeyToken != null)
                        {
                            byte[] bytePublicKeyToken2 = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

                            for (int i = 0; i < bytePublicKeyToken.Length; i++)
                            {
                                if (bytePublicKeyToken[i] != bytePublicKeyToken2[i])
                                    throw new Exception(ResourceStrings.Get(2633));
                            }
                        }
                    }

                    String assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    if (assemblyLocation == null || assemblyLocation.Length == 0)
                    {
                        bValidAssembly = true;
                    }
                    else
                    {
                        bValidAssembly = IsSignatureValid(assemblyLocation);
                        if (bValidAssembly == false)
                        {
                            throw new Exception(ResourceStrings.Get(2674));
                        }
                    }
                }
                catch (Exception e)
                {
                    exceptionThrown = e;
                }
                if (bValidAssembly == false)
                {
                    string text = PSString.AssemblyPacket + Assembly.GetExecutingAssembly().GetName().Name + PSString.AuxAccessFailed;

                    if (exceptionThrown != null)
                        text += exceptionThrown.Message;

                    throw new Exception(text);
                }
            }

            private static bool IsSignatureValid(String assemblyLocation)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;

                try
                {
                    IntPtr pInterface = IntPtr.Zero;
                    int hr = CLRCreateInstance(ref CLSID_CLRMetaHost, ref IID_ICLRMetaHost, ref pInterface);
                    if (hr == 0 && pInterface != IntPtr.Zero)
                    {
                        metaHost = Marshal.GetObjectForIUnknown(pInterface) as ICLRMetaHost;
                        Marshal.Release(pInterface);

                        String version = System.Environment.Version.ToString();
                        version = ResourceStrings.Get(2731) + version.Substring(0, version.LastIndexOf('.'));

                        pInterface = IntPtr.Zero;
                        hr = metaHost.GetRuntime(version, ref IID_ICLRRuntimeInfo, out pInterface);
                        if (hr == 0 && pInterface != IntPtr.Zero)
                        {
                            runtimeInfo = Marshal.GetObjectForIUnknown(pInterface) as ICLRRuntimeInfo;
                            Marshal.Release(pInterface);

                            pInterface = IntPtr.Zero;
                            hr = runtimeInfo.GetInterface(ref CLSID_CLRStrongName, ref IID_ICLRStrongName, ref pInterface);
                            if (hr == 0 && pInterface != IntPtr.Zero)
                            {
                                strongName = Marshal.GetObjectForIUnknown(pInterface) as ICLRStrongName;
                                Marshal.Release(pInterface);

                                byte wasVerified = 0;
                                hr = strongName.StrongNameSignatureVerificationEx(assemblyLocation, 1, ref wasVerified);
                                return hr == 0 && wasVerified != 0;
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

            [ComImport]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRRuntimeInfo
            {
                [PreserveSig] int GetVersionString();
                [PreserveSig] int GetRuntimeDirectory();
                [PreserveSig] int IsLoaded();
                [PreserveSig] int LoadErrorString();
                [PreserveSig] int LoadLibrary();
                [PreserveSig] int GetProcAddress();
                [PreserveSig] int GetInterface(ref Guid rclsid, ref Guid riid, ref IntPtr ppUnk);
                [PreserveSig] int IsLoadable();
                [PreserveSig] int SetDefaultStartupFlags();
                [PreserveSig] int GetDefaultStartupFlags();
                [PreserveSig] int BindAsLegacyV2Runtime();
                [PreserveSig] int IsStarted();
            }

            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface ICLRMetaHost
            {
                [PreserveSig] int GetRuntime(string pwzVersion, ref Guid riid, out IntPtr ppRuntime);
                [PreserveSig] int GetVersionFromFile(string pwzFilePath, StringBuilder pwzBuffer, ref uint pcchBuffer);
                [PreserveSig] int EnumerateInstalledRuntimes();
                [PreserveSig] int EnumerateLoadedRuntimes();
                [PreserveSig] int RequestRuntimeLoadedNotification();
                [PreserveSig] int QueryLegacyV2RuntimeBinding();
                [PreserveSig] int ExitProcess();
            }

            [ComImport]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRStrongName
            {
                [PreserveSig] int GetHashFromAssemblyFile();
                [PreserveSig] int GetHashFromAssemblyFileW();
                [PreserveSig] int GetHashFromBlob();
                [PreserveSig] int GetHashFromFile();
                [PreserveSig] int GetHashFromFileW();
                [PreserveSig] int GetHashFromHandle();
                [PreserveSig] int StrongNameCompareAssemblies();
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
                [PreserveSig] int StrongNameSignatureVerificationEx(string wszFilePath, byte fForceVerification, ref byte pfWasVerified);
                [PreserveSig] int StrongNameSignatureVerificationFromImage();
                [PreserveSig] int StrongNameTokenFromAssembly();
                [PreserveSig] int StrongNameTokenFromAssemblyEx();
                [PreserveSig] int StrongNameTokenFromPublicKey();
            }
        }
    }
}
