using System;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.Text
    {
    #region TextOverlayInstance

    [Serializable]
    public class TextOverlayInstance : OverlayInstance
        {
        //
        // Members
        //
        #region Private

        private TextOverlayTrackerItem m_trackerItem; // Tracker hit-testing support

        #endregion Private

        //
        // Interface
        //
        #region Interface

        /// <summary>
        /// Constructor.
        /// </summary>
        public TextOverlayInstance()
            {
            Init();
            }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Owner of this instance.</param>
        public TextOverlayInstance(OverlayPlugin owner)
            : base(owner)
            {
            Init();
            }

        private void Init()
            {
            m_trackerItem = new TextOverlayTrackerItem(this, 0, (int) TrackerItemIndexes.PlotArea);
            }

        /// <summary>
        /// Create a new data object for this overlay.
        /// </summary>
        public override ObjectInstanceData CreateData()
            {
            return new TextOverlayData(this);
            }

        /// <summary>
        /// Initializes the state of an item of data.
        /// </summary>
        public override void Clear()
            {
            base.Clear();
            }

        /// <summary>
        /// Copies the specified data instance to "this" instance.
        /// </summary>
        /// <param name="o">Must be an ItemInstanceData.</param>
        /// <param name="bSet">Indicates whether this item should be set or not.</param>
        /// <param name="bTotal">Specifies that all properties should be copied (including defaults).</param>
        public override void Copy(Object o, bool bSet, bool bTotal)
            {
            base.Copy(o, bSet, bTotal);
            }
        // Typed data properties
        /// <summary> Shortcut to get data object.</summary>
        public TextOverlayData TextBoxData
            {
            get
                {
                return Data as TextOverlayData;
                }
            }
        /// <summary>
        /// Links all tracker items in this instance and adds them to the session tracker.
        /// </summary>
        public override void LinkTrackerItems(ref TrackerItem lastItem)
            {
            this.AppendTrackerItem(ref lastItem, m_trackerItem);
            }
        #endregion Interface
        } // TextOverlayInstance
    #endregion TextOverlayInstance
    }
