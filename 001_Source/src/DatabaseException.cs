using System.Diagnostics.CodeAnalysis;
using System;

namespace App.Interop
{
	public sealed class DatabaseException : CydaRo.SDK.PSException
	{
        private DatabaseError error;

        public DatabaseException(DatabaseError error)
            : base(string.Empty)
        {
            this.error = error;
        }

        public DatabaseException(DatabaseError error, Exception innerException)
            : base(string.Empty, innerException)
        {
            this.error = error;
        }

		public static string GetMessage(DatabaseError error)
		{
			switch (error)
			{
				case DatabaseError.None:
					return ResourceStrings.sNoError;
				case DatabaseError.InvalidFileFormat:
					return ResourceStrings.sDBInvalidFileFormat;
				case DatabaseError.InvalidIndexFormat:
					return ResourceStrings.sDBInvalidIndexFormat;
				case DatabaseError.RowOutOfRange:
					return ResourceStrings.sDBInvalidRowIndex;
				case DatabaseError.InvalidTable:
					return ResourceStrings.sDBInvalidTable;
				case DatabaseError.InvalidTableFormat:
					return ResourceStrings.sDBInvalidTableFormat;
				case DatabaseError.NoCurrentRow:
					return ResourceStrings.sDBNoCurrentRow;
			}
            throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.UnknownError);
		}

        public DatabaseError ErrorCode
        {
            get
            {
                return error;
            }
        }

        public override string Message
        {
            get
            {
                string message = GetMessage(error);
                return message;
            }
        }
	}
}
