/*
 * Shows one grid row per object of a collection held in Object, each row an ObjectItem wrapping
 * its object. The collection is reached only through virtual members that here describe an empty
 * list and are overridden by subclasses. SetObject stores the collection and CreateContents builds
 * the rows; clipboard, item-tool and cell-edit commands change collection and rows together inside
 * undo records started from UndoParent. FinishObjectUndo or FinishObjectItem then marks the edit
 * parent modified, closes the record and refreshes parent and tool state, and UndoItemClip and
 * UndoItemMove replay the records.
 */
namespace CydaRo.SDK.Controls
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using CydaRo.SDK.Objects;
	using CydaRo.SDK.Undo;

	public class ObjectItemList:CellGrid, IClipTarget, IItemToolsParent, IObjectItemUndoParent, IUndoParent, IObjectParent<object>
	{
		private ItemTools m_ItemTools;
		private IItemToolsParent m_ItemToolsParent;
		private object m_Object;
		private IUndoParent m_UndoParent;

		public ObjectItemList()
		{
			// A selection change only refreshes the item tools' total and selected index;
			// clipboard state is refreshed through UpdateStatus.
			SelectionChangedEvent += new EventHandler<CellEventArgs>(List_SelectionChangedEvent);
		}

		#region IClipTarget Members
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public bool CanClipCopy
		{
			// In this class ClipboardFormat throws, so copy and paste work only when a subclass
			// overrides it.
			get {return ClipboardFormat!=null && ObjectItem!=null;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public bool CanClipDelete
		{
			get {return ObjectItem!=null;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public bool CanClipPaste
		{
			get {return ClipboardHasObject;}
		}

		public void ClipCopy()
		{
			var objitem = ObjectItem;
			if (objitem==null || !CanClipCopy)
				throw new PSSDKException(PSSDKExceptionCode.CantCopy);

			// The active row's object goes on the clipboard tagged with the application name and
			// version, which GetObjectFromClipboard passes back when reading.
			PSSDK.SetClipboardData(objitem.Object,ClipboardFormat,PSSDK.ApplicationName,PSSDK.Version);
		}

		public string ClipCopyMenuText
		{
			get {return ObjectName;}
		}

		public void ClipCut()
		{
			// Copy runs first, so if it throws nothing is deleted; the deletion is its own undo
			// step labelled with the cut text.
			ClipCopy();
			ClipDeleteActiveItem(ClipCutMenuText);
		}

		public void ClipDelete()
		{
			ClipDeleteActiveItem(ClipDeleteMenuText);
		}

		public void ClipPaste()
		{
			// Paste replaces the object of the active row rather than inserting; the old object is
			// stored as the extra object of the undo entry so UndoItemClip can swap the two back.
			var obj = GetObjectFromClipboard(false);
			if (obj==null)
				throw new PSSDKException(PSSDKExceptionCode.CantPaste);

			bool success = false;
			ObjectItemClipUndo undo = null;

			try
			{
				IObjectItemUndoParent undoparent = UndoParent as IObjectItemUndoParent;
				undo = ObjectItemClipUndo.Start(Object,undoparent,PasteMenuText,true);

				int oldRow = ActiveRowIndex;

				ObjectItem noi = GetRowItem(oldRow);
				object oOld = noi.Object;

				if (undo!=null)
					undo.AddObject(obj,(uint)oldRow,true,oOld);

				ReplaceObjectItem(oldRow,oOld,obj);
				UpdateGridRow(oldRow,false);

				RefreshGrid();
				UpdateAll();
				success = true;
			}
			finally
			{
				// Runs whether or not the replace threw; success decides whether the edit parent
				// is marked modified and how the record is finished.
				FinishObjectUndo(undo,success,true,false);
			}
		}

		public string ClipPasteMenuText
		{
			get {return ObjectName;}
		}

		public virtual void UpdateClipState()
		{
			var objitem = ObjectItem;
			int nObject;
			GridRowCollection rows;

			rows = Rows;
			ObjectItem o;
			// Each row is made active in turn so its item updates its clip state against itself;
			// the previously active row, if any, is selected again afterwards and the update
			// passes to a parent that is also a clip target.
			for (nObject=0;nObject<rows.RowCount;nObject++)
			{
				o = GetRow(nObject) as ObjectItem;
				ActiveRow = o;
				o.UpdateClipState();
			}

			if (objitem!=null)
				ActiveRow = objitem;

			IClipTarget parent = Parent as IClipTarget;
			if (parent!=null)
				parent.UpdateClipState();
		}
		#endregion

		#region Internals
		/// <summary>
		/// Removes the active row's object from the collection and the grid, recording it with its
		/// row index so undo can put it back there. Returns true only when the removal completed;
		/// an exception propagates after the finally closes the record with success false.
		/// </summary>
		protected bool ClipDeleteActiveItem(string clipDeleteMenuText)
		{
			bool success = false;
			ObjectItemClipUndo undo = null;

			try
			{
				IObjectItemUndoParent undoparent = UndoParent as IObjectItemUndoParent;
				undo = ObjectItemClipUndo.Start(Object,undoparent,clipDeleteMenuText,false);
				int oldRow = ActiveRowIndex;
				ObjectItem noi = GetRowItem(oldRow);
				if (undo!=null)
				{
					ISettableObject oc = noi.Object as ISettableObject;
					undo.AddObject(oc,(uint)oldRow,false);
				}

				RemoveObjectItem(oldRow,noi);

				// Deleting the last row leaves the index one past the end: with 3 rows, deleting
				// row 2 leaves RowCount 2, so row 1 is refreshed.
				if (oldRow>=RowCount)
					oldRow--;

				UpdateGridRow(oldRow,false);

				RefreshGrid();
				UpdateAll();
				success = true;
			}
			finally
			{
				FinishObjectUndo(undo,success,true,false);
			}
			return success;
		}

		protected ISettableObject GetObjectFromClipboard(bool silent)
		{
			// A clipboard result that is not an ISettableObject comes back as null, which
			// ClipPaste treats as nothing to paste.
			return PSSDK.GetClipboardData(Object,ClipboardFormat,PSSDK.ApplicationName,PSSDK.Version,silent) as ISettableObject;
		}

		protected bool ClipboardHasObject
		{
			get {return PSSDK.HasClipboardData(ClipboardFormat);}
		}
		#endregion

		#region ICell Members
		public override void CellChanged(Cell cell, CellChangeStyle change)
		{
			// Only whole-cell and colour changes are accepted; any other style throws before an
			// undo record is started.
			if (change!=CellChangeStyle.Total && change!=CellChangeStyle.Color)
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);

			bool success = false;

			ObjectItemUndo undo = null;
			try
			{
				// The cell commands share one pattern: start an undo record for the active item's
				// object, let the ObjectItem do the work, then FinishObjectItem closes the record
				// with the outcome and redraws the row.
				undo = GetObjectItemUndo(true);
				ObjectItem oi = ObjectItem;
				oi.CellChanged(cell,change);
				success = true;
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
		}

		public override void CopyCell(Cell cell)
		{
			// Copying a cell leaves the object unchanged, so no undo record is made and only the
			// parent is refreshed.
			try
			{
				ObjectItem oi = ObjectItem;
				oi.CopyCell(cell);
			}
			finally
			{
				UpdateParent();
			}
		}

		public override bool EditCell(Cell cell)
		{
			bool success = false;

			ObjectItemUndo undo = null;
			try
			{
				undo = GetObjectItemUndo(true);
				ObjectItem oi = ObjectItem;
				// The item's own result is the outcome, so an edit the item reports as not done
				// closes the record with success false.
				success = oi.EditCell(cell);
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
			return success;
		}

		public override void ParseCell(Cell cell)
		{
			bool success = false;

			ObjectItemUndo undo = null;
			try
			{
				undo = GetObjectItemUndo(true);
				ObjectItem oi = ObjectItem;
				oi.ParseCell(cell);
				success = true;
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
		}

		public override void PasteCell(Cell cell)
		{
			bool success = false;

			ObjectItemUndo undo = null;
			try
			{
				undo = GetObjectItemUndo(true);
				ObjectItem oi = ObjectItem;
				oi.PasteCell(cell);
				success = true;
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
		}

		public override void PickCell(Cell cell)
		{
			bool success = false;
			ObjectItemUndo undo = null;
			try
			{
				undo = GetObjectItemUndo(true);
				ObjectItem oi = ObjectItem;
				oi.PickCell(cell);
				success = true;
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
		}
		#endregion

		#region IItemToolsParent Members
		public bool CanCopyItem(object sender)
		{
			return Object!=null && CanClipCopy;
		}

		public bool CanPasteItem(object sender)
		{
			return Object!=null && CanClipPaste;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public object ItemParent
		{
			get {return Object;}
		}

		public void OnCopyItem(object sender)
		{
			// The item-tool handlers catch every exception and show it through PSSDK.ShowError
			// instead of letting it reach the caller.
			try
			{
				ClipCopy();
				UpdateStatus();
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		public void OnDeleteItem(object sender)
		{
			try
			{
				if (CanClipDelete)
				{
					if (ClipDeleteActiveItem(ClipDeleteMenuText))
					{
						// Parent notification and the item refresh happen only when the delete
						// completed.
						if (ItemToolsParent!=null)
							ItemToolsParent.OnDeleteItem(this);

						RefreshItems();
					}
				}
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		public void OnInsertItem(object sender)
		{
			// The form active at the start is activated again at the end, whatever the outcome.
			Form f = Form.ActiveForm;
			try
			{
				if (CanNew)
				{
					bool success = false;
					ObjectItemClipUndo undo = null;
					try
					{
						// While the edit parent is creating an object, no undo record is started
						// for the insert.
						if (!InCreate)
						{
							IObjectItemUndoParent undoparent = UndoParent as IObjectItemUndoParent;
							undo = ObjectItemClipUndo.Start(Object,undoparent,ClipInsertMenuText,true);
						}

						ObjectItem noi = ObjectItem;
						// In OverlayList, CreateObject also inserts the new row through
						// OnAddObject, so the row is found afterwards by the new object's index.
						ISettableObject obj = CreateObject(null) as ISettableObject;
						int nObject = GetObjectIndex(obj);
						noi = GetRowItem(nObject);
						if (undo!=null)
							undo.AddObject(obj,(uint)nObject,true);

						try
						{
							// When the new item asks for editing, the active cell is edited at
							// once; its return value is not checked, only whether it throws.
							if (noi.EditNew)
								EditCell(Cell);
							success = true;
						}
						finally
						{
							// Without an undo record a failed insert is rolled back here by
							// removing the new object and its row; with a record, the row stays
							// and the record is finished with success false.
							if (!success && undo==null)
							{
								RemoveObjectItem(nObject,noi);

								if (nObject>=RowCount)
									nObject--;

								UpdateGridRow(nObject,false);

								RefreshGrid();
								UpdateAll();
							}
						}
					}
					finally
					{
						FinishObjectUndo(undo,success,true,false);
					}

					if (success && ItemToolsParent!=null)
						ItemToolsParent.OnInsertItem(this);
				}
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
			finally
			{
				if (f!=null)
					f.Activate();
			}
		}

		public void OnMoveItemDown(object sender)
		{
			try
			{
				// Item tools, when attached, decide whether the move is allowed; with none
				// attached the move always proceeds.
				if (ItemTools==null || ItemTools.CanMoveDown)
				{
					bool success = false;

					ObjectItemMoveUndo undo = null;
					try
					{
						int oldRow = ActiveRowIndex;

						ObjectItem noi = GetRowItem(oldRow);
						object obj = noi.Object;

						IObjectItemUndoParent undoparent = UndoParent as IObjectItemUndoParent;
						undo = ObjectItemMoveUndo.Start(Object,obj.GetType(),undoparent,MoveDownMenuText);

						// Moving row 2 down moves it to row 3, and the undo entry records the
						// indices 3 and 2.
						MoveActiveItem(oldRow,oldRow+1);
						if (undo!=null)
							undo.AddObject(oldRow+1,oldRow);
						success = true;
					}
					finally
					{
						FinishObjectUndo(undo,success,true,false);
					}

					if (success && ItemToolsParent!=null)
						ItemToolsParent.OnMoveItemDown(this);
				}
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		public void OnMoveItemUp(object sender)
		{
			try
			{
				if (ItemTools==null || ItemTools.CanMoveUp)
				{
					bool success = false;

					ObjectItemMoveUndo undo = null;
					try
					{
						int oldRow = ActiveRowIndex;

						ObjectItem noi = GetRowItem(oldRow);
						object obj = noi.Object;

						IObjectItemUndoParent undoparent = UndoParent as IObjectItemUndoParent;
						undo = ObjectItemMoveUndo.Start(Object,obj.GetType(),undoparent,MoveUpMenuText);

						// Moving row 2 up moves it to row 1, and the undo entry records the
						// indices 1 and 2.
						MoveActiveItem(oldRow,oldRow-1);
						if (undo!=null)
							undo.AddObject(oldRow-1,oldRow);
						success = true;
					}
					finally
					{
						FinishObjectUndo(undo,success,true,false);
					}

					if (success && ItemToolsParent!=null)
						ItemToolsParent.OnMoveItemUp(this);
				}
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		public void OnPasteItem(object sender)
		{
			try
			{
				ClipPaste();
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}
		#endregion

		#region IObjectItemUndoParent Members
		public void ChangeObject(object o)
		{
			// This list does not support ChangeObject or UpdateObject; both always throw.
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public void UpdateObject(object o)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
		{
			Focus();
			int nObject;

			int n = undo.ObjectCount;
			// Only the first entry of the record is replayed, and its Extra value holds the row
			// index stored when the record was made.
			ObjectItemClipInfo info = undo.GetObjectInfo(0);

			nObject = (int)info.Extra;
			object o = info.Object;
			object oExtra = info.ExtraObject;

			// With no extra object the entry is a plain insert or delete: bInsert puts the object
			// back at its index, otherwise the row at that index is removed. With an extra object
			// the entry came from a paste, and the two objects are swapped in the direction
			// bInsert selects.
			if (oExtra==null)
			{
				if (bInsert)
				{
					// With 3 objects and a stored index of 3, oNext is null and the object goes to
					// the end.
					object oNext = nObject<ObjectCount ? GetObject(nObject) : null;
					InsertObject(o,oNext);
					InsertRowItem(nObject,o);
					EditActiveRowItem(false);
				}
				else
				{
					ObjectItem noi = GetRowItem(nObject);
					RemoveObjectItem(nObject,noi);
					if (nObject>=RowCount)
						nObject--;
				}
			}
			else
			{
				if (bInsert)
					ReplaceObjectItem(nObject,oExtra,o);
				else
					ReplaceObjectItem(nObject,o,oExtra);
			}
			UpdateGridRow(nObject,false);
			RefreshGrid();
			UpdateAll();
			UpdateParent();
		}

		public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
		{
			ObjectItemMoveInfo info = undo.GetObject(0);

			Focus();
			// Redo repeats the move from OldIndex to NewIndex; undo moves from NewIndex back to
			// OldIndex.
			if (bRedo)
				MoveActiveItem(info.OldIndex,info.NewIndex);
			else
				MoveActiveItem(info.NewIndex,info.OldIndex);

			UpdateParent();
		}
		#endregion

		#region CreateObject Members
		/// <summary>
		/// These defaults describe an empty collection that ignores changes: nothing is created,
		/// lookups give null or -1 and the count is 0; subclasses override them with the real
		/// collection.
		/// </summary>
		public virtual object CreateObject(object oNext)
		{
			return null;
		}
		#endregion

		#region ForEach Members
		public virtual void ForEachObject(Action<object> action)
		{
		}
		#endregion

		#region IObjectParent Members
		public virtual object GetObject(int nObject)
		{
			return null;
		}
		#endregion

		#region GetObjectIndex Members
		public virtual int GetObjectIndex(object o)
		{
			return -1;
		}
		#endregion

		#region IObjectParent Members
		public virtual void InsertObject(object o,object oNext)
		{
		}
		#endregion

		#region MoveObject Members
		public virtual void MoveObject(object o, object oNext)
		{
		}
		#endregion

		#region ObjectCount Members
		public virtual int ObjectCount
		{
			get {return 0;}
		}
		#endregion

		#region IObjectParent Members
		public virtual void RemoveObject(object o)
		{
		}
		#endregion

		#region ReplaceObject Members
		public virtual void ReplaceObject(object oNew,object oOld)
		{
		}
		#endregion

		#region SetObjectEnabled Members
		public virtual void SetObjectEnabled(object o, bool bEnabled)
		{
		}
		#endregion

		#region Internals
		protected ObjectItem InsertRowItem(int nRow, object o)
		{
			// The row item comes from the subclass's NewItem, which must not return null; it
			// shares this grid's columns and loads its cells from the object once inserted.
			ObjectItem noi = NewItem();
			noi.Object = o;
			noi.Columns = Columns;
			InsertRow(nRow,noi);

			noi.UpdateData(false);

			if (nRow==-1)
				nRow = RowCount-1;

			return noi;
		}

		/// <summary>
		/// Serves as the ForEachObject callback in CreateContents, adding one row per object in the
		/// order the subclass visits them.
		/// </summary>
		protected void InsertRowItem(object o)
		{
			InsertRowItem(-1,o);
		}

		[Conditional("DEBUG")]
		void Test()
		{
		}
		#endregion

		#region Virtual Members
		// Virtual functions
		protected virtual ObjectItem NewItem()
		{
			return null;
		}
		#endregion

		#region Base Class Overrides
		protected void CreateContents()
		{
			SuspendLayout();

			// Rebuilds every row from the collection with layout suspended; when Object is null
			// the grid stays empty.
			DeleteAllRows();	// Make sure we don't have anything

			if (Object!=null)
				ForEachObject(InsertRowItem);

			RefreshGrid();
			UpdateAll();
			UpdateParent();

			ResumeLayout(true);
		}
		#endregion

		#region Refresh Overrides
		protected ObjectItem GetRowItem(int nRow)
		{
			// An index at or past the end gives null rather than an exception.
			if (nRow<RowCount)
				return GetRow(nRow) as ObjectItem;
			return null;
		}
		#endregion

		#region Update Members
		protected void EditModified(bool bDelete, bool bClearCreate)
		{
			var editparent = ObjectEditParent;
			if (editparent!=null)
				editparent.ModifyObjectItem(bDelete,bClearCreate);
		}
		#endregion

		#region Command Methods
		protected void MoveActiveItem(int nFrom, int nTo)
		{
			object o = GetObject(nFrom);
			// Finds the object the moved one must precede: moving 1 to 3 among 5 gives nNext 4, so
			// it goes before object 4; moving 3 to 1 gives nNext 1. A target on the last row gives
			// null, the end.
			int nNext = (nFrom>nTo) ? nTo : nTo+1;
			object oNext = (nNext<ObjectCount) ? GetObject(nNext) : null;
			MoveObject(o,oNext);

			MoveRow(nFrom,nTo,true);
			UpdateAll();
			UpdateGridRow(nTo,false);
		}

		public void OnAddObject(object o)
		{
			// The object must already be in the collection, since its index there picks the grid
			// row.
			int nObject = GetObjectIndex(o);
			Focus();
			InsertRowItem(nObject,o);
			UpdateRowItem(nObject);
		}

		public void OnEnableItem()
		{
			bool success = true;

			ObjectItemUndo undo = null;
			try
			{
				int nObject = ActiveRowIndex;
				ObjectItem noi = GetRowItem(nObject);
				// Toggles the active row's enabled state, labelling the undo record Enable or
				// Disable by the new state.
				bool bEnable = !noi.Enabled;

				ISettableObject o = noi.Object as ISettableObject;
				undo = ObjectItemUndo.Start(Object,o,UndoParent,bEnable?EnableCaption:DisableCaption,false);

				SetObjectEnabled(noi.Object,bEnable);

				success = true;
			}
			finally
			{
				FinishObjectItem(undo,success);
			}
		}

		protected void RemoveObjectItem(int nObject, ObjectItem noi)
		{
			// The object is taken out of the collection first, then the grid row at the same
			// index.
			object o = GetObject(nObject);
			RemoveObject(o);
			RemoveRow(nObject,false);
			EditActiveRowItem(false);
		}

		protected void ReplaceObjectItem(int nObject, object oOld, object oNew)
		{
			ObjectItem noi = GetRowItem(nObject);
			// The collection entry is swapped first, then the row's item is pointed at the new
			// object and redrawn.
			ReplaceObject(oNew,oOld);
			noi.Object = oNew;
			UpdateRowItem(nObject);
		}
		#endregion

		#region Selected Object Members
		protected ObjectItem ObjectItem
		{
			get {return ActiveRow as ObjectItem;}
		}
		#endregion

		#region ICell Overrides
		public override bool AllowColumnFocus
		{
			get {return false;}
		}

		public override bool IsCellEnabled(Cell cell)
		{
			return Enabled;
		}
		#endregion

		#region Properties
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),XmlIgnore]
		public virtual bool CanNew
		{
			get {return ItemTools==null || ItemTools.CanNew;}
		}

		private string ClipCutMenuText
		{
			get {return string.Format(global::A.OM.sObjectCut,ObjectName);}
		}

		protected virtual string ClipEditStatus
		{
			get
			{
				string name = ObjectName;
				int nColumn = ActiveColumnIndex;
				// With no active column the caption of column 0 is used, giving e.g. the object
				// name followed by the first column's caption.
				if (nColumn==-1)
					nColumn = 0;
				GridColumn col = GetColumn(nColumn);
				string caption = col!=null ? col.Caption : string.Empty;
				return PSString.JoinSpace(name,caption);
			}
		}

		private string ClipDeleteMenuText
		{
			get {return string.Format(global::A.OM.sObjectDelete,ObjectName);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public override Size DesiredSize
		{
			get
			{
				Size sz = base.DesiredSize;
				// The grid never asks for less than 150 pixels of height.
				if (sz.Height<150)
					sz.Height = 150;
				return sz;
			}
		}

		private string DisableCaption
		{
			get {return string.Format(global::A.OM.sObjectDisable,ObjectName);}
		}

		private string EnableCaption
		{
			get {return string.Format(global::A.OM.sObjectEnable,ObjectName);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public bool InCreate
		{
			get
			{
				var editparent = ObjectEditParent;
				return editparent!=null && editparent.InObjectCreate;
			}
			set
			{
				var editparent = ObjectEditParent;
				if (editparent!=null)
					editparent.InObjectCreate = value;
			}
		}

		private string ClipInsertMenuText
		{
			get {return string.Format(global::A.OM.sObjectInsert,ObjectName);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public bool ItemEnabled
		{
			get
			{
				ObjectItem noi = ObjectItem;
				return noi!=null && noi.Enabled;
			}
		}

		protected virtual DataFormats.Format ClipboardFormat
		{
			// Subclasses that use the clipboard must override this; OverlayList does.
			get {throw new PSSDKException(PSSDKExceptionCode.NotSupported);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public ItemTools ItemTools
		{
			get {return m_ItemTools;}
			set {m_ItemTools=value;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public IItemToolsParent ItemToolsParent
		{
			get {return m_ItemToolsParent;}
			set {m_ItemToolsParent=value;}
		}

		private string MoveDownMenuText
		{
			get {return string.Format(global::A.OM.sObjectMoveDown,ObjectName);}
		}

		private string MoveUpMenuText
		{
			get {return string.Format(global::A.OM.sObjectMoveUp,ObjectName);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public object Object
		{
			get {return m_Object;}
			set
			{
				// Assigning a different reference only flags the grid for update; rows are rebuilt
				// by SetObject through CreateContents.
				if (!object.ReferenceEquals(m_Object,value))
				{
					m_Object = value;

					NeedsUpdate = true;
				}
			}
		}

		[Browsable(false),XmlIgnore,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected IObjectEditParent ObjectEditParent
		{
			get
			{
				// The containing control is asked first, then the undo parent; PluginEditParent
				// below uses the same order.
				IObjectEditParent pp = Parent as IObjectEditParent;
				if (pp==null)
					pp = UndoParent as IObjectEditParent;

				return pp;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public virtual string ObjectName
		{
			get {return string.Empty;}
		}

		private string PasteMenuText
		{
			get {return string.Format(global::A.OM.sObjectPaste,ObjectName);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),XmlIgnore,Browsable(false)]
		protected IPluginEditParent PluginEditParent
		{
			get
			{
				IPluginEditParent pp = Parent as IPluginEditParent;
				if (pp==null)
					pp = UndoParent as IPluginEditParent;

				return pp;
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),XmlIgnore]
		public IUndoParent UndoParent
		{
			get {return m_UndoParent;}
			set {m_UndoParent = value;}
		}
		#endregion

		#region Update Members
		protected void FinishObjectItem(ObjectItemUndo undo, bool success)
		{
			ObjectItem noi = ObjectItem;
			// Every step depends on an active row; without one the method returns without
			// finishing the undo record or refreshing.
			if (noi!=null)
			{
				noi.UpdateData(false);

				if (success)
					EditModified(false,false);
				if (undo!=null)
					undo.Finish(success,true);

				int nObject = ActiveRowIndex;
				UpdateRowItem(nObject);
				UpdateParent();
			}
		}

		protected void FinishObjectUndo(IUndo undo, bool success, bool bNotify, bool bDelete)
		{
			// The edit parent is marked modified only on success, but the parent and tool state
			// are refreshed either way.
			if (success)
				EditModified(bDelete,false);
			if (undo!=null)
				undo.Finish(success,bNotify);

			UpdateParent();
		}

		protected ObjectItemUndo GetObjectItemUndo(bool bBegin)
		{
			ObjectItem noi = ObjectItem;
			// Needs an active row; the record is labelled with ClipEditStatus.
			ISettableObject o = noi.Object as ISettableObject;
			return ObjectItemUndo.Start(Object,o,UndoParent,ClipEditStatus,bBegin);
		}

		public void RefreshItems()
		{
			GridRowCollection rows = Rows;

			int n;
			ObjectItem noi;
			// Reloads each row's cells from its object, then redraws and refreshes tool and clip
			// state.
			for (n=0;n<rows.RowCount;n++)
			{
				noi = rows.GetRow(n) as ObjectItem;
				noi.UpdateData(false);
			}
			RefreshGrid();
			UpdateAll();
			UpdateStatus();
		}

		public void SetObject(object o)
		{
			Object = o;
			CreateContents();
		}

		private void UpdateRowItem(int nObject)
		{
			// Skips -1 and any index whose object lookup gives null.
			if (nObject!=-1)
			{
				object o = GetObject(nObject);
				if (o!=null)
				{
					UpdateRow(nObject,false);
					UpdateGridRow(nObject,true);
				}
			}
		}

		private void UpdateToolsState()
		{
			if (ItemTools!=null)
			{
				ItemTools.TotalItems = RowCount;
				ItemTools.SelectedItem = ActiveRowIndex;
			}
		}

		private void UpdateStatus()
		{
			UpdateToolsState();
			UpdateClipState();
		}

		public void UpdateParent()
		{
			// The plugin edit parent is told first, then tool counts and clip state are refreshed.
			var pluginEditParent = PluginEditParent;
			if (pluginEditParent!=null)
				pluginEditParent.EditPropertyUpdate();

			UpdateStatus();
		}

		public void EnableControls()
		{
			UpdateClipState();
		}

		void List_SelectionChangedEvent(object sender, CellEventArgs e)
		{
			UpdateToolsState();
		}
		#endregion
	}
}
