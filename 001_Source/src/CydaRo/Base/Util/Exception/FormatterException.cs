namespace App.Interop {
    using System;
    using S=CydaRo.SDK;

    public sealed class FormatterException : S.PSException {
        private FormatterErrorCode m_type = FormatterErrorCode.A;

        /**
         * Constructors...
         **/
        public FormatterException(FormatterErrorCode p_type) {
            m_type = p_type;
        }
        public FormatterException(FormatterErrorCode p_type, string sMessage) : base(sMessage) {
            m_type = p_type;
        }
        public FormatterException(FormatterErrorCode p_type, string sMessage, string sParam1) : base(sMessage, sParam1)
        { m_type = p_type; }
        public FormatterException(FormatterErrorCode p_type, string sMessage, string sParam1, string sParam2) :
                                    base(sMessage, sParam1, sParam2)
        { m_type = p_type; }
        public FormatterException(FormatterErrorCode p_type, Exception ex) : base(ex) { m_type = p_type; }
        public FormatterException(FormatterErrorCode p_type, string sMessage, string sParam1, Exception ex) :
                                  base(sMessage, sParam1, ex) { m_type = p_type; }
        public FormatterException(FormatterErrorCode p_type, string sMessage, string sParam1, string sParam2, Exception ex) :
                                 base(sMessage, sParam1, sParam2, ex) { m_type = p_type; }

        public static string GetErrorMessage(FormatterErrorCode type) {
            string sMessage;

            switch (type) {
              case FormatterErrorCode.A:
                sMessage = ResourceStrings.sNoError;
                break;
              case FormatterErrorCode.B:
                sMessage = ResourceStrings.sFormatterGenericType;
                break;
              case FormatterErrorCode.C:
                sMessage = ResourceStrings.sFormatterMissingAttribute;
                break;
              case FormatterErrorCode.D:
                sMessage = ResourceStrings.sFormatterMissingTag;
                break;
              case FormatterErrorCode.E:
                sMessage = ResourceStrings.sFormatterNewerVersion;
                break;
              case FormatterErrorCode.F:
                sMessage = ResourceStrings.sFormatterNoKey;
                break;
              case FormatterErrorCode.G:
                sMessage = ResourceStrings.sFormatterNoObject;
                break;
              case FormatterErrorCode.H:
                sMessage = ResourceStrings.sFormatterNotSerializable;
                break;
              case FormatterErrorCode.I:
                sMessage = ResourceStrings.sFormatterObjectExists;
                break;
              case FormatterErrorCode.J:
                sMessage = ResourceStrings.sFormatterReadProperty;
                break;
              case FormatterErrorCode.K:
                sMessage = ResourceStrings.sFormatterSerializableNotFound;
                break;
              case FormatterErrorCode.L:
                sMessage = ResourceStrings.sFormatterSerializationNotFound;
                break;
              case FormatterErrorCode.M:
                sMessage = ResourceStrings.sFormatterSurrogateNotFound;
                break;
              case FormatterErrorCode.N:
                sMessage = ResourceStrings.sFormatterTypeExists;
                break;
              case FormatterErrorCode.O:
                sMessage = ResourceStrings.sFormatterTypeRefNotFound;
                break;
              case FormatterErrorCode.Q:
                sMessage = ResourceStrings.sFormatterUnknownMember;
                break;
              case FormatterErrorCode.R:
                sMessage = ResourceStrings.sFormatterUnknownType;
                break;
              default:
                throw new S.PSSDKException(S.PSSDKExceptionCode.NotImplemented);
            }
            return sMessage;
        }

        public FormatterErrorCode ErrorCode { get { return m_type; } }

        public override string Message {
            get {
                string sMessage = GetErrorMessage(m_type);
                switch (m_type) {
                  case FormatterErrorCode.D:
                  case FormatterErrorCode.F:
                  case FormatterErrorCode.G:
                  case FormatterErrorCode.H:
                  case FormatterErrorCode.I:
                  case FormatterErrorCode.K:
                  case FormatterErrorCode.L:
                  case FormatterErrorCode.M:
                  case FormatterErrorCode.N:
                  case FormatterErrorCode.O:
                  case FormatterErrorCode.R:
                    return base.A(sMessage);
                  case FormatterErrorCode.C:
                  case FormatterErrorCode.J:
                    return base.B(sMessage);
                  case FormatterErrorCode.B:
                    return base.C(sMessage);
                  default:
                    return sMessage;
                }
            }
        }
    }
}
