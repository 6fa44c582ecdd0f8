namespace ExcelXBRLGen
{
    partial class UCHypercubes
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCHypercubes));
            this.tvwPresentation = new System.Windows.Forms.TreeView();
            this.ctxtTvwPresentation = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addElrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addBaseElementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addHypercubeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addBreakdownsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMemberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSelectedCellAsHCExclusionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.integrateHyperCubesInELRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imgListNodes = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tstrPaneMenu = new System.Windows.Forms.ToolStrip();
            this.cmdAddStatement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.cmdAddPrimary = new System.Windows.Forms.ToolStripButton();
            this.cmdAddDomain = new System.Windows.Forms.ToolStripButton();
            this.cmdAddNotAll = new System.Windows.Forms.ToolStripButton();
            this.cmdAddELR = new System.Windows.Forms.ToolStripButton();
            this.cmdAddMember = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesGrid = new System.Windows.Forms.PropertyGrid();
            this.btnReload = new System.Windows.Forms.ToolStripSplitButton();
            this.idToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtTvwPresentation.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tstrPaneMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwPresentation
            // 
            this.tvwPresentation.AllowDrop = true;
            this.tvwPresentation.ContextMenuStrip = this.ctxtTvwPresentation;
            this.tvwPresentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwPresentation.HideSelection = false;
            this.tvwPresentation.ImageIndex = 0;
            this.tvwPresentation.ImageList = this.imgListNodes;
            this.tvwPresentation.LabelEdit = true;
            this.tvwPresentation.Location = new System.Drawing.Point(0, 25);
            this.tvwPresentation.Name = "tvwPresentation";
            this.tvwPresentation.SelectedImageIndex = 0;
            this.tvwPresentation.Size = new System.Drawing.Size(271, 245);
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
            this.addElrToolStripMenuItem,
            this.addBaseElementsToolStripMenuItem,
            this.addHypercubeToolStripMenuItem,
            this.addBreakdownsToolStripMenuItem,
            this.addMemberToolStripMenuItem,
            this.addSelectedCellAsHCExclusionToolStripMenuItem,
            this.integrateHyperCubesInELRToolStripMenuItem,
            this.toolStripSeparator3,
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripSeparator4,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator5,
            this.collapseAllToolStripMenuItem,
            this.expandAllToolStripMenuItem});
            this.ctxtTvwPresentation.Name = "ctxtTvwPresentation";
            this.ctxtTvwPresentation.Size = new System.Drawing.Size(250, 330);
            this.ctxtTvwPresentation.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtTvwPresentation_Opening);
            // 
            // addElrToolStripMenuItem
            // 
            this.addElrToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.elr;
            this.addElrToolStripMenuItem.Name = "addElrToolStripMenuItem";
            this.addElrToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addElrToolStripMenuItem.Text = "Add Extended Link Role";
            this.addElrToolStripMenuItem.Click += new System.EventHandler(this.addPrimaryToolStripMenuItem_Click);
            // 
            // addBaseElementsToolStripMenuItem
            // 
            this.addBaseElementsToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.baseElements;
            this.addBaseElementsToolStripMenuItem.Name = "addBaseElementsToolStripMenuItem";
            this.addBaseElementsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addBaseElementsToolStripMenuItem.Text = "Add Base Elements";
            this.addBaseElementsToolStripMenuItem.Click += new System.EventHandler(this.addBaseElementsToolStripMenuItem_Click);
            // 
            // addHypercubeToolStripMenuItem
            // 
            this.addHypercubeToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.hypercube;
            this.addHypercubeToolStripMenuItem.Name = "addHypercubeToolStripMenuItem";
            this.addHypercubeToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addHypercubeToolStripMenuItem.Text = "Add Hypercube";
            this.addHypercubeToolStripMenuItem.Click += new System.EventHandler(this.addHypercubeToolStripMenuItem_Click);
            // 
            // addBreakdownsToolStripMenuItem
            // 
            this.addBreakdownsToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.breakdowns;
            this.addBreakdownsToolStripMenuItem.Name = "addBreakdownsToolStripMenuItem";
            this.addBreakdownsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addBreakdownsToolStripMenuItem.Text = "Add Breakdowns";
            this.addBreakdownsToolStripMenuItem.Click += new System.EventHandler(this.addBreakdownsToolStripMenuItem_Click);
            // 
            // addMemberToolStripMenuItem
            // 
            this.addMemberToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.dimension;
            this.addMemberToolStripMenuItem.Name = "addMemberToolStripMenuItem";
            this.addMemberToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addMemberToolStripMenuItem.Text = "Add Member";
            this.addMemberToolStripMenuItem.Click += new System.EventHandler(this.addMemberToolStripMenuItem_Click);
            // 
            // addSelectedCellAsHCExclusionToolStripMenuItem
            // 
            this.addSelectedCellAsHCExclusionToolStripMenuItem.Name = "addSelectedCellAsHCExclusionToolStripMenuItem";
            this.addSelectedCellAsHCExclusionToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addSelectedCellAsHCExclusionToolStripMenuItem.Text = "Add selected cell as HC Exclusion";
            this.addSelectedCellAsHCExclusionToolStripMenuItem.Click += new System.EventHandler(this.addSelectedCellAsHCExclusionToolStripMenuItem_Click);
            // 
            // integrateHyperCubesInELRToolStripMenuItem
            // 
            this.integrateHyperCubesInELRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.notAllToolStripMenuItem});
            this.integrateHyperCubesInELRToolStripMenuItem.Name = "integrateHyperCubesInELRToolStripMenuItem";
            this.integrateHyperCubesInELRToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.integrateHyperCubesInELRToolStripMenuItem.Text = "Integrate HyperCubes in ELR ";
            // 
            // notAllToolStripMenuItem
            // 
            this.notAllToolStripMenuItem.Name = "notAllToolStripMenuItem";
            this.notAllToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.notAllToolStripMenuItem.Text = "notAll";
            this.notAllToolStripMenuItem.Click += new System.EventHandler(this.notAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(246, 6);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.redoToolStripMenuItem.Text = "Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::ExcelXBRLGen.Properties.Resources.delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(246, 6);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.collapseAllToolStripMenuItem.Text = "Collapse all";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // imgListNodes
            // 
            this.imgListNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListNodes.ImageStream")));
            this.imgListNodes.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListNodes.Images.SetKeyName(0, "cscube.png");
            this.imgListNodes.Images.SetKeyName(1, "elr.png");
            this.imgListNodes.Images.SetKeyName(2, "base.png");
            this.imgListNodes.Images.SetKeyName(3, "hypercube.png");
            this.imgListNodes.Images.SetKeyName(4, "breakdowns.png");
            this.imgListNodes.Images.SetKeyName(5, "layers.png");
            this.imgListNodes.Images.SetKeyName(6, "notall.png");
            this.imgListNodes.Images.SetKeyName(7, "stcube.png");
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
            this.splitContainer1.Size = new System.Drawing.Size(271, 575);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 0;
            // 
            // tstrPaneMenu
            // 
            this.tstrPaneMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdAddStatement,
            this.toolStripButton1,
            this.cmdAddPrimary,
            this.cmdAddDomain,
            this.cmdAddNotAll,
            this.cmdAddELR,
            this.cmdAddMember,
            this.toolStripSeparator1,
            this.cmdDeleteItem,
            this.toolStripSeparator2,
            this.btnReload});
            this.tstrPaneMenu.Location = new System.Drawing.Point(0, 0);
            this.tstrPaneMenu.Name = "tstrPaneMenu";
            this.tstrPaneMenu.Size = new System.Drawing.Size(271, 25);
            this.tstrPaneMenu.TabIndex = 1;
            this.tstrPaneMenu.Text = "toolStrip1";
            // 
            // cmdAddStatement
            // 
            this.cmdAddStatement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddStatement.Image = global::ExcelXBRLGen.Properties.Resources.cscube;
            this.cmdAddStatement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddStatement.Name = "cmdAddStatement";
            this.cmdAddStatement.Size = new System.Drawing.Size(23, 22);
            this.cmdAddStatement.Text = "Add Complete Scope Cube";
            this.cmdAddStatement.Click += new System.EventHandler(this.cmdAddStatement_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::ExcelXBRLGen.Properties.Resources.stcube;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Add Statement Cube";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // cmdAddPrimary
            // 
            this.cmdAddPrimary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddPrimary.Image = global::ExcelXBRLGen.Properties.Resources.elr;
            this.cmdAddPrimary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddPrimary.Name = "cmdAddPrimary";
            this.cmdAddPrimary.Size = new System.Drawing.Size(23, 22);
            this.cmdAddPrimary.Text = "Add Extended Link Role";
            this.cmdAddPrimary.Click += new System.EventHandler(this.cmdAddELR_Click);
            // 
            // cmdAddDomain
            // 
            this.cmdAddDomain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddDomain.Image = global::ExcelXBRLGen.Properties.Resources.baseElements;
            this.cmdAddDomain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddDomain.Name = "cmdAddDomain";
            this.cmdAddDomain.Size = new System.Drawing.Size(23, 22);
            this.cmdAddDomain.Text = "Add Base Elements";
            this.cmdAddDomain.Click += new System.EventHandler(this.cmdAddPrimary_Click);
            // 
            // cmdAddNotAll
            // 
            this.cmdAddNotAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddNotAll.Image = global::ExcelXBRLGen.Properties.Resources.hypercube;
            this.cmdAddNotAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddNotAll.Name = "cmdAddNotAll";
            this.cmdAddNotAll.Size = new System.Drawing.Size(23, 22);
            this.cmdAddNotAll.Text = "Add Hypercube";
            this.cmdAddNotAll.Click += new System.EventHandler(this.cmdAddNotAll_Click);
            // 
            // cmdAddELR
            // 
            this.cmdAddELR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddELR.Image = global::ExcelXBRLGen.Properties.Resources.breakdowns;
            this.cmdAddELR.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddELR.Name = "cmdAddELR";
            this.cmdAddELR.Size = new System.Drawing.Size(23, 22);
            this.cmdAddELR.Text = "Add Breakdowns";
            this.cmdAddELR.Click += new System.EventHandler(this.cmdAddDomain_Click);
            // 
            // cmdAddMember
            // 
            this.cmdAddMember.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddMember.Image = global::ExcelXBRLGen.Properties.Resources.dimension;
            this.cmdAddMember.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddMember.Name = "cmdAddMember";
            this.cmdAddMember.Size = new System.Drawing.Size(23, 22);
            this.cmdAddMember.Text = "Add Member";
            this.cmdAddMember.Click += new System.EventHandler(this.cmdAddMember_Click);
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
            // propertiesGrid
            // 
            this.propertiesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesGrid.Location = new System.Drawing.Point(0, 0);
            this.propertiesGrid.Name = "propertiesGrid";
            this.propertiesGrid.Size = new System.Drawing.Size(271, 301);
            this.propertiesGrid.TabIndex = 0;
            this.propertiesGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.selectedObjectsChanged);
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
            // UCHypercubes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCHypercubes";
            this.Size = new System.Drawing.Size(271, 575);
            this.ctxtTvwPresentation.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tstrPaneMenu.ResumeLayout(false);
            this.tstrPaneMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PropertyGrid propertiesGrid;
        private System.Windows.Forms.TreeView tvwPresentation;
        private System.Windows.Forms.ToolStrip tstrPaneMenu;
        private System.Windows.Forms.ToolStripButton cmdAddStatement;
        private System.Windows.Forms.ToolStripButton cmdAddPrimary;
        private System.Windows.Forms.ToolStripButton cmdAddDomain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton cmdDeleteItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton cmdAddELR;
        private System.Windows.Forms.ContextMenuStrip ctxtTvwPresentation;
        private System.Windows.Forms.ImageList imgListNodes;
        private System.Windows.Forms.ToolStripButton cmdAddNotAll;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addElrToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem addHypercubeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addBaseElementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addBreakdownsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton cmdAddMember;
        private System.Windows.Forms.ToolStripMenuItem addMemberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSelectedCellAsHCExclusionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem integrateHyperCubesInELRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem notAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton btnReload;
        private System.Windows.Forms.ToolStripMenuItem idToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nameToolStripMenuItem;
    }
}
