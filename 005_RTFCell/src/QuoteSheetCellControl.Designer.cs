using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Controls;

namespace A
{
    partial class QuoteSheetCellControl
    {
        private IContainer components;
        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.visShowCaptionsCheckBox = new System.Windows.Forms.CheckBox();
            this.visShowRowLines = new System.Windows.Forms.CheckBox();
            this.visShowRowCounts = new System.Windows.Forms.CheckBox();
            this.visShowUpdates = new System.Windows.Forms.CheckBox();
            this.visUpdateSeconds = new CydaRo.SDK.Controls.NumericTextBox();
            this.visUpdateSecondsLabel = new System.Windows.Forms.Label();
            this.visAlternateRowColorsCheckBox = new System.Windows.Forms.CheckBox();
            this.visAlternateRows = new CydaRo.SDK.Controls.NumericTextBox();
            this.visAlternateRowsLabel = new System.Windows.Forms.Label();
            this.visLockColumnsCheckBox = new System.Windows.Forms.CheckBox();
            this.visLockedColumns = new CydaRo.SDK.Controls.NumericTextBox();
            this.visLockedColumnsLabel = new System.Windows.Forms.Label();
            this.visTrackingCell = new CydaRo.SDK.Controls.CellLinkCellControl();
            this.visEnableTracking = new System.Windows.Forms.CheckBox();
            this.visSortSecondsLabel = new System.Windows.Forms.Label();
            this.visSortSeconds = new CydaRo.SDK.Controls.NumericTextBox();
            this.visEnableSorting = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // visShowCaptionsCheckBox
            // 
            this.visShowCaptionsCheckBox.AutoSize = true;
            this.visShowCaptionsCheckBox.Location = new System.Drawing.Point(9, 9);
            this.visShowCaptionsCheckBox.Name = "visShowCaptionsCheckBoxCK1LCK1H";
            this.visShowCaptionsCheckBox.Size = new System.Drawing.Size(97, 17);
            this.visShowCaptionsCheckBox.TabIndex = 0;
            this.visShowCaptionsCheckBox.Text = "Show captions";
            this.visShowCaptionsCheckBox.UseVisualStyleBackColor = true;
            this.visShowCaptionsCheckBox.CheckedChanged += new System.EventHandler(this.visShowCaptionsCheckBox_CheckedChanged);
            // 
            // visShowRowLines
            // 
            this.visShowRowLines.AutoSize = true;
            this.visShowRowLines.Location = new System.Drawing.Point(9, 32);
            this.visShowRowLines.Name = "visShowRowLinesCK1LCK1H";
            this.visShowRowLines.Size = new System.Drawing.Size(103, 17);
            this.visShowRowLines.TabIndex = 1;
            this.visShowRowLines.Text = "Gridlines";
            this.visShowRowLines.UseVisualStyleBackColor = true;
            this.visShowRowLines.CheckedChanged += new System.EventHandler(this.visShowRowLines_CheckedChanged);
            // 
            // visShowRowCounts
            // 
            this.visShowRowCounts.AutoSize = true;
            this.visShowRowCounts.Location = new System.Drawing.Point(9, 55);
            this.visShowRowCounts.Name = "visShowRowCountsCK1LCK1H";
            this.visShowRowCounts.Size = new System.Drawing.Size(123, 17);
            this.visShowRowCounts.TabIndex = 2;
            this.visShowRowCounts.Text = "Show line numbers";
            this.visShowRowCounts.UseVisualStyleBackColor = true;
            this.visShowRowCounts.CheckedChanged += new System.EventHandler(this.visShowRowCounts_CheckedChanged);
            // 
            // visShowUpdates
            // 
            this.visShowUpdates.AutoSize = true;
            this.visShowUpdates.Location = new System.Drawing.Point(9, 78);
            this.visShowUpdates.Name = "visShowUpdatesCK1LCK1H";
            this.visShowUpdates.Size = new System.Drawing.Size(163, 17);
            this.visShowUpdates.TabIndex = 3;
            this.visShowUpdates.Text = "Show Update Frequency";
            this.visShowUpdates.UseVisualStyleBackColor = true;
            this.visShowUpdates.CheckedChanged += new System.EventHandler(this.visShowUpdates_CheckedChanged);
            // 
            // visUpdateSeconds
            // 
            this.visUpdateSeconds.AllowNegative = false;
            this.visUpdateSeconds.AllowReal = false;
            this.visUpdateSeconds.Location = new System.Drawing.Point(178, 76);
            this.visUpdateSeconds.Maximum = 10000;
            this.visUpdateSeconds.MaxLength = 5;
            this.visUpdateSeconds.Minimum = 1;
            this.visUpdateSeconds.Name = "visUpdateSecondsCK1LCK1H";
            this.visUpdateSeconds.Size = new System.Drawing.Size(50, 20);
            this.visUpdateSeconds.TabIndex = 4;
            this.visUpdateSeconds.Text = "5";
            this.visUpdateSeconds.Value = 5;
            this.visUpdateSeconds.Leave += new System.EventHandler(this.visUpdateSeconds_Leave);
            // 
            // visUpdateSecondsLabel
            // 
            this.visUpdateSecondsLabel.AutoSize = true;
            this.visUpdateSecondsLabel.Location = new System.Drawing.Point(234, 79);
            this.visUpdateSecondsLabel.Name = "visUpdateSecondsLabelCK1LCK1H";
            this.visUpdateSecondsLabel.Size = new System.Drawing.Size(49, 13);
            this.visUpdateSecondsLabel.TabIndex = 5;
            this.visUpdateSecondsLabel.Text = "seconds";
            // 
            // visAlternateRowColorsCheckBox
            // 
            this.visAlternateRowColorsCheckBox.AutoSize = true;
            this.visAlternateRowColorsCheckBox.Location = new System.Drawing.Point(9, 101);
            this.visAlternateRowColorsCheckBox.Name = "visAlternateRowColorsCheckBoxCK1LCK1H";
            this.visAlternateRowColorsCheckBox.Size = new System.Drawing.Size(130, 17);
            this.visAlternateRowColorsCheckBox.TabIndex = 6;
            this.visAlternateRowColorsCheckBox.Text = "Use alternate rows";
            this.visAlternateRowColorsCheckBox.UseVisualStyleBackColor = true;
            this.visAlternateRowColorsCheckBox.CheckedChanged += new System.EventHandler(this.visAlternateRowColorsCheckBox_CheckedChanged);
            // 
            // visAlternateRows
            // 
            this.visAlternateRows.AllowNegative = false;
            this.visAlternateRows.AllowReal = false;
            this.visAlternateRows.Location = new System.Drawing.Point(145, 99);
            this.visAlternateRows.Maximum = 100;
            this.visAlternateRows.MaxLength = 3;
            this.visAlternateRows.Minimum = 1;
            this.visAlternateRows.Name = "visAlternateRowsCK1LCK1H";
            this.visAlternateRows.Size = new System.Drawing.Size(50, 20);
            this.visAlternateRows.TabIndex = 7;
            this.visAlternateRows.Text = "10";
            this.visAlternateRows.Value = 10;
            this.visAlternateRows.Leave += new System.EventHandler(this.visAlternateRows_Leave);
            // 
            // visAlternateRowsLabel
            // 
            this.visAlternateRowsLabel.AutoSize = true;
            this.visAlternateRowsLabel.Location = new System.Drawing.Point(201, 102);
            this.visAlternateRowsLabel.Name = "visAlternateRowsLabelCK1LCK1H";
            this.visAlternateRowsLabel.Size = new System.Drawing.Size(34, 13);
            this.visAlternateRowsLabel.TabIndex = 8;
            this.visAlternateRowsLabel.Text = "lines.";
            // 
            // visLockColumnsCheckBox
            // 
            this.visLockColumnsCheckBox.AutoSize = true;
            this.visLockColumnsCheckBox.Location = new System.Drawing.Point(9, 124);
            this.visLockColumnsCheckBox.Name = "visLockColumnsCheckBoxCK1LCK1H";
            this.visLockColumnsCheckBox.Size = new System.Drawing.Size(72, 17);
            this.visLockColumnsCheckBox.TabIndex = 9;
            this.visLockColumnsCheckBox.Text = "Lock first";
            this.visLockColumnsCheckBox.UseVisualStyleBackColor = true;
            this.visLockColumnsCheckBox.CheckedChanged += new System.EventHandler(this.visLockColumnsCheckBox_CheckedChanged);
            // 
            // visLockedColumns
            // 
            this.visLockedColumns.AllowNegative = false;
            this.visLockedColumns.AllowReal = false;
            this.visLockedColumns.Location = new System.Drawing.Point(87, 122);
            this.visLockedColumns.Maximum = 100;
            this.visLockedColumns.MaxLength = 3;
            this.visLockedColumns.Minimum = 1;
            this.visLockedColumns.Name = "visLockedColumnsCK1LCK1H";
            this.visLockedColumns.Size = new System.Drawing.Size(50, 20);
            this.visLockedColumns.TabIndex = 10;
            this.visLockedColumns.Text = "1";
            this.visLockedColumns.Value = 1;
            this.visLockedColumns.Leave += new System.EventHandler(this.visLockedColumns_Leave);
            // 
            // visLockedColumnsLabel
            // 
            this.visLockedColumnsLabel.AutoSize = true;
            this.visLockedColumnsLabel.Location = new System.Drawing.Point(143, 125);
            this.visLockedColumnsLabel.Name = "visLockedColumnsLabelCK1LCK1H";
            this.visLockedColumnsLabel.Size = new System.Drawing.Size(47, 13);
            this.visLockedColumnsLabel.TabIndex = 11;
            this.visLockedColumnsLabel.Text = "columns";
            // 
            // visTrackingCell
            // 
            this.visTrackingCell.BackColor = System.Drawing.SystemColors.Window;
            this.visTrackingCell.ForeColor = System.Drawing.SystemColors.WindowText;
            this.visTrackingCell.Location = new System.Drawing.Point(116, 168);
            this.visTrackingCell.Name = "visTrackingCellCK1LCK1H";
            this.visTrackingCell.Size = new System.Drawing.Size(165, 23);
            this.visTrackingCell.TabIndex = 16;            
            // 
            // visEnableTracking
            // 
            this.visEnableTracking.AutoSize = true;
            this.visEnableTracking.Location = new System.Drawing.Point(9, 172);
            this.visEnableTracking.Name = "visEnableTrackingCK1LCK1H";
            this.visEnableTracking.Size = new System.Drawing.Size(101, 17);
            this.visEnableTracking.TabIndex = 15;
            this.visEnableTracking.Text = "Enable tracking";
            this.visEnableTracking.UseVisualStyleBackColor = true;
            this.visEnableTracking.CheckedChanged += new System.EventHandler(this.visEnableTracking_CheckedChanged);
            // 
            // visSortSecondsLabel
            // 
            this.visSortSecondsLabel.AutoSize = true;
            this.visSortSecondsLabel.Location = new System.Drawing.Point(143, 148);
            this.visSortSecondsLabel.Name = "visSortSecondsLabelCK1LCK1H";
            this.visSortSecondsLabel.Size = new System.Drawing.Size(49, 13);
            this.visSortSecondsLabel.TabIndex = 14;
            this.visSortSecondsLabel.Text = "seconds";
            // 
            // visSortSeconds
            // 
            this.visSortSeconds.AllowNegative = false;
            this.visSortSeconds.AllowReal = false;
            this.visSortSeconds.Location = new System.Drawing.Point(87, 145);
            this.visSortSeconds.Maximum = 10000;
            this.visSortSeconds.MaxLength = 5;
            this.visSortSeconds.Minimum = 0;
            this.visSortSeconds.Name = "visSortSecondsCK1LCK1H";
            this.visSortSeconds.Size = new System.Drawing.Size(50, 20);
            this.visSortSeconds.TabIndex = 13;
            this.visSortSeconds.Text = "5";
            this.visSortSeconds.Value = 5;
            this.visSortSeconds.Leave += new System.EventHandler(this.visSortSeconds_Leave);
            // 
            // visEnableSorting
            // 
            this.visEnableSorting.AutoSize = true;
            this.visEnableSorting.Location = new System.Drawing.Point(9, 147);
            this.visEnableSorting.Name = "visEnableSortingCK1LCK1H";
            this.visEnableSorting.Size = new System.Drawing.Size(75, 17);
            this.visEnableSorting.TabIndex = 12;
            this.visEnableSorting.Text = "Sort rows";
            this.visEnableSorting.UseVisualStyleBackColor = true;
            this.visEnableSorting.CheckedChanged += new System.EventHandler(this.visEnableSorting_CheckedChanged);
            // 
            // QuoteSheetCellControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.visShowCaptionsCheckBox);
            this.Controls.Add(this.visSortSecondsLabel);
            this.Controls.Add(this.visSortSeconds);
            this.Controls.Add(this.visEnableSorting);
            this.Controls.Add(this.visTrackingCell);
            this.Controls.Add(this.visEnableTracking);
            this.Controls.Add(this.visLockedColumnsLabel);
            this.Controls.Add(this.visLockedColumns);
            this.Controls.Add(this.visLockColumnsCheckBox);
            this.Controls.Add(this.visAlternateRowsLabel);
            this.Controls.Add(this.visAlternateRows);
            this.Controls.Add(this.visAlternateRowColorsCheckBox);
            this.Controls.Add(this.visUpdateSecondsLabel);
            this.Controls.Add(this.visUpdateSeconds);
            this.Controls.Add(this.visShowUpdates);
            this.Controls.Add(this.visShowRowCounts);
            this.Controls.Add(this.visShowRowLines);
            this.Name = "QuoteSheetCellControl";
            this.Size = new System.Drawing.Size(291, 203);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox visShowCaptionsCheckBox;
        private CheckBox visShowRowLines;
        private CheckBox visShowRowCounts;
        private CheckBox visShowUpdates;
        private NumericTextBox visUpdateSeconds;
        private Label visUpdateSecondsLabel;
        private CheckBox visAlternateRowColorsCheckBox;
        private NumericTextBox visAlternateRows;
        private Label visAlternateRowsLabel;
        private CheckBox visLockColumnsCheckBox;
        private NumericTextBox visLockedColumns;
        private Label visLockedColumnsLabel;
        private CellLinkCellControl visTrackingCell;
        private CheckBox visEnableTracking;
        private Label visSortSecondsLabel;
        private NumericTextBox visSortSeconds;
        private CheckBox visEnableSorting;
    }
}
