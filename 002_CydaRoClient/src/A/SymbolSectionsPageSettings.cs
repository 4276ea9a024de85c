using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.Client.Plugins;

namespace A
{
    /// <summary>
    /// Settings of a symbol sections page: whether it is enabled and its caption.
    /// </summary>
    public class SymbolSectionsPageSettings : PropertyList
    {
        public SymbolSectionsPageSettings()
        {
        }

        /// <summary>
        /// Adds the page's setting items.
        /// </summary>
        public void AddItems()
        {
            AddPropertyItems(new PropertyItem[]
            {
                new CheckboxPropertyItem("Enabled", PropertyCaption.Enabled),
                new CaptionPropertyItem("UserCaption", PropertyCaption.Caption)
            });
        }

        /// <summary>
        /// Gets or sets the page edited.
        /// </summary>
        public SymbolSectionsPage Page
        {
            get { return ParentObject as SymbolSectionsPage; }
            set
            {
                ParentObject = value;
                UpdateData(false);
            }
        }

        private sealed class CaptionPropertyItem : PropertyItem
        {
            public CaptionPropertyItem(string sProperty, string sName)
                : base(sProperty, sName, string.Empty)
            {
                Cell = new TextCell(CellStyle.SingleLine);
            }

            public override void UpdateData(bool bSave)
            {
                TextCellData data = CellData as TextCellData;
                if (data == null)
                    return;

                if (bSave)
                {
                    PSReflection.SetProperty<string>(ParentObject, Property, data.Text);
                }
                else
                {
                    data.Text = PSReflection.GetProperty<string>(ParentObject, Property);
                    Invalidate(true);
                }
            }
        }
    }
}
