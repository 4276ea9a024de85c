using System;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace A
{
	/// <summary>
	/// An <see cref="ObjectItem"/> implementation that allows the user to enable
	/// and edit a <see cref="SymbolSectionsPage"/>.
	/// </summary>
	public sealed class SymbolSectionsItem : ObjectItem
	{
		#region Fields

		// ReSharper disable InconsistentNaming

		private SymbolSectionsList m_symbols;

		#endregion
		//

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SymbolSectionsItem"/> class.
		/// </summary>
		public SymbolSectionsItem()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SymbolSectionsItem"/> class.
		/// </summary>
		public SymbolSectionsItem(SymbolSectionsList symbols)
		{
			m_symbols = symbols;
		}

		#endregion
		//

		#region PSObjectNode Members
		public override int DefaultColumnIndex
		{
			get { return 1; }
		}

		public CheckboxCellData CheckboxData
		{
			get { return GetCellData(0) as CheckboxCellData; }
		}

		public TextCellData TextData
		{
			get { return GetCellData(1) as TextCellData; }
		}

		/// <summary>
		/// Called to allow editing of this <see cref="SymbolSectionsItem"/>.
		/// </summary>
		/// <returns>
		/// <b>true</b> if the data has been modified, <b>false</b> if the data has not been modified.
		/// </returns>
		public override bool EditCell(Cell cell)
		{
			SymbolSectionsPage pss = Object as SymbolSectionsPage;
			bool bModified = SymbolSectionsForm.Edit(m_symbols, pss);
			if (bModified)
            {
				m_symbols.UpdateParent();
            }
			return bModified;
		}

		//
		#endregion
		public override void UpdateData(bool bSave)
		{
			// ReSharper disable UseObjectOrCollectionInitializer
			SymbolSectionsPage pss = Object as SymbolSectionsPage;
			// ReSharper restore UseObjectOrCollectionInitializer
			CheckboxCellData ccd = CheckboxData;
			if (bSave)
			{
				Enabled = ccd.Checked;
				pss.Enabled = Enabled;
			}
			else
			{
				Enabled = pss.Enabled;
				ccd.Checked = Enabled;
				TextCellData tcd = TextData;
				tcd.Text = pss.GetCaption(true);
			}
		}
	}
}
