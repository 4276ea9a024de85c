namespace A
{
    /// <summary>
    /// Maps the fields of quote update messages onto the fixed set of quote columns.
    /// Keeps the server's field names, the selected field names and the resulting field map.
    /// </summary>
    static class QuoteFieldMap
    {
        /// <summary>
        /// Number of quote columns
        /// </summary>
        private const int MaxFields = 67;

        public readonly static string ey = DBB.A(3328);

        /// <summary>
        /// The field names reported by the server
        /// </summary>
        private static string[] serverFieldNames = null;

        /// <summary>
        /// Maps each update field position to its quote column
        /// </summary>
        private static int[] fieldMap = new int[MaxFields];

        /// <summary>
        /// The current values of the quote columns
        /// </summary>
        private static string[] fieldValues = new string[MaxFields];

        /// <summary>
        /// The selected field names
        /// </summary>
        private static string[] selectedFieldNames = null;

        /// <summary>
        /// The indexes of fields that we parse from the quote
        /// </summary>
        private static int[] parsedFieldIndexes = new int[] { 1, 3, 6, 7, 8, 9, 10, 11, 12, 13, 14, 17, 18, 19, 20, 30, 32, 56, 57 };

        /// <summary>
        /// Copies the update fields into the quote columns and passes the message on
        /// </summary>
        /// <param name="message">The update message</param>
        public static void A(MessageParser message)
        {
            string[] latestMessage = message.Fields;
            int MAX_UPDATE_FIELDS = message.FieldCount;

            //Limits the number of fields to the column count
            if (MAX_UPDATE_FIELDS > MaxFields)
                MAX_UPDATE_FIELDS = MaxFields;

            if (selectedFieldNames != null)
            {
                //Sets the new field values
                //The message returned will use the mapped columns
                for (int ndx = 0; ndx < MAX_UPDATE_FIELDS; ndx++)
                {
                    int fieldNdx = fieldMap[ndx];
                    if (fieldNdx == -1)
                        break;
                    fieldValues[fieldNdx] = latestMessage[ndx];
                }
                //Sets the mapped field values
                message.Fields = fieldValues;
            }
            IQFeedQuoteUpdate.Parse(message);
        }

        /// <summary>
        /// Property to get or set the field names reported by the server
        /// </summary>
        public static string[] ServerFieldNames
        {
            get
            {
                return serverFieldNames;
            }

            set
            {
                serverFieldNames = value;
            }
        }

        /// <summary>
        /// Property to get or set the selected field names; setting it rebuilds the field map
        /// </summary>
        public static string[] B
        {
            get
            {
                return selectedFieldNames;
            }

            set
            {
                //Sets the value
                selectedFieldNames = value;

                //Builds the field map
                if (selectedFieldNames != null && serverFieldNames != null)
                {
                    int lookupTrueNdx = 2;

                    int lookupFakeNdx = 2;
                    int lookupTrueLen = serverFieldNames.Length;
                    int lookupFakeLen = selectedFieldNames.Length;

                    //Limits the length to the server's field count
                    if (lookupFakeLen > lookupTrueLen)
                        lookupFakeLen = lookupTrueLen;

                    //The first field maps to itself
                    fieldMap[0] = 0;
                    int fieldMapNdx = 1;
                    int lookupPreviousTrueNdx = 1;

                    //Search for the keys of the parsing fields
                    for (; lookupFakeNdx < lookupFakeLen; lookupFakeNdx++)
                    {
                        string tempKey = selectedFieldNames[lookupFakeNdx];

                        //Look for the key in the original set
                        for (; lookupTrueNdx < lookupTrueLen; lookupTrueNdx++)
                        {
                            //Case-sensitive comparison
                            if (string.Compare(serverFieldNames[lookupTrueNdx], tempKey) == 0)
                            {
                                fieldMap[fieldMapNdx++] = lookupTrueNdx - lookupPreviousTrueNdx;
                                break;
                            }
                        }
                    }

                    //Sets the remaining entries unmapped and empty
                    for (; fieldMapNdx < MaxFields; fieldMapNdx++)
                    {
                        fieldMap[fieldMapNdx] = -1;
                        fieldValues[fieldMapNdx] = string.Empty;
                    }
                }
            }
        }
        
        /// <summary>
        /// Property returns the server field names of the parsed quote fields
        /// </summary>
        public static string[] C
        {
            get
            {
                if (serverFieldNames == null)
                    return null;
                int parsedIndexesLength = parsedFieldIndexes.Length;
                string[] tempKeys = new string[parsedIndexesLength];

                int dayLen = 1;

                for (int tempKeysNDx = 0; tempKeysNDx < parsedIndexesLength; tempKeysNDx++)
                {
                    int tempIndex = parsedFieldIndexes[tempKeysNDx] + dayLen;
                    tempKeys[tempKeysNDx] = serverFieldNames[tempIndex];
                }

                return tempKeys;
            }
        }
    }
}
