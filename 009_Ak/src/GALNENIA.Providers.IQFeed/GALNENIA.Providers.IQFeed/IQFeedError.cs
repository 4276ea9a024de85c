namespace A
{
    using System.Runtime.CompilerServices;

    internal class IQFeedError
    {
        private bool statusMatches;
        private int field7;
        private int field10;
        private int field4;
        public static readonly string FirstCode = DBB.A(7);
        public static readonly string SecondCode = DBB.A(0x16);
        public static readonly string MatchedStatus = DBB.A(0x1f);
        private string field11 = string.Empty;
        private string field12 = string.Empty;
        private string field13 = string.Empty;
        private string field3 = string.Empty;
        private string field5 = string.Empty;
        private string field8 = string.Empty;
        private string field6 = string.Empty;

        public void Parse(MessageParser message)
        {
            if (message.FieldCount < 14)
            {
                throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidVersion);
            }
            string status = message.GetField(2);
            this.statusMatches = string.Compare(status, MatchedStatus, true) == 0;
            this.field7 = message.GetInt(7);
            this.field10 = message.GetInt(10);
            this.field4 = message.GetInt(4);
            this.field11 = message.GetField(11);
            this.field12 = message.GetField(12);
            this.field13 = message.GetField(13);
            this.field3 = message.GetField(3);
            this.field5 = message.GetField(5);
            this.field8 = message.GetField(8);
            this.field6 = message.GetField(6);
        }

        public bool StatusDiffers
        {
            get
            {
                return !this.statusMatches;
            }
        }

        public int Field7
        {
            get
            {
                return this.field7;
            }
        }

        public int Field10
        {
            get
            {
                return this.field10;
            }
        }

        public int Field4
        {
            get
            {
                return this.field4;
            }
        }

        public bool StatusMatches
        {
            get
            {
                return this.statusMatches;
            }
        }

        public string Field11
        {
            get
            {
                return this.field11;
            }
        }

        public string Field12
        {
            get
            {
                return this.field12;
            }
        }

        public string Field13
        {
            get
            {
                return this.field13;
            }
        }

        public string Field3
        {
            get
            {
                return this.field3;
            }
        }

        public string Field5
        {
            get
            {
                return this.field5;
            }
        }

        public string Field8
        {
            get
            {
                return this.field8;
            }
        }

        public string Field6
        {
            get
            {
                return this.field6;
            }
        }
    }
}
