namespace CydaRo.Client.Utilities
{
	using System.Drawing;

	using CydaRo.SDK.Controls;
	using CydaRo.Client.Charting;

	public class StripSizeUndo : SDK.Undo.BaseUndo
	{
		private StripSizeInfo data = new StripSizeInfo();
		public StripSizeUndo(SDK.Undo.AllowUndoType ty) : base(ty) { }

		public override void GetInfo(bool bNew)
		{
			ChartStrip strip = this.Object as ChartStrip;

			if(strip == null)
				throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.InvalidObject);
		}

		public override void SetInfo(bool bNew)
		{
			NotifyObjectChange();

			A.YI screen = this.Parent as A.YI;
			ChartStrip strip = this.Object as ChartStrip;

			if(strip != null && screen != null)
			{
				((A.XI)screen).Resize(bNew, this);
				NotifyObjectUpdate();
			}
			else
				throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.InvalidObject);
		}

		public void SetSizes(float x, float y, float cx, float cy, bool nodeSize)
		{
			SizeF d1 = new SizeF(x, y);
			SizeF s1 = new SizeF(cx, cy);

			if(nodeSize)
			{
				this.data.DefaultNodeSize = d1;
				this.data.ExtendedNodeSize = s1;
			}
			else
			{
				this.data.DefaultStripSize = d1;
				this.data.ExtendedStripSize = s1;
			}
		}

		public static StripSizeUndo Create(ChartSizeType nst, ChartNode src, ChartNode node, ChartStrip strip, A.YI parent, string menuText)
		{
			if(strip == null)
				return null;

			SDK.Undo.AllowUndoType ty = SDK.Undo.BaseUndo.Allow(parent);

			if(ty == SDK.Undo.AllowUndoType.DontCommit)
				return null;

			StripSizeUndo un = null;

			try
			{
				un = new StripSizeUndo(ty);
				un.Object = strip;
				un.Parent = parent;
				un.MenuText = menuText;
				un.data.StripSizeState = nst;
				un.data.Node = src;
				un.data.Strip = node;
				un.Begin();
			}
			catch(System.Exception ex)
			{
				un = null;
				if(!SDK.Undo.BaseUndo.IgnoreError)
					throw ex;
			}

			return un;
		}

		public StripSizeInfo Data { get { return this.data; } }
	}
}
