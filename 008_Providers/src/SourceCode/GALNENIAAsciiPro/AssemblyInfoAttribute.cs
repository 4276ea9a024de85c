using System;

namespace A
{
  /// <summary>
  /// Has no AttributeUsage, so it applies to any target, once per target, and is inherited.
  /// </summary>
  public class AssemblyInfoAttribute : Attribute
  {
    public AssemblyInfoAttribute(string str)
    {
    }  // c
  }  // c AssemblyInfoAttribute
}  // ns A
