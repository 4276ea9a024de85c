/*
 * Records a batch of item moves as (new index, old index) pairs and hands the whole record to its
 * parent when undone or redone. Start creates and begins the undo and returns null when the object
 * or item type is null or when undo is not allowed. It also returns null on failure if
 * BaseUndo.IgnoreError is set, and rethrows otherwise. The caller then calls AddObject once per
 * move, and the parent reads the moves back through ObjectCount and GetObject.
 */
using System;
namespace CydaRo.SDK.Undo
{
	public class ObjectItemMoveInfo
	{
		private int newIndex;
		private int oldIndex;
		public ObjectItemMoveInfo(int nNewIndex, int nOldIndex)
		{
			this.newIndex = nNewIndex;
			this.oldIndex = nOldIndex;
		}
		public int NewIndex
		{
			get
			{
				return this.newIndex;
			}
			set
			{
				this.newIndex = value;
			}
		}
		public int OldIndex
		{
			get
			{
				return this.oldIndex;
			}
			set
			{
				this.oldIndex = value;
			}
		}
	}
	public class ObjectItemMoveUndo : BaseUndo
	{
		private Type itemType;
		private PSList<ObjectItemMoveInfo> moves = new PSList<ObjectItemMoveInfo>();
		public ObjectItemMoveUndo(AllowUndoType allowType): base(allowType)
		{
		}
		/// <summary>
		/// Nothing is captured here, because the moves are recorded through AddObject.
		/// </summary>
		public override void GetInfo(bool bNew)
		{
		}
		public ObjectItemMoveInfo GetObject(int nObject)
		{
			return this.moves[nObject];
		}
		public override void SetInfo(bool bNew)
		{
			// Raises the object-change notification before the parent replays the moves.
			base.NotifyObjectChange();
			IObjectItemUndoParent parent = base.Parent as IObjectItemUndoParent;
			if (parent != null)
			{
				parent.UndoItemMove(bNew, this);
				return;
			}
			// A parent that is not an IObjectItemUndoParent cannot apply moves, so an ObjectInit
			// exception is thrown.
			throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
		}
		public void AddObject(int nNewIndex, int nOldIndex)
		{
			ObjectItemMoveInfo moveInfo = new ObjectItemMoveInfo(nNewIndex, nOldIndex);
			this.moves.Add(moveInfo);
		}
		public static ObjectItemMoveUndo Start(object o, Type itemType, IObjectItemUndoParent parent, string sMenuText)
		{
			if (o == null || itemType == null)
			{
				return null;
			}
			AllowUndoType allowUndoType = BaseUndo.Allow(parent);
			// Zero means BaseUndo.Allow refused undo for this parent.
			if (allowUndoType == 0)
			{
				return null;
			}
			ObjectItemMoveUndo objectItemMoveUndo = null;
			try
			{
				objectItemMoveUndo = new ObjectItemMoveUndo(allowUndoType);
				objectItemMoveUndo.Object = o;
				objectItemMoveUndo.Parent = parent;
				objectItemMoveUndo.MenuText = sMenuText;
				objectItemMoveUndo.itemType = itemType;
				objectItemMoveUndo.Begin();
			}
			catch (Exception exception)
			{
				objectItemMoveUndo = null;
				if (!BaseUndo.IgnoreError)
				{
					throw exception;
				}
			}
			return objectItemMoveUndo;
		}
		public Type ItemType
		{
			get
			{
				return this.itemType;
			}
		}
		public int ObjectCount
		{
			get
			{
				return this.moves.Count;
			}
		}
	}
}
