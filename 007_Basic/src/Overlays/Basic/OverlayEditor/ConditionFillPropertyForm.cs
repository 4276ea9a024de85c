using System;
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
    internal class ConditionFillPropertyForm : PluginPropertyListForm
    {
        const string m_sPluginName = "ShowEdge";

        System.ComponentModel.IContainer components;

        public ConditionFillPropertyForm()
        {
            InitializeComponent();
        }

        public ConditionFillPropertyForm(PluginList pluginList)
		{
			this.SuspendLayout();
			InitializeComponent();
            PropertyItem[] items = new PropertyItem[]
                { 
					new PluginPropertyItem(pluginList,0),
					 new ChartFillPropertyItem(pluginList,1),
					 new CheckboxPropertyItem(PSString.Edge,Strings.sShowEdge),
					 new ChartLinePropertyItem(pluginList,2)
				};

			this.PluginList = new FormPluginList(pluginList, this, items);

            PropertyList propList = this.PropertyList;
            propList.PluginList = this.PluginList;
            propList.AddPropertyItems(items);

            this.ResumeLayout(true);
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

        public override void EnableControls()
        {
            IConditionFillOverlay conditionFillOverlay = this.Plugin as IConditionFillOverlay;
            if (conditionFillOverlay != null)
            {                
                PropertyList propList = this.PropertyList;
                propList.SetItemEnabled(3, conditionFillOverlay.ShowEdge);
            }
        }
    }

}
