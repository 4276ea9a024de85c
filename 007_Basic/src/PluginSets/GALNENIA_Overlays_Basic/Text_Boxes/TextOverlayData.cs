using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace GALNENIA.Overlays.Basic.Text
    {
    /// <summary>
    /// The text a text overlay shows in its box, its colors and the state of its last evaluation.
    /// </summary>
    [Serializable]
    public class TextOverlayData : CellInstanceData
        {
        public TextOverlayData(TextOverlayInstance instance)
            : base(instance)
            {
            }

        public override void Clear()
            {
            base.Clear();
            Text = string.Empty;
            BackColor = Color.Empty;
            TextColor = Color.Empty;
            Error = false;
            LastUpdate = 0;
            SortValue = double.NaN;
            }

        public Color BackColor { get; set; }

        public override int CompareTo(CellInstanceData other)
            {
            TextOverlayData data = other as TextOverlayData;
            if (data == null)
                return other == null ? 1 : string.Compare(Text, other.Text, StringComparison.CurrentCulture);
            if (double.IsNaN(SortValue) || double.IsNaN(data.SortValue))
                return string.Compare(Text, data.Text, StringComparison.CurrentCulture);
            return SortValue.CompareTo(data.SortValue);
            }

        public bool Error { get; set; }

        public int LastUpdate { get; set; }

        public double SortValue { get; set; }

        public override string Text { get; set; }

        public Color TextColor { get; set; }
        }

    internal enum TrackerItemIndexes
        {
        PlotArea = 1
        }
    }
