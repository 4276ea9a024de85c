using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Plugins
{
    public partial class OverlayScalingSettings : PluginUserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxRange;
        private NumericTextBox numericRangeMax;
        private Label labelRangeMax;
        private RadioButton radioButtonResetRange;
        private RadioButton radioButtonSeriesRange;
        private RadioButton radioButtonFixedRange;
        private RadioButton radioButtonBarsRange;
        private NumericTextBox numericRangeMin;
        private Label labelRangeMin;
        private GroupBox groupBoxScale;
        private RadioButton radioButtonLogarithmic;
        private RadioButton radioButtonLinear;
        private RadioButton radioButtonResetScale;
        private NumericUpDown numericBarScale;
        private Label labelBarScale;

        public OverlayScalingSettings()
        {
            InitializeComponent();

            DesiredSize = new Size(0, ClientRectangle.Bottom);
        }

        public override Plugin Plugin
        {
            set
            {
                base.Plugin = value;

                if (value != null)
                {
                    OverlayPlugin_PaneTypeChanged();
                }
            }
        }

        public override void EnableControls()
        {
            OverlayPlugin plugin = Plugin as OverlayPlugin;
            if (plugin != null)
            {
                bool enable = (plugin.RangeType == OverlayRange.Fixed);
                this.labelRangeMin.Enabled = enable;
                this.numericRangeMin.Enabled = enable;
                this.labelRangeMax.Enabled = enable;
                this.numericRangeMax.Enabled = enable;

                ChartPaneType paneType = plugin.PaneType;
                bool bar = (paneType == ChartPaneType.Box);
                bool enableBar = bar && plugin.HasBars;
                this.labelBarScale.Enabled = enableBar;
                this.numericBarScale.Enabled = enableBar;
            }
        }

        private void radioButtonLogarithmic_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sAxisType);
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        private void numericBarScale_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sBarScale);
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        private void numericRangeMax_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sRangeMaximum);
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        private void numericRangeMin_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sRangeMinimum);
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        private void radioButtonResetRange_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sRangeType);
            }
            catch (Exception err)
            {
                PSSDK.ShowError(err);
            }
        }

        public override void UpdateData(bool bSave)
        {
            OverlayPlugin plugin = (Plugin as OverlayPlugin);
            if (plugin != null)
            {
                ChartPaneType paneType = plugin.PaneType;

                OverlayRange rangeType = plugin.RangeType;
                OverlayScale scale = plugin.Scale;
                AxisScale axisScale = scale.Axis;

                if (bSave)
                {
                    if (this.radioButtonResetScale.Checked)
                    {
                        axisScale = AxisScale.Default;
                    }
                    else if (this.radioButtonLinear.Checked)
                    {
                        axisScale = AxisScale.Linear;
                    }
                    else
                    {
                        axisScale = AxisScale.SemiLog;
                    }

                    scale.Axis = axisScale;

                    if (this.radioButtonFixedRange.Checked)
                    {
                        rangeType = OverlayRange.Default;
                    }
                    else if (this.radioButtonSeriesRange.Checked)
                    {
                        rangeType = OverlayRange.EntireSeries;
                    }
                    else if (this.radioButtonBarsRange.Checked)
                    {
                        rangeType = OverlayRange.Fixed;
                    }
                    else
                    {
                        rangeType = OverlayRange.VisibleBars;
                    }

                    plugin.RangeType = rangeType;
                    if (rangeType == OverlayRange.Fixed)
                    {
                        scale.UpdateRange(this.numericRangeMin.Value, this.numericRangeMax.Value);
                    }

                    if (paneType == ChartPaneType.Box)
                    {
                        if (plugin.HasBars)
                        {
                            plugin.BarScale = Convert.ToInt32(numericBarScale.Value);
                        }
                    }
                }
                else
                {
                    if (axisScale == AxisScale.Default)
                    {
                        this.radioButtonResetScale.Checked = true;
                    }
                    else if (axisScale == AxisScale.Linear)
                    {
                        this.radioButtonLinear.Checked = true;
                    }
                    else
                    {
                        this.radioButtonLogarithmic.Checked = true;
                    }

                    if (rangeType == OverlayRange.Default)
                    {
                        this.radioButtonFixedRange.Checked = true;
                    }
                    else if (rangeType == OverlayRange.EntireSeries)
                    {
                        this.radioButtonSeriesRange.Checked = true;
                    }
                    else if (rangeType == OverlayRange.Fixed)
                    {
                        this.radioButtonBarsRange.Checked = true;
                    }
                    else
                    {
                        this.radioButtonResetRange.Checked = true;
                    }

                    if (paneType == ChartPaneType.Box)
                    {
                        numericBarScale.Value = plugin.BarScale;
                    }
                }

                if (scale.HasRange)
                {
                    numericRangeMin.Value = scale.MinRange;
                    numericRangeMax.Value = scale.MaxRange;
                }
                else
                {
                    numericRangeMin.Value = 0;
                    numericRangeMax.Value = 100;
                }

                EnableControls();
            }
        }

        private void OverlayPlugin_PaneTypeChanged()
        {
            OverlayPlugin plugin = Plugin as OverlayPlugin;
            if (plugin != null && plugin.PaneType == ChartPaneType.Box)
            {
                OverlayPlugin_BarScaleChanged(true);
            }
            else
            {
                OverlayPlugin_BarScaleChanged(false);
            }
        }

        private void OverlayPlugin_BarScaleChanged(bool visible)
        {
            this.labelBarScale.Visible = visible;
            this.numericBarScale.Visible = visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxRange = new System.Windows.Forms.GroupBox();
            this.numericRangeMax = new CydaRo.SDK.Controls.NumericTextBox();
            this.labelRangeMax = new System.Windows.Forms.Label();
            this.numericRangeMin = new CydaRo.SDK.Controls.NumericTextBox();
            this.labelRangeMin = new System.Windows.Forms.Label();
            this.radioButtonResetRange = new System.Windows.Forms.RadioButton();
            this.radioButtonBarsRange = new System.Windows.Forms.RadioButton();
            this.radioButtonSeriesRange = new System.Windows.Forms.RadioButton();
            this.radioButtonFixedRange = new System.Windows.Forms.RadioButton();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.radioButtonLogarithmic = new System.Windows.Forms.RadioButton();
            this.radioButtonLinear = new System.Windows.Forms.RadioButton();
            this.radioButtonResetScale = new System.Windows.Forms.RadioButton();
            this.numericBarScale = new System.Windows.Forms.NumericUpDown();
            this.labelBarScale = new System.Windows.Forms.Label();
            this.groupBoxRange.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBarScale)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxRange
            // 
            this.groupBoxRange.Controls.Add(this.numericRangeMax);
            this.groupBoxRange.Controls.Add(this.labelRangeMax);
            this.groupBoxRange.Controls.Add(this.numericRangeMin);
            this.groupBoxRange.Controls.Add(this.labelRangeMin);
            this.groupBoxRange.Controls.Add(this.radioButtonResetRange);
            this.groupBoxRange.Controls.Add(this.radioButtonBarsRange);
            this.groupBoxRange.Controls.Add(this.radioButtonSeriesRange);
            this.groupBoxRange.Controls.Add(this.radioButtonFixedRange);
            this.groupBoxRange.Location = new System.Drawing.Point(10, 7);
            this.groupBoxRange.Name = "groupBoxRange";
            this.groupBoxRange.Size = new System.Drawing.Size(220, 159);
            this.groupBoxRange.TabIndex = 0;
            this.groupBoxRange.TabStop = false;
            this.groupBoxRange.Text = "Range";
            // 
            // numericRangeMax
            // 
            this.numericRangeMax.AllowNegative = true;
            this.numericRangeMax.AllowReal = true;
            this.numericRangeMax.Location = new System.Drawing.Point(97, 108);
            this.numericRangeMax.Maximum = double.MaxValue;
            this.numericRangeMax.MaxLength = 20;
            this.numericRangeMax.Minimum = double.MinValue;
            this.numericRangeMax.Name = "numericRangeMax";
            this.numericRangeMax.Size = new System.Drawing.Size(109, 20);
            this.numericRangeMax.TabIndex = 7;
            this.numericRangeMax.Text = "0";
            this.numericRangeMax.Value = 100;
            this.numericRangeMax.Leave += new System.EventHandler(this.numericRangeMax_Leave);
            // 
            // labelRangeMax
            // 
            this.labelRangeMax.AutoSize = true;
            this.labelRangeMax.Location = new System.Drawing.Point(40, 111);
            this.labelRangeMax.Name = "labelRangeMax";
            this.labelRangeMax.Size = new System.Drawing.Size(54, 13);
            this.labelRangeMax.TabIndex = 6;
            this.labelRangeMax.Text = "Maximum";
            // 
            // numericRangeMin
            // 
            this.numericRangeMin.AllowNegative = true;
            this.numericRangeMin.AllowReal = true;
            this.numericRangeMin.Location = new System.Drawing.Point(97, 85);
            this.numericRangeMin.Maximum = double.MaxValue;
            this.numericRangeMin.MaxLength = 20;
            this.numericRangeMin.Minimum = double.MinValue;
            this.numericRangeMin.Name = "numericRangeMin";
            this.numericRangeMin.Size = new System.Drawing.Size(109, 20);
            this.numericRangeMin.TabIndex = 5;
            this.numericRangeMin.Text = "0";
            this.numericRangeMin.Value = 0;
            this.numericRangeMin.Leave += new System.EventHandler(this.numericRangeMin_Leave);
            // 
            // labelRangeMin
            // 
            this.labelRangeMin.AutoSize = true;
            this.labelRangeMin.Location = new System.Drawing.Point(40, 88);
            this.labelRangeMin.Name = "labelRangeMin";
            this.labelRangeMin.Size = new System.Drawing.Size(51, 13);
            this.labelRangeMin.TabIndex = 4;
            this.labelRangeMin.Text = "Minimum";
            // 
            // radioButtonResetRange
            // 
            this.radioButtonResetRange.AutoSize = true;
            this.radioButtonResetRange.Location = new System.Drawing.Point(16, 134);
            this.radioButtonResetRange.Name = "radioButtonResetRange";
            this.radioButtonResetRange.Size = new System.Drawing.Size(79, 17);
            this.radioButtonResetRange.TabIndex = 3;
            this.radioButtonResetRange.TabStop = true;
            this.radioButtonResetRange.Text = "Reset Range";
            this.radioButtonResetRange.UseVisualStyleBackColor = true;
            this.radioButtonResetRange.CheckedChanged += new System.EventHandler(this.radioButtonResetRange_CheckedChanged);
            // 
            // radioButtonBarsRange
            // 
            this.radioButtonBarsRange.AutoSize = true;
            this.radioButtonBarsRange.Location = new System.Drawing.Point(16, 65);
            this.radioButtonBarsRange.Name = "radioButtonBarsRange";
            this.radioButtonBarsRange.Size = new System.Drawing.Size(50, 17);
            this.radioButtonBarsRange.TabIndex = 2;
            this.radioButtonBarsRange.TabStop = true;
            this.radioButtonBarsRange.Text = "Bars";
            this.radioButtonBarsRange.UseVisualStyleBackColor = true;
            this.radioButtonBarsRange.CheckedChanged += new System.EventHandler(this.radioButtonResetRange_CheckedChanged);
            // 
            // radioButtonSeriesRange
            // 
            this.radioButtonSeriesRange.AutoSize = true;
            this.radioButtonSeriesRange.Location = new System.Drawing.Point(16, 42);
            this.radioButtonSeriesRange.Name = "radioButtonSeriesRange";
            this.radioButtonSeriesRange.Size = new System.Drawing.Size(84, 17);
            this.radioButtonSeriesRange.TabIndex = 1;
            this.radioButtonSeriesRange.TabStop = true;
            this.radioButtonSeriesRange.Text = "Whole Series";
            this.radioButtonSeriesRange.UseVisualStyleBackColor = true;
            this.radioButtonSeriesRange.CheckedChanged += new System.EventHandler(this.radioButtonResetRange_CheckedChanged);
            // 
            // radioButtonFixedRange
            // 
            this.radioButtonFixedRange.AutoSize = true;
            this.radioButtonFixedRange.Location = new System.Drawing.Point(16, 19);
            this.radioButtonFixedRange.Name = "radioButtonFixedRange";
            this.radioButtonFixedRange.Size = new System.Drawing.Size(59, 17);
            this.radioButtonFixedRange.TabIndex = 0;
            this.radioButtonFixedRange.TabStop = true;
            this.radioButtonFixedRange.Text = "Default";
            this.radioButtonFixedRange.UseVisualStyleBackColor = true;
            this.radioButtonFixedRange.CheckedChanged += new System.EventHandler(this.radioButtonResetRange_CheckedChanged);
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.radioButtonLogarithmic);
            this.groupBoxScale.Controls.Add(this.radioButtonLinear);
            this.groupBoxScale.Controls.Add(this.radioButtonResetScale);
            this.groupBoxScale.Location = new System.Drawing.Point(242, 7);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(103, 93);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "Axis";
            // 
            // radioButtonLogarithmic
            // 
            this.radioButtonLogarithmic.AutoSize = true;
            this.radioButtonLogarithmic.Location = new System.Drawing.Point(15, 65);
            this.radioButtonLogarithmic.Name = "radioButtonLogarithmic";
            this.radioButtonLogarithmic.Size = new System.Drawing.Size(69, 17);
            this.radioButtonLogarithmic.TabIndex = 2;
            this.radioButtonLogarithmic.TabStop = true;
            this.radioButtonLogarithmic.Text = "Logarithm";
            this.radioButtonLogarithmic.UseVisualStyleBackColor = true;
            this.radioButtonLogarithmic.CheckedChanged += new System.EventHandler(this.radioButtonLogarithmic_CheckedChanged);
            // 
            // radioButtonLinear
            // 
            this.radioButtonLinear.AutoSize = true;
            this.radioButtonLinear.Location = new System.Drawing.Point(15, 42);
            this.radioButtonLinear.Name = "radioButtonLinear";
            this.radioButtonLinear.Size = new System.Drawing.Size(54, 17);
            this.radioButtonLinear.TabIndex = 1;
            this.radioButtonLinear.TabStop = true;
            this.radioButtonLinear.Text = "Linear";
            this.radioButtonLinear.UseVisualStyleBackColor = true;
            this.radioButtonLinear.CheckedChanged += new System.EventHandler(this.radioButtonLogarithmic_CheckedChanged);
            // 
            // radioButtonResetScale
            // 
            this.radioButtonResetScale.AutoSize = true;
            this.radioButtonResetScale.Location = new System.Drawing.Point(15, 19);
            this.radioButtonResetScale.Name = "radioButtonResetScale";
            this.radioButtonResetScale.Size = new System.Drawing.Size(59, 17);
            this.radioButtonResetScale.TabIndex = 0;
            this.radioButtonResetScale.TabStop = true;
            this.radioButtonResetScale.Text = "Default";
            this.radioButtonResetScale.UseVisualStyleBackColor = true;
            this.radioButtonResetScale.CheckedChanged += new System.EventHandler(this.radioButtonLogarithmic_CheckedChanged);
            // 
            // numericBarScale
            // 
            this.numericBarScale.Location = new System.Drawing.Point(306, 121);
            this.numericBarScale.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericBarScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericBarScale.Name = "numericBarScale";
            this.numericBarScale.Size = new System.Drawing.Size(39, 20);
            this.numericBarScale.TabIndex = 3;
            this.numericBarScale.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericBarScale.Leave += new System.EventHandler(this.numericBarScale_Leave);
            // 
            // labelBarScale
            // 
            this.labelBarScale.AutoSize = true;
            this.labelBarScale.Location = new System.Drawing.Point(239, 123);
            this.labelBarScale.Name = "labelBarScale";
            this.labelBarScale.Size = new System.Drawing.Size(56, 13);
            this.labelBarScale.TabIndex = 2;
            this.labelBarScale.Text = "Bar Width:";
            // 
            // OverlayScalingSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericBarScale);
            this.Controls.Add(this.labelBarScale);
            this.Controls.Add(this.groupBoxScale);
            this.Controls.Add(this.groupBoxRange);
            this.Name = "OverlayScalingSettings";
            this.Size = new System.Drawing.Size(355, 178);
            this.groupBoxRange.ResumeLayout(false);
            this.groupBoxRange.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBarScale)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
