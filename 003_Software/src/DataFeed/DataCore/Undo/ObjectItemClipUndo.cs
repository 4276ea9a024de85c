using System;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Undo
{
    /// <summary>
    /// Holds info about the object being tracked in the clipboard.
    /// </summary>
    public class ObjectItemClipInfo
    {
        object peExtraObject;
        ISettableObject peObject;
        uint puExtra;
        /// <summary>
        /// True by default, so the parameterless constructor describes an inserted object.
        /// </summary>
        bool pbInserted = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectItemClipInfo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="o"></param>
        /// <param name="uExtra"></param>
        /// <param name="bInserted"></param>
        public ObjectItemClipInfo(ISettableObject o, uint uExtra, bool bInserted)
        {
            peObject = o;
            puExtra = uExtra;
            pbInserted = bInserted;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="o"></param>
        /// <param name="uExtra"></param>
        /// <param name="bInserted"></param>
        /// <param name="extraObject"></param>
        public ObjectItemClipInfo(ISettableObject o, uint uExtra, bool bInserted, object extraObject)
        {
            peObject = o;
            puExtra = uExtra;
            pbInserted = bInserted;
            peExtraObject = extraObject;
        }

        /// <summary>
        /// Property
        /// </summary>
        public uint Extra
        {
            get
            {
                return puExtra;
            }

            set
            {
                puExtra = value;
            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public object ExtraObject
        {
            get
            {
                return peExtraObject;
            }

            set
            {
                peExtraObject = value;
            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public bool Inserted
        {
            get
            {
                return pbInserted;
            }

            set
            {
                pbInserted = value;
            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public ISettableObject Object
        {
            get
            {
                return peObject;
            }

            set
            {
                peObject = value;
            }
        }
    }

    /// <summary>
    /// Undo for clipboard operations on object items.
    /// </summary>
    public class ObjectItemClipUndo : BaseUndo
    {
        /// <summary>
        /// Defaults to a paste; Start overwrites it with the caller's value.
        /// </summary>
        bool pbPaste = true;
        PSList<ObjectItemClipInfo> peObjectInfo = new PSList<ObjectItemClipInfo>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="allowType"></param>
        public ObjectItemClipUndo(AllowUndoType allowType)
            : base(allowType)
        {
        }

        /// <summary>
        /// Called when a new undo is started, gets the initial state of the object.
        /// </summary>
        /// <param name="bNew"></param>
        public override void GetInfo(bool bNew)
        {
        }

        /// <summary>
        /// Object accessor, will not work if we undo multiple objects
        /// </summary>
        /// <param name="nObject"></param>
        /// <returns></returns>
        public object GetObject(int nObject)
        {
            ObjectItemClipInfo info = GetObjectInfo(0);
            return info.Object;
        }

        /// <summary>
        /// Object accessor.
        /// </summary>
        /// <param name="nObject"></param>
        /// <returns></returns>
        public ObjectItemClipInfo GetObjectInfo(int nObject)
        {
            // nObject must be below ObjectCount. Entries are kept in the order AddObject was
            // called.
            return peObjectInfo[nObject];
        }

        /// <summary>
        /// To get type of object from undo, will not work if we undo multiple objects
        /// </summary>
        /// <param name="nObject"></param>
        /// <returns></returns>
        public System.Type GetObjectType(int nObject)
        {
            ObjectItemClipInfo info = GetObjectInfo(0);
            object o = info.Object;
            return o.GetType();
        }

        /// <summary>
        /// Called by base class to "undo" or "redo" action this undo object
        /// represents.
        /// </summary>
        /// <param name="bNew"></param>
        public override void SetInfo(bool bNew)
        {
            // Change and update notices bracket the parent call. If the parent check throws,
            // NotifyObjectUpdate never runs after NotifyObjectChange.
            NotifyObjectChange();

            IObjectItemUndoParent objParent = Parent as IObjectItemUndoParent;

            if (objParent != null)
            {
                // The direction flips with the operation. For a paste, bNew true gives bUndo true;
                // otherwise bNew false gives bUndo true. This lets one parent handler serve both
                // operations.
                bool bUndo = (pbPaste == bNew);
                objParent.UndoItemClip(bUndo, this);
            }
            else
            {
                // Parent must implement IObjectItemUndoParent, or both undo and redo fail here.
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
            }

            NotifyObjectUpdate();
        }

        /// <summary>
        /// This base object is designed to contain mulitple objects to be processed
        /// under a single undo.
        /// </summary>
        /// <param name="o"></param>
        public void AddObject(ISettableObject o, uint uExtra, bool bInserted)
        {
            // Appended, so repeated calls with the same object produce duplicate entries.
            ObjectItemClipInfo info = new ObjectItemClipInfo(o, uExtra, bInserted);
            peObjectInfo.Add(info);
        }

        /// <summary>
        /// This base object is designed to contain mulitple objects to be processed
        /// under a single undo.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="extraObject"></param>
        public void AddObject(ISettableObject o, uint uExtra, bool bInserted, object extraObject)
        {
            ObjectItemClipInfo info = new ObjectItemClipInfo(o, uExtra, bInserted, extraObject);
            peObjectInfo.Add(info);
        }

        /// <summary>
        /// Call during mouse_down before the undo is saved.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="parent"></param>
        /// <param name="sMenuText"></param>
        public static ObjectItemClipUndo Start(object o, IObjectItemUndoParent parent, string sMenuText, bool bPaste)
        {
            // A null object, or a parent that allows no undo, returns null, and callers must check
            // for it. All fields are set before Begin.
            if (o == null) return null;
            AllowUndoType allowType = Allow(parent);
            if (allowType == AllowUndoType.None) return null;
            ObjectItemClipUndo undo = null;

            try
            {
                undo = new ObjectItemClipUndo(allowType);
                undo.Object = o;
                undo.Parent = parent;
                undo.MenuText = sMenuText;
                undo.pbPaste = bPaste;
                undo.Begin();
            }
            catch (System.Exception e)
            {
                // On failure the result is null when IgnoreError is set; otherwise the exception
                // propagates.
                undo = null;

                if (!IgnoreError)
                {
                    throw e;
                }
            }

            return undo;
        }

        /// <summary>
        /// Gets the number of objects tracked by this undo.
        /// </summary>
        public int ObjectCount
        {
            get
            {
                return peObjectInfo.Count;
            }
        }

        #region Internal

        /// <summary>
        /// Info to feed undo
        /// </summary>
        public bool Paste
        {
            // Read-only; it can be set only through Start.
            get
            {
                return pbPaste;
            }
        }

        #endregion
    }
}
