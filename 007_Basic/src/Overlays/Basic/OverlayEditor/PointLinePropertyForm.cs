using System;
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
    internal class PointLinePropertyForm : PluginPropertyListForm
    {
        const string m_sPluginName = "ShowLine";
        const string StepValue = "UseStep";

        System.ComponentModel.IContainer components;

        public PointLinePropertyForm()
        {
            InitializeComponent();
        }

        public PointLinePropertyForm(PluginList pluginList)
		{
			this.SuspendLayout();
			InitializeComponent();
            PropertyItem[] items = new PropertyItem[]
                { 
					new PluginPropertyItem(pluginList,0)
					, 
					new ChartPointPropertyItem(pluginList,1)
					, 					
					new CheckboxPropertyItem(PSString.Connect,Strings.sShowLine)
					, 
					new ChartLinePropertyItem(pluginList,2)
					,
					new CheckboxPropertyItem(PSString.Step,Strings.sUseStep)
				}; 


			this.PluginList = new FormPluginList(pluginList, this, items);

            PropertyList propList = this.PropertyList;
            propList.PluginList = this.PluginList;
            propList.AddPropertyItems(items);

            this.ResumeLayout(true);
        }


        public override void EnableControls()
        {
            IPointLineOverlay pointLine = this.Plugin as IPointLineOverlay;
            if (pointLine != null)
            {
                Boolean enabled = pointLine.ShowLine;
                PropertyList propList = this.PropertyList;
                propList.SetItemEnabled(3, enabled);
                propList.SetItemEnabled(4, enabled);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }


        #endregion
    }
}
