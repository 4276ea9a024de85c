using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Controls;

namespace A
{
    partial class BlockChartCellControl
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
            this.visShowRowLines = new System.Windows.Forms.CheckBox();
            this.visShowUpdates = new System.Windows.Forms.CheckBox();
            this.visUpdateSeconds = new CydaRo.SDK.Controls.NumericTextBox();
            this.visUpdateSecondsLabel = new System.Windows.Forms.Label();
            this.visTrackingCell = new CydaRo.SDK.Controls.CellLinkCellControl();
            this.visEnableTracking = new System.Windows.Forms.CheckBox();
            this.visSortSecondsLabel = new System.Windows.Forms.Label();
            this.visSortSeconds = new CydaRo.SDK.Controls.NumericTextBox();
            this.visEnableSorting = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // visShowRowLines
            // 
            this.visShowRowLines.AutoSize = true;
            this.visShowRowLines.Location = new System.Drawing.Point(9, 9);
            this.visShowRowLines.Name = "visShowRowLinesCK1LCK1H";
            this.visShowRowLines.Size = new System.Drawing.Size(103, 17);
            this.visShowRowLines.TabIndex = 0;
            this.visShowRowLines.Text = "Gridlines";
            this.visShowRowLines.UseVisualStyleBackColor = true;
            this.visShowRowLines.CheckedChanged += new System.EventHandler(this.visShowRowLines_CheckedChanged);
            // 
            // visShowUpdates
            // 
            this.visShowUpdates.AutoSize = true;
            this.visShowUpdates.Location = new System.Drawing.Point(9, 32);
            this.visShowUpdates.Name = "visShowUpdatesCK1LCK1H";
            this.visShowUpdates.Size = new System.Drawing.Size(163, 17);
            this.visShowUpdates.TabIndex = 1;
            this.visShowUpdates.Text = "Show Update Frequency";
            this.visShowUpdates.UseVisualStyleBackColor = true;
            this.visShowUpdates.CheckedChanged += new System.EventHandler(this.visShowUpdates_CheckedChanged);
            // 
            // visUpdateSeconds
            // 
            this.visUpdateSeconds.AllowNegative = false;
            this.visUpdateSeconds.AllowReal = false;
            this.visUpdateSeconds.Location = new System.Drawing.Point(178, 30);
            this.visUpdateSeconds.Maximum = 10000;
            this.visUpdateSeconds.MaxLength = 5;
            this.visUpdateSeconds.Minimum = 1;
            this.visUpdateSeconds.Name = "visUpdateSecondsCK1LCK1H";
            this.visUpdateSeconds.Size = new System.Drawing.Size(50, 20);
            this.visUpdateSeconds.TabIndex = 2;            
            this.visUpdateSeconds.Text = "5";
            this.visUpdateSeconds.Value = 5;
            this.visUpdateSeconds.Leave += new System.EventHandler(this.visUpdateSeconds_Leave);
            // 
            // visUpdateSecondsLabel
            // 
            this.visUpdateSecondsLabel.AutoSize = true;
            this.visUpdateSecondsLabel.Location = new System.Drawing.Point(234, 33);
            this.visUpdateSecondsLabel.Name = "visUpdateSecondsLabelCK1LCK1H";
            this.visUpdateSecondsLabel.Size = new System.Drawing.Size(49, 13);
            this.visUpdateSecondsLabel.TabIndex = 3;
            this.visUpdateSecondsLabel.Text = "seconds";
            // 
            // visTrackingCell
            // 
            this.visTrackingCell.BackColor = System.Drawing.SystemColors.Window;
            this.visTrackingCell.ForeColor = System.Drawing.SystemColors.WindowText;
            this.visTrackingCell.Location = new System.Drawing.Point(116, 76);
            this.visTrackingCell.Name = "visTrackingCellCK1LCK1H";
            this.visTrackingCell.Size = new System.Drawing.Size(165, 23);
            this.visTrackingCell.TabIndex = 8;            
            // 
            // visEnableTracking
            // 
            this.visEnableTracking.AutoSize = true;
            this.visEnableTracking.Location = new System.Drawing.Point(9, 80);
            this.visEnableTracking.Name = "visEnableTrackingCK1LCK1H";
            this.visEnableTracking.Size = new System.Drawing.Size(101, 17);
            this.visEnableTracking.TabIndex = 7;
            this.visEnableTracking.Text = "Enable tracking";
            this.visEnableTracking.UseVisualStyleBackColor = true;
            this.visEnableTracking.CheckedChanged += new System.EventHandler(this.visEnableTracking_CheckedChanged);
            // 
            // visSortSecondsLabel
            // 
            this.visSortSecondsLabel.AutoSize = true;
            this.visSortSecondsLabel.Location = new System.Drawing.Point(143, 56);
            this.visSortSecondsLabel.Name = "visSortSecondsLabelCK1LCK1H";
            this.visSortSecondsLabel.Size = new System.Drawing.Size(49, 13);
            this.visSortSecondsLabel.TabIndex = 6;
            this.visSortSecondsLabel.Text = "seconds";
            // 
            // visSortSeconds
            // 
            this.visSortSeconds.AllowNegative = false;
            this.visSortSeconds.AllowReal = false;
            this.visSortSeconds.Location = new System.Drawing.Point(87, 53);
            this.visSortSeconds.Maximum = 10000;
            this.visSortSeconds.MaxLength = 5;
            this.visSortSeconds.Minimum = 0;
            this.visSortSeconds.Name = "visSortSecondsCK1LCK1H";
            this.visSortSeconds.Size = new System.Drawing.Size(50, 20);
            this.visSortSeconds.TabIndex = 5;            
            this.visSortSeconds.Text = "5";
            this.visSortSeconds.Value = 5;
            this.visSortSeconds.Leave += new System.EventHandler(this.visSortSeconds_Leave);
            // 
            // visEnableSorting
            // 
            this.visEnableSorting.AutoSize = true;
            this.visEnableSorting.Location = new System.Drawing.Point(9, 55);
            this.visEnableSorting.Name = "visEnableSortingCK1LCK1H";
            this.visEnableSorting.Size = new System.Drawing.Size(75, 17);
            this.visEnableSorting.TabIndex = 4;
            this.visEnableSorting.Text = "Sort rows";
            this.visEnableSorting.UseVisualStyleBackColor = true;
            this.visEnableSorting.CheckedChanged += new System.EventHandler(this.visEnableSorting_CheckedChanged);
            // 
            // BlockChartCellControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.visSortSecondsLabel);
            this.Controls.Add(this.visSortSeconds);
            this.Controls.Add(this.visEnableSorting);
            this.Controls.Add(this.visTrackingCell);
            this.Controls.Add(this.visEnableTracking);
            this.Controls.Add(this.visUpdateSecondsLabel);
            this.Controls.Add(this.visUpdateSeconds);
            this.Controls.Add(this.visShowUpdates);
            this.Controls.Add(this.visShowRowLines);
            this.Name = "BlockChartCellControl";
            this.Size = new System.Drawing.Size(291, 111);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox visShowRowLines;
        private CheckBox visShowUpdates;
        private NumericTextBox visUpdateSeconds;
        private Label visUpdateSecondsLabel;
        private CellLinkCellControl visTrackingCell;
        private CheckBox visEnableTracking;
        private Label visSortSecondsLabel;
        private NumericTextBox visSortSeconds;
        private CheckBox visEnableSorting;
    }
}
