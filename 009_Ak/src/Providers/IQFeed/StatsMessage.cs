/*
 * Holds the connection statistics from one stats line, which SystemMessage parses into it. Parse
 * needs at least 21 fields and fills every statistic from fixed indexes. Until Parse runs, rates
 * and totals read NaN, counts 0, strings empty, and times DateTime.MinValue. Status is the only
 * value that can also be set from outside, and Attempted and Connected are derived from it.
 */
using CydaRo.SDK.Plugins;
using System;

namespace A
{
    internal class StatsMessage
    {
        public static readonly string ConnectedStatus = DBB.A(1767);
        public static readonly string NotConnectedStatus = DBB.A(1786);
        public static readonly string MessageType = DBB.A(1813);
        private ConnectionStatus status;
        private double averageKBReceivedPerSecond = double.NaN;
        private double averageKBSentPerSecond = double.NaN;
        private int attemptedReconnections;
        private int clientsConnected;
        private double kbReceivedPerSecond = double.NaN;
        private double kbSentPerSecond = double.NaN;
        private int maxSymbols;
        private int symbolCount;
        private int reconnections;
        private int secondsSinceLastUpdate;
        private int serverPort;
        private double totalKBReceived = double.NaN;
        private double totalKBSent = double.NaN;
        private string loginId = string.Empty;
        private string serverAddress = string.Empty;
        private string version = string.Empty;
        private DateTime marketTime = DateTime.MinValue;
        private DateTime startTime = DateTime.MinValue;

        public StatsMessage() { }

        public void Parse(MessageParser parser)
        {
            int count = parser.FieldCount;
            // 21 fields are required because the highest index read is 20.
            if (count < 21)
            {
                throw new global::CydaRo.SDK.PSSDKException(global::CydaRo.SDK.PSSDKExceptionCode.ParseError);
            }

            // Only text equal to ConnectedStatus, ignoring case, gives Connected. Any other text,
            // including a missing field, gives NotConnected; NotConnectedStatus is not consulted
            // here.
            string statusText = parser.GetField(12);
            if (string.Compare(statusText, ConnectedStatus, true) == 0)
            {
                status = ConnectionStatus.Connected;
            }
            else
            {
                status = ConnectionStatus.NotConnected;
            }

            // Field layout: 2 server address, 3 port, 4 max symbols, 5 symbol count, 6 clients, 7
            // seconds since update, 8 reconnections, 9 attempted reconnections, 10 start time, 11
            // market time, 12 status, 13 version, 14 login id. Fields 15 to 17 are received total,
            // rate and average, and 18 to 20 are sent total, rate and average.
            averageKBReceivedPerSecond = parser.GetDouble(17);
            averageKBSentPerSecond = parser.GetDouble(20);
            kbReceivedPerSecond = parser.GetDouble(16);
            kbSentPerSecond = parser.GetDouble(19);
            totalKBReceived = parser.GetDouble(15);
            totalKBSent = parser.GetDouble(18);
            // GetInt keeps whatever its parser writes, so a bad count field does not fall back to
            // NaN the way the rates do.
            attemptedReconnections = parser.GetInt(9);
            clientsConnected = parser.GetInt(6);
            maxSymbols = parser.GetInt(4);
            symbolCount = parser.GetInt(5);
            reconnections = parser.GetInt(8);
            secondsSinceLastUpdate = parser.GetInt(7);
            serverPort = parser.GetInt(3);
            loginId = parser.GetField(14);
            serverAddress = parser.GetField(2);
            version = parser.GetField(13);
            // Both times are parsed with MessageParser.DateTimeFormat, so their outcome on odd
            // text follows PSDateTime.ParseExact.
            marketTime = parser.GetFormattedDateTime(11);
            startTime = parser.GetFormattedDateTime(10);
        }
        public int AttemptedReconnections
        {
            get
            {
                return attemptedReconnections;
            }
        }
        public double AverageKBReceivedPerSecond
        {
            get
            {
                return averageKBReceivedPerSecond;
            }
        }
        public double AverageKBSentPerSecond
        {
            get
            {
                return averageKBSentPerSecond;
            }
        }
        public int ClientsConnected
        {
            get
            {
                return clientsConnected;
            }
        }
        public ConnectionStatus Status
        {
            get
            {
                return status;
            }
            // Lets SystemMessage change the connection state without a new stats line.
            set
            {
                status = value;
            }
        }
        public bool Attempted
        {
            get
            {
                // True for every status except NotConnected, so Connected and any other
                // ConnectionStatus value both count as attempted.
                return Status != ConnectionStatus.NotConnected;
            }
        }
        public bool Connected
        {
            get
            {
                return Status == ConnectionStatus.Connected;
            }
        }
        public double KBReceivedPerSecond
        {
            get
            {
                return kbReceivedPerSecond;
            }
        }
        public double KBSentPerSecond
        {
            get
            {
                return kbSentPerSecond;
            }
        }
        public string LoginId
        {
            get
            {
                return loginId;
            }
        }
        public DateTime MarketTime
        {
            get
            {
                return marketTime;
            }
        }
        public int MaxSymbols
        {
            get
            {
                return maxSymbols;
            }
        }
        public int SymbolCount
        {
            get
            {
                return symbolCount;
            }
        }
        public int Reconnections
        {
            get
            {
                return reconnections;
            }
        }
        public int SecondsSinceLastUpdate
        {
            get
            {
                return secondsSinceLastUpdate;
            }
        }
        public string ServerAddress
        {
            get
            {
                return serverAddress;
            }
        }
        public int ServerPort
        {
            get
            {
                return serverPort;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
        }
        public double TotalKBReceived
        {
            get
            {
                return totalKBReceived;
            }
        }
        public double TotalKBSent
        {
            get
            {
                return totalKBSent;
            }
        }
        public string Version
        {
            get
            {
                return version;
            }
        }
    }
}
