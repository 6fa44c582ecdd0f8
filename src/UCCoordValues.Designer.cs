namespace ExcelXBRLGen
{
    partial class UCCoordValues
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
            this.rtbCoordValues = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbCoordValues
            // 
            this.rtbCoordValues.BackColor = System.Drawing.SystemColors.Window;
            this.rtbCoordValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbCoordValues.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbCoordValues.Location = new System.Drawing.Point(0, 0);
            this.rtbCoordValues.Name = "rtbCoordValues";
            this.rtbCoordValues.ReadOnly = true;
            this.rtbCoordValues.Size = new System.Drawing.Size(193, 234);
            this.rtbCoordValues.TabIndex = 0;
            this.rtbCoordValues.Text = "";
            // 
            // UCCoordValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbCoordValues);
            this.Name = "UCCoordValues";
            this.Size = new System.Drawing.Size(193, 234);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbCoordValues;
        private System.Windows.Forms.RichTextBox formattingRtb = new System.Windows.Forms.RichTextBox();
    }
}
