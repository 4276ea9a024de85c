/*
 * SymbolSectionItem shows one SymbolSection as a list item, with an enabled checkbox in cell 0 and
 * the section's name in cell 1. UpdateData copies the enabled state between checkbox, item and
 * section in the direction bSave chooses, and editing opens a section dialog and refreshes the
 * owner list when it is accepted.
 */
namespace A
{
    using System;
    using CydaRo.SDK.Controls;
    using CydaRo.Client.Plugins;
    
    
    public sealed class SymbolSectionItem : ObjectItem
    {
        
        private CydaRo.Com.CydaroUI.ObjectViews.SymbolSectionObjectItemList m_owner;
        
        public SymbolSectionItem(CydaRo.Com.CydaroUI.ObjectViews.SymbolSectionObjectItemList owner)
        {
            this.m_owner = owner;
        }
        
        public SymbolSectionItem()
        {
        }
        
        /// <summary>
        /// Editing starts on cell 1, the name cell.
        /// </summary>
        public override int DefaultColumnIndex
        {
            get
            {
                return 1;
            }
        }
        
        public CheckboxCellData EnabledCell
        {
            get
            {
                // Gives null if cell 0 is not a checkbox cell.
                return this.GetCellData(0) as CheckboxCellData;
            }
        }
        
        public TextCellData NameCell
        {
            get
            {
                return this.GetCellData(1) as TextCellData;
            }
        }
        
        public override bool EditCell(Cell cell)
        {
            SymbolSection section = (this.Object as SymbolSection);
            // The owner list refreshes its parent only when the dialog returns true.
            bool flag = (CydaRo.Client.EditSectionForm.ShowDialog(this.m_owner, section));
            if (flag)
            {
                this.m_owner.UpdateParent();
            }
            return flag;
        }
        
        public override void UpdateData(bool bSave)
        {
			SymbolSection symbolSection = (this.Object as SymbolSection);
			CheckboxCellData cellData = this.EnabledCell;
			// Saving copies checkbox to item to section; loading copies section to item to
			// checkbox and also refreshes the name text.
			if (bSave)
			{
				this.Enabled = cellData.Checked;
				symbolSection.Enabled = this.Enabled;
			}
			else
			{
				this.Enabled = symbolSection.Enabled;
				cellData.Checked = this.Enabled;
				TextCellData name = this.NameCell;
				((CellInstanceData)name).Text = symbolSection.DisplayText;
			}
        }
    }
}
