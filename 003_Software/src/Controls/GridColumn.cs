/*
 * Describes one grid column: its caption, width, minimum width and a GridColumnStyle bit set
 * holding alignment, enabled, focus, padding, selection, sizing and sorting flags. Drawing,
 * system-color changes, sorting updates, cell data and parent are passed through to the optional
 * Cell. Each of these does nothing or returns null when no cell is set. Alignment is a multi-bit
 * field inside the style, read and written under the AlignRight mask, while the other flags are
 * single bits toggled by SetFlags.
 */
namespace CydaRo.SDK.Controls
{
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class GridColumn
    {
        public const int BadIndex = -1;
        public const GridColumnStyle DefaultStyle = (GridColumnStyle.AlignCenter | GridColumnStyle.Enabled | GridColumnStyle.Sizable);
        /// <summary>
        /// A width of -1 means no width has been set; m_Width starts at this value.
        /// </summary>
        public const int DefaultWidth = -1;
        private Cell m_Cell;
        private int m_MinWidth;
        private int m_Width = -1;
        /// <summary>
        /// The caption starts as an empty string, not null.
        /// </summary>
        private string par_Caption = string.Empty;
        /// <summary>
        /// Starts centered, enabled and sizable, the same as DefaultStyle.
        /// </summary>
        private GridColumnStyle par_Style = (GridColumnStyle.AlignCenter | GridColumnStyle.Enabled | GridColumnStyle.Sizable);

        public GridColumn()
        {
        }

        public GridColumn(string sCaption)
        {
            // Caption is set through the virtual property, so a derived override runs even during
            // construction.
            this.Caption = sCaption;
        }

        public GridColumn(string sCaption, GridColumnStyle style)
        {
            this.Caption = sCaption;
            this.par_Style = style;
        }

        public GridColumn(string sCaption, GridColumnStyle style, int nWidth)
        {
            this.Caption = sCaption;
            this.par_Style = style;
            this.Width = nWidth;
        }

        public GridColumn(GridColumnStyle style)
        {
            this.par_Style = style;
        }

        public virtual void Draw(CellDraw cellDraw)
        {
            if (this.m_Cell != null)
            {
                this.m_Cell.Draw(cellDraw);
            }
        }

        public virtual void DrawHeader(CellDraw cellDraw)
        {
            // The header draws as disabled when either the surrounding draw or this column is
            // disabled, and it is highlighted when Selected.
            bool flag = cellDraw.Enabled && this.Enabled;
            Canvas.DrawHeader(cellDraw.Graphics, this.Caption, cellDraw.Font, this.StringAlignment, cellDraw.CellBounds, !flag, false, this.Selected);
        }

        public virtual void OnSystemColorsChanged(EventArgs e)
        {
            if (this.m_Cell != null)
            {
                this.m_Cell.OnSystemColorsChanged(e);
            }
        }

        public virtual string Caption
        {
            get
            {
                return this.par_Caption;
            }
            set
            {
                this.par_Caption = value;
            }
        }

        public virtual int CaptionLevels
        {
            get
            {
                // A base column reports one caption level, and derived classes may override this.
                return 1;
            }
        }

        public Cell Cell
        {
            get
            {
                return this.m_Cell;
            }
            set
            {
                this.m_Cell = value;
            }
        }

        public Control CellControl
        {
            get
            {
                return ((this.m_Cell != null) ? this.m_Cell.ParentControl : null);
            }
        }

        public virtual CellInstanceData CellData
        {
            get
            {
                // Null when there is no cell or when its data is not a CellInstanceData.
                return ((this.m_Cell != null) ? (this.m_Cell.Data as CellInstanceData) : null);
            }
            set
            {
                if (this.m_Cell != null)
                {
                    this.m_Cell.Data = value;
                }
            }
        }

        public bool Focused
        {
            get
            {
                // A column holds focus only if its cell has focus and NoFocus is clear.
                return ((this.m_Cell != null) && (this.m_Cell.Focus && !this.NoFocus));
            }
        }

        public bool HasWidth
        {
            get
            {
                // Hidden columns and disabled columns take no width.
                return this.Enabled && !this.Hidden;
            }
        }

        public virtual bool Hidden
        {
            get
            {
                // A base column is never hidden, and derived classes may override this.
                return false;
            }
        }

        public int MinWidth
        {
            get
            {
                return this.m_MinWidth;
            }
            set
            {
                // MinWidth is stored as given, with no check against Width.
                this.m_MinWidth = value;
            }
        }

        public ICellParent Parent
        {
            get
            {
                // The parent belongs to the cell, so a column without a cell has no parent and
                // ignores assignment.
                return ((this.m_Cell != null) ? this.m_Cell.Parent : null);
            }
            set
            {
                if (this.m_Cell != null)
                {
                    this.m_Cell.Parent = value;
                }
            }
        }

        public StringAlignment StringAlignment
        {
            get
            {
                // Masking with AlignRight isolates the whole alignment field, so this switch reads
                // only the alignment; any value outside the three cases maps to Near.
                switch ((this.par_Style & GridColumnStyle.AlignRight))
                {
                    case GridColumnStyle.AlignLeft:
                        return StringAlignment.Near;

                    case GridColumnStyle.AlignCenter:
                        return StringAlignment.Center;

                    case GridColumnStyle.AlignRight:
                        return StringAlignment.Far;
                }
                return StringAlignment.Near;
            }
        }

        public virtual int Width
        {
            get
            {
                return this.m_Width;
            }
            set
            {
                this.m_Width = value;
            }
        }

        public virtual void UpdateSorting(CellDraw cellDraw)
        {
            if (this.m_Cell != null)
            {
                this.m_Cell.UpdateSorting(cellDraw);
            }
        }

        public bool AlignCenter
        {
            get
            {
                // Compares the whole alignment field rather than one bit, so this is true only
                // when that field equals AlignCenter exactly.
                return ((this.par_Style & GridColumnStyle.AlignRight) == GridColumnStyle.AlignCenter);
            }
            set
            {
                // The mask clears the old alignment first, so setting one alignment replaces any
                // other; setting false leaves the field cleared.
                this.SetFlags(GridColumnStyle.AlignCenter, value, GridColumnStyle.AlignRight);
            }
        }

        public bool AlignLeft
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.AlignRight) == GridColumnStyle.AlignLeft);
            }
            set
            {
                this.SetFlags(GridColumnStyle.AlignLeft, value, GridColumnStyle.AlignRight);
            }
        }

        public bool AlignRight
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.AlignRight) == GridColumnStyle.AlignRight);
            }
            set
            {
                // AlignRight is both the mask and the value, so setting it fills the whole
                // alignment field.
                this.SetFlags(GridColumnStyle.AlignRight, value, GridColumnStyle.AlignRight);
            }
        }

        public virtual bool Enabled
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.Enabled) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.Enabled, value);
            }
        }

        public bool NoFocus
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.NoFocus) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.NoFocus, value);
            }
        }

        public bool PadWidth
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.PadWidth) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.PadWidth, value);
            }
        }

        public bool Selected
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.Selected) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.Selected, value);
            }
        }

        /// <summary>
        /// Sets or clears only the given bits, using the complement when clearing, and leaves the
        /// rest of the style unchanged.
        /// </summary>
        private void SetFlags(GridColumnStyle flags, bool bSet)
        {
            if (bSet)
            {
                this.par_Style |= flags;
            }
            else
            {
                this.par_Style = this.par_Style & ~flags;
            }
        }

        private void SetFlags(GridColumnStyle flags, bool bSet, GridColumnStyle mask)
        {
            // Clears the masked field before the flags are applied, so two alignments never mix.
            this.par_Style = this.par_Style & ~mask;
            this.SetFlags(flags, bSet);
        }

        public bool Sizable
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.Sizable) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.Sizable, value);
            }
        }

        public bool Sortable
        {
            get
            {
                return ((this.par_Style & GridColumnStyle.Sortable) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.Sortable, value);
            }
        }

        public bool Sorting
        {
            get
            {
                // Sorting is a separate bit from Sortable and can be set whatever Sortable holds.
                return ((this.par_Style & GridColumnStyle.Sorting) != GridColumnStyle.None);
            }
            set
            {
                this.SetFlags(GridColumnStyle.Sorting, value);
            }
        }
    }
}
