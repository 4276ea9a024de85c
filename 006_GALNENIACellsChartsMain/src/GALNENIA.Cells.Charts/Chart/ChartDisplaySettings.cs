namespace A
{
	using CydaRo.SDK;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Links;
	using CydaRo.SDK.Plugins;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	using GALNENIA.Cells.Charts.Chart;

	internal class ChartDisplaySettings : PluginUserControl
	{
		private IContainer components;
		private System.Windows.Forms.NumericUpDown numBarScale;
		private Label lblBarScale;
		private CheckBox chkShowGrid;
		private CheckBox chkShowCursorLabel;
		private CheckBox chkShowCrosshairs;
		private CheckBox chkShowLegend;
		private CheckBox chkShowPaneDividers;
		private CheckBox chkShowSessionBreaks;
		private CheckBox chkShowTimeArea;
		private CheckBox chkShowValueLabels;
		private CheckBox chkShowValuesOnLeft;
		private CheckBox chkShowValuesOnRight;
		private CheckBox chkCursorTracking;
		private CellLinkCellControl cellCursorTrackingLink;
		private const string ShowCrosshairsProperty = "ShowCrosshairs";
		private const string ShowCursorLabelProperty = "ShowCursorLabel";
		private const string ShowGridProperty = "ShowGrid";
		private const string ShowLegendProperty = "ShowLegend";
		private const string ShowPaneDividersProperty = "ShowPaneDividers";
		private const string ShowSessionBreaksProperty = "ShowSessionBreaks";
		private const string ShowTimeAreaProperty = "ShowTimeArea";
		private const string ShowValueLabelsProperty = "ShowValueLabels";
		private const string ShowValuesOnLeftProperty = "ShowValuesOnLeft";
		private const string ShowValuesOnRightProperty = "ShowValuesOnRight";

		public ChartDisplaySettings()
		{
			this.InitializeComponent();
		}

		public override void CellChanged(Cell cell, CellChangeStyle change)
		{

			try
			{
				if (change != CellChangeStyle.None)
				{
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
				}
				if (cell == this.cellCursorTrackingLink.CellLinkCell)
				{
					base.PluginPropertyChanged(GALNENIA.Cells.Charts.Resources.sCursorTrackingCell);
				}
				else
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}




		public override IDataLink CellSelfLink(Cell cell)
		{
			CellPlugin cellPlugin = this.Plugin as CellPlugin;
			if (cellPlugin != null)
			{
				return cellPlugin.SelfDataLink;
			}
			return null;
		}

		public override void EnableControls()
		{
            ChartCell chart = this.Plugin as ChartCell;

            bool valueLabels = chart.ShowValuesOnLeft || chart.ShowValuesOnRight;
            this.chkShowCursorLabel.Enabled = valueLabels;
            this.chkShowValueLabels.Enabled = valueLabels;
            this.cellCursorTrackingLink.Enabled = chart.CursorTracking;
		}

		private void OnBarScaleLeave(object sender, EventArgs e)
		{
			try
			{
				base.PluginPropertyChanged(GALNENIA.Cells.Charts.Resources.sBarScale);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnCursorTrackingChanged(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.SetBoolProperty(PropertyName.CursorTracking, GALNENIA.Cells.Charts.Resources.sCursorTracking, this.chkCursorTracking);
				}
				catch (Exception ex)
				{
					PSSDK.ShowError(ex);
				}
			}
			finally
			{
				this.EnableControls();
			}
		}

		private void OnShowCrosshairsChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowCrosshairs", GALNENIA.Cells.Charts.Resources.sShowCrosshairs, this.chkShowCrosshairs);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowCursorLabelChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowCursorLabel", GALNENIA.Cells.Charts.Resources.sShowCursorLabel, this.chkShowCursorLabel);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowGridChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowGrid", GALNENIA.Cells.Charts.Resources.sShowGrid, this.chkShowGrid);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowLegendChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowLegend", GALNENIA.Cells.Charts.Resources.sShowLegend, this.chkShowLegend);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowPaneDividersChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowPaneDividers", GALNENIA.Cells.Charts.Resources.sShowPaneDividers, this.chkShowPaneDividers);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowSessionBreaksChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowSessionBreaks", GALNENIA.Cells.Charts.Resources.sShowSessionBreaks, this.chkShowSessionBreaks);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowTimeAreaChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowTimeArea", GALNENIA.Cells.Charts.Resources.sShowTimeArea, this.chkShowTimeArea);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowValueLabelsChanged(object sender, EventArgs e)
		{
			try
			{
				base.SetBoolProperty("ShowValueLabels", GALNENIA.Cells.Charts.Resources.sShowValueLabels, this.chkShowValueLabels);
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		private void OnShowValuesOnLeftChanged(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.SetBoolProperty("ShowValuesOnLeft", GALNENIA.Cells.Charts.Resources.sShowValueAreaOnLeft, this.chkShowValuesOnLeft);
				}
				catch (Exception ex)
				{
					PSSDK.ShowError(ex);
				}
			}
			finally
			{
				this.EnableControls();
			}
		}

		private void OnShowValuesOnRightChanged(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.SetBoolProperty("ShowValuesOnRight", GALNENIA.Cells.Charts.Resources.sShowValueAreaOnRight, this.chkShowValuesOnRight);
				}
				catch (Exception ex)
				{
					PSSDK.ShowError(ex);
				}
			}
			finally
			{
				this.EnableControls();
			}
		}

		public override void UpdateData(bool bSave)
		{
			ChartCell chart = this.Plugin as ChartCell;
			if (chart != null)
			{
				this.cellCursorTrackingLink.UpdateData(bSave, chart, PropertyName.TrackerLink, chart.CellLinkManager);
				if (bSave)
				{
					chart.BarScale = Convert.ToInt32(this.numBarScale.Value);
				}
				else
				{
					this.numBarScale.Value = chart.BarScale;
					this.chkCursorTracking.Checked = chart.CursorTracking;
					this.chkShowCursorLabel.Checked = chart.ShowCursorLabel;
					this.chkShowCrosshairs.Checked = chart.ShowCrosshairs;
					this.chkShowGrid.Checked = chart.ShowGrid;
					this.chkShowLegend.Checked = chart.ShowLegend;
					this.chkShowPaneDividers.Checked = chart.ShowPaneDividers;
					this.chkShowSessionBreaks.Checked = chart.ShowSessionBreaks;
					this.chkShowTimeArea.Checked = chart.ShowTimeArea;
					this.chkShowValueLabels.Checked = chart.ShowValueLabels;
					this.chkShowValuesOnLeft.Checked = chart.ShowValuesOnLeft;
					this.chkShowValuesOnRight.Checked = chart.ShowValuesOnRight;
				}
				this.EnableControls();
			}
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if ((disposing && (this.components != null)))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.numBarScale = new NumericUpDown();
			this.lblBarScale = new Label();
			this.chkShowGrid = new CheckBox();
			this.chkShowCursorLabel = new CheckBox();
			this.chkShowCrosshairs = new CheckBox();
			this.chkShowLegend = new CheckBox();
			this.chkShowPaneDividers = new CheckBox();
			this.chkShowSessionBreaks = new CheckBox();
			this.chkShowTimeArea = new CheckBox();
			this.chkShowValueLabels = new CheckBox();
			this.chkShowValuesOnLeft = new CheckBox();
			this.chkShowValuesOnRight = new CheckBox();
			this.chkCursorTracking = new CheckBox();
			this.cellCursorTrackingLink = new CellLinkCellControl();
			this.numBarScale.BeginInit();
			base.SuspendLayout();
			this.numBarScale.Location = new Point(0x44, 150);
			this.numBarScale.Maximum = new decimal(new Int32[]
			                              	{
			                              		20,
			                              		0,
			                              		0,
			                              		0
			                              	});
			this.numBarScale.Minimum = new decimal(new Int32[]
			                              	{
			                              		1,
			                              		0,
			                              		0,
			                              		0
			                              	});
			this.numBarScale.Name = "txtBarScale";
			this.numBarScale.Size = new Size(0x2d, 20);
			this.numBarScale.TabIndex = 13;
			this.numBarScale.Value = new decimal(new Int32[]
			                            	{
			                            		3,
			                            		0,
			                            		0,
			                            		0
			                            	});
			this.numBarScale.Leave += new EventHandler(this.OnBarScaleLeave);
			this.lblBarScale.AutoSize = true;
			this.lblBarScale.Location = new Point(6, 0x98);
			this.lblBarScale.Name = "label11";
			this.lblBarScale.Size = new Size(0x38, 13);
			this.lblBarScale.TabIndex = 12;
			this.lblBarScale.Text = "Bar Scale:";
			this.chkShowGrid.AutoSize = true;
			this.chkShowGrid.Location = new Point(9, 0x37);
			this.chkShowGrid.Name = "chkShowGrid";
			this.chkShowGrid.Size = new Size(0x4b, 0x11);
			this.chkShowGrid.TabIndex = 2;
			this.chkShowGrid.Text = "Show Grid";
			this.chkShowGrid.UseVisualStyleBackColor = true;
			this.chkShowGrid.CheckedChanged += new EventHandler(this.OnShowGridChanged);
			this.chkShowCursorLabel.AutoSize = true;
			this.chkShowCursorLabel.Location = new Point(9, 0x20);
			this.chkShowCursorLabel.Name = "chkShowCursorLabel";
			this.chkShowCursorLabel.Size = new Size(0x73, 0x11);
			this.chkShowCursorLabel.TabIndex = 1;
			this.chkShowCursorLabel.Text = "Show Cursor Label";
			this.chkShowCursorLabel.UseVisualStyleBackColor = true;
			this.chkShowCursorLabel.CheckedChanged += new EventHandler(this.OnShowCursorLabelChanged);
			this.chkShowCrosshairs.AutoSize = true;
			this.chkShowCrosshairs.Location = new Point(9, 9);
			this.chkShowCrosshairs.Name = "chkShowCrosshairs";
			this.chkShowCrosshairs.Size = new Size(0x68, 0x11);
			this.chkShowCrosshairs.TabIndex = 0;
			this.chkShowCrosshairs.Text = "Show Crosshairs";
			this.chkShowCrosshairs.UseVisualStyleBackColor = true;
			this.chkShowCrosshairs.CheckedChanged += new EventHandler(this.OnShowCrosshairsChanged);
			this.chkShowLegend.AutoSize = true;
			this.chkShowLegend.Location = new Point(9, 0x4e);
			this.chkShowLegend.Name = "chkShowLegend";
			this.chkShowLegend.Size = new Size(0x5c, 0x11);
			this.chkShowLegend.TabIndex = 3;
			this.chkShowLegend.Text = "Show Legend";
			this.chkShowLegend.UseVisualStyleBackColor = true;
			this.chkShowLegend.CheckedChanged += new EventHandler(this.OnShowLegendChanged);
			this.chkShowPaneDividers.AutoSize = true;
			this.chkShowPaneDividers.Location = new Point(9, 0x65);
			this.chkShowPaneDividers.Name = "chkShowPaneDividers";
			this.chkShowPaneDividers.Size = new Size(0x7a, 0x11);
			this.chkShowPaneDividers.TabIndex = 4;
			this.chkShowPaneDividers.Text = "Show Pane Dividers";
			this.chkShowPaneDividers.UseVisualStyleBackColor = true;
			this.chkShowPaneDividers.CheckedChanged += new EventHandler(this.OnShowPaneDividersChanged);
			this.chkShowSessionBreaks.AutoSize = true;
			this.chkShowSessionBreaks.Location = new Point(0x8a, 9);
			this.chkShowSessionBreaks.Name = "chkShowSessionBreaks";
			this.chkShowSessionBreaks.Size = new Size(0x81, 0x11);
			this.chkShowSessionBreaks.TabIndex = 5;
			this.chkShowSessionBreaks.Text = "Show Session Breaks";
			this.chkShowSessionBreaks.UseVisualStyleBackColor = true;
			this.chkShowSessionBreaks.CheckedChanged += new EventHandler(this.OnShowSessionBreaksChanged);
			this.chkShowTimeArea.AutoSize = true;
			this.chkShowTimeArea.Location = new Point(0x8a, 0x20);
			this.chkShowTimeArea.Name = "chkShowTimeArea";
			this.chkShowTimeArea.Size = new Size(0x68, 0x11);
			this.chkShowTimeArea.TabIndex = 6;
			this.chkShowTimeArea.Text = "Show Time Area";
			this.chkShowTimeArea.UseVisualStyleBackColor = true;
			this.chkShowTimeArea.CheckedChanged += new EventHandler(this.OnShowTimeAreaChanged);
			this.chkShowValueLabels.AutoSize = true;
			this.chkShowValueLabels.Location = new Point(0x8a, 0x37);
			this.chkShowValueLabels.Name = "chkShowValueLabels";
			this.chkShowValueLabels.Size = new Size(0x75, 0x11);
			this.chkShowValueLabels.TabIndex = 7;
			this.chkShowValueLabels.Text = "Show Value Labels";
			this.chkShowValueLabels.UseVisualStyleBackColor = true;
			this.chkShowValueLabels.CheckedChanged += new EventHandler(this.OnShowValueLabelsChanged);
			this.chkShowValuesOnLeft.AutoSize = true;
			this.chkShowValuesOnLeft.Location = new Point(0x8a, 0x4e);
			this.chkShowValuesOnLeft.Name = "chkShowValuesOnLeft";
			this.chkShowValuesOnLeft.Size = new Size(0x92, 0x11);
			this.chkShowValuesOnLeft.TabIndex = 8;
			this.chkShowValuesOnLeft.Text = "Show Values On Left";
			this.chkShowValuesOnLeft.UseVisualStyleBackColor = true;
			this.chkShowValuesOnLeft.CheckedChanged += new EventHandler(this.OnShowValuesOnLeftChanged);
			this.chkShowValuesOnRight.AutoSize = true;
			this.chkShowValuesOnRight.Location = new Point(0x8a, 0x65);
			this.chkShowValuesOnRight.Name = "chkShowValuesOnRight";
			this.chkShowValuesOnRight.Size = new Size(0x99, 0x11);
			this.chkShowValuesOnRight.TabIndex = 9;
			this.chkShowValuesOnRight.Text = "Show Values On Right";
			this.chkShowValuesOnRight.UseVisualStyleBackColor = true;
			this.chkShowValuesOnRight.CheckedChanged += new EventHandler(this.OnShowValuesOnRightChanged);
			this.chkCursorTracking.AutoSize = true;
			this.chkCursorTracking.Location = new Point(9, 0x7e);
			this.chkCursorTracking.Name = "chkCursorTracking";
			this.chkCursorTracking.Size = new Size(0x65, 0x11);
			this.chkCursorTracking.TabIndex = 10;
			this.chkCursorTracking.Text = "Cursor Tracking";
			this.chkCursorTracking.UseVisualStyleBackColor = true;
			this.chkCursorTracking.CheckedChanged += new EventHandler(this.OnCursorTrackingChanged);
			this.cellCursorTrackingLink.BackColor = SystemColors.Window;
			this.cellCursorTrackingLink.ForeColor = SystemColors.WindowText;
			this.cellCursorTrackingLink.Location = new Point(0x74, 0x7a);
			this.cellCursorTrackingLink.Name = "cellCursorTrackingLink";
			this.cellCursorTrackingLink.Size = new Size(0xa5, 0x17);
			this.cellCursorTrackingLink.TabIndex = 11;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.cellCursorTrackingLink);
			base.Controls.Add(this.chkCursorTracking);
			base.Controls.Add(this.chkShowValuesOnRight);
			base.Controls.Add(this.chkShowValuesOnLeft);
			base.Controls.Add(this.chkShowValueLabels);
			base.Controls.Add(this.chkShowTimeArea);
			base.Controls.Add(this.chkShowSessionBreaks);
			base.Controls.Add(this.chkShowPaneDividers);
			base.Controls.Add(this.chkShowLegend);
			base.Controls.Add(this.numBarScale);
			base.Controls.Add(this.lblBarScale);
			base.Controls.Add(this.chkShowGrid);
			base.Controls.Add(this.chkShowCursorLabel);
			base.Controls.Add(this.chkShowCrosshairs);
			base.Name = "CustomChartPlugin";
			base.Size = new Size(0x129, 0xb7);
			this.numBarScale.EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
