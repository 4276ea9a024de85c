using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.Client.CellTables
{
   /// <summary>
   /// Control behind a cell table's cell controls that paints the table's spacing and frames.
   /// </summary>
   public class CellTableBack : Control
   {
      private CellTable m_table;

      /// <summary>
      /// Creates the background control of a cell table.
      /// </summary>
      /// <param name="table">The cell table painted.</param>
      public CellTableBack(CellTable table)
      {
         m_table = table;
         SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
      }

      /// <summary>
      /// Gets the cell table painted.
      /// </summary>
      public CellTable Table
      {
         get
         {
            return m_table;
         }
      }

      /// <summary>
      /// Paints the cell table.
      /// </summary>
      /// <param name="e">Paint arguments.</param>
      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);

         if (m_table != null)
         {
            m_table.Draw(new A.CellDrawInfo(e.Graphics, e.ClipRectangle));
         }
      }
   }
}
