using System;
using System.ComponentModel;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK;
using CydaRo.Client.Objects;
using System.Xml.Serialization;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using A;


namespace GALNENIA.Cells.Basic.Forms
{
	#region Child grids
	#region Custom cell object
	internal sealed class InputRow : ObjectItem
	{
		#region Construction
		public InputRow(HP grid)
		{
			this.grid = grid;
			// Check column
			this.checkCell = new CheckboxCell();
			this.checkCell.Data = this.checkCell.CreateData();
			this.checkCell.Parent = grid;
			// Rest
			EnumCell<InputType> typeCell = this.grid.InputTypeCell;
			this.typeData = typeCell.CreateData() as EnumCellData<InputType>;
			TextCell textCell = this.grid.NameCell;
			this.nameData = textCell.CreateData() as TextCellData;
			this.pluginCell = new PluginCell();
			this.pluginCell.Data = this.pluginCell.CreateData();
			this.pluginCell.Parent = grid;
		}
		#endregion

		public override void AddCellData(int nColumn)
		{
			GridColumnCollection columns = Columns;

			if (columns == null || (columns.ColumnCount != 3 || 
				checkCell == null || checkCell.Data == null || typeData == null || nameData == null || pluginCell == null || pluginCell.Data == null))
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public override Cell GetCell(int nColumn)
		{
			GridColumnCollection columns = Columns;
			return columns.GetCell(nColumn);
		}

		public override int GetCellColumn(Cell cell)
		{
			GridColumnCollection columns = Columns;
			return columns.GetCellColumn(cell);
		}

		public override CellInstanceData GetCellData(int nColumn)
		{
			if (nColumn == 0)
				return nameData;
			if (nColumn == 1)
				return typeData;
			if (nColumn == 2)
			{
				if (inputType != 0)
					return this.pluginCell.Data as CellInstanceData;
				else
					return this.checkCell.Data as CellInstanceData;
			}
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		#region CellChanged
		public override void CellChanged(Cell cell, CellChangeStyle change)
		{
			if (change == CellChangeStyle.Data)
			{
				base.CellChanged(cell, change);
			}
			else if (change == CellChangeStyle.Click)
			{
				PluginCellData pluginData = this.PluginData;
				IInput input = Object as IInput;
				PSSDK.PluginManager.SetColorValuePlugin(input, 0, pluginData.Color);
			}
			else
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}
		#endregion 

		#region CopyCell
		public override void CopyCell(Cell cell)
		{
			IInput input = Object as IInput;
			PSSDK.PluginManager.CopyPlugin(input.Value);
		}
		#endregion 

		#region EditCell
		public override bool EditCell(Cell cell)
		{
			IInput input = Object as IInput;
			return PSSDK.PluginManager.EditPlugin(grid, input, 0, true, Input.ObjectTypeName);
		}
		#endregion 

		#region ParseCell
		public override void ParseCell(Cell cell)
		{
			Input input = Object as Input;
			if (cell == grid.NameCell)
				input.InputName = this.nameData.Text;
			else if (cell == grid.DefaultCell)
			{
				PluginCellData plugin = this.PluginData;
				PSSDK.PluginManager.ParsePlugin(input, 0, plugin.Text);
			}
		}
		#endregion 

		#region PasteCell
		public override void PasteCell(Cell cell)
		{
			IInput input = Object as IInput;
			PSSDK.PluginManager.PastePlugin(input, 0);
		}
		#endregion 

		// Check cell
		public CheckboxCellData CheckData
		{ 
			get { return this.GetCellData(2) as CheckboxCellData; }
		}
		// Columns
		[XmlIgnore]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override GridColumnCollection Columns
		{
			get { return grid.Columns; }
		}
		// Default cell
		public override int DefaultColumnIndex
		{ 
			get { return 2; }
		}
		// Type cell
		public EnumCellData<InputType> TypeData
		{ 
			get { return this.GetCellData(1) as EnumCellData<InputType>; }
		}
		// Name cell
		public TextCellData NameData
		{ 
			get { return this.GetCellData(0) as TextCellData; }
		}
		// Plugin cell
		public PluginCellData PluginData
		{ 
			get { return this.GetCellData(2) as PluginCellData; }
		}

		#region UpdateClipsState
		public override void UpdateClipState()
		{
			PluginCell cell = grid.DefaultCell;
			if (cell != null)
			{
				IInput input = Object as IInput;
				cell.UpdateClipState(input, 0);
			}
		}
		#endregion 

		#region UpdateData
		public override void UpdateData(bool bSave)
		{
			Input input = Object as Input;
			if (bSave)
			{
				input.InputName = this.nameData.Text;
				input.InputType = this.typeData.Value;
				InputType type = input.InputType;
				if (this.inputType != type)
				{
					this.inputType = type;
					this.Activate();
				}
				else
				{
					if (this.inputType == 0) // Only checkbox cell if check box
					{
						CheckboxCellData cd = this.CheckData;
						input.Checked = cd.Checked;
					}
				}
			}
			else
			{
				// Set values
				this.nameData.Text = input.InputName;
				InputType type = input.InputType;
				this.typeData.Value = type;

				// Update displayed columns if necessary
				if (this.inputType != type)
				{
					this.inputType = type;
					this.Activate();
				}

				if (this.inputType != 0)
				{
					PluginCellData pluginData = this.PluginData;
					pluginData.Update(this.pluginCell, input, PluginType.Value, input.InputStyles);
				}
				else
				{
					CheckboxCellData checkData = this.CheckData;
					checkData.Checked = input.Checked;
				}
			}
		}
		#endregion 

		#region Activate
		public override void Activate()
		{
			GridColumnCollection columns = this.Columns;
			GridColumn column = columns.GetColumn(0);
			column.CellData = this.nameData as CellInstanceData;
			column = columns.GetColumn(1);
			column.CellData = this.typeData as CellInstanceData;
			VariantColumn varColumn = columns.GetColumn(2) as VariantColumn;
			if (this.inputType != 0)
				varColumn.Cell = this.pluginCell;
			else
				varColumn.Cell = this.checkCell;
		}
		#endregion

		public void InvalidateValueCell(bool bInvalidate)
		{
			Cell cell = GetCell(2);
			if (cell != null)
				cell.Invalidate(bInvalidate);
		}

		private CheckboxCell checkCell;
		private InputType inputType;
		private EnumCellData<InputType> typeData;
		private TextCellData nameData;
		private HP grid;
		private PluginCell pluginCell;
	}
	#endregion 
	#endregion 
}
