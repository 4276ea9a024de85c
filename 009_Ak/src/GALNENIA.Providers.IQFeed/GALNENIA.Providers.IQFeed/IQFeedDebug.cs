namespace A
{
    using CydaRo.SDK;
    using System.Runtime.CompilerServices;

    internal class IQFeedDebug
    {
        public static readonly string MessageId = DBB.A(0x269);

        public void Parse(MessageParser message)
        {
            if (message.FieldCount < 6)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidVersion);
            }
        }
    }
}
