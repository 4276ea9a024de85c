/*
 * Per-cell data for a checkbox cell that holds only its checked state and sorts unchecked cells
 * before checked ones.
 */
using System.Collections.Generic;

namespace CydaRo.SDK.Controls
{
    public class CheckboxCellData : CellInstanceData
    {
        bool m_Checked;

        #region Constructor

        public CheckboxCellData()
        {
        }

        #endregion

        #region Data Members

        public bool Checked
        {
            get
            {
                return m_Checked;
            }
            set
            {
                m_Checked = value;
            }
        }

        #endregion

        #region Comparer

        /// <summary>
        /// other must be a CheckboxCellData. Equal states give 0, checked against unchecked gives
        /// 1, and the reverse gives -1.
        /// </summary>
        public override int CompareTo(CellInstanceData other)
        {
            CheckboxCellData data = other as CheckboxCellData;
            if (this.m_Checked == data.m_Checked)
                return 0;
            if (this.m_Checked)
                return 1;
            return -1;
        }
        #endregion
    }
}
