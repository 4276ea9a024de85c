namespace CydaRo.SDK
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using CydaRo.SDK.Objects;

    /// <summary>
    /// this class defines a object that has a parent
    /// </summary>
    [Serializable]
    public abstract class ChildObject : DisposableObject, ISettableObject
    {
        #region Instance Variables
        /// <summary>
        /// (in instance) the parent of this object
        /// </summary>
        private object m_parent = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChildObject"/> class.
        /// </summary>
        protected ChildObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildObject"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected ChildObject(object parent)
        {
            // Parent is assigned before Clear, so an override of Clear can already use it.
            this.Parent = parent;
            this.Clear();
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Called when the structure is deserialized from a non-XML format
        /// </summary>
        /// <param name="streamingContext">The serialization context.</param>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            this._OnDeserialized(streamingContext);
        }

        /// <summary>
        /// Called when the structure is going to be deserialized from a non-XML format
        /// </summary>
        /// <param name="streamingContext">The serialization context.</param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext streamingContext)
        {
            this._OnDeserializing(streamingContext);
        }

        /// <summary>
        /// Called when the structure is deserialized from a non-XML format
        /// </summary>
        /// <param name="context">The serialization context.</param>
        protected virtual void _OnDeserialized(StreamingContext context)
        {
        }

        /// <summary>
        /// Called when the structure is going to be deserialized from a non-XML format
        /// </summary>
        /// <param name="context">The serialization context.</param>
        protected virtual void _OnDeserializing(StreamingContext context)
        {
            // This runs before the formatter fills the fields. The parent comes from the
            // formatter, and Clear sets defaults that the deserialized field values then
            // overwrite.
            this.Parent = PSSDK.GetFormatterParentObject(this);
            this.Clear();
        }
        #endregion

        //implements ISettableObject
        #region ISettableObject Members

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
        }

        /// <summary>
        /// Clones the current PSObject, creating an exact copy.
        /// </summary>
        /// <param name="bSet">true if to set components, false if not</param>
        /// <param name="bTotal">true if to set mutable class objects, false if not</param>
        /// <returns>the cloned PSObject copy</returns>
        public virtual object Clone(bool bSet, bool bTotal)
        {
            // The runtime type is created, so a clone of a derived object has the same derived
            // type and is filled through its own Copy override.
            ChildObject child = PSReflection.CreateInstance(GetType()) as ChildObject;
            child.Copy(this, bSet, bTotal);
            return child;
        }

        /// <summary>
        /// Copies the specified object to this instance.
        /// </summary>
        /// <param name="o">the object to copy into this instance</param>
        /// <param name="bSet">true if to copy individual properties, false if not</param>
        /// <param name="bTotal">true if to clone class objects, false if not</param>
        public virtual void Copy(object o, bool bSet, bool bTotal)
        {
            ChildObject child = o as ChildObject;
            // An existing parent is kept. The source's parent is taken only when this has none. o
            // must be a ChildObject, or reading its parent throws when this has no parent.
            if (this.m_parent == null)
            {
                this.Parent = child.m_parent;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        [ReadOnly(true)]
        public virtual object Parent
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }
        #endregion
    }

    /// <summary>
    /// this class defines a data that can be assigned to a object
    /// </summary>
    [Serializable]
    public abstract class ObjectInstanceData : ChildObject, IDisposable, ILockObject, ISettableObject
    {
        #region Constructors
        public ObjectInstanceData()
        {
        }

        public ObjectInstanceData(object parent)
            : base(parent)
        {
        }
        #endregion

        #region ILockObject Implementation

        public override string LockName
        {
            get { return PSResources.ObjectInstanceDataType; }
        }
        #endregion
    }
}

namespace CydaRo.SDK.Controls
{
    using System;
    using CydaRo.SDK.Plugins;

    /// <summary>
    /// this class defines a data that can be assigned to a Cell
    /// </summary>
    public abstract class CellInstanceData : ObjectInstanceData, IComparable<CellInstanceData>
    {
        public abstract int CompareTo(CellInstanceData other);

        public CellInstanceData()
        {
            // The ObjectInstanceData default constructor does not clear, unlike the parent
            // constructor path, so this one does. Clear is virtual and runs the derived override
            // before the derived constructor body.
            Clear();
        }

