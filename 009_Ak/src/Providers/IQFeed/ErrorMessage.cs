/*
 * Keeps the text of an error line, taken from field 1 after any request id, for PriceClient to
 * report when a request fails. Parse throws a ParseError exception when fewer than two fields are
 * present.
 */
namespace A
{
    internal class ErrorMessage
    {
        public static readonly string MessageType = DBB.A(1759);
        private string text = string.Empty;

        public ErrorMessage() { }

        public void Parse(MessageParser parser)
        {
            int count = parser.FieldCount;
            if (count < 2)
            {
                throw new global::CydaRo.SDK.PSSDKException(global::CydaRo.SDK.PSSDKExceptionCode.ParseError);
            }
            text = parser.GetField(1);
        }
        public string Text
        {
            get
            {
                return text;
            }
        }
    }
}
