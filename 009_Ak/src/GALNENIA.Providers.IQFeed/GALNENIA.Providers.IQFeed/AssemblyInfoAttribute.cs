namespace A
{
    using System;
    using System.Runtime.CompilerServices;

    public class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
