// Stand-in for the commercial SkinSoft VisualStyler component, which no package registry serves.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using SkinSoft.VisualStyler.Licensing;

namespace SkinSoft.VisualStyler
{
	/// <summary>
	/// Holds the skinning settings of a form and the visual style file loaded; it draws nothing itself.
	/// </summary>
	public class VisualStyler : Component, ISupportInitialize
	{
		private int m_updateCount;
		private bool m_initializing;

		public VisualStyler()
		{
		}

		public VisualStyler(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public bool CustomBackgroundPaint { get; set; }

		public bool HookVisualStyles { get; set; }

		public Form HostForm { get; set; }

		public VisualStylerLicense License { get; set; }

		public ShadowStyle ShadowStyle { get; set; }

		public bool ShowMdiMenu { get; set; }

		public ToolStripRenderStyle ToolStripStyle { get; set; }

		/// <summary>The visual style file last loaded, or null.</summary>
		public string VisualStyleFile { get; private set; }

		/// <summary>True while the loaded visual style is applied to the application.</summary>
		public bool IsApplicationSkinned { get; private set; }

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
		}

		public void BeginUpdate()
		{
			m_updateCount++;
		}

		public void EndUpdate()
		{
			if (m_updateCount > 0)
				m_updateCount--;
		}

		public void LoadVisualStyle(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName");
			if (!File.Exists(fileName))
				throw new FileNotFoundException("Visual style file not found.", fileName);

			VisualStyleFile = fileName;
		}

		public void RestoreApplicationSkin()
		{
			IsApplicationSkinned = VisualStyleFile != null;
		}

		public void RemoveApplicationSkin()
		{
			IsApplicationSkinned = false;
		}
	}
}
