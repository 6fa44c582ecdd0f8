namespace ExcelXBRLGen
{
    partial class UCDomainSpecification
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pgDomainSpecification = new System.Windows.Forms.PropertyGrid();
            this.pgCommonConfig = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // pgDomainSpecification
            // 
            this.pgDomainSpecification.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgDomainSpecification.Location = new System.Drawing.Point(0, 0);
            this.pgDomainSpecification.Name = "pgDomainSpecification";
            this.pgDomainSpecification.Size = new System.Drawing.Size(300, 250);
            this.pgDomainSpecification.TabIndex = 0;
            // 
            // pgCommonConfig
            // 
            this.pgCommonConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgCommonConfig.Location = new System.Drawing.Point(0, 250);
            this.pgCommonConfig.Name = "pgCommonConfig";
            this.pgCommonConfig.Size = new System.Drawing.Size(300, 250);
            this.pgCommonConfig.TabIndex = 1;
            // 
            // UCDomainSpecification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pgCommonConfig);
            this.Controls.Add(this.pgDomainSpecification);
            this.Name = "UCDomainSpecification";
            this.Size = new System.Drawing.Size(300, 500);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid pgDomainSpecification;
        private System.Windows.Forms.PropertyGrid pgCommonConfig;
    }
}
