using System;

namespace A
{
    /// <summary>
    /// Attribute carrying an assembly information string.
    /// </summary>
    public class AssemblyInfoAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="str">information string</param>
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
