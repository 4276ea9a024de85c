/*
 * Base data for cells that hold an object. Subclasses supply the Object accessor, while copy and
 * paste permissions and the cell bounds are kept in plain fields here.
 */
using System;

using System.Drawing;

namespace CydaRo.SDK.Controls
{
    public abstract class ObjectCellData : CellInstanceData
    {
        private Rectangle _bounds = Rectangle.Empty;
        /// <summary>
        /// Copy and paste stay off until a caller turns them on.
        /// </summary>
        private bool _bAllowCopy = false;
        private bool _bAllowPaste = false;

        public ObjectCellData()
        {
        }

        public abstract object Object { get; set; }

        public bool AllowCopy
        {
            get { return _bAllowCopy; }
            set { _bAllowCopy = value; }
        }

        public bool AllowPaste
        {
            get { return _bAllowPaste; }
            set { _bAllowPaste = value; }
        }

        /// <summary>
        /// Bounds starts as Rectangle.Empty and is stored and returned as given.
        /// </summary>
        public override Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }
    }
}
