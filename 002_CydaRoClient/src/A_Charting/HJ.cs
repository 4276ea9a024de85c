using System;
using CydaRo.Client.Charting;
using CydaRo.SDK.Undo;

namespace A
{
	public class ChartNodeInfo
	{
		private ChartNode m_secondNode;
		private ChartNode m_firstNode;
		private ChartNode m_thirdNode;
		public ChartNodeInfo(ChartNode oFirst,ChartNode oSecond,ChartNode oThird)
		{
			m_firstNode=oFirst;
			m_secondNode=oSecond;
			m_thirdNode=oThird;
		}
		public ChartNode SecondNode
		{
			get
			{
				return m_secondNode;
			}
		}
		public ChartNode FirstNode
		{
			get
			{
				return m_firstNode;
			}
		}
		public ChartNode ThirdNode
		{
			get
			{
				return m_thirdNode;
			}
		}
	}
	public class ChartStripUndo:CydaRo.SDK.Undo.BaseUndo
	{
		private CydaRo.SDK.PSList<ChartNodeInfo> m_items=new CydaRo.SDK.PSList<ChartNodeInfo>();
		public ChartStripUndo(AllowUndoType eAllow):base(eAllow)
		{
		}
		public override void GetInfo(bool bNew)
		{
			CydaRo.Client.Charting.ChartStrip oStrip=base.Object as CydaRo.Client.Charting.ChartStrip;
			if(oStrip != null)
			{
				return;
			}
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.Undo);
		}
		public ChartNodeInfo GetItem(int nIndex)
		{
			return m_items[nIndex];
		}
		public override void SetInfo(bool bNew)
		{
			NotifyObjectChange();
			YI oParent=base.Parent as YI;
			CydaRo.Client.Charting.ChartStrip oStrip=base.Object as CydaRo.Client.Charting.ChartStrip;
			if(oStrip != null && oParent != null)
			{
				((XI)oParent).EC(bNew,this);
				NotifyObjectUpdate();
				return;
			}
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.Undo);
		}
		public void Add(CydaRo.Client.Charting.ChartNode oFirst,CydaRo.Client.Charting.ChartNode oSecond,CydaRo.Client.Charting.ChartNode oThird)
		{
			ChartNodeInfo oInfo=new ChartNodeInfo(oFirst,oSecond,oThird);
			m_items.Add(oInfo);
		}
		public static ChartStripUndo Create(CydaRo.Client.Charting.ChartStrip oStrip,YI oParent,string sMenuText)
		{
			if(oStrip == null)
			{
				return null;
			}
			AllowUndoType oAllow=Allow(oParent);
			if(oAllow == AllowUndoType.None)
			{
				return null;
			}
			ChartStripUndo oUndo=null;
			try
			{
				oUndo=new ChartStripUndo(oAllow);
				oUndo.Object=oStrip;
				oUndo.Parent=oParent;
				oUndo.MenuText=sMenuText;
				oUndo.Begin();
			}
			catch(Exception oEx)
			{
				oUndo=null;
				if(!IgnoreError)
				{
					throw oEx;
				}
			}
			return oUndo;
		}
		public int Count
		{
			get
			{
				return m_items.Count;
			}
		}
	}
}
