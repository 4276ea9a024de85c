namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Undo;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.Cells.Basic;

    internal class SymbolListEditor : CellParentControlBase
    {
        private IContainer components;
        private Label symbolsLabel;
        private PSTextBox symbolsTextBox;
        private ObjectRefCellControl marketControl;
        private Label marketLabel;
        private SymbolListObject symbolList;

        public SymbolListEditor()
        {
            SuspendLayout();
            InitializeComponent();
            base.UseSize = Size;
            InUpdate = true;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            symbolsLabel = new Label();
            symbolsTextBox = new PSTextBox();
            marketControl = new ObjectRefCellControl();
            marketLabel = new Label();
            SuspendLayout();
            symbolsLabel.AutoSize = true;
            symbolsLabel.Location = new Point(-2, 33);
            symbolsLabel.Name = NQ.A(7254);
            symbolsLabel.Size = new Size(0x31, 13);
            symbolsLabel.TabIndex = 2;
            symbolsLabel.Text = NQ.A(7279);
            symbolsTextBox.Location = new Point(0, 0x31);
            symbolsTextBox.Multiline = true;
            symbolsTextBox.Name = NQ.A(7296);
            symbolsTextBox.Size = new Size(0x15b, 0x3d);
            symbolsTextBox.TabIndex = 3;
            symbolsTextBox.Leave += new EventHandler(SymbolsTextBoxLeave);
            marketControl.BackColor = SystemColors.Window;
            marketControl.DefaultLinkOnly = false;
            marketControl.ForeColor = SystemColors.WindowText;
            marketControl.Location = new Point(0x2e, 0);
            marketControl.Name = NQ.A(7319);
            marketControl.NoLinks = true;
            marketControl.Size = new Size(0x12d, 0x19);
            marketControl.TabIndex = 1;
            marketLabel.AutoSize = true;
            marketLabel.Location = new Point(-2, 6);
            marketLabel.Name = NQ.A(7340);
            marketLabel.Size = new Size(0x2b, 13);
            marketLabel.TabIndex = 0;
            marketLabel.Text = NQ.A(7363);
            marketLabel.UseMnemonic = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(marketControl);
            Controls.Add(marketLabel);
            Controls.Add(symbolsTextBox);
            Controls.Add(symbolsLabel);
            Margin = new Padding(0);
            MinimumSize = new Size(200, 50);
            Name = NQ.A(7378);
            Size = new Size(0x15d, 0x71);
            ResumeLayout(false);
            PerformLayout();
        }

        public override void CellChanged(Cell cell, CellChangeStyle change)
        {
            try
            {
                if (change != CellChangeStyle.Value)
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }
                if (cell == marketControl.ObjectRefCell)
                {
                    UpdateProperty(Resources.sMarket);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        public override IDataLink CellSelfLink(Cell cell)
        {
            return null;
        }

        public override bool EditCell(Cell cell)
        {
            bool n = false;
            Form form = Form.ActiveForm;
            try
            {
                if (cell == marketControl.ObjectRefCell)
                {
                    n = CellPicked(marketControl.ObjectRef, Resources.sMarket);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
            finally
            {
                if (form != null)
                {
                    form.Activate();
                }
            }
            return n;
        }

        public override void ParseCell(Cell cell)
        {
            try
            {
                if (cell == marketControl.ObjectRefCell)
                {
                    UpdateProperty(Resources.sMarket);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        public override void PickCell(Cell cell)
        {
            try
            {
                if (cell == marketControl.ObjectRefCell)
                {
                    CellChanged(marketControl.ObjectRefCell, Resources.sMarket, string.Empty);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override NamedObject NamedObject
        {
            get
            {
                return symbolList;
            }
            set
            {
                symbolList = value as SymbolListObject;
                symbolsTextBox.Text = TickersText;
                SwitchCheckStates(false);
            }
        }

        private string TickersText
        {
            get
            {
                if (symbolList != null)
                {
                    return symbolList.Tickers;
                }
                return string.Empty;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (marketLabel != null)
            {
                Rectangle clientRectangle = ClientRectangle;
                int num = clientRectangle.Right - 2;
                marketControl.Width = Math.Max(0, num - marketControl.Left);
                symbolsTextBox.Width = num - symbolsTextBox.Left;
                symbolsTextBox.Height = clientRectangle.Bottom - symbolsTextBox.Top;
            }
        }

        public override void UpdateControl()
        {
            bool flag = symbolList != null;
            marketLabel.Enabled = flag;
            marketControl.Enabled = flag;
            symbolsLabel.Enabled = flag;
            symbolsTextBox.Enabled = flag;
        }

        private void SymbolsTextBoxLeave(object sender, EventArgs e)
        {
            try
            {
                bool flag = false;
                IUndo undo = null;
                try
                {
                    if (symbolList != null)
                    {
                        string text = symbolsTextBox.Text.Trim();
                        if (string.Compare(symbolList.Tickers, text, true) != 0)
                        {
                            undo = StartObjectUndo(Resources.sSymbolListSymbols, false, false);
                            symbolList.Tickers = text;
                            flag = true;
                            symbolsTextBox.Text = TickersText;
                        }
                    }
                }
                finally
                {
                    FinishObjectUndo(undo, flag, true, false, true);
                }
            }
            catch (Exception exception)
            {
                CydaRo.SDK.PSSDK.ShowError(exception);
            }
        }

        public override void RefreshItems()
        {
        }

        public override void SwitchCheckStates(bool bSave)
        {
            if (symbolList != null)
            {
                if (!bSave)
                {
                    IObjectRefListParent objectRefListParent = symbolList;
                    marketControl.ObjectRefList = objectRefListParent.ObjectRefList;
                    marketControl.LinkResolution = LinkResolution.None;
                }
                marketControl.UpdateData(bSave, symbolList, string.Empty, null);
            }
            UpdateControl();
        }
    }
}
