using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for PickObjectType.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public enum PickObjectType
	{
		/// <summary>
		/// Choose is 0 and so the default.
		/// </summary>
		Choose,
		New,
		SaveAs,
		SaveTo,
	}
}
