using System;

namespace A
{
    /// <summary>
    /// Marks a type or member the obfuscator leaves as it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class QLAttribute : Attribute
    {
        private bool m_bExclude = true;

        public bool Exclude
        {
            get { return m_bExclude; }
            set { m_bExclude = value; }
        }
    }
}
