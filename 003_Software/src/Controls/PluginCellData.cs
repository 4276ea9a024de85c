/*
 * Color cell data for one entry in a plugin list, keeping a bounds rectangle, an index into an
 * IPluginParent and a set of allow and has-color flags. The plugin is not stored but fetched from
 * the parent by index on each read. Update binds the parent and pulls in the plugin's text. For
 * value plugins with a color it also pulls in the alpha level and color, then tells the owning
 * PluginCell whether color and parsing are allowed.
 */
namespace CydaRo.SDK.Controls
{
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class PluginCellData : ColorCellData
    {
        private Rectangle _Bounds = Rectangle.Empty;
        private int _Index;
        private IPluginParent _Parent;
        private Style _Styles;

        public PluginCellData()
        {
        }

        public override int CompareTo(CellInstanceData other)
        {
            PluginCellData data = other as PluginCellData;
            // Orders entries by displayed text, case-sensitively.
            return string.Compare(this.DisplayText, data.DisplayText, false);
        }

        public override Rectangle Bounds
        {
            get
            {
                return this._Bounds;
            }
            set
            {
                this._Bounds = value;
            }
        }

        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this._Index = value;
            }
        }

        public CydaRo.SDK.Plugins.Plugin Plugin
        {
            get
            {
                // Null until Update supplies a parent; after Index changes, the next read returns
                // a different plugin.
                return ((this._Parent != null) ? this._Parent.GetPlugin(this._Index) : null);
            }
        }

        public IPluginParent PluginParent
        {
            get
            {
                return this._Parent;
            }
        }

        public bool AllowColor
        {
            get
            {
                return ((this._Styles & Style.AllowColor) != Style.None);
            }
            set
            {
                this.SetFlags(Style.AllowColor, value);
            }
        }

        public bool AllowCopy
        {
            get
            {
                return ((this._Styles & Style.AllowCopy) != Style.None);
            }
            set
            {
                this.SetFlags(Style.AllowCopy, value);
            }
        }

        public bool AllowPaste
        {
            get
            {
                return ((this._Styles & Style.AllowPaste) != Style.None);
            }
            set
            {
                this.SetFlags(Style.AllowPaste, value);
            }
        }

        public bool HasColor
        {
            get
            {
                return ((this._Styles & Style.HasColor) != Style.None);
            }
            set
            {
                this.SetFlags(Style.HasColor, value);
                // Turning color off also clears the color, which in turn empties the alpha color.
                if (!value)
                {
                    this.Color = Color.Empty;
                }
            }
        }

        private void SetFlags(Style styles, bool bSet)
        {
            if (bSet)
            {
                this._Styles |= styles;
            }
            else
            {
                this._Styles = this._Styles & ~styles;
            }
        }

        public void Update(PluginCell cell, IPluginParent pluginParent, PluginType pluginType, TypeStyles typeStyles)
        {
            // The parent is set first because the Plugin property reads it.
            this._Parent = pluginParent;
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            CydaRo.SDK.Plugins.Plugin plugin = this.Plugin;
            if (plugin != null)
            {
                base.Text = plugin.Text;
                if (pluginType == CydaRo.SDK.Plugins.PluginType.Value)
                {
                    if (!cell.ReadOnly)
                    {
                        // Both permissions are checked only for writable cells, so a read-only
                        // cell keeps them false.
                        flag = typeStyles.IsPartialStyleAllowed(0x40000000L);
                        flag2 = typeStyles.IsPartialStyleAllowed(15L);
                    }
                    IColorValuePlugin plugin2 = plugin as IColorValuePlugin;
                    if (plugin2 != null)
                    {
                        flag3 = true;
                        // The alpha level is set before the color, so when the plugin's color is
                        // opaque the Color setter carries this level into the alpha color.
                        this.AlphaLevel = plugin2.AlphaLevel;
                        this.Color = plugin2.Color;
                    }
                }
            }
            else
            {
                // With no plugin, the text falls back to the SDK's no-source label, and color
                // handling is turned off below.
                base.Text = PSSDK.NoSource;
            }
            if (!flag3)
            {
                // Color editing is allowed only for plugins that have a color, whatever the type
                // styles permit.
                flag = false;
                this.Color = Color.Empty;
            }
            cell.AllowColor = flag;
            cell.AllowParse = flag2;
            this.HasColor = flag3;
        }

        [Flags]
        private enum Style
        {
            /// <summary>
            /// Each value is a distinct bit, so several styles can be set together.
            /// </summary>
            AllowColor = 0x8000,
            AllowCopy = 0x1000,
            AllowPaste = 0x2000,
            HasColor = 0x4000,
            None = 0
        }
    }
}
