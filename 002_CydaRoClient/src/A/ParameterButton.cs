using System;
using System.ComponentModel;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;

namespace A
{
    #region public class ParameterButton : UserControl

    /// <summary>
    /// <para>
    /// Provides a user interface for selecting plugin parameters.</para>
    /// </summary>
    public class ParameterButton : UserControl
	{
		#region Private Data

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btn0;
		private Control m_parent;
		private Plugin m_plugin;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="ParameterButton"/> 
		/// class.</para>
		/// </summary>
		public ParameterButton() :
			this(null, null)
		{
		}

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="ParameterButton"/> 
		/// class.</para>
		/// </summary>
		/// <param name="parent">
		/// <para>
		/// A reference to the parent control.</para>
		/// </param>
		/// <param name="plugin">
		/// <para>
		/// A reference to the corresponding plugin.</para>
		/// </param>
		public ParameterButton(Control parent, Plugin plugin)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The click handler reads this parent as an IPluginEditParent to open and close an
			// undo step around the plugin edit.
			m_parent = parent;
			m_plugin = plugin;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// <para>
		/// Gets or sets the <see cref="Plugin"/> object that defines the
		/// set of behaviors.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Plugin"/> object.</para>
		/// </value>
		public Plugin Plugin
		{
			get
			{
				return m_plugin;
			}
			set
			{
				m_plugin = value;
			}
		}

		#endregion

		#region Private member methods

		#region Base Class Overrides

        /// <summary>
        /// <para>
        /// Clean up any resources being used.</para>
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Owned components are disposed only on an explicit Dispose, never from the finalizer
			// path.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btn0 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn0
            // 
            this.btn0.Location = new System.Drawing.Point(0, 0);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(75, 23);
            this.btn0.TabIndex = 0;
            this.btn0.Text = "Parameters...";
            this.btn0.UseVisualStyleBackColor = true;
            this.btn0.Click += new System.EventHandler(this.btn0_Click);
            // 
            // ParameterButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn0);
            this.Name = "ParameterButton";
            this.Size = new System.Drawing.Size(76, 23);
            this.ResumeLayout(false);

		}


		#endregion

		#region Button Click

		/// <summary>
		/// <para>
		/// Handles the Click events of the button.</para>
		/// </summary>
		/// <param name="oSender">
		/// <para>
		/// A reference to the object on which the event occurred.</para>
		/// </param>
		/// <param name="e">
		/// <para>
		/// The event parameters.</para>
		/// </param>
		private void btn0_Click(object oSender, System.EventArgs e)
		{
			try
			{
				IPluginEditParent iFace = m_parent as IPluginEditParent;

				// The undo step is opened before the editor runs so that any change the editor
				// makes is recorded in it.
				IUndo undo = iFace.StartPropertyUndo(m_plugin, string.Empty);
				bool bChanged = false;

				try
				{
					IPluginManager pm = PSSDK.PluginManager;
					bChanged = pm.EditPlugin(m_parent, m_plugin);
				}
				finally
				{
					// Runs even when EditPlugin throws; bChanged is then still false.
					iFace.FinishPropertyUndo(undo, bChanged, false);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including from the undo calls, is shown to the user instead of
				// escaping the click event.
				PSSDK.ShowError(ex);
			}
		}

		#endregion

		#endregion
	}
	#endregion
}
