// Stand-in for the commercial SkinSoft VisualStyler component, which no package registry serves.
using System;

namespace SkinSoft.VisualStyler.Licensing
{
	/// <summary>
	/// The licence a form's resources hand to its VisualStyler; the stand-in only carries it.
	/// </summary>
	[Serializable]
	public class VisualStylerLicense
	{
	}
}
