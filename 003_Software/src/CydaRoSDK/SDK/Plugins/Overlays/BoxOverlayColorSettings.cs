using System.ComponentModel;
using System.Windows.Forms;

using A;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
    /// <summary>
    /// Provides an interface for setting the colors for non-chart overlays.
    /// </summary>
    public class BoxOverlayColorSettings : PluginPropertyListForm
    {
        private const string kCursorLabelBackColor  = "CursorLabelBackColor";
        private const string kCursorLabelTextColor  = "CursorLabelTextColor";
        private const string kGridColor             = "GridColor";
        private const string kSessionBreaksColor    = "SessionBreaksColor";
        private const string kTickerBackColor       = "TickerBackColor";
        private const string kTickerTextColor       = "TickerTextColor";
        private const string kTimeAreaBackColor     = "TimeAreaBackColor";
        private const string kTimeAreaLinesColor    = "TimeAreaLinesColor";
        private const string kTimeAreaTextColor     = "TimeAreaTextColor";
        private const string kValueAreaBackColor    = "ValueAreaBackColor";
        private const string kValueAreaLinesColor   = "ValueAreaLinesColor";
        private const string kValueAreaTextColor    = "ValueAreaTextColor";
        private System.ComponentModel.IContainer components;

        public BoxOverlayColorSettings()
        {
            this.SuspendLayout();

            InitializeComponent();
            ShowProperties();

            this.ResumeLayout(true);
        }

        private PropertyItem[] BoxProperties
        {
            get
            {
                return new PropertyItem[]
                {
                    new ColorPropertyItem(kTickerBackColor,     OM.sTickerBackColor,    OM.sTickerBack, true),
                    new ColorPropertyItem(kTickerTextColor,     OM.sTickerTextColor,    OM.sTickerText)
                };
            }
        }

        public override Plugin Plugin
        {
            set
            {
                base.Plugin = value;

                if (value != null)
                    AfterPluginSet();
            }
        }

        private PropertyItem[] OverlayProperties
        {
            get
            {
                return new PropertyItem[]
                {
                    new ColorPropertyItem(kCursorLabelBackColor,    OM.sCursorLabelBackColor,   OM.sCursorLabelBack, true),
                    new ColorPropertyItem(kCursorLabelTextColor,    OM.sCursorLabelTextColor,   OM.sCursorLabelText),
                    new ColorPropertyItem(kGridColor,               OM.sGridColor,              OM.sGrid),
                    new ColorPropertyItem(kSessionBreaksColor,      OM.sSessionBreaksColor,     OM.sSessionBreaks),
                    new ColorPropertyItem(kTickerBackColor,         OM.sTickerBackColor,        OM.sTickerBack, true),
                    new ColorPropertyItem(kTickerTextColor,         OM.sTickerTextColor,        OM.sTickerText),
                    new ColorPropertyItem(kTimeAreaBackColor,       OM.sTimeAreaBackColor,      OM.sTimeAreaBack),
                    new ColorPropertyItem(kTimeAreaLinesColor,      OM.sTimeAreaLinesColor,     OM.sTimeAreaLines),
                    new ColorPropertyItem(kTimeAreaTextColor,       OM.sTimeAreaTextColor,      OM.sTimeAreaText),
                    new ColorPropertyItem(kValueAreaBackColor,      OM.sValueAreaBackColor,     OM.sValueAreaBack),
                    new ColorPropertyItem(kValueAreaLinesColor,     OM.sValueAreaLinesColor,    OM.sValueAreaLines),
                    new ColorPropertyItem(kValueAreaTextColor,      OM.sValueAreaTextColor,     OM.sValueAreaText)
                };
            }
        }

        /// <summary>
        /// Enables/disables controls on our dialog based on the current settings.
        /// </summary>
        public override void EnableControls()
        {
            if (!(Plugin is OverlayPlugin overlayPlugin))
                return;

            PropertyList list = PropertyList;

            bool isTickerVisible = overlayPlugin.ShowTicker;

            if (overlayPlugin.HasValueAxis)
            {
                bool isValueAreaVisible = overlayPlugin.ShowValuesOnRight || overlayPlugin.ShowValuesOnLeft;

                bool isCursorLabelVisible = isValueAreaVisible && overlayPlugin.ShowCursorLabel;

                list.SetItemEnabled(0, isCursorLabelVisible);
                list.SetItemEnabled(1, isCursorLabelVisible && overlayPlugin.ShowValueLabels);
                list.SetItemEnabled(2, overlayPlugin.ShowGrid);
                list.SetItemEnabled(3, overlayPlugin.ShowSessionBreaks);
                list.SetItemEnabled(4, isTickerVisible);
                list.SetItemEnabled(5, isTickerVisible);

                bool isTimeAreaVisible = overlayPlugin.ShowTimeArea;

                list.SetItemEnabled(6, isTimeAreaVisible);
                list.SetItemEnabled(7, isTimeAreaVisible);
                list.SetItemEnabled(8, isTimeAreaVisible);

                list.SetItemEnabled(9, isValueAreaVisible);
                list.SetItemEnabled(10, isValueAreaVisible);
                list.SetItemEnabled(11, isValueAreaVisible);
            }
            else
            {
                list.SetItemEnabled(0, isTickerVisible);
                list.SetItemEnabled(1, isTickerVisible);
            }
        }

        /// <summary>
        /// Populate the list with the color properties that apply to the plugin.
        /// </summary>
        private void ShowProperties()
        {
            PropertyList propList = PropertyList;

            try
            {
                propList.DeleteAllRows();

                if (Plugin is OverlayPlugin overlayPlugin)
                {
                    if (overlayPlugin.HasValueAxis)
                    {
                        propList.AddPropertyItems(OverlayProperties);
                    }
                    else
                    {
                        propList.AddPropertyItems(BoxProperties);
                    }
                }
            }

            catch
            {
            }
        }

        private void AfterPluginSet()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new InvokeCallback(AfterPluginSet));
                return;
            }

            SuspendLayout();
            ShowProperties();
            ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
