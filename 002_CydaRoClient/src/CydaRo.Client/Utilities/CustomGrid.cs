namespace CydaRo.Client.Utilities
{
	#region Imports
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	#endregion



	/// <summary>
	/// A grid base class that shows rows of type C, taken from a data source
	/// that can be filtered.
	/// </summary>
	public abstract class CustomGrid<C> : SDK.Controls.CellGrid where C : class
	{



		///<summary>Initializes the grid.</summary>
		public CustomGrid()
		{


		}




		///<summary>Defines whether to force the button height when drawing rows</summary>
		public override bool ForceButtonHeight { get { return false; } }



		///<summary>Creates the row collection for rows of type C</summary>
		protected override SDK.Controls.GridRowCollection CreateRows()
		{


			return new A.CustomGridRowCollection<C>(this);
		}



		///<summary>Creates the grid row that shows the given row.</summary>
		protected abstract SDK.Controls.CellRow CellRowFromRow(C row);


		///<summary>
		/// Adds a row to the grid. UpdateData is called after the row has been added.
		///</summary>
		public void AddRow(C row)
		{
			this.AddRow(row, true);
		}




		///<summary>
		/// Adds a row to the grid. UpdateData is called after the row has been added.
		///</summary>
		public void AddRow(C row, bool bActivate)
		{


			if(InvokeRequired)
			{


				BeginInvoke(new CustomGrid<C>.AddRowCallback(this.AddRow), new object[]
											{
												row,
												bActivate
											});


				return;
			}


			SDK.Controls.CellRow nr = this.CellRowFromRow(row);


			nr.Columns = this.Columns;
			this.AddRow(nr, bActivate);
			nr.UpdateData(false);
		}




		///<summary>
		/// Clears all rows from the data source.
		///</summary>
		public void ClearRows()
		{


			this.DataSource.Clear();
		}


		///<summary>Used to delegate the call to the grid to add a row</summary>
		public delegate void AddRowCallback(C row, bool bActivate);


		///<summary>
		/// Inserts a row to the grid. UpdateData is called after the row has been inserted.
		///</summary>
		public void InsertRow(int nRow, C row)
		{
			this.InsertRow(nRow, row, true);
		}




		///<summary>
		/// Inserts a row to the grid. UpdateData is called after the row has been inserted.
		///</summary>
		public void InsertRow(int nRow, C row, bool bActivate)
		{


			if(InvokeRequired)
			{


				BeginInvoke(new CustomGrid<C>.InsertRowCallback(this.InsertRow), new object[]
											{
												nRow,
												row,
												bActivate
											});


				return;
			}


			SDK.Controls.CellRow nr = this.CellRowFromRow(row);


			nr.Columns = this.Columns;
			this.InsertRow(nRow, nr, bActivate);
			nr.UpdateData(false);
		}


		///<summary>Used to delegate the call to the grid to insert a row</summary>
		public delegate void InsertRowCallback(int nRow, C row, bool bActivate);




		///<summary>
		/// Gets whether the data source holds rows
		///</summary>
		public bool HasRows
		{


			get
			{


				App.Interop.RecordTable ds = this.DataSource;


				return ds != null && ds.RowCount > 0;
			}
		}





		///<summary>
		/// Returns the classes filter
		///</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public SDK.IFilter<C> Filter
		{


			get
			{


				A.CustomGridRowCollection<C> wh = this.Rows as A.CustomGridRowCollection<C>;


				if(wh != null)
					return wh.Filter;


				return null;
			}


			set
			{


				A.CustomGridRowCollection<C> wh = this.Rows as A.CustomGridRowCollection<C>;


				if(wh == null)
					throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.InvalidObject);


				wh.Filter = value;
			}
		}




		///<summary>
		/// Gets the data source as a collection.
		///</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.Xml.Serialization.XmlIgnore]
		public App.Interop.RecordTable DataSource
		{


			get
			{


				A.CustomGridRowCollection<C> wh = this.Rows as A.CustomGridRowCollection<C>;


				if(wh != null)
					return wh.DataSource;


				return null;
			}

			set
			{


				A.CustomGridRowCollection<C> wh = this.Rows as A.CustomGridRowCollection<C>;


				if(wh == null)
					throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.InvalidObject);


				wh.DataSource = value;
			}
		}
	}
}
