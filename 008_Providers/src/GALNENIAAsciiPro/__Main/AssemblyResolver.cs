using System;
using System.IO;
using System.Reflection;

namespace A
{
  /// <summary>
  /// Loads an assembly and its resources from the data embedded in this
  /// assembly.
  /// </summary>
  internal class AssemblyResolver
  {
    #region == VARIABLES ==================================================

    private static readonly Assembly c_assm;

    #endregion

    static AssemblyResolver()
    {
      // Both handlers are registered before Assembly.Load. The embedded name cannot be found by
      // normal probing, so that load goes through ResolveAssembly.
      AppDomain.CurrentDomain.ResourceResolve += ResolveResource;
      AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
      Assembly assm = Assembly.GetExecutingAssembly();
      string sResource = GetResourceName(assm);
      c_assm = Assembly.Load(sResource);
    } // c

    /// <summary>
    /// Called to ensure that the static constructor has run.
    /// </summary>
    internal static void Initialize()
    {
    } // Initialize

    private static Assembly ResolveAssembly(object sender, ResolveEventArgs rea0)
    {
      Assembly assm0 = Assembly.GetExecutingAssembly();
      string str0 = GetResourceName(assm0);
      // Only requests whose name starts with the repeated resource name are served. Null lets
      // normal resolution go on.
      if (rea0.Name.StartsWith(str0))
      {
        Stream assmStrm0 = assm0.GetManifestResourceStream(str0);
        byte[] ab0 = XY.A(0, assmStrm0);
        return Assembly.Load(ab0);
      }  // fi
      return null;
    }  // ResolveAssembly

    /// <summary>
    /// Gets the appropriate resource name for this assembly.
    /// </summary>
    /// <param name="assm0"></param>
    /// <returns></returns>
    private static string GetResourceName(Assembly assm0)
    {
      string str0 = assm0.FullName;
      int n0 = str0.IndexOf(',');
      if (n0 >= 0)
      {
        str0 = str0.Substring(0, n0);
      }  // fi
      // Example: full name "Foo, Version=..." gives "Foo", and the result is "FooFooFoo".
      return str0 + str0 + str0;
    }  // GetResourceName

    private static Assembly ResolveResource(object sender, ResolveEventArgs rea0)
    {
      // Returns c_assm only when it holds a manifest resource with exactly the requested name.
      // Otherwise it returns null.
      if (c_assm != null)
      {
        foreach (string str0 in c_assm.GetManifestResourceNames())
        {
          if (str0 == rea0.Name)
          {
            return c_assm;
          }  // fi
        }  // O0
        return null;
      }  // fi
      return c_assm;
    }  // ResolveResource
  }  // C AssemblyResolver
}  // ns A
