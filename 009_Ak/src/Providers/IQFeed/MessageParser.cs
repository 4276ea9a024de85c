/*
 * Splits one comma-separated feed line into fields and exposes them by index through typed
 * getters. Parse stores the line and assigns Fields. The Fields setter takes the message type from
 * field 0, or, when LookupRequestId.A recognises field 0 as a request id, stores that id and takes
 * the type from field 1. In that case GetField adds one to every index and FieldCount is one less,
 * so message classes read the same indexes with or without a leading id. GetField, GetDouble and
 * the dashed, compact and colon date parsers return null, NaN or DateTime.MinValue instead of
 * throwing on a missing or malformed field.
 */
using CydaRo.SDK;
using System;

namespace A
{
    internal class MessageParser
    {
        public static readonly string EndMessage = DBB.A(1824);
        public static readonly string DateTimeFormat = DBB.A(1841);
        private static readonly char[] FieldSeparators = new char[] {
			','
		};
        private static readonly char[] SpaceSeparators = new char[] {
			' '
		};
        private bool hasRequestId = false;
        private string[] fields = null;
        /// <summary>
        /// Counts fields after the request id, so it is fields.Length minus one when an id leads
        /// the line.
        /// </summary>
        private int fieldCount = 0;
        private int requestId = -1;
        private string line = string.Empty;
        private string messageType = string.Empty;
        public const char DateSeparator = '/';
        public const char TimeSeparator = ':';
        public MessageParser() { }

        /// <summary>
        /// Whatever FeedFieldParser.A leaves in its out value is returned, including on a failed
        /// parse.
        /// </summary>
        public DateTime GetDate(int index)
        {
            DateTime dt;
            FeedFieldParser.A(out dt, GetField(index));
            return dt;
        }
        public DateTime GetDateTime(int index)
        {
            DateTime dt = default(DateTime);
            FeedFieldParser.B(ref dt, GetField(index));
            return dt;
        }
        public DateTime GetTimeStamp(int index)
        {
            DateTime dt;
            FeedFieldParser.C(out dt, GetField(index));
            return dt;
        }
        public string GetAddress(int index, out int port)
        {
            return SplitAddress(GetField(index), out port);
        }
        /// <summary>
        /// Accepts only two parts separated by one space, with a port from 0 to 65535. For example,
        /// "name 80" returns "name" and port 80. Any other shape, an out-of-range port, or empty or
        /// null text returns an empty string and port -1.
        /// </summary>
        public static string SplitAddress(string text, out int port)
        {
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    string[] parts = text.Split(SpaceSeparators);
                    if (parts != null && parts.Length == 2 && FeedFieldParser.C(out port, parts[1], 0, 65535))
                    {
                        return parts[0];
                    }
                }
                catch { }
            }

