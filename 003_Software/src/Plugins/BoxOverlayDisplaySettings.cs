/*
 * Settings panel for an OverlayPlugin: height mode (fixed, font scale or pixels) with optional
 * pixel limits, hidden, tracker and ticker options, a box-size limit, and chart options such as
 * crosshairs, grid and value areas. Assigning a non-null Plugin runs UpdatePluginData, which shows
 * or hides the box and chart groups, moves the tracker and ticker checkboxes and resizes the
 * panel. UpdateData(false) loads the controls from the plugin and UpdateData(true) writes them
 * back. Checkbox handlers push single flags through SetBoolProperty, text boxes report through
 * PluginPropertyChanged on Leave, and any exception goes to PSSDK.ShowError.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using CydaRo.SDK.Charting;
using CydaRo.SDK.Internal;

namespace CydaRo.SDK.Plugins
{
    public class BoxOverlayDisplaySettings : global::CydaRo.SDK.Controls.PluginUserControl
    {
        /// <summary>
        /// Measurements are taken right after InitializeComponent, before any plugin moves
        /// controls, so they describe the full designer layout.
        /// </summary>
        public BoxOverlayDisplaySettings()
        {
            InitializeComponent();

            // The full designer height (267), used when the chart options are shown.
            m_MinHeight = this.ClientRectangle.Bottom;
            // Keeps the bottom margin below the value-area checkbox but places it under the
            // box-size field: with designer sizes, 267 - (240 + 17) = 10, so 168 + 20 + 10 = 198.
            m_BarHeight = this.m_MaxBarsTextBox.Bottom + (m_MinHeight - this.ShowValueAreaOnRight.Bottom);

            // Top of the box-size row (168 at designer size); this becomes the panel height when
            // there are neither bars nor a value axis, cutting the panel just above that row.
            m_BoxTop = this.m_MaxBarsTextBox.Top;
            // The crosshair and cursor-label slots (33 and 56) take the tracker and ticker
            // checkboxes when the chart options are hidden.
            m_InitialTop = this.ShowCrosshairs.Top;
            m_MaxTop = this.m_ShowCursorLabel.Top;

            // Original positions of the tracker and ticker checkboxes (102 and 148), restored when
            // the chart options are visible.
            m_InTracker2Top = this.ShowInTracker1.Top;
            m_InTicker2Top = this.m_ShowTicker2.Top;
        }

        #region Initialization

        /// <summary>
        /// Keys passed as the first SetBoolProperty argument, one per checkbox; the second argument
        /// is the matching name from global::A.OM. The value-area keys hold ShowValuesOnLeft and
        /// ShowValuesOnRight, which differ from the constant names.
        /// </summary>
        const string sHidden = "Hidden";
        const string sMaxPixels = "MaxPixels";
        const string sMinPixels = "MinPixels";
        const string sShowCrosshairs = "ShowCrosshairs";
        const string sShowCursorLabel = "ShowCursorLabel";
        const string sShowGrid = "ShowGrid";
        const string sShowInTracker = "ShowInTracker";
        const string sShowSessionBreaks = "ShowSessionBreaks";
        const string sShowTicker = "ShowTicker";
        const string sShowTimeArea = "ShowTimeArea";
        const string sShowValueLabels = "ShowValueLabels";
        const string sShowValueAreaOnLeft = "ShowValuesOnLeft";
        const string sShowValueAreaOnRight = "ShowValuesOnRight";


        /// <summary>
        /// Pixel positions in client coordinates, captured once by the constructor and reused by
        /// UpdatePluginData on every plugin change.
        /// </summary>
        int m_InTracker2Top, m_InTicker2Top, m_BoxTop, m_InitialTop, m_MaxTop, m_BarHeight, m_MinHeight;

        public override CydaRo.SDK.Plugins.Plugin Plugin
        {
            set
            {
                base.Plugin = value;
                // A null plugin is stored, but the layout stays as it was.
                if (value != null)
                    UpdatePluginData();
            }
        }

        /// <summary>
        /// Enables inputs from the plugin's current state: the font-scale and pixel boxes follow
        /// the height type, and the limit fields follow the MaxPixels and MinPixels flags. The
        /// cursor-label and value-label checkboxes need at least one value area shown. Nothing is
        /// hidden here, and nothing changes when the plugin is not an OverlayPlugin.
        /// </summary>
        public override void EnableControls()
        {
            OverlayPlugin oPlugin = this.Plugin as OverlayPlugin;
            if (oPlugin != null)
            {
                this.FontScaleTextBox.Enabled = (oPlugin.HeightType == RangeScale.FontScale);
                this.HiddenCheckBox.Enabled = oPlugin.AllowHidden;
                this.PixelsBox.Enabled = (oPlugin.HeightType == RangeScale.Pixels);
                this.m_MaxPixelsTextBox.Enabled = oPlugin.MaxPixels;
                this.m_MinPixelsTextBox.Enabled = oPlugin.MinPixels;
                // Without a value axis these two checkboxes keep their enabled state; ShowChart
                // has hidden them in that case.
                if (oPlugin.HasValueAxis)
                {
                    bool bEnable = oPlugin.ShowValuesOnLeft || oPlugin.ShowValuesOnRight;
                    m_ShowCursorLabel.Enabled = bEnable;
                    this.ShowValueLabels.Enabled = bEnable;
                }
            }
        }

        /// <summary>
        /// Also wired to FontScaleTextBox.Leave, so leaving the font-scale box reports a font-scale
        /// change.
        /// </summary>
        private void FontScaleRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sFontScale);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// Shared by all three height-mode radio buttons. CheckedChanged fires for both the button
        /// turning off and the one turning on, so one click reports the change twice.
        /// </summary>
        private void HeightType_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sHeightType);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// SetBoolProperty gets the local key, the global::A.OM name and the checkbox whose state
        /// is applied.
        /// </summary>
        private void HiddenCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sHidden, global::A.OM.sHidden, HiddenCheckBox);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// Text boxes report on Leave rather than on each keystroke, so a value is pushed once
        /// focus moves away.
        /// </summary>
        private void MaxBars_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sMaximumBars);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }
        private void MaxPixelsBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sMaxPixels, global::A.OM.sLimitMaximumPixels, MaxPixelsBox);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }
        private void MaxPixelsTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sMaximumPixels);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }
        private void MinPixelsBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sMinPixels, global::A.OM.sLimitMinimumPixels, MinPixelsBox);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }
        private void MinPixelsTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sMinimumPixels);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void PixelsBox_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(global::A.OM.sPixels);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowCrosshairs_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowCrosshairs, global::A.OM.sShowCrosshairs, ShowCrosshairs);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowCursorLabel_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowCursorLabel, global::A.OM.sShowCursorLabel, m_ShowCursorLabel);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// Wired to ShowGrid; the handler name differs from the control name.
        /// </summary>
        private void HorizontalGridLines_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowGrid, global::A.OM.sShowGrid, ShowGrid);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// ShowInTracker1 and m_ShowTicker2 stay visible in every mode and are the option
        /// checkboxes that UpdatePluginData moves.
        /// </summary>
        private void ShowInTracker_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowInTracker, global::A.OM.sShowInTracker, ShowInTracker1);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowSessionBreak_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowSessionBreaks, global::A.OM.sShowSessionBreaks, ShowSessionBreaks);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowTicker_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowTicker, global::A.OM.sShowTicker, m_ShowTicker2);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowTimeArea_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowTimeArea, global::A.OM.sShowTimeArea, ShowTimeArea);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        private void ShowValueLabels_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowValueLabels, global::A.OM.sShowValueLabels, ShowValueLabels);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
        }

        /// <summary>
        /// The finally block re-runs EnableControls even when the update failed, because the
        /// cursor-label and value-label checkboxes depend on whether either value area is shown.
        /// </summary>
        private void ShowValueLeft_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowValueAreaOnLeft, global::A.OM.sShowValueAreaOnLeft, ShowValueAreaOnLeft);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
            finally
            {
                EnableControls();
            }
        }

        private void ShowValueRight_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(sShowValueAreaOnRight, global::A.OM.sShowValueAreaOnRight, ShowValueAreaOnRight);
            }
            catch (Exception ex)
            {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
            finally
            {
                EnableControls();
            }
        }

        #endregion

        /// <summary>
        /// Only the box-size label and field are toggled here. The hidden, tracker and ticker
        /// checkboxes are not touched by ShowBox or ShowChart.
        /// </summary>
        void ShowBox(bool bShow)
        {
            label1.Visible = bShow;
            m_MaxBarsTextBox.Visible = bShow;
        }

        void ShowChart(bool bShow)
        {
            m_ShowCursorLabel.Visible = bShow;
            ShowCrosshairs.Visible = bShow;
            ShowGrid.Visible = bShow;
            ShowSessionBreaks.Visible = bShow;
            ShowTimeArea.Visible = bShow;
            ShowValueLabels.Visible = bShow;
            ShowValueAreaOnLeft.Visible = bShow;
            ShowValueAreaOnRight.Visible = bShow;
        }


        /// <summary>
        /// bSave true copies the controls into the plugin, and false loads the controls from it.
        /// Both paths end in EnableControls so the enabled states match the values just saved or
        /// loaded.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            OverlayPlugin oPlugin = this.Plugin as OverlayPlugin;
            if (oPlugin != null)
            {
                RangeScale type = oPlugin.HeightType;
                var paneType = oPlugin.PaneType;
                OverlayScale scale = oPlugin.Scale;

                if (bSave)
                {
                    // A pixel limit is written only while its checkbox is ticked; an unticked
                    // limit keeps its stored value in the scale.
                    if (MaxPixelsBox.Checked)
                        scale.MaxPixels = m_MaxPixelsTextBox.IntValue;
                    if (MinPixelsBox.Checked)
                        scale.MinPixels = m_MinPixelsTextBox.IntValue;

                    // Fixed is tested first, then Font Scale; Pixels is the fallback when neither
                    // is checked.
                    if (AutofitRadioButton.Checked)
                    {
                        type = RangeScale.Default;
                    }
                    else
                    {
                        if (FontScaleRadioButton.Checked)
                        {
                            type = RangeScale.FontScale;
                            oPlugin.FontScale = FontScaleTextBox.Value;
                        }
                        else
                        {
                            type = RangeScale.Pixels;
                            // After the typed pixels are stored, the box is refreshed from
                            // scale.SafePixels, so it shows the value the scale reports as usable.
                            scale.Pixels = PixelsBox.IntValue;
                            // in case the user entered a zero value
                            PixelsBox.Value = scale.SafePixels;
                        }
                    }
                    oPlugin.HeightType = type;
                    // Max bars is saved only for plugins with bars, matching the field's
                    // visibility set by ShowBox.
                    if (oPlugin.HasBars)
                        oPlugin.MaxBars = m_MaxBarsTextBox.IntValue;
                }
                else
                {
                    // Any height type other than Default or FontScale selects Pixels.
                    if (type == RangeScale.Default)
                        AutofitRadioButton.Checked = true;
                    else if (type == RangeScale.FontScale)
                        FontScaleRadioButton.Checked = true;
                    else
                        PixelsRadioButton.Checked = true;

                    // Both numeric boxes are filled whichever mode is chosen, so switching mode
                    // shows the stored value.
                    FontScaleTextBox.Value = oPlugin.FontScale;
                    PixelsBox.Value = scale.SafePixels;

                    // Setting Checked raises CheckedChanged when the value differs, so these loads
                    // also run the handlers above and push the same value back through
                    // SetBoolProperty.
                    HiddenCheckBox.Checked = oPlugin.Hidden;
                    MaxPixelsBox.Checked = oPlugin.MaxPixels;
                    m_MaxPixelsTextBox.Value = scale.SafeMaxPixels;
                    MinPixelsBox.Checked = oPlugin.MinPixels;
                    m_MinPixelsTextBox.Value = scale.SafeMinPixels;

                    ShowInTracker1.Checked = oPlugin.ShowInTracker;
                    m_ShowTicker2.Checked = oPlugin.ShowTicker;

                    if (oPlugin.HasBars)
                        m_MaxBarsTextBox.Value = oPlugin.MaxBars;

                    // Chart checkboxes are loaded only with a value axis; otherwise they keep
                    // their previous state while hidden.
                    if (oPlugin.HasValueAxis)
                    {
                        m_ShowCursorLabel.Checked = oPlugin.ShowCursorLabel;
                        ShowCrosshairs.Checked = oPlugin.ShowCrosshairs;
                        ShowGrid.Checked = oPlugin.ShowGrid;
                        ShowSessionBreaks.Checked = oPlugin.ShowSessionBreaks;
                        ShowTimeArea.Checked = oPlugin.ShowTimeArea;
                        ShowValueLabels.Checked = oPlugin.ShowValueLabels;
                        ShowValueAreaOnLeft.Checked = oPlugin.ShowValuesOnLeft;
                        ShowValueAreaOnRight.Checked = oPlugin.ShowValuesOnRight;
                    }
                }
                EnableControls();
            }
        }


        /// <summary>
        /// Lays out the panel for the plugin kind: with a value axis the full panel shows, with
        /// bars only it ends below the box-size field, and with neither it ends above it.
        /// </summary>
        void UpdatePluginData()
        {
            OverlayPlugin p = Plugin as OverlayPlugin;
            if (p != null)
            {
                bool bBar = p.HasBars;
                bool bChart = p.HasValueAxis;
                ShowBox(bBar);
                ShowChart(bChart);
                // With the chart options hidden, the tracker and ticker checkboxes move up into
                // the crosshair and cursor-label slots so no gap remains.
                if (bChart)
                {
                    ShowInTracker1.Top = m_InTracker2Top;
                    m_ShowTicker2.Top = m_InTicker2Top;
                }
                else
                {
                    ShowInTracker1.Top = m_InitialTop;
                    m_ShowTicker2.Top = m_MaxTop;
                }

                // At designer sizes this picks 267 with a value axis, 198 with bars only, and 168
                // with neither.
                int nHeight;
                if (bChart)
                    nHeight = m_MinHeight;
                else
                    if (bBar)
                    nHeight = m_BarHeight;
                else
                    nHeight = m_BoxTop;

                // DesiredSize carries only the height, and its width is 0.
                DesiredSize = new Size(0, nHeight);

                // Bounds grows or shrinks by the difference so the client bottom ends at nHeight;
                // for example, current 267 and target 198 gives a change of -69.
                int nCurHeight = this.ClientRectangle.Bottom;

                if (nCurHeight != nHeight)
                {
                    int nDif = nHeight - nCurHeight;
                    Rectangle r = this.Bounds;
                    r.Height += nDif;
                    this.Bounds = r;
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PlotFMDates = new System.Windows.Forms.GroupBox();
            this.m_MaxPixelsTextBox = new CydaRo.SDK.Controls.NumericTextBox();
            this.MaxPixelsBox = new System.Windows.Forms.CheckBox();
            this.m_MinPixelsTextBox = new CydaRo.SDK.Controls.NumericTextBox();
            this.MinPixelsBox = new System.Windows.Forms.CheckBox();
            this.PixelsBox = new CydaRo.SDK.Controls.NumericTextBox();
            this.FontScaleTextBox = new CydaRo.SDK.Controls.NumericTextBox();
            this.PixelsRadioButton = new System.Windows.Forms.RadioButton();
            this.AutofitRadioButton = new System.Windows.Forms.RadioButton();
            this.FontScaleRadioButton = new System.Windows.Forms.RadioButton();
            this.HiddenCheckBox = new System.Windows.Forms.CheckBox();
            this.ShowCrosshairs = new System.Windows.Forms.CheckBox();
            this.m_ShowCursorLabel = new System.Windows.Forms.CheckBox();
            this.ShowGrid = new System.Windows.Forms.CheckBox();
            this.ShowInTracker1 = new System.Windows.Forms.CheckBox();
            this.ShowSessionBreaks = new System.Windows.Forms.CheckBox();
            this.m_ShowTicker2 = new System.Windows.Forms.CheckBox();
            this.ShowTimeArea = new System.Windows.Forms.CheckBox();
            this.ShowValueLabels = new System.Windows.Forms.CheckBox();
            this.ShowValueAreaOnLeft = new System.Windows.Forms.CheckBox();
            this.ShowValueAreaOnRight = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_MaxBarsTextBox = new CydaRo.SDK.Controls.NumericTextBox();
            this.PlotFMDates.SuspendLayout();
            this.SuspendLayout();
            // 
            // PlotFMDates
            // 
            this.PlotFMDates.Controls.Add(this.m_MaxPixelsTextBox);
            this.PlotFMDates.Controls.Add(this.MaxPixelsBox);
            this.PlotFMDates.Controls.Add(this.m_MinPixelsTextBox);
            this.PlotFMDates.Controls.Add(this.MinPixelsBox);
            this.PlotFMDates.Controls.Add(this.PixelsBox);
            this.PlotFMDates.Controls.Add(this.FontScaleTextBox);
            this.PlotFMDates.Controls.Add(this.PixelsRadioButton);
            this.PlotFMDates.Controls.Add(this.AutofitRadioButton);
            this.PlotFMDates.Controls.Add(this.FontScaleRadioButton);
            this.PlotFMDates.Location = new System.Drawing.Point(10, 7);
            this.PlotFMDates.Name = "PlotFMDates";
            this.PlotFMDates.Size = new System.Drawing.Size(183, 149);
            this.PlotFMDates.TabIndex = 0;
            this.PlotFMDates.TabStop = false;
            this.PlotFMDates.Text = "Pane Height";
            // 
            // m_MaxPixelsTextBox
            // 
            this.m_MaxPixelsTextBox.AllowNegative = false;
            this.m_MaxPixelsTextBox.AllowReal = false;
            this.m_MaxPixelsTextBox.Location = new System.Drawing.Point(119, 114);
            this.m_MaxPixelsTextBox.Maximum = double.Parse("2000");
            this.m_MaxPixelsTextBox.MaxLength = 5;
            this.m_MaxPixelsTextBox.Minimum = double.Parse("1");
            this.m_MaxPixelsTextBox.Name = "m_MaxPixelsTextBox";
            this.m_MaxPixelsTextBox.Size = new System.Drawing.Size(50, 20);
            this.m_MaxPixelsTextBox.TabIndex = 9;
            this.m_MaxPixelsTextBox.Text = "100";
            this.m_MaxPixelsTextBox.Value = double.Parse("100");
            this.m_MaxPixelsTextBox.Leave += new System.EventHandler(this.MaxPixelsTextBox_Leave);
            // 
            // MaxPixelsBox
            // 
            this.MaxPixelsBox.AutoSize = true;
            this.MaxPixelsBox.Location = new System.Drawing.Point(16, 116);
            this.MaxPixelsBox.Name = "MaxPixelsBox";
            this.MaxPixelsBox.Size = new System.Drawing.Size(100, 17);
            this.MaxPixelsBox.TabIndex = 8;
            this.MaxPixelsBox.Text = "Maximum pixels";
            this.MaxPixelsBox.UseVisualStyleBackColor = true;
            this.MaxPixelsBox.CheckedChanged += new System.EventHandler(this.MaxPixelsBox_CheckedChanged);
            // 
            // m_MinPixelsTextBox
            // 
            this.m_MinPixelsTextBox.AllowNegative = false;
            this.m_MinPixelsTextBox.AllowReal = false;
            this.m_MinPixelsTextBox.Location = new System.Drawing.Point(119, 91);
            this.m_MinPixelsTextBox.Maximum = double.Parse("2000");
            this.m_MinPixelsTextBox.MaxLength = 5;
            this.m_MinPixelsTextBox.Minimum = double.Parse("0");
            this.m_MinPixelsTextBox.Name = "m_MinPixelsTextBox";
            this.m_MinPixelsTextBox.Size = new System.Drawing.Size(50, 20);
            this.m_MinPixelsTextBox.TabIndex = 7;
            this.m_MinPixelsTextBox.Text = "0";
            this.m_MinPixelsTextBox.Value = double.Parse("1");
            this.m_MinPixelsTextBox.Leave += new System.EventHandler(this.MinPixelsTextBox_Leave);
            // 
            // MinPixelsBox
            // 
            this.MinPixelsBox.AutoSize = true;
            this.MinPixelsBox.Location = new System.Drawing.Point(16, 93);
            this.MinPixelsBox.Name = "MinPixelsBox";
            this.MinPixelsBox.Size = new System.Drawing.Size(97, 17);
            this.MinPixelsBox.TabIndex = 6;
            this.MinPixelsBox.Text = "Minimum pixels";
            this.MinPixelsBox.UseVisualStyleBackColor = true;
            this.MinPixelsBox.CheckedChanged += new System.EventHandler(this.MinPixelsBox_CheckedChanged);
            // 
            // PixelsBox
            // 
            this.PixelsBox.AllowNegative = false;
            this.PixelsBox.AllowReal = false;
            this.PixelsBox.Location = new System.Drawing.Point(74, 65);
            this.PixelsBox.Maximum = double.Parse("2000");
            this.PixelsBox.MaxLength = 5;
            this.PixelsBox.Minimum = double.Parse("0");
            this.PixelsBox.Name = "PixelsBox";
            this.PixelsBox.Size = new System.Drawing.Size(50, 20);
            this.PixelsBox.TabIndex = 5;
            this.PixelsBox.Text = "100";
            this.PixelsBox.Value = double.Parse("100");
            this.PixelsBox.Leave += new System.EventHandler(this.PixelsBox_Leave);
            // 
            // FontScaleTextBox
            // 
            this.FontScaleTextBox.AllowNegative = false;
            this.FontScaleTextBox.AllowReal = true;
            this.FontScaleTextBox.Location = new System.Drawing.Point(94, 42);
            this.FontScaleTextBox.Maximum = double.Parse("25");
            this.FontScaleTextBox.MaxLength = 3;
            this.FontScaleTextBox.Minimum = double.Parse("1");
            this.FontScaleTextBox.Name = "FontScaleTextBox";
            this.FontScaleTextBox.Size = new System.Drawing.Size(30, 20);
            this.FontScaleTextBox.TabIndex = 4;
            this.FontScaleTextBox.Text = "1.0";
            this.FontScaleTextBox.Value = double.Parse("1");
            this.FontScaleTextBox.Leave += new System.EventHandler(this.FontScaleRadioButton_CheckedChanged);
            // 
            // PixelsRadioButton
            // 
            this.PixelsRadioButton.AutoSize = true;
            this.PixelsRadioButton.Location = new System.Drawing.Point(16, 66);
            this.PixelsRadioButton.Name = "PixelsRadioButton";
            this.PixelsRadioButton.Size = new System.Drawing.Size(52, 17);
            this.PixelsRadioButton.TabIndex = 3;
            this.PixelsRadioButton.TabStop = true;
            this.PixelsRadioButton.Text = "Pixels:";
            this.PixelsRadioButton.UseVisualStyleBackColor = true;
            this.PixelsRadioButton.CheckedChanged += new System.EventHandler(this.HeightType_CheckedChanged);
            // 
            // AutofitRadioButton
            // 
            this.AutofitRadioButton.AutoSize = true;
            this.AutofitRadioButton.Location = new System.Drawing.Point(16, 20);
            this.AutofitRadioButton.Name = "AutofitRadioButton";
            this.AutofitRadioButton.Size = new System.Drawing.Size(59, 17);
            this.AutofitRadioButton.TabIndex = 1;
            this.AutofitRadioButton.TabStop = true;
            this.AutofitRadioButton.Text = "Fixed";
            this.AutofitRadioButton.UseVisualStyleBackColor = true;
            this.AutofitRadioButton.CheckedChanged += new System.EventHandler(this.HeightType_CheckedChanged);
            // 
            // FontScaleRadioButton
            // 
            this.FontScaleRadioButton.AutoSize = true;
            this.FontScaleRadioButton.Location = new System.Drawing.Point(16, 43);
            this.FontScaleRadioButton.Name = "FontScaleRadioButton";
            this.FontScaleRadioButton.Size = new System.Drawing.Size(76, 17);
            this.FontScaleRadioButton.TabIndex = 2;
            this.FontScaleRadioButton.TabStop = true;
            this.FontScaleRadioButton.Text = "Font Scale:";
            this.FontScaleRadioButton.UseVisualStyleBackColor = true;
            this.FontScaleRadioButton.CheckedChanged += new System.EventHandler(this.HeightType_CheckedChanged);
            // 
            // HiddenCheckBox
            // 
            this.HiddenCheckBox.AutoSize = true;
            this.HiddenCheckBox.Location = new System.Drawing.Point(208, 10);
            this.HiddenCheckBox.Name = "HiddenCheckBox";
            this.HiddenCheckBox.Size = new System.Drawing.Size(60, 17);
            this.HiddenCheckBox.TabIndex = 12;
            this.HiddenCheckBox.Text = "Hidden";
            this.HiddenCheckBox.UseVisualStyleBackColor = true;
            this.HiddenCheckBox.CheckedChanged += new System.EventHandler(this.HiddenCheckBox_CheckedChanged);
            // 
            // ShowCrosshairs
            // 
            this.ShowCrosshairs.AutoSize = true;
            this.ShowCrosshairs.Location = new System.Drawing.Point(208, 33);
            this.ShowCrosshairs.Name = "ShowCrosshairs";
            this.ShowCrosshairs.Size = new System.Drawing.Size(104, 17);
            this.ShowCrosshairs.TabIndex = 0;
            this.ShowCrosshairs.Text = "Show Crosshairs";
            this.ShowCrosshairs.UseVisualStyleBackColor = true;
            this.ShowCrosshairs.CheckedChanged += new System.EventHandler(this.ShowCrosshairs_CheckedChanged);
            // 
            // m_ShowCursorLabel
            // 
            this.m_ShowCursorLabel.AutoSize = true;
            this.m_ShowCursorLabel.Location = new System.Drawing.Point(208, 56);
            this.m_ShowCursorLabel.Name = "m_ShowCursorLabel";
            this.m_ShowCursorLabel.Size = new System.Drawing.Size(115, 17);
            this.m_ShowCursorLabel.TabIndex = 1;
            this.m_ShowCursorLabel.Text = "Show Cursor Label";
            this.m_ShowCursorLabel.UseVisualStyleBackColor = true;
            this.m_ShowCursorLabel.CheckedChanged += new System.EventHandler(this.ShowCursorLabel_CheckedChanged);
            // 
            // ShowGrid
            // 
            this.ShowGrid.AutoSize = true;
            this.ShowGrid.Location = new System.Drawing.Point(208, 79);
            this.ShowGrid.Name = "ShowGrid";
            this.ShowGrid.Size = new System.Drawing.Size(75, 17);
            this.ShowGrid.TabIndex = 2;
            this.ShowGrid.Text = "Show Grid";
            this.ShowGrid.UseVisualStyleBackColor = true;
            this.ShowGrid.CheckedChanged += new System.EventHandler(this.HorizontalGridLines_CheckedChanged);
            // 
            // ShowInTracker1
            // 
            this.ShowInTracker1.AutoSize = true;
            this.ShowInTracker1.Location = new System.Drawing.Point(208, 102);
            this.ShowInTracker1.Name = "ShowInTracker1";
            this.ShowInTracker1.Size = new System.Drawing.Size(105, 17);
            this.ShowInTracker1.TabIndex = 13;
            this.ShowInTracker1.Text = "Show In Tracker";
            this.ShowInTracker1.UseVisualStyleBackColor = true;
            this.ShowInTracker1.CheckedChanged += new System.EventHandler(this.ShowInTracker_CheckedChanged);
            // 
            // ShowSessionBreaks
            // 
            this.ShowSessionBreaks.AutoSize = true;
            this.ShowSessionBreaks.Location = new System.Drawing.Point(208, 125);
            this.ShowSessionBreaks.Name = "ShowSessionBreaks";
            this.ShowSessionBreaks.Size = new System.Drawing.Size(129, 17);
            this.ShowSessionBreaks.TabIndex = 5;
            this.ShowSessionBreaks.Text = "Show Session Breaks";
            this.ShowSessionBreaks.UseVisualStyleBackColor = true;
            this.ShowSessionBreaks.CheckedChanged += new System.EventHandler(this.ShowSessionBreak_CheckedChanged);
            // 
            // m_ShowTicker2
            // 
            this.m_ShowTicker2.AutoSize = true;
            this.m_ShowTicker2.Location = new System.Drawing.Point(208, 148);
            this.m_ShowTicker2.Name = "m_ShowTicker2";
            this.m_ShowTicker2.Size = new System.Drawing.Size(86, 17);
            this.m_ShowTicker2.TabIndex = 14;
            this.m_ShowTicker2.Text = "Show Ticker";
            this.m_ShowTicker2.UseVisualStyleBackColor = true;
            this.m_ShowTicker2.CheckedChanged += new System.EventHandler(this.ShowTicker_CheckedChanged);
            // 
            // ShowTimeArea
            // 
            this.ShowTimeArea.AutoSize = true;
            this.ShowTimeArea.Location = new System.Drawing.Point(208, 171);
            this.ShowTimeArea.Name = "ShowTimeArea";
            this.ShowTimeArea.Size = new System.Drawing.Size(104, 17);
            this.ShowTimeArea.TabIndex = 6;
            this.ShowTimeArea.Text = "Show Time Area";
            this.ShowTimeArea.UseVisualStyleBackColor = true;
            this.ShowTimeArea.CheckedChanged += new System.EventHandler(this.ShowTimeArea_CheckedChanged);
            // 
            // ShowValueLabels
            // 
            this.ShowValueLabels.AutoSize = true;
            this.ShowValueLabels.Location = new System.Drawing.Point(208, 194);
            this.ShowValueLabels.Name = "ShowValueLabels";
            this.ShowValueLabels.Size = new System.Drawing.Size(117, 17);
            this.ShowValueLabels.TabIndex = 7;
            this.ShowValueLabels.Text = "Show Value Labels";
            this.ShowValueLabels.UseVisualStyleBackColor = true;
            this.ShowValueLabels.CheckedChanged += new System.EventHandler(this.ShowValueLabels_CheckedChanged);
            // 
            // ShowValueAreaOnLeft
            // 
            this.ShowValueAreaOnLeft.AutoSize = true;
            this.ShowValueAreaOnLeft.Location = new System.Drawing.Point(208, 217);
            this.ShowValueAreaOnLeft.Name = "ShowValueAreaOnLeft";
            this.ShowValueAreaOnLeft.Size = new System.Drawing.Size(146, 17);
            this.ShowValueAreaOnLeft.TabIndex = 8;
            this.ShowValueAreaOnLeft.Text = "Show Value Area on Left";
            this.ShowValueAreaOnLeft.UseVisualStyleBackColor = true;
            this.ShowValueAreaOnLeft.CheckedChanged += new System.EventHandler(this.ShowValueLeft_CheckedChanged);
            // 
            // ShowValueAreaOnRight
            // 
            this.ShowValueAreaOnRight.AutoSize = true;
            this.ShowValueAreaOnRight.Location = new System.Drawing.Point(208, 240);
            this.ShowValueAreaOnRight.Name = "ShowValueAreaOnRight";
            this.ShowValueAreaOnRight.Size = new System.Drawing.Size(153, 17);
            this.ShowValueAreaOnRight.TabIndex = 9;
            this.ShowValueAreaOnRight.Text = "Show Value Area on Right";
            this.ShowValueAreaOnRight.UseVisualStyleBackColor = true;
            this.ShowValueAreaOnRight.CheckedChanged += new System.EventHandler(this.ShowValueRight_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 171);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Max Box Size:";
            // 
            // m_MaxBarsTextBox
            // 
            this.m_MaxBarsTextBox.AllowNegative = false;
            this.m_MaxBarsTextBox.AllowReal = false;
            this.m_MaxBarsTextBox.Location = new System.Drawing.Point(98, 168);
            this.m_MaxBarsTextBox.Maximum = double.Parse("500");
            this.m_MaxBarsTextBox.MaxLength = 4;
            this.m_MaxBarsTextBox.Minimum = double.Parse("1");
            this.m_MaxBarsTextBox.Name = "m_MaxBarsTextBox";
            this.m_MaxBarsTextBox.Size = new System.Drawing.Size(36, 20);
            this.m_MaxBarsTextBox.TabIndex = 11;
            this.m_MaxBarsTextBox.Text = "20";
            this.m_MaxBarsTextBox.Value = double.Parse("20");
            this.m_MaxBarsTextBox.Leave += new System.EventHandler(this.MaxBars_Leave);
            // 
            // BoxOverlayDisplaySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ShowValueAreaOnRight);
            this.Controls.Add(this.ShowValueAreaOnLeft);
            this.Controls.Add(this.ShowValueLabels);
            this.Controls.Add(this.ShowTimeArea);
            this.Controls.Add(this.m_ShowTicker2);
            this.Controls.Add(this.ShowSessionBreaks);
            this.Controls.Add(this.ShowInTracker1);
            this.Controls.Add(this.ShowGrid);
            this.Controls.Add(this.m_ShowCursorLabel);
            this.Controls.Add(this.ShowCrosshairs);
            this.Controls.Add(this.HiddenCheckBox);
            this.Controls.Add(this.m_MaxBarsTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PlotFMDates);
            this.Name = "BoxOverlayDisplaySettings";
            this.Size = new System.Drawing.Size(365, 267);
            this.PlotFMDates.ResumeLayout(false);
            this.PlotFMDates.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Instance data

        /// <summary>
        /// No code here assigns components, so Dispose only reaches the base call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox PlotFMDates;
        private System.Windows.Forms.RadioButton FontScaleRadioButton;
        private CydaRo.SDK.Controls.NumericTextBox FontScaleTextBox;
        private System.Windows.Forms.RadioButton PixelsRadioButton;
        private System.Windows.Forms.RadioButton AutofitRadioButton;
        private CydaRo.SDK.Controls.NumericTextBox PixelsBox;
        private CydaRo.SDK.Controls.NumericTextBox m_MaxPixelsTextBox;
        private System.Windows.Forms.CheckBox MaxPixelsBox;
        private CydaRo.SDK.Controls.NumericTextBox m_MinPixelsTextBox;
        private System.Windows.Forms.CheckBox MinPixelsBox;
        private System.Windows.Forms.Label label1;
        private CydaRo.SDK.Controls.NumericTextBox m_MaxBarsTextBox;
        private System.Windows.Forms.CheckBox HiddenCheckBox;
        private System.Windows.Forms.CheckBox ShowCrosshairs;
        private System.Windows.Forms.CheckBox m_ShowCursorLabel;
        private System.Windows.Forms.CheckBox ShowGrid;
        private System.Windows.Forms.CheckBox ShowInTracker1;
        private System.Windows.Forms.CheckBox ShowSessionBreaks;
        private System.Windows.Forms.CheckBox m_ShowTicker2;
        private System.Windows.Forms.CheckBox ShowTimeArea;
        private System.Windows.Forms.CheckBox ShowValueLabels;
        private System.Windows.Forms.CheckBox ShowValueAreaOnLeft;
        private System.Windows.Forms.CheckBox ShowValueAreaOnRight;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
