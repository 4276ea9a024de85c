using System.Text;
using CydaRo.SDK;
using System.ComponentModel;
using CydaRo.SDK.Controls;
using System.Xml.Serialization;
using CydaRo.Client.Objects;
using A;

namespace GALNENIA.Cells.Basic.Forms
{
	public class WorkspacePropertyForm : PropertyListForm
	{
		private const string sCellSpacingSize = "CellSpacingSize";
		private const string sEmptyBuffer = "EmptyUndoOnSave";
		private const string sExprLevels = "ExprLevels";
		private const string sLimitExpr = "LimitExprLevels";
		private const string sLimitUndo = "LimitUndoSteps";
		private const string sShowSelection = "ShowCellSelection";
		private const string sUndoSteps = "MaxUndoSteps";
		private const string sUse3D = "Use3DCellSpacing";

		private System.ComponentModel.IContainer components = null;

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public WorkspacePropertyForm()
		{
			this.SuspendLayout();

			InitializeComponent();
			
			PropertyItem[] items = new PropertyItem[] {
				new IntPropertyItem(Resources.ResourceManager.GetString(sCellSpacingSize), Resources.sCellSpacing, string.Empty, 
					0, 20),
				new CheckboxPropertyItem(Resources.ResourceManager.GetString(sShowSelection), Resources.sShowSelection),
				new CheckboxPropertyItem(Resources.ResourceManager.GetString(sUse3D), Resources.sUse3D),
				new CheckboxPropertyItem(Resources.ResourceManager.GetString(sLimitExpr), Resources.sLimitExpr),
				new IntPropertyItem(Resources.ResourceManager.GetString(sExprLevels), Resources.sExprLevels, string.Empty,
					1, 10),
				new CheckboxPropertyItem(Resources.ResourceManager.GetString(sLimitUndo), Resources.sLimitUndo),
				new IntPropertyItem(Resources.ResourceManager.GetString(sUndoSteps), Resources.sUndoSteps, string.Empty,
					0, 100),
				new CheckboxPropertyItem(Resources.ResourceManager.GetString(sEmptyBuffer), Resources.sEmptyBuffer)
			};

			this.PropertyList.AddPropertyItems(items);
			this.ResumeLayout(true);
		}
		#endregion

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WorkspaceObject Workspace
		{
			get { return this.ParentObject as WorkspaceObject; }
			set 
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				this.ParentObject = value; 
			}
		}
		#region EnableControls
		public override void EnableControls()
		{
			PropertyList list = this.PropertyList;
			WorkspaceObject ws = this.ParentObject as WorkspaceObject;
			bool bEnable = ws != null && this.Initialized;
			bool bSpacing = bEnable && ws.CellSpacingSize > 0;

			// Adapt enabled state of 3D spacing option to user defined spacing size
			list.SetItemEnabled(0, bEnable);
			list.SetItemEnabled(1, bEnable ? bSpacing : false);
			list.SetItemEnabled(2, bEnable ? bSpacing : false);
			list.SetItemEnabled(3, bEnable);
			list.SetItemEnabled(4, bEnable && ws.LimitExprLevels);
			list.SetItemEnabled(5, bEnable);
			list.SetItemEnabled(6, bEnable && ws.LimitUndoSteps);
			list.SetItemEnabled(7, bEnable);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
