namespace ExcelXBRLGen
{
    partial class UCFormulaEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCFormulaEditor));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tvwFormulas = new System.Windows.Forms.TreeView();
            this.addFormulaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addVariableToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFormulaToolStripButton,
            this.addVariableToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(219, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tvwFormulas
            // 
            this.tvwFormulas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwFormulas.ImageIndex = 0;
            this.tvwFormulas.ImageList = this.imageList1;
            this.tvwFormulas.LabelEdit = true;
            this.tvwFormulas.Location = new System.Drawing.Point(0, 25);
            this.tvwFormulas.Name = "tvwFormulas";
            this.tvwFormulas.SelectedImageIndex = 0;
            this.tvwFormulas.Size = new System.Drawing.Size(219, 220);
            this.tvwFormulas.TabIndex = 1;
            this.tvwFormulas.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.handleAfterLabelEdit);
            // 
            // addFormulaToolStripButton
            // 
            this.addFormulaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addFormulaToolStripButton.Image = global::ExcelXBRLGen.Properties.Resources.formula;
            this.addFormulaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addFormulaToolStripButton.Name = "addFormulaToolStripButton";
            this.addFormulaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addFormulaToolStripButton.Text = "Add Formula";
            this.addFormulaToolStripButton.Click += new System.EventHandler(this.addFormulaToolStripButton_Click);
            // 
            // addVariableToolStripButton
            // 
            this.addVariableToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addVariableToolStripButton.Image = global::ExcelXBRLGen.Properties.Resources.variable;
            this.addVariableToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addVariableToolStripButton.Name = "addVariableToolStripButton";
            this.addVariableToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addVariableToolStripButton.Text = "Add Variable";
            this.addVariableToolStripButton.Click += new System.EventHandler(this.addVariableToolStripButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "formula");
            this.imageList1.Images.SetKeyName(1, "variable");
            // 
            // UCFormulaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvwFormulas);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UCFormulaEditor";
            this.Size = new System.Drawing.Size(219, 548);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton addFormulaToolStripButton;
        private System.Windows.Forms.ToolStripButton addVariableToolStripButton;
        private System.Windows.Forms.TreeView tvwFormulas;
        private System.Windows.Forms.ImageList imageList1;
    }
}