            port = -1;
            return string.Empty;
        }
        public double GetDouble(int index)
        {
            double value;
            // A missing field or non-numeric text yields NaN rather than 0, so callers can tell an
            // absent value from zero.
            if (FeedFieldParser.A(out value, GetField(index)))
            {
                return value;
            }

            return double.NaN;
        }
        public int GetInt(int index)
        {
            int value;
            string text = GetField(index);
            FeedFieldParser.A(out value, text);
            return value;
        }
        public int GetInt32(int index)
        {
            int value;
            string text = GetField(index);
            FeedFieldParser.A(out value, text);
            return value;
        }
        /// <summary>
        /// Out-of-range values fall back like unparsable ones. For example, with min 1, max 12 and
        /// default 0, the text "13" returns 0.
        /// </summary>
        public int GetInt(int index, int min, int max, int defaultValue)
        {
            int value;
            string text = GetField(index);
            if (FeedFieldParser.A(out value, text) && value >= min && value <= max)
            {
                return value;
            }

            return defaultValue;
        }
        /// <summary>
        /// The index is logical: with fields ["R","E","x"] and "R" recognised as a request id,
        /// GetField(0) returns "E" and GetField(1) returns "x". A negative or too-large index, or a
        /// call before any non-empty Parse, returns null.
        /// </summary>
        public string GetField(int index)
        {
            if (fields != null)
            {
                if (hasRequestId)
                {
                    index++;
                }

                if (index >= 0 && index < fields.Length)
                {
                    return fields[index];
                }
            }

            return null;
        }
        public DateTime GetCompactDateTime(int index)
        {
            return ParseCompactDateTime(GetField(index));
        }
        public DateTime GetColonDateTime(int index)
        {
            return ParseColonDateTime(GetField(index));
        }
        public DateTime GetDashedDateTime(int index)
        {
            return ParseDashedDateTime(GetField(index));
        }
        public DateTime GetFormattedDateTime(int index)
        {
            return ParseFormattedDateTime(GetField(index));
        }
        /// <summary>
        /// Accepts only the 19-character layout "yyyy-MM-dd HH:mm:ss", with year 1 to 3000 and
        /// month, day and time parts range-checked. Impossible dates that pass those checks, such
        /// as day 31 in a 30-day month, make the DateTime constructor throw; that exception is
        /// caught and DateTime.MinValue is returned.
        /// </summary>
        public static DateTime ParseDashedDateTime(string text)
        {
            int day, hour, minute, month, second, year;

            if (text != null && text.Length == 19 && text[4] == '-' && text[7] == '-' && text[10] == ' ' && text[13] == ':' && text[16] == ':'
                && FeedFieldParser.K(out year, text, 0, 1, 3000) && FeedFieldParser.I(out month, text, 5, 1, 12) && FeedFieldParser.I(out day, text, 8, 1, 31) && FeedFieldParser.I(out hour, text, 11, 0, 23) && FeedFieldParser.I(out minute, text, 14, 0, 59) && FeedFieldParser.I(out second, text, 17, 0, 59))
            {
                try
                {
                    return new DateTime(year, month, day, hour, minute, second);
                }
                catch { }
            }

            return DateTime.MinValue;
        }
        /// <summary>
        /// Same rules for the 15-character layout "yyyyMMdd HHmmss", with digits read at offsets 0,
        /// 4, 6, 9, 11 and 13.
        /// </summary>
        public static DateTime ParseCompactDateTime(string text)
        {
            int day, hour, minute, month, second, year;

            if (text != null && text.Length == 15 && text[8] == ' '
                && FeedFieldParser.K(out year, text, 0, 1, 3000) && FeedFieldParser.I(out month, text, 4, 1, 12) && FeedFieldParser.I(out day, text, 6, 1, 31) && FeedFieldParser.I(out hour, text, 9, 0, 23) && FeedFieldParser.I(out minute, text, 11, 0, 59) && FeedFieldParser.I(out second, text, 13, 0, 59))
            {
                try
                {
                    return new DateTime(year, month, day, hour, minute, second);
                }
                catch { }
            }

            return DateTime.MinValue;
        }
        /// <summary>
        /// Same rules for the 17-character layout "yyyyMMdd HH:mm:ss", where the colons must sit at
        /// offsets 11 and 14.
        /// </summary>
        public static DateTime ParseColonDateTime(string text)
        {
            int day, hour, minute, month, second, year;

            if (text != null && text.Length == 17 && text[8] == ' ' && text[11] == ':' && text[14] == ':'
                && FeedFieldParser.K(out year, text, 0, 1, 3000) && FeedFieldParser.I(out month, text, 4, 1, 12) && FeedFieldParser.I(out day, text, 6, 1, 31) && FeedFieldParser.I(out hour, text, 9, 0, 23) && FeedFieldParser.I(out minute, text, 12, 0, 59) && FeedFieldParser.I(out second, text, 15, 0, 59))
            {
                try
                {
                    return new DateTime(year, month, day, hour, minute, second);
                }
                catch { }
            }

            return DateTime.MinValue;
        }
        /// <summary>
        /// Parses with the DateTimeFormat pattern; what happens on null or mismatched text depends
        /// on PSDateTime.ParseExact.
        /// </summary>
        public static DateTime ParseFormattedDateTime(string text)
        {
            return PSDateTime.ParseExact(text, DateTimeFormat);
        }
        public bool IsMessage(string type)
        {
            // The comparison ignores case, so a type differing only in letter case still matches.
            return string.Compare(messageType, type, true) == 0;
        }
        /// <summary>
        /// Returns true only for a non-empty line whose message type is non-empty. For example,
        /// ",a" splits but yields an empty type and returns false. A null or empty line clears all
        /// parsed state through the Fields setter.
        /// </summary>
        public bool Parse(string text)
        {
            line = text;

            if (!string.IsNullOrEmpty(line))
            {
                this.Fields = line.Split(FieldSeparators);
                return !string.IsNullOrEmpty(messageType);
            }
            else
            {
                this.Fields = null;
            }

            return false;
        }
        public string[] Fields
        {
            get
            {
                return fields;
            }
            internal set
            {
                if (value != null)
                {
                    fields = value;
                    fieldCount = fields.Length;

                    if (fieldCount >= 1)
                    {
                        messageType = fields[0];
                        // The out value sets requestId on every assignment, so an id from an
                        // earlier line never carries over.
                        hasRequestId = LookupRequestId.A(out requestId, messageType);

                        if (hasRequestId)
                        {
                            messageType = fields[1];
                            fieldCount -= 1;
                        }
                    }
                    else
                    {
                        hasRequestId = false;
                        requestId = -1;
                        messageType = string.Empty;
                    }
                }
                else
                {
                    fields = null;
                    hasRequestId = false;
                    fieldCount = 0;
                    requestId = -1;
                    messageType = string.Empty;
                }
            }
        }
        public bool HasRequestId
        {
            get
            {
                return hasRequestId;
            }
        }
        public int FieldCount
        {
            get
            {
                return fieldCount;
            }
        }
        public string Line
        {
            get
            {
                return line;
            }
        }
        public string MessageType
        {
            get
            {
                return messageType;
            }
        }
        public int RequestId
        {
            get
            {
                return requestId;
            }
        }
    }
}
