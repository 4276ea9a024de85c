using System;
using System.Windows.Forms;
namespace CydaRo.SDK.Controls
{
	public class EnumComboBox<T>: ComboBox
	{
		public virtual string GetName(object value)
		{
			return value.ToString();
		}
		public void Fill()
		{
			this.Items.Clear();
			foreach (T value in Enum.GetValues(typeof(T)))
			{
				this.Items.Add(new EnumItem<T>(value, this.GetName(value)));
			}
		}
		public T Value
		{
			get
			{
				return ((EnumItem<T>)this.SelectedItem).Value;
			}
			set
			{
				foreach (EnumItem<T> item in this.Items)
				{
					if (item.Value.Equals(value))
					{
						this.SelectedItem = item;
					}
				}
			}
		}
	}
}
