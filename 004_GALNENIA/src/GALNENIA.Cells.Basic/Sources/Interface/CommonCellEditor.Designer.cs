using System.Windows.Forms;

using CydaRo.SDK.Controls;

namespace GALNENIA.Cells.Basic
{
	partial class CommonCellEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label noteLabel;
		private PSTextBox nameBox;
		private PSTextBox noteBox;
		private System.Windows.Forms.Label groupLabel;
		private PSTextBox groupBox;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.noteLabel = new System.Windows.Forms.Label();
			this.nameBox = new PSTextBox();
			this.noteBox = new PSTextBox();
			this.groupLabel = new Label();
			this.groupBox = new PSTextBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.CausesValidation = false;
			this.label2.Location = new System.Drawing.Point(7, 9);
			this.label2.Margin = new System.Windows.Forms.Padding(3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(34, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Type:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.CausesValidation = false;
			this.label3.Location = new System.Drawing.Point(77, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(0, 13);
			this.label3.TabIndex = 1;
			this.label3.UseMnemonic = false;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.CausesValidation = false;
			this.nameLabel.Location = new System.Drawing.Point(7, 34);
			this.nameLabel.Margin = new System.Windows.Forms.Padding(3);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(38, 13);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "Name:";
			// 
			// noteLabel
			// 
			this.noteLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.noteLabel.AutoSize = true;
			this.noteLabel.CausesValidation = false;
			this.noteLabel.Location = new System.Drawing.Point(7, 59);
			this.noteLabel.Name = "noteLabel";
			this.noteLabel.Size = new System.Drawing.Size(63, 13);
			this.noteLabel.TabIndex = 4;
			this.noteLabel.Text = "Description:";
			// 
			// nameBox
			// 
			this.nameBox.Location = new System.Drawing.Point(77, 31);
			this.nameBox.Name = "nameBox";
			this.nameBox.MaxLength = 64;
			this.nameBox.Size = new System.Drawing.Size(230, 20);
			this.nameBox.TabIndex = 3;
			this.nameBox.Leave += new System.EventHandler(this.nameBox_Leave);
			// 
			// noteBox
			// 
			this.noteBox.AcceptsReturn = true;
			this.noteBox.Location = new System.Drawing.Point(77, 56);
			this.noteBox.MaxLength = 2048;
			this.noteBox.Multiline = true;
			this.noteBox.Name = "noteBox";
			this.noteBox.Size = new System.Drawing.Size(230, 100);
			this.noteBox.TabIndex = 5;
			this.noteBox.Leave += new System.EventHandler(this.noteBox_Leave);
			// 
			// groupLabel
			// 
			this.groupLabel.AutoSize = true;
			this.groupLabel.CausesValidation = false;
			this.groupLabel.Location = new System.Drawing.Point(7, 164);
			this.groupLabel.Name = "groupLabel";
			this.groupLabel.Size = new System.Drawing.Size(66, 13);
			this.groupLabel.TabIndex = 6;
			this.groupLabel.Text = "Group Name:";
			this.groupLabel.Visible = false;
			// 
			// groupBox
			// 
			this.groupBox.Location = new System.Drawing.Point(77, 161);
			this.groupBox.Name = "groupBox";
			this.groupBox.MaxLength = 32;
			this.groupBox.Size = new System.Drawing.Size(148, 20);
			this.groupBox.TabIndex = 7;
			this.groupBox.Visible = false;
			this.groupBox.Leave += new System.EventHandler(this.groupBox_Leave);
			// 
			// CommonCellEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.groupLabel);
			this.Controls.Add(this.noteBox);
			this.Controls.Add(this.noteLabel);
			this.Controls.Add(this.nameBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.MinimumSize = new System.Drawing.Size(315, 190);
			this.Name = "CommonCellEditor";
			this.Size = new System.Drawing.Size(315, 190);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
