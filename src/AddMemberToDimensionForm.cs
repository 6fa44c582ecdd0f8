/*
 * Lets the user choose which domain items become members of one dimension definition. The grid
 * shows the Items array next to an unbound check column, and prepareDataGrid ticks the rows whose
 * Id is already used by a definition with the same Text under Dimension's parent. The disabled
 * boxes below mirror the selected row. OK replaces Dimension's members with one value per ticked
 * row, and Cancel closes without changing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    public class AddMemberToDimensionForm : Form
    {
        public AddMemberToDimensionForm()
        {
            InitializeComponent();
        }

        private DomainItem[] items;
        /// <summary>
        /// Rebinding the grid raises RowsAdded and DataBindingComplete, which re-tick rows for
        /// existing members.
        /// </summary>
        public DomainItem[] Items
        {
            get { return items; }
            set
            {
                items = value;
                itemsDataGridView.DataSource = items;
            }
        }

        /// <summary>
        /// Set this before Items and before showing the form, because every bind runs
        /// prepareDataGrid, which reads Dimension.Parent.
        /// </summary>
        public DimensionDefinition Dimension;

        /// <summary>
        /// With full-row selection, SelectedRows[0] is the clicked row. An empty selection clears
        /// nothing, so the boxes keep showing the last item.
        /// </summary>
        private void itemsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (itemsDataGridView.Rows.Count > 0 && itemsDataGridView.SelectedRows.Count > 0)
            {
                var item = (DomainItem)itemsDataGridView.SelectedRows[0].DataBoundItem;
                idTextBox.Text = item.Id;
                nameTextBox.Text = item.Name;
                labelTextBox.Text = item.Label;
                dataTypeTextBox.Text = item.DataType;
                itemTypeTextBox.Text = item.ItemType.ToString();
                periodTextBox.Text = item.Period;
                commentTextBox.Text = item.Comment;
                isCommonCheckBox.Checked = item.IsCommon;
             }
        }

        /// <summary>
        /// Keyed by DomainItem.Id. It must hold every Id that can be ticked, because OK uses the
        /// indexer, which throws KeyNotFoundException for a missing key.
        /// </summary>
        public Dictionary<String, DimensionItem> dimensionItemsById = new Dictionary<String, DimensionItem>();

        /// <summary>
        /// Both arguments are ignored, so the DataBindingComplete lambda can pass null for e. This
        /// only sets ticks and never clears them. Example: if definitions sharing Dimension's Text
        /// hold Ids A and B, rows A and B get ticked.
        /// </summary>
        public void prepareDataGrid(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            List<string> selectedCodes = new List<string>();
            foreach (DimensionDefinition d in Dimension.Parent.DimensionsDefinition) {
                // Definitions are matched by Text rather than by reference, so every definition
                // with the same name contributes its Ids.
                if (d.Text.Equals(Dimension.Text))
                {
                    foreach (var value in d.DomainDefinitionValues)
                    {
                        selectedCodes.Add(value.DimensionItem.DomainItem.Id);
                    }
                }
            }
            
            foreach (DataGridViewRow r in itemsDataGridView.Rows)
            {
                var item = (DomainItem)r.DataBoundItem;
                if (item != null && selectedCodes.Contains(item.Id))
                {
                    r.Cells["Selected"].Value = true;
                }
            }
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Clearing first makes OK a full replacement: unticked items are dropped and ticked
            // ones are added in grid order.
            Dimension.DomainDefinitionValues.Clear();
            foreach (DataGridViewRow r in itemsDataGridView.Rows)
            {
                var item = (DomainItem)r.DataBoundItem;
                // Unvisited check cells are null.
                if (r.Cells["Selected"].Value != null && Convert.ToBoolean(r.Cells["Selected"].Value))
                {
                    var dimensionItem = dimensionItemsById[item.Id];
                    Dimension.DomainDefinitionValues
                        .Add(new DomainDefinitionValue{
                            DimensionItem = dimensionItem,
                            Dimension = DimensionItem.GetDimension(dimensionItem),
                            Parent = Dimension});
                }
            }
            Close();
        }

        private IContainer components;
        private DataGridView itemsDataGridView;
        private TextBox commentTextBox;
        private TextBox dataTypeTextBox;
        private TextBox idTextBox;
        private CheckBox isCommonCheckBox;
        private TextBox itemTypeTextBox;
        private TextBox labelTextBox;
        private TextBox nameTextBox;
        private TextBox periodTextBox;
        private DataGridViewCheckBoxColumn Selected;
        private DataGridViewTextBoxColumn Period;
        private DataGridViewTextBoxColumn DataType;
        private DataGridViewTextBoxColumn IsCommon;
        private DataGridViewTextBoxColumn ExtensionData;
        private DataGridViewTextBoxColumn Name;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn Label;
        private DataGridViewTextBoxColumn Comment;
        private DataGridViewTextBoxColumn ItemType;
        private DataGridViewTextBoxColumn Parent;
        private Button okButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Selected has no DataPropertyName, so its ticks live only in the cells and are lost on
        /// each rebind.
        /// </summary>
        private void InitializeComponent()
        {
            this.itemsDataGridView = new DataGridView();
            this.Selected = new DataGridViewCheckBoxColumn();
            this.Period = new DataGridViewTextBoxColumn();
            this.DataType = new DataGridViewTextBoxColumn();
            this.IsCommon = new DataGridViewTextBoxColumn();
            this.ExtensionData = new DataGridViewTextBoxColumn();
            this.Name = new DataGridViewTextBoxColumn();
            this.Id = new DataGridViewTextBoxColumn();
            this.Label = new DataGridViewTextBoxColumn();
            this.Comment = new DataGridViewTextBoxColumn();
            this.ItemType = new DataGridViewTextBoxColumn();
            this.Parent = new DataGridViewTextBoxColumn();
            this.commentTextBox = new TextBox();
            this.dataTypeTextBox = new TextBox();
            this.idTextBox = new TextBox();
            this.isCommonCheckBox = new CheckBox();
            this.itemTypeTextBox = new TextBox();
            this.labelTextBox = new TextBox();
            this.nameTextBox = new TextBox();
            this.periodTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            System.Windows.Forms.Label commentLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label dataTypeLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label idLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label isCommonLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label itemTypeLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label periodLabel = new System.Windows.Forms.Label();
            ((ISupportInitialize)this.itemsDataGridView).BeginInit();
            this.SuspendLayout();
            // 
            // commentLabel
            // 
            commentLabel.AutoSize = true;
            commentLabel.Location = new System.Drawing.Point(12, 409);
            commentLabel.Name = "commentLabel";
            commentLabel.Size = new System.Drawing.Size(54, 13);
            commentLabel.TabIndex = 50;
            commentLabel.Text = "Comment:";
            // 
            // dataTypeLabel
            // 
            dataTypeLabel.AutoSize = true;
            dataTypeLabel.Location = new System.Drawing.Point(326, 354);
            dataTypeLabel.Name = "dataTypeLabel";
            dataTypeLabel.Size = new System.Drawing.Size(60, 13);
            dataTypeLabel.TabIndex = 44;
            dataTypeLabel.Text = "Data Type:";
            // 
            // idLabel
            // 
            idLabel.AutoSize = true;
            idLabel.Location = new System.Drawing.Point(11, 302);
            idLabel.Name = "idLabel";
            idLabel.Size = new System.Drawing.Size(19, 13);
            idLabel.TabIndex = 36;
            idLabel.Text = "Id:";
            // 
            // isCommonLabel
            // 
            isCommonLabel.AutoSize = true;
            isCommonLabel.Location = new System.Drawing.Point(326, 382);
            isCommonLabel.Name = "isCommonLabel";
            isCommonLabel.Size = new System.Drawing.Size(62, 13);
            isCommonLabel.TabIndex = 48;
            isCommonLabel.Text = "Is Common:";
            // 
            // itemTypeLabel
            // 
            itemTypeLabel.AutoSize = true;
            itemTypeLabel.Location = new System.Drawing.Point(11, 354);
            itemTypeLabel.Name = "itemTypeLabel";
            itemTypeLabel.Size = new System.Drawing.Size(57, 13);
            itemTypeLabel.TabIndex = 42;
            itemTypeLabel.Text = "Item Type:";
            // 
            // labelLabel
            // 
            labelLabel.AutoSize = true;
            labelLabel.Location = new System.Drawing.Point(11, 328);
            labelLabel.Name = "labelLabel";
            labelLabel.Size = new System.Drawing.Size(36, 13);
            labelLabel.TabIndex = 40;
            labelLabel.Text = "Label:";
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(326, 302);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(38, 13);
            nameLabel.TabIndex = 38;
            nameLabel.Text = "Name:";
            // 
            // periodLabel
            // 
            periodLabel.AutoSize = true;
            periodLabel.Location = new System.Drawing.Point(11, 382);
            periodLabel.Name = "periodLabel";
            periodLabel.Size = new System.Drawing.Size(40, 13);
            periodLabel.TabIndex = 46;
            periodLabel.Text = "Period:";
            // 
            // itemsDataGridView
            // 
            this.itemsDataGridView.AllowUserToAddRows = false;
            this.itemsDataGridView.AllowUserToDeleteRows = false;
            this.itemsDataGridView.AllowUserToResizeRows = false;
            this.itemsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.itemsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.Selected,
                this.Period,
                this.DataType,
                this.IsCommon,
                this.ExtensionData,
                this.Name,
                this.Id,
                this.Label,
                this.Comment,
                this.ItemType,
                this.Parent});
            this.itemsDataGridView.Location = new System.Drawing.Point(12, 12);
            this.itemsDataGridView.Name = "itemsDataGridView";
            this.itemsDataGridView.RowHeadersVisible = false;
            this.itemsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.itemsDataGridView.Size = new System.Drawing.Size(683, 270);
            this.itemsDataGridView.TabIndex = 16;
            this.itemsDataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(this.prepareDataGrid);
            // Mono binds rows, also again when the form is shown, without raising RowsAdded.
            this.itemsDataGridView.DataBindingComplete += (sender, e) => this.prepareDataGrid(sender, null);
            this.itemsDataGridView.SelectionChanged += new EventHandler(this.itemsDataGridView_SelectionChanged);
            // 
            // Selected
            // 
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.Width = 20;
            // 
            // Period
            // 
            this.Period.DataPropertyName = "Period";
            this.Period.HeaderText = "Period";
            this.Period.Name = "Period";
            this.Period.ReadOnly = true;
            this.Period.Visible = false;
            // 
            // DataType
            // 
            this.DataType.DataPropertyName = "DataType";
            this.DataType.HeaderText = "DataType";
            this.DataType.Name = "DataType";
            this.DataType.ReadOnly = true;
            this.DataType.Visible = false;
            // 
            // IsCommon
            // 
            this.IsCommon.DataPropertyName = "IsCommon";
            this.IsCommon.HeaderText = "IsCommon";
            this.IsCommon.Name = "IsCommon";
            this.IsCommon.ReadOnly = true;
            this.IsCommon.Visible = false;
            // 
            // ExtensionData
            // 
            this.ExtensionData.DataPropertyName = "ExtensionData";
            this.ExtensionData.HeaderText = "ExtensionData";
            this.ExtensionData.Name = "ExtensionData";
            this.ExtensionData.ReadOnly = true;
            this.ExtensionData.Visible = false;
            // 
            // Name
            // 
            this.Name.DataPropertyName = "Name";
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            // 
            // Id
            // 
            this.Id.DataPropertyName = "Id";
            this.Id.HeaderText = "Id";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            // 
            // Label
            // 
            this.Label.DataPropertyName = "Label";
            this.Label.HeaderText = "Label";
            this.Label.Name = "Label";
            this.Label.ReadOnly = true;
            // 
            // Comment
            // 
            this.Comment.DataPropertyName = "Comment";
            this.Comment.HeaderText = "Comment";
            this.Comment.Name = "Comment";
            this.Comment.ReadOnly = true;
            // 
            // ItemType
            // 
            this.ItemType.DataPropertyName = "ItemType";
            this.ItemType.HeaderText = "ItemType";
            this.ItemType.Name = "ItemType";
            this.ItemType.ReadOnly = true;
            // 
            // Parent
            // 
            this.Parent.DataPropertyName = "Parent";
            this.Parent.HeaderText = "Parent";
            this.Parent.Name = "Parent";
            this.Parent.ReadOnly = true;
            this.Parent.Visible = false;
            // 
            // commentTextBox
            // 
            this.commentTextBox.Enabled = false;
            this.commentTextBox.Location = new System.Drawing.Point(79, 411);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(615, 123);
            this.commentTextBox.TabIndex = 51;
            // 
            // dataTypeTextBox
            // 
            this.dataTypeTextBox.Enabled = false;
            this.dataTypeTextBox.Location = new System.Drawing.Point(428, 351);
            this.dataTypeTextBox.Name = "dataTypeTextBox";
            this.dataTypeTextBox.Size = new System.Drawing.Size(266, 20);
            this.dataTypeTextBox.TabIndex = 45;
            // 
            // idTextBox
            // 
            this.idTextBox.Enabled = false;
            this.idTextBox.Location = new System.Drawing.Point(79, 299);
            this.idTextBox.Name = "idTextBox";
            this.idTextBox.Size = new System.Drawing.Size(241, 20);
            this.idTextBox.TabIndex = 37;
            // 
            // isCommonCheckBox
            // 
            this.isCommonCheckBox.Enabled = false;
            this.isCommonCheckBox.Location = new System.Drawing.Point(428, 377);
            this.isCommonCheckBox.Name = "isCommonCheckBox";
            this.isCommonCheckBox.Size = new System.Drawing.Size(266, 24);
            this.isCommonCheckBox.TabIndex = 49;
            this.isCommonCheckBox.UseVisualStyleBackColor = true;
            // 
            // itemTypeTextBox
            // 
            this.itemTypeTextBox.Enabled = false;
            this.itemTypeTextBox.Location = new System.Drawing.Point(79, 351);
            this.itemTypeTextBox.Name = "itemTypeTextBox";
            this.itemTypeTextBox.Size = new System.Drawing.Size(241, 20);
            this.itemTypeTextBox.TabIndex = 43;
            // 
            // labelTextBox
            // 
            this.labelTextBox.Enabled = false;
            this.labelTextBox.Location = new System.Drawing.Point(79, 325);
            this.labelTextBox.Name = "labelTextBox";
            this.labelTextBox.Size = new System.Drawing.Size(615, 20);
            this.labelTextBox.TabIndex = 41;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(428, 299);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(266, 20);
            this.nameTextBox.TabIndex = 39;
            // 
            // periodTextBox
            // 
            this.periodTextBox.Enabled = false;
            this.periodTextBox.Location = new System.Drawing.Point(79, 379);
            this.periodTextBox.Name = "periodTextBox";
            this.periodTextBox.Size = new System.Drawing.Size(241, 20);
            this.periodTextBox.TabIndex = 47;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(539, 542);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 52;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(620, 542);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 53;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // AddMemberToDimensionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(715, 577);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(commentLabel);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(dataTypeLabel);
            this.Controls.Add(this.dataTypeTextBox);
            this.Controls.Add(idLabel);
            this.Controls.Add(this.idTextBox);
            this.Controls.Add(isCommonLabel);
            this.Controls.Add(this.isCommonCheckBox);
            this.Controls.Add(itemTypeLabel);
            this.Controls.Add(this.itemTypeTextBox);
            this.Controls.Add(labelLabel);
            this.Controls.Add(this.labelTextBox);
            this.Controls.Add(nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(periodLabel);
            this.Controls.Add(this.periodTextBox);
            this.Controls.Add(this.itemsDataGridView);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Text = "Add member to dimension";
            ((ISupportInitialize)this.itemsDataGridView).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
