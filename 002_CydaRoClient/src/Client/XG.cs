using System;
using System.Windows.Forms;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace A
{
	public class MessageGrid:XG<CydaRo.SDK.MessageLog.IMessage>
	{
		public MessageGrid()
		{
			ShowGridLines=true;
			CellStyle oCenterStyle=CellStyle.Date;
			CellStyle oLeftStyle=CellStyle.Context;
			CellStyle oRightStyle=CellStyle.Lock;
			GridColumnStyle oStyle=GridColumnStyle.DB;
			AddColumn(new TextColumn(IH.sIndex,oStyle,oRightStyle));
			AddColumn(new TextColumn(IH.sTimestamp,oStyle,oCenterStyle));
			AddColumn(new TextColumn(IH.sContext,oStyle,oLeftStyle));
			AddColumn(new TextColumn(IH.sMessage,oStyle | GridColumnStyle.Trim,oLeftStyle));
			BF();
		}
		public void AddMessage(string sMessage)
		{
			try
			{
				OF oView=OH as OF;
				if(oView != null)
				{
					oView.OH(new PF(sMessage));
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
				OF oView=OH as OF;
				if(oView != null)
				{
					oView.OH(new PF(sContext,sMessage));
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
				OF oView=OH as OF;
				if(oView != null)
				{
					oView.OH(new PF(sContext,sMessage,sSender,sTopic,eStyle,foreColor,backColor,nCode));
				}
			}
			catch
			{
			}
		}
		protected override GridRowCollection IC()
		{
			WH<CydaRo.SDK.MessageLog.IMessage> oRows=new WH<CydaRo.SDK.MessageLog.IMessage>(this);
			oRows.OH=true;
			return oRows;
		}
		protected override CellRow JC(CydaRo.SDK.MessageLog.IMessage A)
		{
			PF oMsg=A as PF;
			return new HI(oMsg);
		}
	}
}