        public CellInstanceData(object parent)
            : base(parent)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <value>The display text.</value>
        public virtual string DisplayText
        {
            get
            {
                // By default the display text is Text, which is empty unless a derived class
                // overrides it.
                return Text;
            }
        }

        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        /// <value>The bounds.</value>
        public virtual System.Drawing.Rectangle Bounds
        {
            get
            {
                // The base keeps no bounds; the setter discards the value.
                return System.Drawing.Rectangle.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public virtual string Text
        {
            get
            {
                return String.Empty;
            }
            set
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// this class defines a SliderCellData
    /// </summary>
    public class SliderCellData : CellInstanceData
    {
        #region Instance Variables
        /// <summary>
        /// (in instance) the current level
        /// </summary>
        private int m_level;
        #endregion

        #region Constructors
        public SliderCellData()
        {
        }
        #endregion

        //implements CellInstanceData
        #region CellInstanceData Members

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public override int CompareTo(CellInstanceData other)
        {
            // All slider data compare as equal, so sorting by this comparison never orders by
            // Level.
            return 0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The level.</value>
        public int Level
        {
            get { return this.m_level; }
            set { this.m_level = value; }
        }
        #endregion
    }

    /// <summary>
    /// this class defines a ConditionCellData
    /// </summary>
    public class ConditionCellData : CellInstanceData
    {
        #region Public Enumerations
        /// <summary>
        /// a false value
        /// </summary>
        public const uint False = 0x00000000;

        /// <summary>
        /// the mask for the field
        /// </summary>
        public const uint Mask = 3;

        /// <summary>
        /// the maximum number of conditions
        /// </summary>
        public const byte MaxConditions = 16;

        /// <summary>
        /// a true value
        /// </summary>
        public const uint True = 0x00000001;

        /// <summary>
        /// an undefined value
        /// </summary>
        public const uint Undefined = 0x00000002;
        #endregion

        #region Instance Variables
        /// <summary>
        /// (in instance) the number of conditions available
        /// </summary>
        private byte m_number;

        /// <summary>
        /// (in instance) the conditions
        /// </summary>
        private uint m_conditions;
        #endregion

        #region Constructors
        public ConditionCellData()
        {
        }
        #endregion

        //implements CellInstanceData
        #region CellInstanceData Members

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public override int CompareTo(CellInstanceData other)
        {
            // All condition data compare as equal, whatever their conditions.
            return 0;
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Clears the base.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.ClearConditions();
        }

        /// <summary>
        /// Clears the conditions.
        /// </summary>
        public void ClearConditions()
        {
            this.m_number = 0;
            this.m_conditions = 0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the conditions.
        /// </summary>
        /// <value>The conditions.</value>
        public uint Conditions
        {
            get { return this.m_conditions; }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public byte Count
        {
            get { return this.m_number; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds the specified n value.
        /// </summary>
        /// <param name="nValue">The n value.</param>
        public void Add(uint nValue)
        {
            // Each condition takes two bits, so 16 conditions fill all 32 bits of the uint; a 17th
            // would push the oldest one off the top.
            if (this.m_number == MaxConditions)
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }

            this.m_number++;
            // nValue must fit in Mask (False, True or Undefined), or it overlaps the condition
            // added before it. Example: Add(True) then Add(Undefined) gives (1 << 2) | 2 = 6
            // (binary 0110) and Count 2.
            this.m_conditions = (this.m_conditions << 2) | nValue;
        }

        /// <summary>
        /// Gets the next.
        /// </summary>
        /// <param name="nConditions">The n conditions.</param>
        /// <returns></returns>
        public uint GetNext(ref uint nConditions)
        {
            // Conditions come back newest first: with 6, the first call returns 6 & 3 = 2
            // (Undefined) and leaves 1, the next returns 1 (True). It works only on the caller's
            // copy, so Conditions itself is not changed.
            uint nRtn = nConditions & Mask;
            nConditions = (nConditions >> 2);
            return nRtn;
        }
        #endregion
    }

    /// <summary>
    /// this class defines a color cell.
    /// </summary>
    public class ColorCell : ComboBoxCell
    {
        #region Public Constants
        public const int BadColor = -1;
        #endregion

        #region Instance Variables
        /// <summary>
        /// (in instance) true if to allow transparent colors, false if not
        /// </summary>
        private bool m_bSupportsTransparent;
        #endregion

        #region Constructors
        public ColorCell()
            : base()
        {
        }

        public ColorCell(CellStyle style)
            : base(style)
        {
        }
        #endregion

        #region Private Static Variables
        /// <summary>
        /// (static) true if the color list needs to be updated, false if not
        /// </summary>
        private static bool m_bNeedsUpdate = true;

        /// <summary>
        /// (static) the current custom color
        /// </summary>
        private static System.Drawing.Color m_CustomColor = System.Drawing.Color.Black;

        /// <summary>
        /// (static) the array of available colors
        /// </summary>
        private static System.Drawing.Color[] m_Colors = null;

        /// <summary>
        /// (static) the custom color index
        /// </summary>
        private static int m_nColorIndex = BadColor;
        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Draws the cell.
        /// </summary>
        /// <param name="cellDraw">the drawing information for the cell</param>
        public override void DrawItem(CellDraw cellDraw)
        {
            System.Drawing.Graphics graphics = cellDraw.Graphics;
            ColorCellData data = this.ColorData;
            System.Drawing.Rectangle bounds = cellDraw.CellBounds;

            ColorEntry.Draw(graphics, this.ActiveColor, data.DisplayText, bounds, Font, cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, cellDraw.Enabled && Enabled, cellDraw.Focused);
        }

        /// <summary>
        /// Creates an instance of the default class for the Cell's data
        /// </summary>
        /// <returns>the new default instance</returns>
        public override ObjectInstanceData CreateData()
        {
            return new ColorCellData();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the color of the active.
        /// </summary>
        /// <value>The color of the active.</value>
        public System.Drawing.Color ActiveColor
        {
            get
            {
                ColorCellData data = this.ColorData;
                if (data != null)
                {
                    // With transparency off, alpha is dropped and the opaque form of the stored
                    // color is shown.
                    if (m_bSupportsTransparent)
                    {
                        return data.AlphaColor;
                    }
                    else
                    {
                        return data.OpaqueColor;
                    }
                }
                else
                {
                    return System.Drawing.Color.Empty;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is drop allowed.
        /// </summary>
        /// <value><c>true</c> if this instance is drop allowed; otherwise, <c>false</c>.</value>
        public override bool AllowDrop
        {
            get
            {
                ColorCellData data = this.ColorData;
                // Dropping is refused while the cell holds no color data.
                return (data != null) && (base.AllowDrop);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow transparent].
        /// </summary>
        /// <value><c>true</c> if [allow transparent]; otherwise, <c>false</c>.</value>
        public bool AllowTransparent
        {
            get { return this.m_bSupportsTransparent; }
            set { this.m_bSupportsTransparent = value; }
        }

        /// <summary>
        /// Gets or sets the alpha level.
        /// </summary>
        /// <value>The alpha level.</value>
        public int AlphaLevel
        {
            get
            {
                ColorCellData data = ColorData;
                if ((data != null) && this.m_bSupportsTransparent)
                {
                    return data.AlphaLevel;
                }
                // 0xFF is full opacity, reported when there is no data or transparency is off.
                return 0xFF;
            }
            set
            {
                ColorCellData data = ColorData;
                if (data == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
                }

                // The level is stored even when transparency is off. It is only read back once
                // AllowTransparent is set.
                data.AlphaLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public System.Drawing.Color Color
        {
            get
            {
                ColorCellData data = this.ColorData;
                if (data != null)
                {
                    return data.Color;
                }
                else
                {
                    return System.Drawing.Color.Empty;
                }
            }
            set
            {
                ColorCellData data = this.ColorData;
                if (data == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
                }

                data.Color = value;
            }
        }

        /// <summary>
        /// Gets the color data.
        /// </summary>
        /// <value>The color data.</value>
        public ColorCellData ColorData
        {
            get { return this.Data as ColorCellData; }
        }

        /// <summary>
        /// Gets the colors.
        /// </summary>
        /// <value>The colors.</value>
        public static System.Drawing.Color[] Colors
        {
            get
            {
                // The list is shared by all color cells. Setting NeedsUpdate forces a rebuild on
                // the next read.
                if (m_bNeedsUpdate)
                {
                    _UpdateColorList();
                }
                return m_Colors;
            }
        }

        /// <summary>
        /// Gets the custom color.
        /// </summary>
        /// <value>The custom color.</value>
        public static System.Drawing.Color CustomColor
        {
            get { return m_CustomColor; }
        }

        /// <summary>
        /// Gets the color index.
        /// </summary>
        /// <value>The color index.</value>
        private static int ColorIndex
        {
            get { return m_nColorIndex; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [needs update].
        /// </summary>
        /// <value><c>true</c> if [needs update]; otherwise, <c>false</c>.</value>
        public static bool NeedsUpdate
        {
            get { return m_bNeedsUpdate; }
            set { m_bNeedsUpdate = value; }
        }
        #endregion

        #region Public, Static Methods
        /// <summary>
        /// Finds the color.
        /// </summary>
        /// <param name="clr">The color to find.</param>
        /// <returns>the color that was found, if the color wasn't found, use the specified custom color</returns>
        public static System.Drawing.Color FindColor(System.Drawing.Color clr)
        {
            // Named colors are returned unchanged. Unnamed ones are swapped for the equal-RGB
            // known color, or for the custom slot entry, which is then the color itself.
            if (!clr.IsNamedColor)
            {
                int nIndex = _FindColorIndex(clr);
                if (nIndex != BadColor)
                {
                    return m_Colors[nIndex];
                }
            }
            return clr;
        }

        /// <summary>
        /// Finds the index of the color.
        /// </summary>
        /// <param name="clr">the color to find</param>
        /// <returns>the index of the specified color</returns>
        private static int _FindColorIndex(System.Drawing.Color clr)
        {
            // Reading the property, not the field, rebuilds the list when NeedsUpdate is set. Null
            // means the last rebuild failed.
            if (Colors == null)
            {
                return BadColor;
            }

            int nSize = m_Colors.Length - 1;

            byte blue = clr.B;
            byte green = clr.G;
            byte red = clr.R;

            // The loop stops before the last slot, which holds the custom color rather than a
            // known one. Only red, green and blue are compared and alpha is ignored. The first
            // match in KnownColor order wins where several known colors share the same RGB.
            for (int i = 0; i < nSize; i++)
            {
                if (
                   (red == m_Colors[i].R) &&
                   (green == m_Colors[i].G) &&
                   (blue == m_Colors[i].B)
                    )
                {
                    return i;
                }
            }

            // No known color matched, so the color is written into the custom slot and that index
            // is returned. The slot is shared by all color cells and holds the last unmatched
            // color.
            if (m_nColorIndex != BadColor)
            {
                m_Colors[m_nColorIndex] = clr;
            }
            return m_nColorIndex;
        }

        /// <summary>
        /// Utility method, gets the size of the cell
        /// </summary>
        /// <param name="graphics">the graphics object to measure with</param>
        /// <param name="displayInfo">the display information for the cell</param>
        /// <param name="nWidth">the number of pixels to measure the text over</param>
        /// <returns>the height, in pixels, of a cell with the given text and specified properties</returns>
        public override int GetMinHeight(System.Drawing.Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            // The height is at least the chart thumb height so the color swatch fits.
            return Math.Max(base.GetMinHeight(graphics, displayInfo, nWidth), CydaRo.SDK.Charting.ChartManager.TotalThumbHeight);
        }

        /// <summary>
        /// Utility method, gets the size of the cell
        /// </summary>
        /// <param name="graphics">the graphics object to measure with</param>
        /// <param name="displayInfo">the display information for the cell</param>
        /// <returns>the width, in pixels, of a cell with the given text and specified properties</returns>
        public override int GetMinWidth(System.Drawing.Graphics graphics, IDisplayInfo displayInfo)
        {
            // Room for the swatch is added to the text width.
            return base.GetMinWidth(graphics, displayInfo) + CydaRo.SDK.Charting.ChartManager.TotalThumbWidth;
        }

        /// <summary>
        /// Updates the color list.
        /// </summary>
        private static void _UpdateColorList()
        {
            try
            {
                Array array = System.Enum.GetValues(typeof(System.Drawing.KnownColor));
                int nCount = array.Length;
                System.Drawing.KnownColor[] aClrs = new System.Drawing.KnownColor[nCount];
                Array.Copy(array, aClrs, nCount);
                m_Colors = new System.Drawing.Color[nCount + 1];
                for (int i = 0; i < nCount; i++)
                {
                    m_Colors[i] = System.Drawing.Color.FromKnownColor(aClrs[i]);
                }

                // The list is one entry per KnownColor plus one trailing custom slot. With N known
                // colors, indices 0..N-1 are known and N is custom.
                m_nColorIndex = nCount;
                m_Colors[m_nColorIndex] = m_CustomColor;

                // This is cleared only after the list is complete. A failure leaves it set, so the
                // next read of Colors tries the rebuild again.
                m_bNeedsUpdate = false;
            }
            catch (Exception exc)
            {
                PSSDK.ShowError(exc);
                // After a failure there is no list and no custom slot, so FindColor returns its
                // argument unchanged.
                m_Colors = null;
                m_nColorIndex = BadColor;
            }
        }
        #endregion

        #region Editor Methods

        /// <summary>
        /// Creates the drop down control.
        /// </summary>
        /// <returns></returns>
        public override IDropDownControl CreateDropDown()
        {
            return new ColorListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
        }

        /// <summary>
        /// Displays the color dialog
        /// </summary>
        /// <returns>true if the color was changed, false if not</returns>
        protected override bool OnLaunchDropDown()
        {
            global::CydaRo.SDK.Controls.ComboBoxEditor editor = new global::CydaRo.SDK.Controls.ComboBoxEditor(this);
            ColorEntry rtn = editor.EditValue(this.Parent as IServiceProvider, this.Data) as ColorEntry;
            if (rtn != null)
            {
                System.Drawing.Color clr = rtn.Color;

                ColorCellData data = this.ColorData;
                // Picking the current color again changes nothing, leaves Text as it is and
                // returns false.
                if (data.Color != clr)
                {
                    data.Color = clr;
                    data.Text = rtn.Name;
                    this.Changed(CellChangeStyle.Color);
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
