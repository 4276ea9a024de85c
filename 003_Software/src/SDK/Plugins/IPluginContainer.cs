using System.Windows.Forms;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IPluginContainer.
	/// </summary>
	public interface IPluginContainer
	{
		Control			Control
		{
			get;
		}
		void			UpdateUI(Plugin plugin);
	}
}
