/*
 * Read-only pair of a clip rectangle and a clip Region, set once by the constructor and exposed
 * through getters only.
 */
using System.Drawing;
namespace CydaRo.SDK.Charting
{
	public struct ClipState
	{
		private Rectangle bounds;
		private Region region;
		public ClipState(Rectangle rcBounds, Region region)
		{
			this.bounds = rcBounds;
			this.region = region;
		}
		public Rectangle Bounds
		{
			get
			{
				return this.bounds;
			}
		}
		public Region Region
		{
			get
			{
				return this.region;
			}
		}
	}
}
