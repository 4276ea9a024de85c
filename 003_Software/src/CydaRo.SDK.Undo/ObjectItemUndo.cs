using System;
using CydaRo.SDK.Diagnostics;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// Class to undo an Object
	/// </summary>
	public class ObjectItemUndo : BaseUndo
	{
		private bool n_bTotal;
		private ISettableObject n_iOriginalObject;

		private ISettableObject n_iNew;
		private ISettableObject n_iOld;

		/// <summary>
		/// Constructor for new Object
		/// </summary>
		/// <param name="allowType">has to be Commit!</param>
		public ObjectItemUndo(AllowUndoType allowType)
			: base(allowType)
		{
		}

		/// <summary>
		/// Start a undo Object
		/// </summary>
		/// <param name="o">object i belongs to</param>
		/// <param name="item">settings object to backup</param>
		/// <param name="parent">parent of the undo class</param>
		/// <param name="sMenuText">text to display in the edit menu</param>
		/// <param name="bTotal">restore in setue or not, undo not what has changed</param>
		/// <returns>new undo</returns>
		public static ObjectItemUndo Start(object o, ISettableObject item, IUndoParent parent, string sMenuText, bool bTotal)
		{
			if (o == null || item == null)
			{
				return null;
			}

			AllowUndoType type = Allow(parent);

			if (type == AllowUndoType.DontCommit)
			{
				return null;
			}

			ObjectItemUndo undo = null;

			try
			{
				undo = new ObjectItemUndo(type);

				undo.Object = o;
				undo.Parent = parent;
				undo.MenuText = sMenuText;
				undo.n_bTotal = bTotal;
				undo.n_iOriginalObject = item;
				undo.Begin();

			}
			catch (Exception err)
			{
				undo = null;

				if (!IgnoreError)
				{
					throw err;
				}
			}

			return undo;
		}

		/// <summary>
		/// Method to finish the undo
		/// </summary>
		/// <param name="bCommit">should commit the undo</param>
		/// <param name="bRestore">should undo the change?</param>
		public override void Finish(bool bCommit, bool bRestore)
		{
			bool bRemove = false;
			n_iOld = null;

			try
			{
				if (bCommit)
				{
					Commit();
					bRemove = true;
				}
				else
				{
					if (bRestore)
					{
						n_iOriginalObject.Copy(n_iNew, true, n_bTotal);
					}
					if (RecordOnBegin)
					{
						RemoveRedo();
					}
				}
			}
			finally
			{
				if (!bRemove)
				{
					n_iOld = null;
				}
			}
		}

		/// <summary>
		/// Method to get the information to be restored.
		/// </summary>
		/// <param name="bNew">should be new or should be restored</param>
		public override void GetInfo(bool bNew)
		{
			ISettableObject o = n_iOriginalObject.Clone(false, n_bTotal) as ISettableObject;

			if (bNew)
			{
				n_iOld = o;
			}
			else
			{
				n_iNew = o;
			}
		}

		/// <summary>
		/// Method to set the new Information
		/// </summary>
		/// <param name="bNew">new or old/restored</param>
		public override void SetInfo(bool bNew)
		{
			NotifyObjectChange();

			if (bNew)
			{
				n_iOriginalObject.Copy(n_iOld, true, n_bTotal);
			}
			else
			{
				n_iOriginalObject.Copy(n_iNew, true, n_bTotal);
			}

			NotifyObjectUpdate();
		}

		/// <summary>
		/// Whether the undo is added to the history when it begins
		/// </summary>
		/// <returns>true when the parent is a plugin host</returns>
		protected override bool RecordOnBegin
		{
			get { return Parent is CydaRo.SDK.Plugins.IPluginHost; }
		}

		/// <summary>
		/// Original ISettableObject 
		/// </summary>
		public ISettableObject Item
		{
			get { return n_iOriginalObject; }
		}

		/// <summary>
		/// Type of object
		/// </summary>
		public Type ItemType
		{
			get
			{
				if (n_iOriginalObject != null)
				{
					return n_iOriginalObject.GetType();
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Should restore all properties
		/// </summary>
		public bool Total
		{
			get { return n_bTotal; }
		}
	}
}
