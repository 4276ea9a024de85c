using A;
using CydaRo.Cells.Basic;
using CydaRo.Client.Objects;
using CydaRo.SDK.Objects;

namespace GALNENIA.Cells.Basic
{
	/// <summary>
	/// Shows the editor of the object that a common cell editor edits in its property page.
	/// </summary>
	internal class ObjectEditorHandler
	{
		private readonly MP mPage;
		private NamedGroup mParent;

		public ObjectEditorHandler(MP page)
		{
			mPage = page;
		}

		public IObjectEditParent EditObjectParent
		{
			get { return mPage.ParentObject; }
			set { mPage.ParentObject = value; }
		}

		public NamedGroup ObjectParent
		{
			get { return mParent; }
			set { mParent = value; }
		}

		public void CancelEdit()
		{
			CellParentControlBase editor = mPage.CurrentEditor;
			if (editor != null) {
				editor.SwitchCheckStates(false);
			}
		}

		public ObjectEditorHandler UpdateCommon(NamedObject common, bool bForceUpdate)
		{
			mPage.CurrentEditor = mPage.AssociateEditGrid(common, bForceUpdate);
			return this;
		}
	}
}
