/*
 * Undo record for one settable object that keeps cloned snapshots of its state before and after a
 * change and copies the chosen one back on undo or redo. Start creates a record, or reuses the
 * last one when object, parent, undo type, total flag and menu text all match, so repeated edits
 * merge into a single step. Finish either commits or drops the after-snapshot, optionally
 * restoring the before-state.
 */
namespace CydaRo.SDK.Undo
{
    using System;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;

    public class ObjectUndo : BaseUndo
    {
        /// <summary>
        /// Passed as bTotal to every Clone and Copy, so snapshots and restores cover the same
        /// extent.
        /// </summary>
        private bool m_allTotal;
        private ISettableObject m_objectAfter;
        private ISettableObject m_objectBefore;

        public ObjectUndo(AllowUndoType allowType) : base(allowType)
        {
        }

        /// <summary>
        /// bNew selects whether the snapshot becomes the after or the before state; Clone is called
        /// with bSet false. Throws ObjectInit when Object is not settable.
        /// </summary>
        public override void GetInfo(bool bNew)
        {
            ISettableObject objectCopy = Object as ISettableObject;

            if (objectCopy != null)
            {
                objectCopy = objectCopy.Clone(false, m_allTotal) as ISettableObject;

                if (bNew)
                    m_objectAfter = objectCopy;
                else
                    m_objectBefore = objectCopy;
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
        }

        /// <summary>
        /// Notifies before writing, then copies the chosen snapshot into the live object with bSet
        /// true and notifies the update; throws ObjectInit when Object is not settable.
        /// </summary>
        public override void SetInfo(bool bNew)
        {
            NotifyObjectChange();

            ISettableObject objectInUndo = Object as ISettableObject;

            if (objectInUndo != null)
            {
                if (bNew)
                    objectInUndo.Copy(m_objectAfter, true, m_allTotal);
                else
                    objectInUndo.Copy(m_objectBefore, true, m_allTotal);

                NotifyObjectUpdate();
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
        }

        /// <summary>
        /// Returns null for a null object or when Allow permits no undo for the parent.
        /// </summary>
        public static ObjectUndo Start(ISettableObject o, IUndoParent parent, string sMenuText, bool bTotal, bool bAllowLast)
        {
            if (o == null)
                return null;

            AllowUndoType allowPerform = Allow(parent);

            if (allowPerform == AllowUndoType.None)
                return null;

            if (bAllowLast)
            {
                ObjectUndo undoObject = BaseUndo.Last as ObjectUndo;

                // string.Compare is case-sensitive here, so menu texts that differ only in case
                // start a new record.
                if (undoObject != null && undoObject.AllowType == allowPerform && undoObject.Object == o && undoObject.Parent == parent && undoObject.m_allTotal == bTotal && string.Compare(undoObject.MenuText, sMenuText) == 0)
                    return undoObject;
            }

            ObjectUndo undoObject2 = null;

            try
            {
                undoObject2 = new ObjectUndo(allowPerform);
                undoObject2.Object = o;
                undoObject2.Parent = parent;
                undoObject2.MenuText = sMenuText;
                undoObject2.m_allTotal = bTotal;
                undoObject2.Begin();
            }
            catch (Exception e)
            {
                undoObject2 = null;

                // With IgnoreError set, a failed Begin yields null instead of an exception.
                if (!IgnoreError)
                    throw e;
            }

            return undoObject2;
        }

        /// <summary>
        /// The after-snapshot is dropped in every case. Without a commit, bRestore copies the
        /// before-state back into the object, and RemoveRedo is called when RecordOnBegin is true.
        /// </summary>
        public override void Finish(bool bCommit, bool bRestore)
        {
                    bool bCommited = false;

                    m_objectAfter = null;

                    try
                    {
                        if (bCommit)
                        {
                            Commit();

                            bCommited = true;
                        }
                        else
                        {
                            if (bRestore)
                            {
                                ISettableObject objectInUndo = Object as ISettableObject;

                                if (objectInUndo != null)
                                    objectInUndo.Copy(m_objectBefore, true, m_allTotal);
                            }

                            if (RecordOnBegin)
                                RemoveRedo();
                        }
                    }
                    finally
                    {
                        if (!bCommited)
                            m_objectAfter = null;
                    }
        }

        /// <summary>
        /// True only when the parent is an IPluginHost.
        /// </summary>
        protected override bool RecordOnBegin
        {
            get { return Parent is IPluginHost; }
        }
    }
}
