/*
 * Data link with its own name and color that always reports itself as linked and in use. Its base
 * link can be read but not replaced: setting BaseLink throws NotSupported, and writes to InUse and
 * Linked are ignored.
 */
namespace CydaRo.SDK.Links
{
    using System;
    using System.Drawing;
    using System.Xml.Serialization;

    [Serializable]
    public sealed class ReservedDataLink : WrappedDataLink
    {
        /// <summary>
        /// The color defaults to black and the name to an empty string.
        /// </summary>
        private Color m_clr = Color.Black;
        private string m_sName = string.Empty;

        public ReservedDataLink()
        {
        }

        public ReservedDataLink(string sName)
        {
            m_sName = sName;
        }

        [XmlIgnore]
        public override IDataLink BaseLink
        {
            get { return base.BaseLink; }
            set { throw new PSSDKException(PSSDKExceptionCode.NotSupported); }
        }

        public override Color Color
        {
            get { return m_clr; }
            set { m_clr = value; }
        }

        public override bool InUse
        {
            get { return true; }
            set { }
        }

        public override bool Linked
        {
            get { return true; }
            set { }
        }

        public override string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }
    }
}
