using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// Data of a <see cref="ClientObjectCombo"/>: the text shown and the object selected.
	/// </summary>
	public class ClientObjectData : ComboBoxCellData
	{
		private object m_input;

		public ClientObjectData()
		{
		}

		public ClientObjectData(object parent)
			: base(parent)
		{
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			ClientObjectData data = o as ClientObjectData;
			if (data != null)
				m_input = data.m_input;
		}

		/// <summary>
		/// Gets or sets the object selected; setting it shows the object's name.
		/// </summary>
		public object TextValueInput
		{
			get { return m_input; }
			set
			{
				m_input = value;
				INamedObject no = value as INamedObject;
				Text = (no != null) ? no.Name : string.Empty;
			}
		}
	}
}
