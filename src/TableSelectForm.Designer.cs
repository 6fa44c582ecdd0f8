namespace ExcelXBRLGen
{
    using System;
    using System.Windows.Forms;
    using ExcelXBRLGen.BusinessModel.Presentation;

    public class TableSelectForm : Form
    {
        private System.ComponentModel.IContainer components;

        private Button ok;
        private Button cancel;
        public CheckedListBox tableList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.tableList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();

            this.ok.Location = new System.Drawing.Point(104, 217);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 1;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(185, 217);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 2;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // tableList
            // 
            this.tableList.FormattingEnabled = true;
            this.tableList.Location = new System.Drawing.Point(12, 12);
            this.tableList.Name = "tableList";
            this.tableList.Size = new System.Drawing.Size(248, 199);
            this.tableList.TabIndex = 3;
            // 
            // TableSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 252);
            this.Controls.Add(this.tableList);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Name = "TableSelectForm";
            this.Text = "Select table";
            this.ResumeLayout(false);

        }
        #endregion
                
        public TableSelectForm()
        {
            InitializeComponent();

            // fill table list
            tableList.Items.Clear();
            bool exists;
            foreach (StatementTable table in DataModelManager.Instance.StatementsTable)
            {
                exists = false;
                foreach (StatementExtLinkRole st in DataModelManager.Instance.StatementsHypercube)
                {
                    if (string.Equals(st.TargetFileName, table.TargetFileName))
                    {
                        exists = true;
                    }
                }
                if (!exists)
                {
                    tableList.Items.Add(table.TargetFileName, CheckState.Unchecked);
                }
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

    }
}
