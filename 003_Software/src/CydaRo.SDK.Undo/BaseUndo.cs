using System;
using System.Windows.Forms;

using CydaRo.SDK.Diagnostics;

namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// base undo class for Implementation of a generic undo
	/// </summary>
	public abstract class BaseUndo : IUndo
	{
		#region private variables

		private string n_sMenuText = string.Empty;
		private AllowUndoType n_udType;
		private object n_oObject;
		private IUndoParent n_ipParent;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="allowType">AllowUndoType</param>
		public BaseUndo(AllowUndoType allowType)
		{
			n_udType = allowType;
		}

		/// <summary>
		/// Method to get information to undo.
		/// </summary>
		/// <param name="bNew">save or restore</param>
		public abstract void GetInfo(bool bNew);
		/// <summary>
		/// Method to set the information, to undo, to document
		/// </summary>
		/// <param name="bNew">save or restore</param>
		public abstract void SetInfo(bool bNew);

		/// <summary>
		/// Method to finish undo
		/// </summary>
		/// <param name="bCommit">commit to document</param>
		/// <param name="bRestore">restore</param>
		public virtual void Finish(bool bCommit, bool bRestore)
		{
			if (bCommit)
			{
				Commit();
			}
		}

		/// <summary>
		/// Undo Menu Text
		/// </summary>
		public string MenuText
		{
			get { return n_sMenuText; }
			protected set { n_sMenuText = value; }
		}

		/// <summary>
		/// Undo Object to restore or save
		/// </summary>
		public object Object
		{
			get { return n_oObject; }
			protected set { n_oObject = value; }
		}

		/// <summary>
		/// The parent/creator of this undo object
		/// </summary>
		public IUndoParent Parent
		{
			get { return n_ipParent; }
			protected set { n_ipParent = value; }
		}

		/// <summary>
		/// Method to redo information
		/// </summary>
		public void Redo()
		{
			SetInfo(true);
		}

		/// <summary>
		/// Method to undo informaiotn
		/// </summary>
		public void Undo()
		{
			SetInfo(false);
		}

		/// <summary>
		/// Method to add this undo to the undo history
		/// </summary>
		protected void AddRedo()
		{
			if (n_udType == AllowUndoType.Commit)
			{
				if (Last != this)
				{
					PSSDK.AddUndo(this);
				}
			}
		}

		#region Static

		/// <summary>
		/// Static Method to get the undo "permission"
		/// </summary>
		/// <param name="parent">Parent</param>
		/// <returns>Undo Type</returns>
		public static AllowUndoType Allow(IUndoParent parent)
		{
			return PSSDK.AllowUndo(parent);
		}

		#endregion

		/// <summary>
		/// Method to get information to undo.
		/// </summary>
		public void Begin()
		{
			GetInfo(false);

			if (RecordOnBegin)
			{
				AddRedo();
			}
		}

		/// <summary>
		/// Method to commit the redo
		/// </summary>
		public void Commit()
		{
			if (n_udType == AllowUndoType.Commit)
			{
				GetInfo(true);

				if (!RecordOnBegin)
				{
					AddRedo();
				}
			}
		}

		/// <summary>
		/// Method to go notify the object
		/// </summary>
		public void NotifyObjectChange()
		{
			if (n_ipParent != null)
			{
				n_ipParent.ChangeObject(n_oObject);
			}
		}

		/// <summary>
		/// Method to go notify the object
		/// </summary>
		public void NotifyObjectUpdate()
		{
			if (n_ipParent != null)
			{
				n_ipParent.UpdateObject(n_oObject);
			}
		}

		/// <summary>
		/// Method to remove this undo from the undo history
		/// </summary>
		protected void RemoveRedo()
		{
			if (n_udType == AllowUndoType.Commit)
			{
				PSSDK.RemoveUndo(this);
			}
		}

		/// <summary>
		/// Whether the undo is added to the history when it begins instead of when it is committed
		/// </summary>
		protected virtual bool RecordOnBegin
		{
			get { return false; }
		}

		#region Shared members

		/// <summary>
		/// Allow Undo Type
		/// </summary>
		public AllowUndoType AllowType
		{
			get { return n_udType; }
		}

		/// <summary>
		/// Global property to ignore an error on undo, dont touch
		/// </summary>
		public static bool IgnoreError
		{
			get { return PSSDK.IgnoreUndoError; }
		}

		/// <summary>
		/// Last Undo recorded
		/// </summary>
		public static IUndo Last
		{
			get { return PSSDK.LastUndo; }
		}

		#endregion
	}
}
