using System.Reflection;

[assembly: AssemblyVersion("2.3.5065")]
