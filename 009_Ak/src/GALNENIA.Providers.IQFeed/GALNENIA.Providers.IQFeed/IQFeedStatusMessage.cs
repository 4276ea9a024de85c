namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using System.Runtime.CompilerServices;

    internal class IQFeedStatusMessage
    {
        public static readonly string MessageId = DBB.A(1);

        public void Parse(MessageParser message)
        {
            if (message.FieldCount < 11)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidVersion);
            }
        }
    }
}
