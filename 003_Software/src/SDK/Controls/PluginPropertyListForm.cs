using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using SkinSoft.VisualStyler;

using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Provides a base User Control class for plugin writers that need to
	/// display a collection of existing <c>PropertyItem</c>s.
	/// </summary>
	[ToolboxItem(false)]
	public class PluginPropertyListForm : PluginUserControl
	{
		private System.ComponentModel.IContainer components;
		private PropertyList								m_plist;

		public PluginPropertyListForm()
		{
			InitializeComponent();
		}

		//	DesiredSize = The size the parent container would like the plugin user control
		//	to become. Default implementation returns 0, 0 for both its
		//	width and height. If you override this property make sure to set the
		//	Sizable property to true, or else the added space will not show up.
		//	Remember, the host control makes the adjustment, and it may ignore
		//	your request altogether. Make sure you provide vertical scrollbars
		//	and such just in case.
		//
		//	CoerceDesiredSize() is called to ensure the DesiredSize is within range.
		//
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Size DesiredSize
		{
			get
			{
				//	What does the PropertyList control think
				//	the desired size should be?
				Size	szDesired = m_plist.DesiredSize;
				Size	szMinimum = this.MinimumSize;

				//	Ensure this plugin doesn't become too small
				if (szDesired.Height < szMinimum.Height)
					szDesired.Height = szMinimum.Height;

				if (szDesired.Width < szMinimum.Width)
					szDesired.Width = szMinimum.Width;

				return szDesired;
			}
		}

		//	Plugin = Provides access to its parent plugin. When this property is set
		//	the client must sync its properties to the new plugin being passed in.
		//	Remember, the same non-generic plugin user control can be hosted in
		//	different generic plugin interface objects, much like the Watchlist
		//	control is hosted by either a Chain or a Screen plugin in an arrangement.
		public override Plugin Plugin
		{
			set
			{
				//	This must be called first since the base class keeps track for us
				base.Plugin = value;

				m_plist.ParentObject = this.Plugin;
			}
		}

		public PropertyList PropertyList
		{
			get
			{
				return m_plist;
			}
		}

		//	Sizable = TRUE if the plguin is allowed to grow/shrink in that direction.
		//	Set this flag to false if the assigned area is fixed, or if the client is
		//	unaware of the significance of DesiredSize property.
		public override bool Sizable
		{
			get
			{
				//	If you don't specify the property, then the property grid
				//	is single-line, and grows in only one direction.
				return true;
			}
		}

		public PropertyItem GetItem(int nItem)
		{
			return m_plist.GetItem(nItem);
		}

		public void InvalidateItem(int nItem, bool bUpdate)
		{
			m_plist.InvalidateRow(nItem, bUpdate);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout (e);

			m_plist.Bounds = this.ClientRectangle;
		}

		public override void UpdateData(bool bSave)
		{
			if (this.Plugin != null)
			{
				base.UpdateData (bSave);
				m_plist.UpdateData(bSave);
				EnableControls();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_plist = new PropertyList();
			this.SuspendLayout();
			// 
			// m_plist
			// 
			this.m_plist.BorderStyle = BorderStyle.Fixed3D;
			this.m_plist.Dock = DockStyle.Fill;
			this.m_plist.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.m_plist.Location = new System.Drawing.Point(0,0);
			this.m_plist.Name = "PropertyGridPluginForm";
			this.m_plist.ShowGridLines = true;
			this.m_plist.Size = new System.Drawing.Size(150, 150);
			this.m_plist.TabIndex = 0;
			// 
			// PluginPropertyListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_plist);
			this.Name = "PluginPropertyListForm";
			this.ResumeLayout(false);
		} // InitializeComponent
		#endregion
	} // PluginPropertyListForm
} // CydaRo.SDK.Controls
