/*
 * Options panel that shows a configuration tree on the left and, on the right, the editor control
 * of the selected tree node. Editors are first placed, hidden, in the right panel through
 * ShowOptionContainer; selecting a node then goes through DisplayUI to OptionControl, which shows
 * the new control and hides the previous one. A blank label fills the right panel while no editor
 * is current.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;

namespace CydaRo.Client
{
    public class ConfigurationContainer : UserControl
    {
        bool m_submitted = true;
        Control m_curCtrl;
        IContainer components;
        ConfigTree m_tree;
        private Label m_label0;
        private Label m_label1;
        private SplitContainer m_splitContainer;

        /// <summary> 
        /// 构造函数
        /// </summary>        
        public ConfigurationContainer()
        {
            InitializeComponent();
            // The blank label starts as the current control and is the only visible child of the
            // right panel until a node is selected.
            m_curCtrl = m_label0;
        }

        public ConfigTree EditTree { get { return m_tree; } }
        public Control DefaultUI { get { return m_label0; } }
        public Control EmptyUI { get { return m_label1; } }

        protected bool Submitted
        {
            get { return m_submitted; }
            set { m_submitted = value; }
        }

        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ConfigTreeNode node = e.Node as ConfigTreeNode;
            DisplayUI(node, false);
        }

        /// <summary>
        /// A CategoryOptionControl gets the node's category before it is shown so it displays that
        /// category's settings; node must not be null.
        /// </summary>
        public void DisplayUI(ConfigTreeNode node, bool clear)
        {
            Control ctrl = node.OptionControl;
            var etap = ctrl as CategoryOptionControl;
            if (etap != null)
            {
                var cat = node.Category;
                etap.Category = cat;
            }
            this.OptionControl = ctrl;
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds an editor to the right panel, hidden and filling it; this must happen before its
        /// node is selected, or showing it will not make it appear in the panel.
        /// </summary>
        public void ShowOptionContainer(Control child)
        {
            child.Visible = false;
            child.Dock = DockStyle.Fill;
            child.Location = new Point(0, 0);
            SplitterPanel panel = m_splitContainer.Panel2;
            panel.Controls.Add(child);
        }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Control OptionControl
        {
            get { return m_curCtrl; }
            set
            {
                Control newCtrl = value;
                // Null falls back to the blank label, so some control is always current.
                if (newCtrl == null)
                {
                    newCtrl = m_label0;
                }
                if (m_curCtrl == newCtrl)
                {
                    return;
                }

                // The new control is shown before the old one is hidden, and only the current
                // control keeps a tab stop.
                newCtrl.TabStop = true;
                newCtrl.Show();

                m_curCtrl.Hide();
                m_curCtrl.TabStop = false;
                m_curCtrl = newCtrl;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.m_splitContainer = new SplitContainer();
            this.m_tree = new ConfigTree();
            this.m_label0 = new Label();
            this.m_label1 = new Label();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.BorderStyle = BorderStyle.Fixed3D;
            this.m_splitContainer.Dock = DockStyle.Fill;
            this.m_splitContainer.Location = new Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_tree);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_label0);
            this.m_splitContainer.Panel2.Controls.Add(this.m_label1);
            this.m_splitContainer.Size = new Size(486, 288);
            this.m_splitContainer.SplitterDistance = 162;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_tree
            // 
            this.m_tree.BorderStyle = BorderStyle.None;
            this.m_tree.Dock = DockStyle.Fill;
            this.m_tree.ItemHeight = 17;
            this.m_tree.Location = new Point(0, 0);
            this.m_tree.Margin = new Padding(0);
            this.m_tree.Name = "m_tree";
            this.m_tree.Size = new Size(158, 284);
            this.m_tree.TabIndex = 0;
            this.m_tree.AfterSelect += new TreeViewEventHandler(this.m_tree_AfterSelect);
            // 
            // m_label0
            // 
            this.m_label0.Dock = DockStyle.Fill;
            this.m_label0.Location = new Point(0, 0);
            this.m_label0.Margin = new Padding(0);
            this.m_label0.Name = "m_label0";
            this.m_label0.Size = new Size(316, 284);
            this.m_label0.TabIndex = 0;
            this.m_label0.Text = "";
            this.m_label0.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_label1
            // 
            this.m_label1.Dock = DockStyle.Fill;
            this.m_label1.Location = new Point(0, 0);
            this.m_label1.Margin = new Padding(0);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new Size(316, 284);
            this.m_label1.TabIndex = 0;
            this.m_label1.TabStop = false;
            this.m_label1.Text = "请选择特性配置项";
            this.m_label1.TextAlign = ContentAlignment.MiddleCenter;
            this.m_label1.Visible = false;
            // 
            // ConfigUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "ConfigUserControl";
            this.Size = new Size(486, 288);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
