using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CydaRo.Client;

[assembly: AssemblyProduct("CydaRo")]
[assembly: AssemblyCopyright("Copyright © 2006-2016 Bluefield Media")]
[assembly: AssemblyTrademark("CydaRo")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("2.3.5065")]
[assembly: AssemblyInfo("1BA7B508-7B5D-4560-8280-D00B0C927158")]
[assembly: Guid("1BA7B508-7B5D-4560-8280-D00B0C927158")]
