/*
 * Stores log messages as rows of a record table. Each LogMessage is written and read field by
 * field, in the order of the column descriptor list, while the table lock is held. AddMessage
 * wraps its arguments in a LogMessage and appends it, discarding any failure. Clear reports
 * failures through PSSDK.ShowError instead. GetMessages returns a filtered view over this table.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;

using App.Interop;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;
using A;

#endregion

namespace CydaRo.Client.FEZAV
{
	/******************************************************************/
	public sealed class MessageLog : RecordTable, IMessageLog
	{
		public MessageLog(string sPath, string sName, StorageFlags options) : base(sPath, sName, options)
		{
		}

		public MessageLog(string sPath, string sName) : base(sPath, sName, StorageFlags.Default)
		{
		}

		/// <summary>
		/// Ten columns in the same order that WriteRow writes and CreateRow reads; changing any one
		/// of the three means changing all of them together.
		/// </summary>
		private static readonly DataDescriptor[] Fields = new DataDescriptor[]
		{
			new DataDescriptor(DataKind.Int32, DK.A(39)),
			new DataDescriptor(DataKind.DateTime, DK.A(50)),
			new DataDescriptor(DataKind.String, DK.A(69)),
			new DataDescriptor(DataKind.String, DK.A(84)),
			new DataDescriptor(DataKind.String, DK.A(99)),
			new DataDescriptor(DataKind.String, DK.A(120)),
			new DataDescriptor(DataKind.Int32, DK.A(133)),
			new DataDescriptor(DataKind.Color, DK.A(150)),
			new DataDescriptor(DataKind.Color, DK.A(169)),
			new DataDescriptor(DataKind.UInt16, DK.A(188)),
		};

		private static readonly System.Version CurrentVersion = new System.Version(1, 0, 0, 0);

		/// <summary>
		/// Exceptions are swallowed, so a failed append never reaches the code that is logging.
		/// </summary>
		public void AddMessage(string sMessage, string sContext, CydaRo.SDK.MessageLog.MessageStyle style)
		{
			try
			{
				Append(new LogMessage(sMessage, sContext, style));
			}
			catch
			{
			}
		}

		public void AddMessage
		(
			string					sMessage,
			string					sContext,
			string					sSubcontext,
			string					sSymbol,
			CydaRo.SDK.MessageLog.MessageStyle style,
			System.Drawing.Color	clrText,
			System.Drawing.Color	clrBack,
			ushort					uImageIndex
		)
		{
			try
			{
				Append(new LogMessage(sMessage, sContext, sSubcontext, sSymbol, style, clrText, clrBack, uImageIndex));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Failures are shown to the user instead of being thrown.
		/// </summary>
		public override void Clear()
		{
			try
			{
				base.Clear();
			}
			catch (Exception e)
			{
				PSSDK.ShowError(e);
			}
		}

		public IVirtualCollection<IMessage> GetMessages(MessageFilter messageFilter)
		{
			// Each call builds a new view over this table for the given filter.
			return new FilteredMessageCollection(null, this, messageFilter);
		}

		protected override DataDescriptor[] Columns
		{
			get
			{
				return Fields;
			}
		}

		protected override DBRow DefaultRow
		{
			get
			{
				return new LogMessage();
			}
		}

		public override Version Version
		{
			get
			{
				return CurrentVersion;
			}
		}

		/// <summary>
		/// Values are read by position from the shared Reader, so the order must match WriteRow
		/// exactly. The style is stored as an Int32 and converted back through StyleValue.
		/// </summary>
		protected override DBRow CreateRow()
		{
			LogMessage message;

			try
			{
				EnterLock();
				
				RecordReader micro = Reader;
				
				message = this.DefaultRow as LogMessage;
				message.Index = micro.ReadInt32();
				message.Timestamp = micro.ReadDateTime();
				message.Message = micro.ReadString();
				message.Context = micro.ReadString();
				message.Subcontext = micro.ReadString();
				message.Symbol = micro.ReadString();
				message.StyleValue = micro.ReadInt32();
				message.TextColor = micro.ReadColor();
				message.BackColor = micro.ReadColor();
				message.ImageIndex = micro.ReadUInt16();
			}
			finally
			{
				ExitLock();
			}

			return message;
		}

		/// <summary>
		/// Expects a LogMessage, since its fields are read directly, and writes them in the column
		/// order while the lock is held.
		/// </summary>
		protected override void WriteRow(DBRow doIn)
		{
			LogMessage message = doIn as LogMessage;
			
			try
			{
				EnterLock();
				
				RecordWriter micro = Writer;
				
				micro.Write(message.Index);
				micro.WriteDateTime(message.Timestamp);
				micro.Write(message.Message);
				micro.Write(message.Context);
				micro.Write(message.Subcontext);
				micro.Write(message.Symbol);
				micro.Write(message.StyleValue);
				micro.WriteColor(message.TextColor);
				micro.WriteColor(message.BackColor);
				micro.Write(message.ImageIndex);
			}
			finally
			{
				ExitLock();
			}
		}
	}
}
