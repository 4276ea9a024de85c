using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace A
{
	/// <summary>
	/// The rows of a grid showing items of type T taken from a data source that can be filtered.
	/// </summary>
	public class CustomGridRowCollection<T> : GridRowCollection where T : class
	{
		private IFilter<T> m_filter;
		private App.Interop.RecordTable m_dataSource;
		private bool m_bNewestFirst;

		public CustomGridRowCollection(CellGrid grid) : base(grid)
		{
		}

		/// <summary>
		/// Adds a row, at the top when the newest rows are shown first.
		/// </summary>
		public override int AddRow(GridRow row)
		{
			if (m_bNewestFirst)
				return InsertRow(0, row);
			return base.AddRow(row);
		}

		public IFilter<T> Filter
		{
			get { return m_filter; }
			set { m_filter = value; }
		}

		public App.Interop.RecordTable DataSource
		{
			get { return m_dataSource; }
			set { m_dataSource = value; }
		}

		/// <summary>
		/// Gets or sets whether rows added are shown above the older ones.
		/// </summary>
		public bool NewestFirst
		{
			get { return m_bNewestFirst; }
			set { m_bNewestFirst = value; }
		}
	}
}
