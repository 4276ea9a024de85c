namespace CydaRo.Client.FEZAV
{
	/// <summary>
	/// A page of a settings dialog, listed by its title in a <see cref="TreeViewEx"/>.
	/// </summary>
	public class BaseDialogPage
	{
		private string m_sTitle = string.Empty;

		public string Title
		{
			get { return m_sTitle; }
			set { m_sTitle = value ?? string.Empty; }
		}
	}
}
