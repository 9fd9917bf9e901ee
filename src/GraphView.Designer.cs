namespace Jp.Go.Renlemex.Glyfin
{
    partial class GraphView
    {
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphView));
            this.toolStripGraphView = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPreviousSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPreviousGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBoxScanNum = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonNextGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDefault = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStripSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStripGraphView.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripGraphView
            // 
            this.toolStripGraphView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPreviousSelection,
            this.toolStripButtonPreviousGroup,
            this.toolStripTextBoxScanNum,
            this.toolStripButtonNextGroup,
            this.toolStripButtonNextSelection,
            this.toolStripButtonDefault});
            this.toolStripGraphView.Location = new System.Drawing.Point(0, 0);
            this.toolStripGraphView.Name = "toolStripGraphView";
            this.toolStripGraphView.Size = new System.Drawing.Size(934, 25);
            this.toolStripGraphView.TabIndex = 0;
            this.toolStripGraphView.Text = "toolStrip1";
            // 
            // toolStripButtonPreviousSelection
            // 
            this.toolStripButtonPreviousSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreviousSelection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreviousSelection.Image")));
            this.toolStripButtonPreviousSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreviousSelection.Name = "toolStripButtonPreviousSelection";
            this.toolStripButtonPreviousSelection.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreviousSelection.Text = "Previous in selection";
            this.toolStripButtonPreviousSelection.Click += new System.EventHandler(this.toolStripButtonPreviousSelection_Click);
            // 
            // toolStripButtonPreviousGroup
            // 
            this.toolStripButtonPreviousGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreviousGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreviousGroup.Image")));
            this.toolStripButtonPreviousGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreviousGroup.Name = "toolStripButtonPreviousGroup";
            this.toolStripButtonPreviousGroup.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreviousGroup.Text = "Previous scan group";
            this.toolStripButtonPreviousGroup.Click += new System.EventHandler(this.toolStripButtonPreviousGroup_Click);
            // 
            // toolStripTextBoxScanNum
            // 
            this.toolStripTextBoxScanNum.Enabled = false;
            this.toolStripTextBoxScanNum.Name = "toolStripTextBoxScanNum";
            this.toolStripTextBoxScanNum.Size = new System.Drawing.Size(100, 25);
            this.toolStripTextBoxScanNum.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // toolStripButtonNextGroup
            // 
            this.toolStripButtonNextGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNextGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNextGroup.Image")));
            this.toolStripButtonNextGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNextGroup.Name = "toolStripButtonNextGroup";
            this.toolStripButtonNextGroup.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNextGroup.Text = "Next scan group";
            this.toolStripButtonNextGroup.Click += new System.EventHandler(this.toolStripButtonNextGroup_Click);
            // 
            // toolStripButtonNextSelection
            // 
            this.toolStripButtonNextSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNextSelection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNextSelection.Image")));
            this.toolStripButtonNextSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNextSelection.Name = "toolStripButtonNextSelection";
            this.toolStripButtonNextSelection.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNextSelection.Text = "Next in selection";
            this.toolStripButtonNextSelection.Click += new System.EventHandler(this.toolStripButtonNextSelection_Click);
            // 
            // toolStripButtonDefault
            // 
            this.toolStripButtonDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDefault.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDefault.Image")));
            this.toolStripButtonDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDefault.Name = "toolStripButtonDefault";
            this.toolStripButtonDefault.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDefault.Text = "Default";
            this.toolStripButtonDefault.Click += new System.EventHandler(this.toolStripButtonDefault_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(934, 721);
            this.panel1.TabIndex = 1;
            // 
            // contextMenuStripSettings
            // 
            this.contextMenuStripSettings.Name = "contextMenuStripSettings";
            this.contextMenuStripSettings.Size = new System.Drawing.Size(61, 4);
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.Filter = "PNG Image(*.png)|*.png|Postscript Image(*.ps)|*.ps";
            // 
            // GraphView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 746);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripGraphView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "GraphView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "GraphView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphView_FormClosing);
            this.toolStripGraphView.ResumeLayout(false);
            this.toolStripGraphView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripGraphView;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreviousSelection;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreviousGroup;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxScanNum;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextGroup;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextSelection;
        private System.Windows.Forms.ToolStripButton toolStripButtonDefault;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSettings;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
    }
}
