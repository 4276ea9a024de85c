using System;

namespace CydaRo.Client.CellTables
{
	/// <summary>
	/// How many times a cell area repeats across and down when it is invalidated.
	/// </summary>
	[Serializable]
	public struct CellMult
	{
		private int m_nColumns;
		private int m_nRows;

		public CellMult(int nColumns, int nRows)
		{
			m_nColumns = nColumns;
			m_nRows = nRows;
		}

		public int Columns
		{
			get { return m_nColumns; }
		}

		public int Rows
		{
			get { return m_nRows; }
		}
	}

	/// <summary>
	/// Two cell multiplication factors, for the old and the new state of a cell area.
	/// </summary>
	[Serializable]
	public struct CellMultPair
	{
		private CellMult m_first;
		private CellMult m_second;

		public CellMultPair(CellMult first, CellMult second)
		{
			m_first = first;
			m_second = second;
		}

		public CellMult First
		{
			get { return m_first; }
		}

		public CellMult Second
		{
			get { return m_second; }
		}
	}
}
