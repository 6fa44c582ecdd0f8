namespace ExcelXBRLGen
{
    partial class frmEditDomainItems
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
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colItemType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsCommon = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmdAddItem = new System.Windows.Forms.Button();
            this.cmdRemoveItem = new System.Windows.Forms.Button();
            this.tvwDimensions = new System.Windows.Forms.TreeView();
            this.pgDimension = new System.Windows.Forms.PropertyGrid();
            this.cmdAddDimension = new System.Windows.Forms.Button();
            this.cmdAddMember = new System.Windows.Forms.Button();
            this.cmdRemoveDimension = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            System.Windows.Forms.Label itemsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label dimensionsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // itemsLabel
            // 
            itemsLabel.AutoSize = true;
            itemsLabel.Location = new System.Drawing.Point(12, 9);
            itemsLabel.Name = "itemsLabel";
            itemsLabel.Size = new System.Drawing.Size(35, 13);
            itemsLabel.TabIndex = 0;
            itemsLabel.Text = "Items:";
            // 
            // dgvItems
            // 
            this.dgvItems.AutoGenerateColumns = false;
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colName,
            this.colLabel,
            this.colItemType,
            this.colDataType,
            this.colPeriod,
            this.colIsCommon,
            this.colComment});
            this.dgvItems.DataSource = this.itemsBindingSource;
            this.dgvItems.Location = new System.Drawing.Point(12, 25);
            this.dgvItems.MultiSelect = false;
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.RowHeadersWidth = 25;
            this.dgvItems.Size = new System.Drawing.Size(836, 230);
            this.dgvItems.TabIndex = 1;
            // 
            // colId
            // 
            this.colId.DataPropertyName = "Id";
            this.colId.HeaderText = "Id";
            this.colId.Name = "colId";
            this.colId.Width = 80;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 90;
            // 
            // colLabel
            // 
            this.colLabel.DataPropertyName = "Label";
            this.colLabel.HeaderText = "Label";
            this.colLabel.Name = "colLabel";
            this.colLabel.Width = 150;
            // 
            // colItemType
            // 
            this.colItemType.DataPropertyName = "ItemType";
            this.colItemType.HeaderText = "Item type";
            this.colItemType.Name = "colItemType";
            this.colItemType.Width = 120;
            // 
            // colDataType
            // 
            this.colDataType.DataPropertyName = "DataType";
            this.colDataType.HeaderText = "Data type";
            this.colDataType.Name = "colDataType";
            this.colDataType.Width = 140;
            // 
            // colPeriod
            // 
            this.colPeriod.DataPropertyName = "Period";
            this.colPeriod.HeaderText = "Period";
            this.colPeriod.Name = "colPeriod";
            this.colPeriod.Width = 70;
            // 
            // colIsCommon
            // 
            this.colIsCommon.DataPropertyName = "IsCommon";
            this.colIsCommon.HeaderText = "Common";
            this.colIsCommon.Name = "colIsCommon";
            this.colIsCommon.Width = 55;
            // 
            // colComment
            // 
            this.colComment.DataPropertyName = "Comment";
            this.colComment.HeaderText = "Comment";
            this.colComment.Name = "colComment";
            this.colComment.Width = 80;
            // 
            // cmdAddItem
            // 
            this.cmdAddItem.Location = new System.Drawing.Point(12, 261);
            this.cmdAddItem.Name = "cmdAddItem";
            this.cmdAddItem.Size = new System.Drawing.Size(100, 23);
            this.cmdAddItem.TabIndex = 2;
            this.cmdAddItem.Text = "Add item";
            this.cmdAddItem.UseVisualStyleBackColor = true;
            this.cmdAddItem.Click += new System.EventHandler(this.cmdAddItem_Click);
            // 
            // cmdRemoveItem
            // 
            this.cmdRemoveItem.Location = new System.Drawing.Point(118, 261);
            this.cmdRemoveItem.Name = "cmdRemoveItem";
            this.cmdRemoveItem.Size = new System.Drawing.Size(100, 23);
            this.cmdRemoveItem.TabIndex = 3;
            this.cmdRemoveItem.Text = "Remove item";
            this.cmdRemoveItem.UseVisualStyleBackColor = true;
            this.cmdRemoveItem.Click += new System.EventHandler(this.cmdRemoveItem_Click);
            // 
            // dimensionsLabel
            // 
            dimensionsLabel.AutoSize = true;
            dimensionsLabel.Location = new System.Drawing.Point(12, 295);
            dimensionsLabel.Name = "dimensionsLabel";
            dimensionsLabel.Size = new System.Drawing.Size(64, 13);
            dimensionsLabel.TabIndex = 4;
            dimensionsLabel.Text = "Dimensions:";
            // 
            // tvwDimensions
            // 
            this.tvwDimensions.HideSelection = false;
            this.tvwDimensions.Location = new System.Drawing.Point(12, 311);
            this.tvwDimensions.Name = "tvwDimensions";
            this.tvwDimensions.Size = new System.Drawing.Size(400, 260);
            this.tvwDimensions.TabIndex = 5;
            this.tvwDimensions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwDimensions_AfterSelect);
            // 
            // pgDimension
            // 
            this.pgDimension.Location = new System.Drawing.Point(418, 311);
            this.pgDimension.Name = "pgDimension";
            this.pgDimension.Size = new System.Drawing.Size(430, 260);
            this.pgDimension.TabIndex = 6;
            this.pgDimension.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgDimension_PropertyValueChanged);
            // 
            // cmdAddDimension
            // 
            this.cmdAddDimension.Location = new System.Drawing.Point(12, 577);
            this.cmdAddDimension.Name = "cmdAddDimension";
            this.cmdAddDimension.Size = new System.Drawing.Size(100, 23);
            this.cmdAddDimension.TabIndex = 7;
            this.cmdAddDimension.Text = "Add dimension";
            this.cmdAddDimension.UseVisualStyleBackColor = true;
            this.cmdAddDimension.Click += new System.EventHandler(this.cmdAddDimension_Click);
            // 
            // cmdAddMember
            // 
            this.cmdAddMember.Location = new System.Drawing.Point(118, 577);
            this.cmdAddMember.Name = "cmdAddMember";
            this.cmdAddMember.Size = new System.Drawing.Size(100, 23);
            this.cmdAddMember.TabIndex = 8;
            this.cmdAddMember.Text = "Add member";
            this.cmdAddMember.UseVisualStyleBackColor = true;
            this.cmdAddMember.Click += new System.EventHandler(this.cmdAddMember_Click);
            // 
            // cmdRemoveDimension
            // 
            this.cmdRemoveDimension.Location = new System.Drawing.Point(224, 577);
            this.cmdRemoveDimension.Name = "cmdRemoveDimension";
            this.cmdRemoveDimension.Size = new System.Drawing.Size(100, 23);
            this.cmdRemoveDimension.TabIndex = 9;
            this.cmdRemoveDimension.Text = "Remove";
            this.cmdRemoveDimension.UseVisualStyleBackColor = true;
            this.cmdRemoveDimension.Click += new System.EventHandler(this.cmdRemoveDimension_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(773, 577);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 10;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // frmEditDomainItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 612);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdRemoveDimension);
            this.Controls.Add(this.cmdAddMember);
            this.Controls.Add(this.cmdAddDimension);
            this.Controls.Add(this.pgDimension);
            this.Controls.Add(this.tvwDimensions);
            this.Controls.Add(dimensionsLabel);
            this.Controls.Add(this.cmdRemoveItem);
            this.Controls.Add(this.cmdAddItem);
            this.Controls.Add(this.dgvItems);
            this.Controls.Add(itemsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmEditDomainItems";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit domain items";
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLabel;
        private System.Windows.Forms.DataGridViewComboBoxColumn colItemType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPeriod;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsCommon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComment;
        private System.Windows.Forms.BindingSource itemsBindingSource;
        private System.Windows.Forms.Button cmdAddItem;
        private System.Windows.Forms.Button cmdRemoveItem;
        private System.Windows.Forms.TreeView tvwDimensions;
        private System.Windows.Forms.PropertyGrid pgDimension;
        private System.Windows.Forms.Button cmdAddDimension;
        private System.Windows.Forms.Button cmdAddMember;
        private System.Windows.Forms.Button cmdRemoveDimension;
        private System.Windows.Forms.Button cmdClose;
    }
}
