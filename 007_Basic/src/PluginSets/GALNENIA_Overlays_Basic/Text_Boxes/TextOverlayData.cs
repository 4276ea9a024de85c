using System;
using System.Drawing;
using CydaRo.SDK;

namespace GALNENIA.Overlays.Basic.Text
    {
    /// <summary>
    /// The text a text overlay shows in its box, its colors and the state of its last evaluation.
    /// </summary>
    [Serializable]
    public class TextOverlayData : ObjectInstanceData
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

        public string DisplayText
            {
            get { return Text; }
            }

        public bool Error { get; set; }

        public int LastUpdate { get; set; }

        public double SortValue { get; set; }

        public string Text { get; set; }

        public Color TextColor { get; set; }
        }

    internal enum TrackerItemIndexes
        {
        PlotArea = 1
        }
    }
