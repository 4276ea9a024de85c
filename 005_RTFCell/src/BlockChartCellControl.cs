using System;
using System.Collections.Generic;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Boxes;
using GALNENIA.Cells.Boxes.BlockChart;

namespace A
{
    internal partial class BlockChartCellControl : PluginUserControl
    {
        public BlockChartCellControl()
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
            BlockChartCell plugin = Plugin as BlockChartCell;

            visUpdateSeconds.Enabled = plugin.ShowUpdates;
            List<OverlaySort> overlays = plugin.SortOverlays;
            bool enabled = overlays.Count > 0;
            visEnableSorting.Enabled = enabled;
            visSortSeconds.Enabled = enabled && plugin.Sort;
            visTrackingCell.Enabled = plugin.CursorTracking;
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
            BlockChartCell plugin = Plugin as BlockChartCell;

            if (plugin != null)
            {
                visTrackingCell.UpdateData(bSave, plugin, PropertyName.TrackerLink, plugin.CellLinkManager);

                if (bSave)
                {
                    plugin.SortSeconds = visSortSeconds.IntValue;
                    plugin.UpdateSeconds = visUpdateSeconds.IntValue;
                }
                else
                {
                    visEnableTracking.Checked = plugin.CursorTracking;
                    visEnableSorting.Checked = plugin.Sort;
                    visSortSeconds.Value = plugin.SortSeconds;
                    visUpdateSeconds.Value = plugin.UpdateSeconds;
                    visShowRowLines.Checked = plugin.ShowGridLines;
                    visShowUpdates.Checked = plugin.ShowUpdates;
                }
                EnableControls();
            }
        }
    }
}
