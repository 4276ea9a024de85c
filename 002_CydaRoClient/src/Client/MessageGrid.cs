using System;
using System.Windows.Forms;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.Client.Controls;
using CydaRo.Client.FEZAV;

namespace A
{
	public class MessageGrid:CydaRo.Client.Utilities.CustomGrid<CydaRo.SDK.MessageLog.IMessage>
	{
		public MessageGrid()
		{
			ShowGridLines=true;
			CellStyle oCenterStyle=CellStyle.AlignCenter;
			CellStyle oLeftStyle=CellStyle.AlignLeft;
			CellStyle oRightStyle=CellStyle.AlignRight;
			GridColumnStyle oStyle=GridColumnStyle.Enabled | GridColumnStyle.Sizable;
			AddColumn(new TextColumn(IH.sIndex,oStyle,oRightStyle));
			AddColumn(new TextColumn(IH.sTimestamp,oStyle,oCenterStyle));
			AddColumn(new TextColumn(IH.sContext,oStyle,oLeftStyle));
			AddColumn(new TextColumn(IH.sMessage,oStyle | GridColumnStyle.PadWidth,oLeftStyle));
			RefreshGrid();
		}
		public void AddMessage(string sMessage)
		{
			try
			{
				MessageLog oView=DataSource as MessageLog;
				if(oView != null)
				{
					oView.Append(new LogMessage(sMessage));
				}
			}
			catch
			{
			}
		}
		public void AddMessage(string sContext,string sMessage)
		{
			try
			{
				MessageLog oView=DataSource as MessageLog;
				if(oView != null)
				{
					oView.Append(new LogMessage(sContext,sMessage));
				}
			}
			catch
			{
			}
		}
		public void AddMessage(string sContext,string sMessage,string sSender,string sTopic,CydaRo.SDK.MessageLog.MessageStyle eStyle,System.Drawing.Color foreColor,System.Drawing.Color backColor,ushort nCode)
		{
			try
			{
				MessageLog oView=DataSource as MessageLog;
				if(oView != null)
				{
					oView.Append(new LogMessage(sContext,sMessage,sSender,sTopic,eStyle,foreColor,backColor,nCode));
				}
			}
			catch
			{
			}
		}
		protected override GridRowCollection CreateRows()
		{
			CustomGridRowCollection<CydaRo.SDK.MessageLog.IMessage> oRows=new CustomGridRowCollection<CydaRo.SDK.MessageLog.IMessage>(this);
			oRows.NewestFirst=true;
			return oRows;
		}
		protected override CellRow CellRowFromRow(CydaRo.SDK.MessageLog.IMessage A)
		{
			LogMessage oMsg=A as LogMessage;
			return new MessageRow(oMsg);
		}
	}
}
