/*
 * Base grid row that wraps one object and lets subclasses map their cells onto it. Data edits in a
 * cell are written back through UpdateData(true), while the other cell operations are refused
 * unless a subclass overrides them. Copying goes through the wrapped objects: a settable object is
 * deep-copied, anything else is shared by reference.
 */
namespace CydaRo.SDK.Controls
{
    using System;
    using System.Drawing;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;

    public abstract class ObjectItem : CellRow, ISettableObject
    {
        private object m_objInstance;

        public ObjectItem()
        {
        }

        /// <summary>
        /// When the whole row takes focus, cells are drawn with their own focus suppressed and a
        /// single focus frame is drawn over the cell bounds, but only if the cell was focused and
        /// both cell and row are selected; the Focused flag is then restored for the caller.
        /// </summary>
        public override void Draw(CellDraw cellDraw)
        {
            Rectangle rectBounds;
            bool bFocus;

            if (FocusAll)
            {
                rectBounds = cellDraw.CellBounds;
                bFocus = cellDraw.Focused;

                cellDraw.Focused = false;

                base.Draw(cellDraw);

                if (bFocus && cellDraw.Selected && Selected)
                    Canvas.DrawFocus(cellDraw.Graphics, rectBounds);

                cellDraw.Focused = bFocus;
            }
            else
                base.Draw(cellDraw);
        }

        /// <summary>
        /// Only data changes are accepted; any other change style throws NotSupported.
        /// </summary>
        public virtual void CellChanged(Cell cell, CellChangeStyle change)
        {
            if (change != CellChangeStyle.Data)
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);

            UpdateData(true);
        }

        /// <summary>
        /// The default cell operations throw NotSupported; subclasses override the ones they offer.
        /// </summary>
        public virtual void CopyCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public virtual bool EditCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public virtual void ParseCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public virtual void PasteCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public virtual void PickCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public virtual void Clear()
        {
        }

        /// <summary>
        /// Creates an instance of the same runtime type through PSReflection and copies this row
        /// into it, so that type must be creatable there as an ObjectItem.
        /// </summary>
        public object Clone(bool bSet, bool bTotal)
        {
            ObjectItem objTarget = PSReflection.CreateInstance(GetType()) as ObjectItem;

            objTarget.Copy(this, bSet, bTotal);

            return objTarget;
        }

        /// <summary>
        /// o must be an ObjectItem, since it is dereferenced without a check. A settable source
        /// object is copied into an existing settable target object or cloned into a new one; any
        /// other object is shared by reference.
        /// </summary>
        public virtual void Copy(object o, bool bSet, bool bTotal)
        {
            ObjectItem srcTarget = o as ObjectItem;
            ISettableObject objSource = srcTarget.Object as ISettableObject;

            if (objSource != null)
            {
                ISettableObject objTarget = Object as ISettableObject;

                if (objTarget != null)
                    objTarget.Copy(objSource, bSet, bTotal);
                else
                    Object = objSource.Clone(bSet, bTotal);
            }
            else
                Object = srcTarget.Object;
        }

        public virtual bool EditNew
        {
            get { return false; }
        }

        public virtual bool FocusAll
        {
            get { return true; }
        }

        public virtual object Object
        {
            get { return m_objInstance; }
            set { m_objInstance = value; }
        }
    }
}
