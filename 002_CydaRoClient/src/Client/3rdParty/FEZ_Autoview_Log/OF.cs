#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;

using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;

#endregion

namespace CydaRo.Client.FEZAV
{
	/******************************************************************/
	public sealed class MessageLog : DataMicroRecordCollection, IMessageLog
	{
		public MessageLog(string sPath, string sName, DataFileOptions options) : base(sPath, sName, options)
		{
		}

		public MessageLog(string sPath, string sName) : base(sPath, sName, DataFileOptions.Default)
		{
		}

		private static readonly FieldDefinition[] Fields = new FieldDefinition[]
		{
			new FieldDefinition(FieldType.Int32, StringTable.Get(39)),
			new FieldDefinition(FieldType.DateTime, StringTable.Get(50)),
			new FieldDefinition(FieldType.String, StringTable.Get(69)),
			new FieldDefinition(FieldType.String, StringTable.Get(84)),
			new FieldDefinition(FieldType.String, StringTable.Get(99)),
			new FieldDefinition(FieldType.String, StringTable.Get(120)),
			new FieldDefinition(FieldType.Int32, StringTable.Get(133)),
			new FieldDefinition(FieldType.Color, StringTable.Get(150)),
			new FieldDefinition(FieldType.Color, StringTable.Get(169)),
			new FieldDefinition(FieldType.UInt16, StringTable.Get(188)),
		};

		private static readonly System.Version CurrentVersion = new System.Version(1, 0, 0, 0);

		public void AddMessage(string sMessage, string sContext, CydaRo.SDK.MessageLog.MessageStyle style)
		{
			try
			{
				Add(new LogMessage(sMessage, sContext, style));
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
				Add(new LogMessage(sMessage, sContext, sSubcontext, sSymbol, style, clrText, clrBack, uImageIndex));
			}
			catch
			{
			}
		}
		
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
			return new MessagesFilteredVirtualCollection(null, this, messageFilter);
		}

		protected override FieldDefinition[] FieldDefinitions
		{
			get
			{
				return Fields;
			}
		}

		protected override DBRow NewRow
		{
			get
			{
				return new LogMessage();
			}
		}

		public override Version FileVersion
		{
			get
			{
				return CurrentVersion;
			}
		}

		protected override DBRow ReadRow()
		{
			LogMessage message;

			try
			{
				EnterLock();
				
				RecordReader micro = Reader;
				
				message = this.NewRow as LogMessage;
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
