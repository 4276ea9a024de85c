/*
 * Holds the per-instance state of a button cell: a caption, an enabled flag and an arbitrary
 * attached object. CompareTo treats every instance as equal, so sorting on this data keeps the
 * rows in their existing order.
 */
using System;
using System.Windows.Forms;

namespace CydaRo.SDK.Controls
{
	public class ButtonCellData : CellInstanceData
	{
		private object m_oObject = null;
		private string m_sCaption = string.Empty;
		private bool   m_bEnabled = true;

		//
		// Properties
		//

		public string Caption
		{
			get
			{
				return m_sCaption;
			}
			set
			{
				m_sCaption = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
			}
		}

		public object Object
		{
			get
			{
				return m_oObject;
			}
			set
			{
				m_oObject = value;
			}
		}

		//
		// Public methods
		//
		public ButtonCellData()
		{
		}

		/// <summary>
		/// Returns 0 for every pair, whatever the captions.
		/// </summary>
		public override int CompareTo(CellInstanceData other)
		{
			return 0;
		}
	}
}
