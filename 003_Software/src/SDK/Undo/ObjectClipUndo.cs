using System;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// An object inserted into or removed from its parent by an <see cref="ObjectClipUndo"/>.
	/// </summary>
	public class ObjectClipInfo
	{
		private object m_object;
		private int m_nIndex;
		private bool m_bInserted;
		private object m_data;
		private object m_extraObject;

		public ObjectClipInfo(object o, int nIndex, bool bInserted, object data, object extraObject)
		{
			m_object = o;
			m_nIndex = nIndex;
			m_bInserted = bInserted;
			m_data = data;
			m_extraObject = extraObject;
		}

		public object Data
		{
			get { return m_data; }
		}

		public object ExtraObject
		{
			get { return m_extraObject; }
		}

		public int Index
		{
			get { return m_nIndex; }
		}

		public bool Inserted
		{
			get { return m_bInserted; }
		}

		public object Object
		{
			get { return m_object; }
		}
	}

	/// <summary>
	/// Undo for objects inserted into or removed from their parent.
	/// </summary>
	public class ObjectClipUndo : BaseUndo
	{
		private bool m_bPaste = true;
		private PSList<ObjectClipInfo> m_clipObjects = new PSList<ObjectClipInfo>();

		public ObjectClipUndo(AllowUndoType allowType)
			: base(allowType)
		{
		}

		public override void GetInfo(bool bNew)
		{
		}

		public override void SetInfo(bool bNew)
		{
			NotifyObjectChange();

			IObjectUndoParent parent = Parent as IObjectUndoParent;
			if (parent == null)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);

			parent.UndoClip(m_bPaste == bNew, this);

			NotifyObjectUpdate();
		}

		public void AddClipObject(object o, int nIndex, bool bInserted)
		{
			AddClipObject(o, nIndex, bInserted, null, null);
		}

		public void AddClipObject(object o, int nIndex, bool bInserted, object data, object extraObject)
		{
			m_clipObjects.Add(new ObjectClipInfo(o, nIndex, bInserted, data, extraObject));
		}

		public ObjectClipInfo GetClipObject(int nObject)
		{
			return m_clipObjects[nObject];
		}

		public static ObjectClipUndo Start(object o, IObjectUndoParent parent, string sMenuText, bool bPaste)
		{
			if (o == null)
				return null;

			AllowUndoType allowType = Allow(parent);
			if (allowType == AllowUndoType.None)
				return null;

			ObjectClipUndo undo = null;
			try
			{
				undo = new ObjectClipUndo(allowType);
				undo.Object = o;
				undo.Parent = parent;
				undo.MenuText = sMenuText;
				undo.m_bPaste = bPaste;
				undo.Begin();
			}
			catch (Exception e)
			{
				undo = null;
				if (!IgnoreError)
					throw e;
			}

			return undo;
		}

		public int ObjectCount
		{
			get { return m_clipObjects.Count; }
		}

		public bool Paste
		{
			get { return m_bPaste; }
		}
	}
}
