namespace App.Interop {
    using System;
    using S=CydaRo.SDK;

    public sealed class FormatterException : S.PSException {
        private FormatterErrorCode m_type = FormatterErrorCode.None;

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
              case FormatterErrorCode.None:
                sMessage = ResourceStrings.sNoError;
                break;
              case FormatterErrorCode.GenericType:
                sMessage = ResourceStrings.sFormatterGenericType;
                break;
              case FormatterErrorCode.MissingAttribute:
                sMessage = ResourceStrings.sFormatterMissingAttribute;
                break;
              case FormatterErrorCode.MissingElement:
                sMessage = ResourceStrings.sFormatterMissingTag;
                break;
              case FormatterErrorCode.VersionNotSupported:
                sMessage = ResourceStrings.sFormatterNewerVersion;
                break;
              case FormatterErrorCode.NoKey:
                sMessage = ResourceStrings.sFormatterNoKey;
                break;
              case FormatterErrorCode.MissingReferencedObject:
                sMessage = ResourceStrings.sFormatterNoObject;
                break;
              case FormatterErrorCode.TypeNotSerializable:
                sMessage = ResourceStrings.sFormatterNotSerializable;
                break;
              case FormatterErrorCode.ObjectExists:
                sMessage = ResourceStrings.sFormatterObjectExists;
                break;
              case FormatterErrorCode.NestedError:
                sMessage = ResourceStrings.sFormatterReadProperty;
                break;
              case FormatterErrorCode.BindFailed:
                sMessage = ResourceStrings.sFormatterSerializableNotFound;
                break;
              case FormatterErrorCode.MissingSerializationConstructor:
                sMessage = ResourceStrings.sFormatterSerializationNotFound;
                break;
              case FormatterErrorCode.SurrogateTypeNotRegistered:
                sMessage = ResourceStrings.sFormatterSurrogateNotFound;
                break;
              case FormatterErrorCode.TypeExists:
                sMessage = ResourceStrings.sFormatterTypeExists;
                break;
              case FormatterErrorCode.InvalidTypeId:
                sMessage = ResourceStrings.sFormatterTypeRefNotFound;
                break;
              case FormatterErrorCode.UnknownMember:
                sMessage = ResourceStrings.sFormatterUnknownMember;
                break;
              case FormatterErrorCode.TypeNotResolved:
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
                  case FormatterErrorCode.MissingElement:
                  case FormatterErrorCode.NoKey:
                  case FormatterErrorCode.MissingReferencedObject:
                  case FormatterErrorCode.TypeNotSerializable:
                  case FormatterErrorCode.ObjectExists:
                  case FormatterErrorCode.BindFailed:
                  case FormatterErrorCode.MissingSerializationConstructor:
                  case FormatterErrorCode.SurrogateTypeNotRegistered:
                  case FormatterErrorCode.TypeExists:
                  case FormatterErrorCode.InvalidTypeId:
                  case FormatterErrorCode.TypeNotResolved:
                    return base.GetMessage(sMessage);
                  case FormatterErrorCode.MissingAttribute:
                  case FormatterErrorCode.NestedError:
                    return base.GetMessage2(sMessage);
                  case FormatterErrorCode.GenericType:
                    return base.GetMessage3(sMessage);
                  default:
                    return sMessage;
                }
            }
        }
    }
}
