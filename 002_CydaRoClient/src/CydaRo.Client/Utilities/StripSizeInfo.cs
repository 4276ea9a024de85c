using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using CydaRo.SDK.Controls;
using CydaRo.Client.Charting;

namespace CydaRo.Client.Utilities
{
	public class StripSizeInfo
	{
		private ChartNode node;
		private ChartNode cell;
		private ChartSizeType extType;
		private SizeF defaultSizeCell;
		private SizeF defaultSizeSect;
		private SizeF extendedSizeCell;
		private SizeF extendedSizeSect;

		public StripSizeInfo() { }

		public ChartNode Node
		{
			get { return this.node; }
			set { this.node = value; }
		}

		public SizeF DefaultNodeSize
		{
			get { return this.defaultSizeCell; }
			set { this.defaultSizeCell = value; }
		}

		public SizeF ExtendedNodeSize
		{
			get { return this.extendedSizeCell; }
			set { this.extendedSizeCell = value; }
		}

		public SizeF DefaultStripSize
		{
			get { return this.defaultSizeSect; }
			set { this.defaultSizeSect = value; }
		}

		public SizeF ExtendedStripSize
		{
			get { return this.extendedSizeSect; }
			set { this.extendedSizeSect = value; }
		}

		public ChartNode Strip
		{
			get { return this.cell; }
			set { this.cell = value; }
		}

		public ChartSizeType StripSizeState
		{
			get { return this.extType; }
			set { this.extType = value; }
		}
	}
}
