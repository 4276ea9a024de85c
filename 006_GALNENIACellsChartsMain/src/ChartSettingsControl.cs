/*
 * A property-list panel with a single caption text item, editing the ChartCellPane stored as its
 * ParentObject. AddControlItems has to run before EnableControls, because EnableControls enables
 * item 0 and stays disabled until Initialized is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Links;
using CydaRo.SDK.Controls;
using SortOrder = System.Windows.Forms.SortOrder;

namespace GALNENIA.Cells.Charts.Chart
{
	internal class ChartSettingsControl : PropertyListForm
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The key under which the caption property item is registered.
		/// </summary>
		public static readonly string Caption = "UserCaption";
		public ChartSettingsControl()
		{
			InitializeComponent();
		}
		public void AddControlItems()
		{
			SuspendLayout();
			PropertyItem[] items = new PropertyItem[]{
				new TextPropertyItem(Caption, PropertyCaption.Caption, CydaRo.SDK.Controls.CellStyle.SingleLine | CydaRo.SDK.Controls.CellStyle.AllowParse, 32),
			};
			PropertyList.AddPropertyItems(items);
			// Marks the items as present; EnableControls keeps item 0 disabled until this flag is
			// set.
			this.Initialized = true;
			ResumeLayout(true);
		}


		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ChartCellPane OH
		{
			get 
			{
				// Returns null when ParentObject is not a ChartCellPane.
				return ParentObject as ChartCellPane;
			}
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				}
				ParentObject = value;
			}
		}
		
		public override void EnableControls()
		{
			ChartCellPane settings = ParentObject as ChartCellPane;

			PropertyList list = PropertyList;
			// The caption item is editable only once a pane is attached and AddControlItems has
			// run.
			bool enabled = ((settings != null) && Initialized);

			list.SetItemEnabled(0, enabled);
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
