// Stand-in for the commercial SkinSoft VisualStyler component, which no package registry serves.
namespace SkinSoft.VisualStyler
{
	public enum ShadowStyle
	{
		None,
		Windows2000
	}

	public enum ToolStripRenderStyle
	{
		Default,
		VisualStyle
	}
}
