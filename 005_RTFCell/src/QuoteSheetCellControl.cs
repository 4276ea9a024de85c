using System;
using System.Collections.Generic;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using System.Xml.Serialization;
using GALNENIA.Cells.Boxes;
using GALNENIA.Cells.Boxes.QuoteSheet;

namespace A
{
    internal partial class QuoteSheetCellControl : PluginUserControl
    {
        private const string ksAlternateRowColors = "AlternateRowColors", ksLockColumns = "LockColumns", ksShowCaptions = "ShowCaptions", ksShowRowNumbers = "ShowRowNumbers";

        public QuoteSheetCellControl()
        {
            InitializeComponent();
        }

        public override void CellChanged(Cell cell, CellChangeStyle change)
        {
            try
            {
                if (change != CellChangeStyle.Focus)
                    throw new PSSDKException(PSSDKExceptionCode.UnexpectedCondition);
                if (cell == visTrackingCell.CellLinkCell)
                    PluginPropertyChanged(Resources.sCursorTrackingCell);
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        public override IDataLink CellSelfLink(Cell cell)
        {
            CellPlugin plugin = Plugin as CellPlugin;
            return plugin == null ? null : plugin.SelfDataLink;
        }

        public override void EnableControls()
        {
            QuoteSheetCell plugin = Plugin as QuoteSheetCell;

            visAlternateRows.Enabled = plugin.AlternateRowColors;
            visLockedColumns.Enabled = plugin.LockColumns;
            visUpdateSeconds.Enabled = plugin.ShowUpdates;
            List<OverlaySort> overlays = plugin.SortOverlays;
            bool enabled = overlays.Count > 0;
            visEnableSorting.Enabled = enabled;
            visSortSeconds.Enabled = enabled && plugin.Sort;
            visTrackingCell.Enabled = plugin.CursorTracking;
        }

        private void visAlternateRowColorsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(ksAlternateRowColors, Resources.sAlternateRowColors, visAlternateRowColorsCheckBox);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visAlternateRows_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(Resources.sAlternateRows);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visEnableTracking_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(PropertyName.CursorTracking, Resources.sCursorTracking, visEnableTracking);                
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
            finally
            {
                EnableControls();
            }
        }

        private void visLockColumnsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(ksLockColumns, Resources.sLockColumns, visLockColumnsCheckBox);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visLockedColumns_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(Resources.sLockedColumns);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visShowCaptionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(ksShowCaptions, Resources.sShowCaptions, visShowCaptionsCheckBox);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visShowRowLines_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(PropertyName.ShowGridLines, Resources.sShowGridLines, visShowRowLines);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visShowRowCounts_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(ksShowRowNumbers, Resources.sShowRowNumbers, visShowRowCounts);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visShowUpdates_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(PropertyName.ShowUpdates, Resources.sShowUpdates, visShowUpdates);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visEnableSorting_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetBoolProperty(PropertyName.Sort, Resources.sSort, visEnableSorting);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visSortSeconds_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(Resources.sSortSeconds);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        private void visUpdateSeconds_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(Resources.sUpdateSeconds);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        public override void UpdateData(bool bSave)
        {
            QuoteSheetCell plugin = Plugin as QuoteSheetCell;

            if (plugin != null)
            {
                visTrackingCell.UpdateData(bSave, plugin, PropertyName.TrackerLink, plugin.CellLinkManager);

                if (bSave)
                {
                    plugin.AlternateRows = visAlternateRows.IntValue;
                    plugin.LockedColumns = visLockedColumns.IntValue;
                    plugin.SortSeconds = visSortSeconds.IntValue;
                    plugin.UpdateSeconds = visUpdateSeconds.IntValue;
                }
                else
                {
                    visAlternateRowColorsCheckBox.Checked = plugin.AlternateRowColors;
                    visAlternateRows.Value = plugin.AlternateRows;
                    visEnableTracking.Checked = plugin.CursorTracking;   
                    visLockColumnsCheckBox.Checked = plugin.LockColumns;
                    visLockedColumns.Value = plugin.LockedColumns;
                    visEnableSorting.Checked = plugin.Sort;
                    visSortSeconds.Value = plugin.SortSeconds;
                    visUpdateSeconds.Value = plugin.UpdateSeconds;
                    visShowCaptionsCheckBox.Checked = plugin.ShowCaptions;
                    visShowRowLines.Checked = plugin.ShowGridLines;
                    visShowRowCounts.Checked = plugin.ShowRowNumbers;
                    visShowUpdates.Checked = plugin.ShowUpdates;
                }
                EnableControls();
            }            
        }
    }
}
