using CydaRo.SDK.Undo;

namespace A
{
	/// <summary>
	/// The undo parent of chart strip changes.
	/// </summary>
	public interface YI : IUndoParent
	{
	}
}
