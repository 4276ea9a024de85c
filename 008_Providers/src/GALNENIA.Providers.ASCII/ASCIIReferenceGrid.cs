using System;
using System.IO;
using CydaRo.SDK.Controls;

namespace GALNENIA.Providers.ASCII {
	/// <summary>
	/// Previews the first lines of a file of an interval, split into its fields.
	/// </summary>
	internal class ASCIIReferenceGrid : CellGrid {
		public const int PreviewLines = 10;
		private ASCIIInterval m_Interval;

		public ASCIIReferenceGrid() {
			ShowColumnHeader = true;
		}

		public ASCIIInterval Interval {
			get { return m_Interval; }
			set {
				m_Interval = value;
				Update();
			}
		}

		public bool NoAdjust {
			get { return (Style & CellGridStyle.NoAdjust) != 0; }
			set { Style = value ? (Style | CellGridStyle.NoAdjust) : (Style & ~CellGridStyle.NoAdjust); }
		}

		/// <summary>
		/// Reads the preview again from the interval's first file.
		/// </summary>
		public new void Update() {
			DeleteAllRows();
			Columns.RemoveAllColumns();
			m_Interval.ForEachObject(field => AddColumn(new TextColumn(field.TypeString)));
			string root = m_Interval.FullRootPath;
			string[] files = Directory.Exists(root) ? Directory.GetFiles(root, m_Interval.FileMask) : new string[0];
			if (files.Length > 0) {
				using (StreamReader reader = new StreamReader(files[0])) {
					for (uint n = m_Interval.HeaderLines; n > 0 && reader.ReadLine() != null; --n) {
					}
					string line;
					for (int n = 0; n < PreviewLines && (line = reader.ReadLine()) != null; ++n) {
						CellRow row = new CellRow();
						AddRow(row, false);
						string[] values = line.Split(m_Interval.Format.FieldSeparatorChar);
						for (int c = 0; c < values.Length && c < ColumnCount; ++c) {
							row.SetText(c, values[c]);
						}
					}
				}
			}
			RefreshGrid();
		}
	}
}
