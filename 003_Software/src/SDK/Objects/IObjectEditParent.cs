/*
 * Declares an undo parent for object edits. StartObjectUndo opens an IUndo from menu text and
 * total and allow-last flags, and FinishObjectUndo takes that IUndo back with commit, restore,
 * apply-children and force-update flags; ModifyObjectItem takes the same last two flags.
 */
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IObjectEditParent.
	/// </summary>
	public interface IObjectEditParent : IObjectUndoParent
	{
		void					SortObjects();
		bool					InObjectCreate
		{
			get;
			set;
		}
		void					FinishObjectUndo(IUndo undo, bool bCommit, bool bRestore, bool bApplyChildren, bool bForceUpdate);
		void					ModifyObjectItem(bool bApplyChildren, bool bForceUpdate);
		IUndo					StartObjectUndo(string sMenuText, bool bTotal, bool bAllowLast);
		void					ObjectTypeChange();
	}
}
