/*
 * Dispatches a system line by the name in field 1. Client statistics and stats lines are parsed
 * into the owned ClientStatistics and StatsMessage. One name makes the AdminClient send its
 * connect command, several names are accepted and ignored, and any other name is reported as
 * unknown. The connection state exposed here lives in the StatsMessage, so it changes only when a
 * stats line arrives or Status is set.
 */
using GALNENIA.Providers.IQFeed;

namespace A
{
    internal class SystemMessage
    {
        public static readonly string MessageType = DBB.A(984);
        private string name = string.Empty;
        private ClientStatistics serverMessage = new ClientStatistics();
        private StatsMessage stats = new StatsMessage();

        public SystemMessage() { }

        private bool IsMessage(string type)
        {
            return string.Compare(name, type, true) == 0;
        }
        public void Parse(MessageParser parser, AdminClient client)
        {
            int count = parser.FieldCount;
            // Two fields are needed because the name is field 1; an empty name ends processing
            // without a report.
            if (count < 2)
            {
                throw new global::CydaRo.SDK.PSSDKException(global::CydaRo.SDK.PSSDKExceptionCode.ParseError);
            }
            name = parser.GetField(1);
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // Names are compared ignoring case, and the first match wins.
            if (this.IsMessage(ClientStatistics.MessageId))
            {
                serverMessage.Parse(parser); return;
            }

            if (this.IsMessage(StatsMessage.MessageType))
            {
                stats.Parse(parser); return;
            }

            if (this.IsMessage(DBB.A(1869)))
            {
                client.SendConnect(); return;
            }

            // These names are recognised only so they are not reported as unknown; they change no
            // state.
            if (this.IsMessage(DBB.A(1928)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(1983)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(2014)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(2047)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(2078)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(2107)))
            {
                return;
            }

            if (this.IsMessage(DBB.A(2148)))
            {
                return;
            }

            // Any name not listed above falls through to here and is shown as an unknown message
            // with the full line.
            IQFeedRequestManager.ShowStatus(string.Format(IQFeedResources.sUnknownMessage, parser.Line));
        }
        public bool IsConnected
        {
            get
            {
                // Gives the same result as Connected, read straight from the stats object.
                return stats.Status == global::CydaRo.SDK.Plugins.ConnectionStatus.Connected;
            }
        }
        public global::CydaRo.SDK.Plugins.ConnectionStatus Status
        {
            get
            {
                return stats.Status;
            }
            set
            {
                stats.Status = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
        }
        public bool Attempted
        {
            get
            {
                return Status != global::CydaRo.SDK.Plugins.ConnectionStatus.NotConnected;
            }
        }
        public bool Connected
        {
            get
            {
                return Status == global::CydaRo.SDK.Plugins.ConnectionStatus.Connected;
            }
        }
    }
}
