namespace ExcelXBRLGen
{
    partial class UCPresentationTree
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCPresentationTree));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvwPresentation = new System.Windows.Forms.TreeView();
            this.ctxtTvwPresentation = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addAxisCoordinateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCoordinateValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importCoordinateValueFromSelectedCellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemIsAbstractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imgListNodes = new System.Windows.Forms.ImageList(this.components);
            this.tstrPaneMenu = new System.Windows.Forms.ToolStrip();
            this.cmdAddStatement = new System.Windows.Forms.ToolStripButton();
            this.cmdAddTableDef = new System.Windows.Forms.ToolStripButton();
            this.cmdAddRowDef = new System.Windows.Forms.ToolStripButton();
            this.cmdAddColDef = new System.Windows.Forms.ToolStripButton();
            this.cmdAddAxisDef = new System.Windows.Forms.ToolStripButton();
            this.cmdAddAxisCoordinate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReload = new System.Windows.Forms.ToolStripSplitButton();
            this.idToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesGrid = new System.Windows.Forms.PropertyGrid();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.ctxtTvwPresentation.SuspendLayout();
            this.tstrPaneMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvwPresentation);
            this.splitContainer1.Panel1.Controls.Add(this.tstrPaneMenu);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertiesGrid);
            this.splitContainer1.Size = new System.Drawing.Size(218, 575);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 0;
            // 
            // tvwPresentation
            // 
            this.tvwPresentation.AllowDrop = true;
            this.tvwPresentation.ContextMenuStrip = this.ctxtTvwPresentation;
            this.tvwPresentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwPresentation.HideSelection = false;
            this.tvwPresentation.ImageKey = "table";
            this.tvwPresentation.ImageList = this.imgListNodes;
            this.tvwPresentation.LabelEdit = true;
            this.tvwPresentation.Location = new System.Drawing.Point(0, 25);
            this.tvwPresentation.Name = "tvwPresentation";
            this.tvwPresentation.SelectedImageIndex = 0;
            this.tvwPresentation.Size = new System.Drawing.Size(218, 245);
            this.tvwPresentation.TabIndex = 0;
            this.tvwPresentation.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvwPresentation_DragDrop);
            this.tvwPresentation.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwPresentation_AfterSelect);
            this.tvwPresentation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwPresentation_MouseDown);
            this.tvwPresentation.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvwPresentation_ItemDrag);
            this.tvwPresentation.DragOver += new System.Windows.Forms.DragEventHandler(this.tvwPresentation_DragOver);
            // 
            // ctxtTvwPresentation
            // 
            this.ctxtTvwPresentation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addAxisCoordinateToolStripMenuItem,
            this.editCoordinateValuesToolStripMenuItem,
            this.importCoordinateValueFromSelectedCellToolStripMenuItem,
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem,
            this.toolStripSeparator3,
            this.itemIsAbstractToolStripMenuItem,
            this.toolStripSeparator4,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator5,
            this.collapseAllToolStripMenuItem,
            this.expandAllToolStripMenuItem});
            this.ctxtTvwPresentation.Name = "ctxtTvwPresentation";
            this.ctxtTvwPresentation.Size = new System.Drawing.Size(290, 264);
            this.ctxtTvwPresentation.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtTvwPresentation_Opening);
            // 
            // addAxisCoordinateToolStripMenuItem
            // 
            this.addAxisCoordinateToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.datapoint;
            this.addAxisCoordinateToolStripMenuItem.Name = "addAxisCoordinateToolStripMenuItem";
            this.addAxisCoordinateToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.addAxisCoordinateToolStripMenuItem.Text = "Add axis coordinate";
            this.addAxisCoordinateToolStripMenuItem.Click += new System.EventHandler(this.addAxisCoordinateToolStripMenuItem_Click);
            // 
            // editCoordinateValuesToolStripMenuItem
            // 
            this.editCoordinateValuesToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.dimension;
            this.editCoordinateValuesToolStripMenuItem.Name = "editCoordinateValuesToolStripMenuItem";
            this.editCoordinateValuesToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.editCoordinateValuesToolStripMenuItem.Text = "Edit coordinate values";
            this.editCoordinateValuesToolStripMenuItem.Click += new System.EventHandler(this.editCoordinateValuesToolStripMenuItem_Click);
            // 
            // importCoordinateValueFromSelectedCellToolStripMenuItem
            // 
            this.importCoordinateValueFromSelectedCellToolStripMenuItem.Name = "importCoordinateValueFromSelectedCellToolStripMenuItem";
            this.importCoordinateValueFromSelectedCellToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.importCoordinateValueFromSelectedCellToolStripMenuItem.Text = "Get coordinate values from selected cells";
            this.importCoordinateValueFromSelectedCellToolStripMenuItem.Click += new System.EventHandler(this.importCoordinateValueFromSelectedCellToolStripMenuItem_Click);
            // 
            // addSelectedCellAsCoordinateReferenceToolStripMenuItem
            // 
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem.Name = "addSelectedCellAsCoordinateReferenceToolStripMenuItem";
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem.Text = "Add selected cell as coordinate reference";
            this.addSelectedCellAsCoordinateReferenceToolStripMenuItem.Click += new System.EventHandler(this.addSelectedCellAsCoordinateReferenceToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(286, 6);
            // 
            // itemIsAbstractToolStripMenuItem
            // 
            this.itemIsAbstractToolStripMenuItem.CheckOnClick = true;
            this.itemIsAbstractToolStripMenuItem.Name = "itemIsAbstractToolStripMenuItem";
            this.itemIsAbstractToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.itemIsAbstractToolStripMenuItem.Text = "Item Is Abstract";
            this.itemIsAbstractToolStripMenuItem.Click += new System.EventHandler(this.itemIsAbstractToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(286, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(286, 6);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.collapseAllToolStripMenuItem.Text = "Collapse all";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(289, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // imgListNodes
            // 
            this.imgListNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListNodes.ImageStream")));
            this.imgListNodes.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListNodes.Images.SetKeyName(0, "add");
            this.imgListNodes.Images.SetKeyName(1, "axis");
            this.imgListNodes.Images.SetKeyName(2, "delete");
            this.imgListNodes.Images.SetKeyName(3, "delete_table");
            this.imgListNodes.Images.SetKeyName(4, "delete_table_col");
            this.imgListNodes.Images.SetKeyName(5, "delete_table_row");
            this.imgListNodes.Images.SetKeyName(6, "generate");
            this.imgListNodes.Images.SetKeyName(7, "insert_table_col");
            this.imgListNodes.Images.SetKeyName(8, "insert_table_row");
            this.imgListNodes.Images.SetKeyName(9, "dimension");
            this.imgListNodes.Images.SetKeyName(10, "column");
            this.imgListNodes.Images.SetKeyName(11, "row");
            this.imgListNodes.Images.SetKeyName(12, "datapoint");
            this.imgListNodes.Images.SetKeyName(13, "save");
            this.imgListNodes.Images.SetKeyName(14, "table");
            this.imgListNodes.Images.SetKeyName(15, "dataPointDimmed");
            this.imgListNodes.Images.SetKeyName(16, "statement");
            // 
            // tstrPaneMenu
            // 
            this.tstrPaneMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdAddStatement,
            this.cmdAddTableDef,
            this.cmdAddRowDef,
            this.cmdAddColDef,
            this.cmdAddAxisDef,
            this.cmdAddAxisCoordinate,
            this.toolStripSeparator1,
            this.cmdDeleteItem,
            this.toolStripSeparator2,
            this.btnReload});
            this.tstrPaneMenu.Location = new System.Drawing.Point(0, 0);
            this.tstrPaneMenu.Name = "tstrPaneMenu";
            this.tstrPaneMenu.Size = new System.Drawing.Size(218, 25);
            this.tstrPaneMenu.TabIndex = 1;
            this.tstrPaneMenu.Text = "toolStrip1";
            // 
            // cmdAddStatement
            // 
            this.cmdAddStatement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddStatement.Image = global::ExcelXBRLGen.Properties.Resources.statement;
            this.cmdAddStatement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddStatement.Name = "cmdAddStatement";
            this.cmdAddStatement.Size = new System.Drawing.Size(23, 22);
            this.cmdAddStatement.Text = "Add Statement";
            this.cmdAddStatement.Click += new System.EventHandler(this.cmdAddStatement_Click);
            // 
            // cmdAddTableDef
            // 
            this.cmdAddTableDef.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddTableDef.Image = global::ExcelXBRLGen.Properties.Resources.table;
            this.cmdAddTableDef.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddTableDef.Name = "cmdAddTableDef";
            this.cmdAddTableDef.Size = new System.Drawing.Size(23, 22);
            this.cmdAddTableDef.Text = "Add Table Definition";
            this.cmdAddTableDef.Click += new System.EventHandler(this.cmdAddTableDef_Click);
            // 
            // cmdAddRowDef
            // 
            this.cmdAddRowDef.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddRowDef.Image = global::ExcelXBRLGen.Properties.Resources.addRow;
            this.cmdAddRowDef.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddRowDef.Name = "cmdAddRowDef";
            this.cmdAddRowDef.Size = new System.Drawing.Size(23, 22);
            this.cmdAddRowDef.Text = "Add Row Definition";
            this.cmdAddRowDef.Click += new System.EventHandler(this.cmdAddRowDef_Click);
            // 
            // cmdAddColDef
            // 
            this.cmdAddColDef.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddColDef.Image = global::ExcelXBRLGen.Properties.Resources.addCol;
            this.cmdAddColDef.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddColDef.Name = "cmdAddColDef";
            this.cmdAddColDef.Size = new System.Drawing.Size(23, 22);
            this.cmdAddColDef.Text = "Add Column Definition";
            this.cmdAddColDef.Click += new System.EventHandler(this.cmdAddColDef_Click);
            // 
            // cmdAddAxisDef
            // 
            this.cmdAddAxisDef.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddAxisDef.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddAxisDef.Image")));
            this.cmdAddAxisDef.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddAxisDef.Name = "cmdAddAxisDef";
            this.cmdAddAxisDef.Size = new System.Drawing.Size(23, 22);
            this.cmdAddAxisDef.Text = "AddAxisDefinition";
            this.cmdAddAxisDef.Click += new System.EventHandler(this.cmdAddAxisDef_Click);
            // 
            // cmdAddAxisCoordinate
            // 
            this.cmdAddAxisCoordinate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddAxisCoordinate.Image = global::ExcelXBRLGen.Properties.Resources.datapoint;
            this.cmdAddAxisCoordinate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddAxisCoordinate.Name = "cmdAddAxisCoordinate";
            this.cmdAddAxisCoordinate.Size = new System.Drawing.Size(23, 22);
            this.cmdAddAxisCoordinate.Text = "Add Axis Coordinate";
            this.cmdAddAxisCoordinate.Click += new System.EventHandler(this.cmdAddAxisCoordinate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // cmdDeleteItem
            // 
            this.cmdDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDeleteItem.Image = global::ExcelXBRLGen.Properties.Resources.delete;
            this.cmdDeleteItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDeleteItem.Name = "cmdDeleteItem";
            this.cmdDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.cmdDeleteItem.Text = "Delete current item";
            this.cmdDeleteItem.Click += new System.EventHandler(this.cmdDeleteItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnReload
            // 
            this.btnReload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReload.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.idToolStripMenuItem,
            this.nameToolStripMenuItem});
            this.btnReload.Image = global::ExcelXBRLGen.Properties.Resources.validate;
            this.btnReload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(32, 22);
            this.btnReload.Text = "Update Items Attributes";
            // 
            // idToolStripMenuItem
            // 
            this.idToolStripMenuItem.Name = "idToolStripMenuItem";
            this.idToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.idToolStripMenuItem.Text = "Update items by Id";
            this.idToolStripMenuItem.Click += new System.EventHandler(this.idToolStripMenuItem_Click);
            // 
            // nameToolStripMenuItem
            // 
            this.nameToolStripMenuItem.Name = "nameToolStripMenuItem";
            this.nameToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.nameToolStripMenuItem.Text = "Update items by Label";
            this.nameToolStripMenuItem.Click += new System.EventHandler(this.nameToolStripMenuItem_Click);
            // 
            // propertiesGrid
            // 
            this.propertiesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesGrid.Location = new System.Drawing.Point(0, 0);
            this.propertiesGrid.Name = "propertiesGrid";
            this.propertiesGrid.Size = new System.Drawing.Size(218, 301);
            this.propertiesGrid.TabIndex = 0;
            this.propertiesGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertiesGrid_PropertyValueChanged);
            // 
            // UCPresentationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCPresentationTree";
            this.Size = new System.Drawing.Size(218, 575);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ctxtTvwPresentation.ResumeLayout(false);
            this.tstrPaneMenu.ResumeLayout(false);
            this.tstrPaneMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PropertyGrid propertiesGrid;
        private System.Windows.Forms.TreeView tvwPresentation;
        private System.Windows.Forms.ToolStrip tstrPaneMenu;
        private System.Windows.Forms.ToolStripButton cmdAddTableDef;
        private System.Windows.Forms.ToolStripButton cmdAddRowDef;
        private System.Windows.Forms.ToolStripButton cmdAddColDef;
        private System.Windows.Forms.ToolStripButton cmdAddAxisDef;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ImageList imgListNodes;
        private System.Windows.Forms.ToolStripButton cmdAddStatement;
        private System.Windows.Forms.ToolStripButton cmdAddAxisCoordinate;
        private System.Windows.Forms.ContextMenuStrip ctxtTvwPresentation;
        private System.Windows.Forms.ToolStripMenuItem addAxisCoordinateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editCoordinateValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem itemIsAbstractToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSelectedCellAsCoordinateReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importCoordinateValueFromSelectedCellToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton btnReload;
        private System.Windows.Forms.ToolStripMenuItem idToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nameToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton cmdDeleteItem;
    }
}
