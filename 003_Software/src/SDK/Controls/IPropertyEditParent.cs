/*
 * Extends the undo parent with a property-edit undo bracket: StartPropertyUndo returns an IUndo,
 * which the caller passes back to FinishPropertyUndo with commit and restore flags.
 */
using System.Windows.Forms;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IPropertyEditParent.
	/// </summary>
	public interface IPropertyEditParent	: IUndoParent
	{
		IUndo			StartPropertyUndo(object o, string sMenuText);
		void			FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore);
		void			EditPropertyUpdate();
	}
}
