/*
 * Binds a SymbolCell to properties of a parent object chosen by name: Symbol, SymbolLink,
 * SymbolText and DataLink read and write those properties through PSReflection. UpdateData copies
 * the parent's values into the SymbolCellData. When saving, it lets the cell resolve the symbol
 * and writes any result back; otherwise it only repaints. ParseSymbol resolves from the cell's
 * current text in the same way. ParentObject and the property names have to be set before the
 * reflected properties are used. DefaultLinkOnly and NoLinks are passed through to the cell.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Controls
{
    public class SymbolCellControl : 
        CellControl
    {
        /// <summary>
        /// Object whose named properties hold the symbol, link and text; null until ParentObject is
        /// assigned, and that setter refuses null.
        /// </summary>
        Object  m_parent;
        string  m_dataLinkProperty;
        string  m_symbolProperty;
        string  m_linkProperty;
        string  m_textProperty;

        public SymbolCellControl()
        {
            // Names start empty; DataLink and SymbolLink treat an empty name as no link, while
            // Symbol and SymbolText pass their name to reflection unchecked.
            m_dataLinkProperty = string.Empty;
            m_symbolProperty = string.Empty;
            m_linkProperty = string.Empty;
            m_textProperty = string.Empty;

            // The two constructors differ only in whether the SymbolCell gets a style; Init runs
            // after the cell is assigned in both.
            Cell = new SymbolCell();

            Init();
        }

        public SymbolCellControl(CellStyle style)
        {
            m_dataLinkProperty = string.Empty;
            m_symbolProperty = string.Empty;
            m_linkProperty = string.Empty;
            m_textProperty = string.Empty;

            Cell = new SymbolCell(style);

            Init();
        }

        public Links.IDataLink DataLink
        {
            get
            {
                // An unset name yields null without any reflection call.
                if (!string.IsNullOrEmpty(m_dataLinkProperty))
                    return PSReflection.GetProperty<Links.IDataLink>(m_parent, m_dataLinkProperty);
                return null;
            }
        }

        /// <summary>
        /// The name of the style's DataLink property 
        /// that contains the default DataLink.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public string DataLinkProperty
        {
            get
            {
                return m_dataLinkProperty;
            }
            set
            {
                // Empty names are rejected, so once set this name cannot be cleared back to its
                // initial empty value.
                if (string.IsNullOrEmpty(value))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
                }

                m_dataLinkProperty = value;
            }
        }

        public bool DefaultLinkOnly
        {
            get
            {
                SymbolCell cell = SymbolCell;
                // Reads as false when Cell is not a SymbolCell.
                return cell != null && cell.DefaultLinkOnly;
            }
            set
            {
                SymbolCell cell = SymbolCell;
                // Assignments are dropped when Cell is not a SymbolCell.
                if (cell != null)
                    cell.DefaultLinkOnly = value;
            }
        }

        public bool NoLinks
        {
            get
            {
                SymbolCell cell = SymbolCell;
                return cell != null && cell.NoLinks;
            }
            set
            {
                SymbolCell cell = SymbolCell;
                if (cell != null)
                    cell.NoLinks = value;
            }
        }

        /// <summary>
        /// The Object containing our Symbol and Link properties.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public Object ParentObject
        {
            get
            {
                return m_parent;
            }

            set
            {
                // Null is rejected with InvalidProperty, so the parent can be replaced but not
                // cleared.
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                }
                
                m_parent  = value;
            }
        }

        /// <summary>
        /// The name of the Symbol property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public string SymbolProperty
        {
            get
            {
                return m_symbolProperty;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
                }

                m_symbolProperty = value;
            }
        }

        /// <summary>
        /// The Symbol attached with the cell style.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISymbol Symbol
        {
            get
            {
                // Unlike SymbolLink, this reads without checking that the property name has been
                // set.
                return PSReflection.GetProperty<ISymbol>(m_parent, m_symbolProperty);
            }
            set
            {
                PSReflection.SetProperty<ISymbol>(m_parent, m_symbolProperty, value);
            }
        }

        public SymbolCell SymbolCell
        {
            get
            {
                // Null when Cell holds some other cell type; ParseSymbol and UpdateData cast the
                // same way without a check.
                return Cell as SymbolCell;
            }
        }

        public SymbolCellData SymbolData
        {
            get
            {
                return CellData as SymbolCellData;
            }
        }

        /// <summary>
        /// The DataLink attached with the cell style.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Links.IDataLink SymbolLink
        {
            get
            {
                // The link property is optional: with no name, reads give null and writes do
                // nothing.
                if (!string.IsNullOrEmpty(m_linkProperty))
                    return PSReflection.GetProperty<Links.IDataLink>(m_parent, m_linkProperty);
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(m_linkProperty))
                    PSReflection.SetProperty<Links.IDataLink>(m_parent, m_linkProperty, value);
            }
        }

        /// <summary>
        /// The name of the Link Property.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SymbolLinkProperty
        {
            get
            {
                return m_linkProperty;
            }
            set
            {
                // Accepts empty, unlike the other name setters, which switches SymbolLink off.
                m_linkProperty  = value;
            }
        }

        /// <summary>
        /// The text displayed for this symbol.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SymbolText
        {
            get
            {
                return PSReflection.GetProperty<string>(m_parent, m_textProperty);
            }
            set
            {
                PSReflection.SetProperty<string>(m_parent, m_textProperty, value);
            }
        }

        /// <summary>
        /// The name of the text property.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SymbolTextProperty
        {
            get
            {
                return m_textProperty;
            }
            set
            {
                // Empty names are rejected here as in SymbolProperty.
                if (string.IsNullOrEmpty(value))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
                }

                m_textProperty = value;
            }
        }

        /// <summary>
        /// Re-resolves the symbol from the data's current Text, passing no previous symbol or link;
        /// only when UpdateSymbol returns true are text, symbol and link copied back to the parent,
        /// in that order.
        /// </summary>
        public void ParseSymbol()
        {
            SymbolCell      symcell = Cell as SymbolCell;
            SymbolCellData  symdata = CellData as SymbolCellData;

            if (symcell.UpdateSymbol(null, null, symdata.Text))
            {
                SymbolText  = symdata.Text;
                Symbol      = symdata.Symbol;
                SymbolLink  = symdata.DataLink;
            }
        }

        public void UpdateData(bool bSave, Links.DataLinkManager linkManager)
        {
            // Starts false and is applied in the finally block, so the control ends up disabled if
            // anything below throws.
            bool enabled        = false;
            
            try
            {
                SymbolCellData  symdata     = CellData as SymbolCellData;

                // The link manager is handed to the data before the parent's values are read and
                // stored in it.
                symdata.LinkManager         = linkManager;

                ISymbol         symbol      = Symbol;
                Links.IDataLink symlink     = SymbolLink;
                string          symtext     = SymbolText;

                // The control is enabled if any one of the three values is present; a null symbol,
                // a null link and empty text leave it disabled.
                enabled                     = symbol != null || symlink != null || !string.IsNullOrEmpty(symtext);

                if (bSave)
                {
                    SymbolCell      symcell         = Cell as SymbolCell;
                    // The old data values are captured before being overwritten so UpdateSymbol
                    // can compare against them; a true result means the data changed and is
                    // written back to the parent.
                    ISymbol         symbol_old      = symdata.Symbol;
                    Links.IDataLink symlink_old     = symdata.DataLink;
                    string          symtext_old     = symdata.Text;

                    symdata.Symbol                  = symbol;
                    symdata.DataLink                = symlink;
                    symdata.Text                    = symtext;

                    if (symcell.UpdateSymbol(symbol_old, symlink_old, symtext_old))
                    {
                        Symbol = symdata.Symbol;
                        SymbolLink = symdata.DataLink;
                        SymbolText = symdata.Text;
                    }
                }
                else
                {
                    // Without saving, the parent's values are copied into the data unresolved and
                    // the control is repainted.
                    symdata.Symbol      = symbol;
                    symdata.DataLink    = symlink;
                    symdata.Text        = symtext;
                    Invalidate();
                }
            }
            finally
            {
                Enabled = enabled;
            }
        }
    }
}
