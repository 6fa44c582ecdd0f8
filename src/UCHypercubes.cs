/*
 * Edits the list of hypercube statements kept in DataModelManager.Instance.StatementsHypercube,
 * shown as a tree whose selected node's data appears in a property grid. Toolbar buttons,
 * context-menu items, drag and drop, and copy and paste each change that model and then pass the
 * whole list to undoBuffer.addUndo; undo and redo swap the list for the one the buffer returns and
 * rebuild the tree. generateCube turns a spreadsheet table into "All" hypercubes by crossing the
 * coordinates of every axis, merging the results with optimize and giving each merged cube its own
 * ELR. addSelectedCellAsHCExclusion builds a "notAll" hypercube from the Excel active cell and
 * merges it into a matching ELR. reloadDataCubes rebinds domains, dimensions and values to
 * AvailableDomains by id or label, caching each answer and asking the user through SelectValueForm
 * when no match is found.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ExcelXBRLGen.BusinessModel;
using Point = System.Drawing.Point;

namespace ExcelXBRLGen
{
    public partial class UCHypercubes : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Win32 scroll messages that dragScroll sends to the tree view's native handle. The
        /// direction codes overlap (LINEUP and LINELEFT are both 0, LINEDOWN and LINERIGHT are both
        /// 1) because the message itself selects vertical or horizontal scrolling, and the code
        /// only picks the direction along that axis.
        /// </summary>
        private const uint WM_HSCROLL = 0x0114;
        private const uint WM_VSCROLL = 0x0115;
        private const uint SB_LINEUP = 0;
        private const uint SB_LINELEFT = 0;
        private const uint SB_LINEDOWN = 1;
        private const uint SB_LINERIGHT = 1;

        /// <summary>
        /// Set in ItemDrag to the data object of the dragged node's parent. DragDrop acts only
        /// while this is non-null, so a drop whose drag did not start in this tree's ItemDrag is
        /// ignored. It is cleared after every drop, whether the drop did anything or not.
        /// </summary>
        private object _oldParentItem;

        /// <summary>
        /// Holds the tree node chosen by Copy, not its data. Paste reads the node's Data at paste
        /// time, so edits made to the copied item after copying are included in what gets pasted. A
        /// non-null value also enables the Paste menu item.
        /// </summary>
        private object copiedObject;

        #endregion

        #region PInvoke signatures

        /// <summary>
        /// User32 SendMessage import. Only dragScroll uses it, to scroll the tree by one line while
        /// an item is dragged past an edge.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd,
                              uint wMsg, uint wParam, int lParam);
        
        #endregion

        /// <summary>
        /// InitializeComponent must run first so the controls and their event hooks exist. The undo
        /// buffer is then seeded with the statement list that DataModelManager holds at
        /// construction time. The meaning of the second argument belongs to UndoBuffer.
        /// </summary>
        public UCHypercubes()
        {
            InitializeComponent();
            undoBuffer = new UndoBuffer(DataModelManager.Instance.StatementsHypercube, 10);
        }

        /// <summary>
        /// Handler for the toolbar button "Add Complete Scope Cube". Like every editing handler
        /// here, it makes the change first and then records a snapshot of StatementsHypercube. A
        /// snapshot is therefore taken even when the action adds nothing.
        /// </summary>
        private void cmdAddStatement_Click(object sender, EventArgs e)
        {
            this.addStatement();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Designer wiring connects this handler to the toolbar button cmdAddPrimary, labelled "Add
        /// Extended Link Role". The context menu reaches the same addELR through
        /// addPrimaryToolStripMenuItem_Click.
        /// </summary>
        private void cmdAddELR_Click(object sender, EventArgs e)
        {
            addELR();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Designer wiring connects this handler to the toolbar button cmdAddDomain, labelled "Add
        /// Base Elements". It edits the base-element domain of the selected ELR.
        /// </summary>
        private void cmdAddPrimary_Click(object sender, EventArgs e)
        {
            AddPrimary();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Designer wiring connects this handler to the toolbar button cmdAddELR, labelled "Add
        /// Breakdowns". It edits the domains of the selected hypercube.
        /// </summary>
        private void cmdAddDomain_Click(object sender, EventArgs e)
        {
            this.addDomain();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }
        
        /// <summary>
        /// Deletes whatever object the property grid currently shows. The snapshot is taken after
        /// the removal, so undo returns to the state before the delete.
        /// </summary>
        private void cmdDeleteItem_Click(object sender, EventArgs e)
        {
            this.deleteItem();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Designer wiring connects this handler to the toolbar button cmdAddNotAll, labelled "Add
        /// Hypercube". addHypercube always creates a "notAll" exclusion cube with the next free
        /// number.
        /// </summary>
        private void cmdAddNotAll_Click(object sender, EventArgs e)
        {
            this.addHypercube();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Handler for the "Add Statement Cube" button. Each checked entry in the table dialog is
        /// matched against StatementTable.TargetFileName, and one cube is generated per checked
        /// entry. The snapshot is recorded even when the dialog is cancelled.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            using (TableSelectForm select = new TableSelectForm())
            {
                if (select.ShowDialog() == DialogResult.OK)
                {
                    foreach (String item in select.tableList.CheckedItems)
                    {
                        foreach (StatementTable table in DataModelManager.Instance.StatementsTable)
                        {
                            // The break stops at the first table with that file name. If two
                            // tables share a file name, only the earlier one is turned into a
                            // cube.
                            if (string.Equals(table.TargetFileName, item))
                            {
                                this.generateCube(table);
                                break;
                            }
                        }
                    }
                }
            }
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Handler for the "Add Member" toolbar button. It opens the member dialog for the selected
        /// dimension, or for the dimension that is the parent of the selected node.
        /// </summary>
        private void cmdAddMember_Click(object sender, EventArgs e)
        {
            this.addMember();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// A drag starts only for a node that carries data and has a view-model parent, so root
        /// statement nodes cannot be dragged. The drag payload is the model object itself, not the
        /// node. The parent's data is remembered in _oldParentItem, which DragDrop uses as its
        /// gate.
        /// </summary>
        private void tvwPresentation_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ExcelXBRLGen.ViewModel.TreeNode item = (ExcelXBRLGen.ViewModel.TreeNode)e.Item;
            if (item.Data != null && item.Parent is ExcelXBRLGen.ViewModel.TreeNode)
            {
                _oldParentItem = (item.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data;
                // Move and Copy are both allowed here. DragOver then chooses between them from the
                // Ctrl key, but DragDrop adds a clone in either case and removes nothing from the
                // source.
                tvwPresentation.DoDragDrop(item.Data, DragDropEffects.Move | DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Runs repeatedly while the pointer moves over the tree. It scrolls at the edges, steers
        /// the selection to the hovered node, and sets the drop effect. When no node is under the
        /// pointer, or the data has no format, e.Effect is left as it was.
        /// </summary>
        private void tvwPresentation_DragOver(object sender, DragEventArgs e)
        {
            this.dragScroll(sender, e);
            Point point = tvwPresentation.PointToClient(new Point(e.X, e.Y));
            ExcelXBRLGen.ViewModel.TreeNode item = (ExcelXBRLGen.ViewModel.TreeNode)tvwPresentation.HitTest(point).Node;
            if (item != null)
            {
                // If the pointer stays over a node, the first event selects it and a later event
                // expands it. This lets the user open branches without dropping.
                if (tvwPresentation.SelectedNode == item)
                    item.Expand();
                else
                    tvwPresentation.SelectedNode = item;

                // DoDragDrop in ItemDrag was given a plain model object, which WinForms stores
                // under a format named after that object's type. Reading formats[0] therefore
                // retrieves the dragged model object.
                string[] formats = e.Data.GetFormats();
                if (formats != null && formats.Length > 0 && e.Data.GetDataPresent(formats[0]))
                {
                    IParentTester data = e.Data.GetData(formats[0]) as IParentTester;
                    if (data != null)
                    {
                        if (data != item.Data)
                        {
                            // In DragEventArgs.KeyState, bit 8 is the Ctrl key. Holding Ctrl shows
                            // the Copy cursor; otherwise Move is shown. Dropping onto the node
                            // that holds the very same object shows None.
                            if ((e.KeyState & 8) == 8)
                                e.Effect = DragDropEffects.Copy;
                            else
                                e.Effect = DragDropEffects.Move;
                        }
                        else
                            e.Effect = DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.None;
                }     
            }
        }

        /// <summary>
        /// Each selection change, whether from a click, from DragOver steering or from code setting
        /// SelectedNode, pushes the new node's data into the property grid and the workbook
        /// selection handler.
        /// </summary>
        private void tvwPresentation_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.updateSelection();
        }

        /// <summary>
        /// Called from DragOver, which fires continuously during a drag. Each call sends at most
        /// one line-scroll per axis, so holding the pointer outside an edge keeps the tree
        /// scrolling. The check uses the live cursor position converted to tree coordinates; a
        /// negative value or one past the height or width means the pointer is beyond that edge.
        /// </summary>
        private void dragScroll(object sender, DragEventArgs e)
        {
            TreeView tvwBase = sender as TreeView;
            Point cp = tvwBase.PointToClient(Cursor.Position);

            if (cp.Y > tvwBase.Height)
                SendMessage(tvwBase.Handle, WM_VSCROLL, SB_LINEDOWN, 0);

            if (cp.Y < 0)
                SendMessage(tvwBase.Handle, WM_VSCROLL, SB_LINEUP, 0);

            if (cp.X > tvwBase.Width)
                SendMessage(tvwBase.Handle, WM_HSCROLL, SB_LINERIGHT, 0);

            if (cp.X < 0)
                SendMessage(tvwBase.Handle, WM_HSCROLL, SB_LINELEFT, 0);
        }

        /// <summary>
        /// A right click selects the node under the pointer before the context menu opens. The
        /// Opening handler and the menu actions then act on that node. Right-clicking empty space
        /// sets SelectedNode to null.
        /// </summary>
        private void tvwPresentation_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                this.tvwPresentation.SelectedNode = tvwPresentation.HitTest(e.Location).Node;
        }

        /// <summary>
        /// Applies a drop by cloning the dragged model object into the node under the pointer.
        /// Which branch runs depends on the type pair: ELR onto statement, hypercube or primary
        /// domain onto ELR, non-primary dimension onto hypercube, primary dimension onto domain,
        /// value onto dimension. Any other pair changes nothing. The source is never removed.
        /// </summary>
        private void tvwPresentation_DragDrop(object sender, DragEventArgs e)
        {
            Point point = tvwPresentation.PointToClient(new Point(e.X, e.Y));
            ExcelXBRLGen.ViewModel.TreeNode destNode = (ExcelXBRLGen.ViewModel.TreeNode)tvwPresentation.HitTest(point).Node;
            // _oldParentItem being non-null shows the drag began in this control's ItemDrag. Drags
            // from elsewhere fall through to the cleanup at the end of the method.
            if (destNode != null && _oldParentItem != null)
            {
                // Selecting the destination moves the property grid to the drop target before the
                // model changes. The later Refresh on that node then shows the added children.
                tvwPresentation.SelectedNode = destNode;
                string[] formats = e.Data.GetFormats();                
                if (formats != null && formats.Length > 0 && e.Data.GetDataPresent(formats[0]))
                {
                    IParentTester data = e.Data.GetData(formats[0]) as IParentTester;
                    ((ICloneable)data).Clone();

                    // An ELR dropped onto a statement is added as a clone to the statement's
                    // ExtLinkRoles. Duplicates are not checked, so dropping the same ELR twice
                    // adds two copies.
                    if (destNode.Data is StatementExtLinkRole && data is ELRDefinition)
                    {
                        ELRDefinition elr = (ELRDefinition)data;
                        if (elr != null)
                        {
                            (destNode.Data as StatementExtLinkRole).ExtLinkRoles.Add((ELRDefinition)elr.Clone());
                            destNode.Refresh();
                        }
                    }
                    
                    else if (destNode.Data is ELRDefinition)
                    {
                        // A hypercube dropped onto an ELR is appended as a clone. No check is made
                        // for an existing hypercube with the same name or Id.
                        if (data is HypercubeDefinition)
                        {
                            HypercubeDefinition hyp = (HypercubeDefinition)data;
                            if (hyp != null)
                            {
                                (destNode.Data as ELRDefinition).Hypercubes.Add((HypercubeDefinition)hyp.Clone());
                                destNode.Refresh();
                            }
                        }

                        else if (data is DomainDefinition &&
                                ((DomainDefinition)data).DimensionsDefinition[0].DomainDefinitionValues[0].Dimension.DomainItem.ItemType == ItemType.PrimaryItem)
                        {
                            // This branch is reached only for a domain whose first dimension's
                            // first value is a primary item, meaning base elements. The [0]
                            // indexing in the condition means the dropped domain needs at least
                            // one dimension holding at least one value.
                            DomainDefinition domain = (DomainDefinition)data;
                            if (domain != null)
                            {
                                ELRDefinition elr = (ELRDefinition)destNode.Data;
                                bool exists = false;
                                // This merges into the existing primary domain with the same text:
                                // values missing by DimensionItem are added, and unknown
                                // dimensions are cloned in. exists is reset for each dimension, so
                                // every dimension the domain lacks is cloned in.
                                foreach (DomainDefinition dom in elr.Primary)
                                {
                                    if (dom.Text.Equals(domain.Text))
                                    {
                                        foreach (DimensionDefinition dim in domain.DimensionsDefinition)
                                        {
                                            exists = false;
                                            foreach (DimensionDefinition d in dom.DimensionsDefinition)
                                            {
                                                if (dim.Id.Equals(d.Id))
                                                {
                                                    exists = true;

                                                    foreach (DomainDefinitionValue value in dim.DomainDefinitionValues)
                                                    {
                                                        // Values are compared by their DimensionItem using
                                                        // ==. Only items not already present are cloned in,
                                                        // so dropping the same domain twice adds nothing the
                                                        // second time.
                                                        if (d.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                            d.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                                    }
                                                }
                                            }
                                            if (!exists)
                                                dom.DimensionsDefinition.Add((DimensionDefinition)dim.Clone());
                                        }

                                        // A domain with the same text was found and merged into,
                                        // so exists stays true and the fallback below does not
                                        // append a second copy. When no domain text matches, or
                                        // Primary is empty, exists keeps its initial false and the
                                        // whole domain is cloned in.
                                        exists = true;
                                    }
                                }

                                if (!exists)
                                    elr.Primary.Add((DomainDefinition)domain.Clone());

                                destNode.Refresh();
                            }
                        }
                    }

                    else if (destNode.Data is HypercubeDefinition && data is DimensionDefinition &&
                             ((DimensionDefinition)data).DomainDefinitionValues[0].Dimension.DomainItem.ItemType != ItemType.PrimaryItem)
                    {
                        // A non-primary dimension dropped onto a hypercube is placed under the
                        // domain with the same Id as its Parent domain. Its values are merged into
                        // a dimension with the same Id, or the dimension is cloned in. Example:
                        // dropping X{a,b} onto a cube whose domain already holds X{a} leaves
                        // X{a,b}.
                        DimensionDefinition dimension = (DimensionDefinition)data;
                        if (dimension != null)
                        {
                            DomainDefinition parentDomain = dimension.Parent;
                            HypercubeDefinition hypercube = (HypercubeDefinition)destNode.Data;
                            bool exists1 = false;
                            foreach (DomainDefinition dom in hypercube.Domains)
                            {
                                if (dom.Id.Equals(parentDomain.Id))
                                {
                                    foreach (DimensionDefinition dim in dom.DimensionsDefinition)
                                    {
                                        if (dim.Id.Equals(dimension.Id))
                                        {
                                            foreach (DomainDefinitionValue value in dimension.DomainDefinitionValues)
                                            {
                                                if (dim.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                    dim.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                            }
                                            exists1 = true;
                                            break;
                                        }
                                    }
                                    if (!exists1)
                                        dom.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());

                                    // Only the first domain with a matching Id is used. exists1 is
                                    // forced true so the new-domain fallback below is skipped,
                                    // even when the dimension was added rather than merged.
                                    exists1 = true;
                                    break;
                                }
                            }
                            if (!exists1)
                            {
                                // The parent domain is cloned so its Id and Text carry over. Its
                                // dimension list is then emptied so that the dragged dimension's
                                // siblings are not copied along with it.
                                DomainDefinition newDomain = (DomainDefinition)parentDomain.Clone();
                                newDomain.DimensionsDefinition.Clear();
                                newDomain.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());
                                hypercube.Domains.Add(newDomain);
                            }

                            destNode.Refresh();
                        }
                    }

                    else if (destNode.Data is DomainDefinition && data is DimensionDefinition &&
                             ((DimensionDefinition)data).DomainDefinitionValues[0].Dimension.DomainItem.ItemType == ItemType.PrimaryItem)
                    {
                        // A primary-item dimension dropped onto a domain node is merged by
                        // dimension Id, or cloned in if absent. The branch checks only the types
                        // and the first value's item type, not where the target domain sits in the
                        // tree.
                        DimensionDefinition dimension = (DimensionDefinition)data;
                        if (dimension != null)
                        {
                            DomainDefinition domain = (DomainDefinition)destNode.Data;
                            if (domain != null)
                            {
                                bool exists1 = false;
                                foreach (DimensionDefinition dim in domain.DimensionsDefinition)
                                {
                                    if (dim.Id.Equals(dimension.Id))
                                    {
                                        foreach (DomainDefinitionValue value in dimension.DomainDefinitionValues)
                                        {
                                            if (dim.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                dim.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                        }
                                        exists1 = true;
                                        break;
                                    }
                                }
                                if (!exists1)
                                    domain.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());

                                destNode.Refresh();
                            }
                        }
                    }

                    else if (destNode.Data is DimensionDefinition)
                    {
                        // A value is accepted only when its own parent dimension has the same
                        // DimensionName as the target dimension. Duplicates are detected by
                        // DomainItem.Id across all existing values, and the node is refreshed only
                        // when something was actually added.
                        DimensionDefinition destDimension = (DimensionDefinition)destNode.Data;
                        if (destDimension != null && data is DomainDefinitionValue && ((DomainDefinitionValue)data).Parent.DimensionName.Equals(destDimension.DimensionName))
                        {
                            bool found = false;
                            DomainDefinitionValue value = (DomainDefinitionValue)data;
                            foreach (DomainDefinitionValue ddvalue in destDimension.DomainDefinitionValues)
                            {
                                if (value.DimensionItem.DomainItem.Id.Equals(ddvalue.DimensionItem.DomainItem.Id))
                                    found = true;
                            }

                            if (!found)
                            {
                                destDimension.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                destNode.Refresh();
                            }
                        }
                    }
                }
            }

            // The gate is cleared whatever happened. A snapshot is recorded for every drop that
            // reaches this point, including drops that changed nothing.
            _oldParentItem = null;
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Records a snapshot when undoBuffer.allowAddToUndo permits it. This overload takes plain
        /// EventArgs; the designer hooks the PropertyValueChangedEventArgs overload below to the
        /// grid.
        /// </summary>
        void selectedObjectsChanged(object sender, EventArgs e)
        {
            if (this.undoBuffer.allowAddToUndo)
                this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Bound to the grid's PropertyValueChanged event, so every edit in the grid is recorded
        /// when the buffer allows it. The grid is then redrawn so the values it shows are read
        /// again.
        /// </summary>
        void selectedObjectsChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (this.undoBuffer.allowAddToUndo)
                this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
            this.propertiesGrid.Refresh();
        }

        #region private methods

        /// <summary>
        /// Only view-model nodes carry a Data object. For those, the grid shows it and
        /// WorkbookSelectionHandler.SelectItem receives the same object. A null or plain node
        /// clears the grid, and the workbook handler is not called in that case.
        /// </summary>
        private void updateSelection()
        {
            if (this.tvwPresentation.SelectedNode is ExcelXBRLGen.ViewModel.TreeNode)
            {
                this.propertiesGrid.SelectedObject = ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode).Data;
                DataModelManager.Instance.WorkbookSelectionHandler.SelectItem(this.propertiesGrid.SelectedObject);
            }
            else
            {
                this.propertiesGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// Creates an empty statement with its own ELR list, adds it to the model, and shows it as
        /// a CSCubeNode root. The node becomes selected. Because the tree allows label editing,
        /// BeginEdit puts the new root straight into rename mode.
        /// </summary>
        private void addStatement()
        {
            StatementExtLinkRole stat = new StatementExtLinkRole()
            {
                ExtLinkRoles = new ELRDefinitionList()
            };
            DataModelManager.Instance.StatementsHypercube.Add(stat);
            TreeNode node = this.createCubeNode(stat);
            node.BeginEdit();
        }

        /// <summary>
        /// Builds a StatementNode root for an existing statement and appends it after the current
        /// roots. Selecting it raises AfterSelect, which updates the grid. Refresh fills the node's
        /// children from the statement data.
        /// </summary>
        private TreeNode createStatementNode(StatementExtLinkRole newItem)
        {
            ExcelXBRLGen.ViewModel.StatementNode rootNode = new ExcelXBRLGen.ViewModel.StatementNode();
            rootNode.StatementExtLinkRoles = newItem;
            tvwPresentation.Nodes.Add(rootNode);
            tvwPresentation.SelectedNode = rootNode;
            rootNode.Refresh();

            return rootNode;
        }

        /// <summary>
        /// Same as createStatementNode, but uses a CSCubeNode. addStatement(), undo and redo use
        /// this path, while Refresh uses the StatementNode path.
        /// </summary>
        private TreeNode createCubeNode(StatementExtLinkRole newItem)
        {
            ExcelXBRLGen.ViewModel.CSCubeNode rootNode = new ExcelXBRLGen.ViewModel.CSCubeNode();
            rootNode.StatementExtLinkRoles = newItem;
            tvwPresentation.Nodes.Add(rootNode);
            tvwPresentation.SelectedNode = rootNode;
            rootNode.Refresh();

            return rootNode;
        }

        /// <summary>
        /// Used by the Refresh override to show a statement that is already in the model, without
        /// adding it to StatementsHypercube again.
        /// </summary>
        private void addStatement(StatementExtLinkRole stat)
        {            
            createStatementNode(stat);
        }

        /// <summary>
        /// Works from the grid's selected object and the selected node together. For each model
        /// type, the object is removed from its parent's collection and the node from the tree.
        /// Removing a node moves the tree selection, and updateSelection at the end picks that up.
        /// </summary>
        private void deleteItem()
        {
            object item = this.propertiesGrid.SelectedObject;
            if (item != null)
            {
                // Statements live directly in StatementsHypercube, so they are removed from the
                // model list; the other model types are removed through their Parent's collection.
                if (item is StatementExtLinkRole)
                {
                    DataModelManager.Instance.StatementsHypercube.Remove(item as StatementExtLinkRole);
                    this.tvwPresentation.Nodes.Remove(this.tvwPresentation.SelectedNode);
                }
                if (item is ELRDefinition)
                {
                    ELRDefinition elr = item as ELRDefinition;
                    this.tvwPresentation.Nodes.Remove(this.tvwPresentation.SelectedNode);
                    elr.Parent.ExtLinkRoles.Remove(elr);
                }
                if (item is HypercubeDefinition)
                {
                    HypercubeDefinition hypercube = item as HypercubeDefinition;
                    this.tvwPresentation.Nodes.Remove(this.tvwPresentation.SelectedNode);
                    hypercube.Parent.Hypercubes.Remove(hypercube);
                }
                if (item is DimensionDefinition)
                {
                    DimensionDefinition dimension = item as DimensionDefinition;
                    dimension.Parent.DimensionsDefinition.Remove(dimension);
                    this.tvwPresentation.Nodes.Remove(this.tvwPresentation.SelectedNode);
                }
                // A value has no Parent used here. Its dimension is found through the parent tree
                // node, which must be a DimensionDefinitionNode, and the value is removed from
                // that node's DimensionDefinition.
                if (item is DomainDefinitionValue)
                {
                    TreeNode valueNode = this.tvwPresentation.SelectedNode;
                    ExcelXBRLGen.ViewModel.DimensionDefinitionNode dimNode = (this.tvwPresentation.SelectedNode.Parent as ExcelXBRLGen.ViewModel.DimensionDefinitionNode);
                    DimensionDefinition dim = dimNode.DimensionDefinition;
                    dim.DomainDefinitionValues.Remove(item as DomainDefinitionValue);
                    this.tvwPresentation.Nodes.Remove(valueNode);
                }
                else if (item is DomainDefinition)
                {
                    TreeNode node = this.tvwPresentation.SelectedNode;
                    // Only the node labelled "Base items" deletes anything in this branch: it
                    // clears the whole Primary list of the ELR above it. Other domain nodes are
                    // left in place but still reach the unregister call below.
                    if (node != null && node.Text.Equals("Base items"))
                    {
                        ExcelXBRLGen.ViewModel.ELRDefinitionNode elrNode = ((ExcelXBRLGen.ViewModel.ELRDefinitionNode)node.Parent);
                        if (elrNode != null)
                        {
                            ((ELRDefinition)elrNode.Data).Primary.Clear();
                            elrNode.Refresh();
                        }
                    }
                }
                // Runs for every non-null selected object, including domain objects that were not
                // removed. Afterwards the grid follows whatever node the tree selected after the
                // removal.
                DataModelManager.Instance.WorkbookSelectionHandler.UnregisterItem(item);
                this.updateSelection();
            }
            else
            {
                // Reached when the grid shows nothing, for example after right-clicking empty
                // space.
                MessageBox.Show("The selected item cannot be deleted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds a new ELR to the statement found by walking up from the selected node to a
        /// StatementNode. The ELR is attached before the base-element dialog opens, so it stays
        /// even if the dialog is cancelled. AddHypercubes then gives it a default "All" hypercube.
        /// </summary>
        private void addELR()
        {
            StatementExtLinkRole stat = this.getSelectedStatement();
            if (stat != null)
            {
                ELRDefinition elrDef = new ELRDefinition();
                stat.ExtLinkRoles.Add(elrDef);

                if (elrDef != null)
                {
                    // The dialog is seeded with every available domain, with the ELR's current
                    // Primary list, and with each of its current values. For a freshly created
                    // ELR, the loops below find nothing to add.
                    using (DomainDialog dialog = new DomainDialog())
                    {
                        dialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
                        dialog.SelectedDomain = elrDef.Primary;
                        foreach (DomainDefinition dom in elrDef.Primary)
                        {
                            foreach (DimensionDefinition dim in dom.DimensionsDefinition)
                            {
                                foreach (DomainDefinitionValue item in dim.DomainDefinitionValues)
                                    dialog.addSelectedValue(item);
                            }
                        }
                        dialog.BlockList();
                        // On OK, only the first selected domain is kept as the ELR's base
                        // elements. Example: if two domains come back, Primary ends with just the
                        // first one.
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            elrDef.Primary.Clear();
                            if (dialog.SelectedDomain != null && dialog.SelectedDomain.Count > 0)
                                elrDef.Primary.Add(dialog.SelectedDomain.FirstOrDefault());
                        }
                        else
                        {
                            //BreakDown list from dialog may contain items without dimensions. These items have to be removed from the returned BreakDown list.
                            DomainDefinitionList list = new DomainDefinitionList();
                            foreach (DomainDefinition dom in elrDef.Primary)
                            {
                                if (dom.DimensionsDefinition.Count > 0)
                                {
                                    list.Add(dom);
                                }
                            }
                            elrDef.Primary = list;
                        }
                    }
                    // Runs on both the OK and the Cancel path, so every ELR created here ends with
                    // at least one hypercube.
                    AddHypercubes(elrDef);
                }
                // The statement's tree node is looked up in the static dictionary on
                // StatementNode, keyed by the statement object, and refreshed so the new ELR
                // appears.
                ExcelXBRLGen.ViewModel.StatementNode.ExtLinkRoleNodesDictionary[stat].Refresh();
            }
            else
            {
                // Shown when no StatementNode lies on the path from the selected node up to the
                // root, including when nothing is selected.
                MessageBox.Show("A statement or a statement child element must be selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private StatementExtLinkRole getSelectedStatement()
        {
            return getStatement(this.tvwPresentation.SelectedNode);
        }

        /// <summary>
        /// Returns the statement bound to the nearest StatementNode at or above the given node, or
        /// null when none is found.
        /// </summary>
        private StatementExtLinkRole getStatement(TreeNode initialNode)
        {
            StatementExtLinkRole currentStatement = null;            
            ExcelXBRLGen.ViewModel.StatementNode statNode = getStatementNode(initialNode) as ExcelXBRLGen.ViewModel.StatementNode;
            if (statNode != null)
            {
                currentStatement = statNode.StatementExtLinkRoles;
            }                
            return currentStatement;
        }

        /// <summary>
        /// Walks Parent links upward and stops at the first StatementNode. Returns null when it
        /// reaches the root without finding one or when the start node is null.
        /// </summary>
        private TreeNode getStatementNode(TreeNode initialNode)
        {
            TreeNode current = initialNode;
            while (current != null && !(current is ExcelXBRLGen.ViewModel.StatementNode))
            {
                current = current.Parent;
            }
            return current;
        }
        
        /// <summary>
        /// Toolbar and menu entry point for base elements. The ELR found by AddBase is not used
        /// further.
        /// </summary>
        private void AddPrimary()
        {
            ELRDefinition item;
            this.AddBase(out item);
        }

        /// <summary>
        /// The target ELR is the grid's object when that is an ELR. Otherwise it is the data of the
        /// selected node's parent, so selecting a child of an ELR (its base items or a hypercube)
        /// also works. When neither is an ELR, nothing happens and elrDef stays null.
        /// </summary>
        private void AddBase(out ELRDefinition elrDef)
        {
            elrDef = null;
            ELRDefinition item = propertiesGrid.SelectedObject as ELRDefinition;
            if (item == null && this.tvwPresentation.SelectedNode != null && this.tvwPresentation.SelectedNode.Parent != null)
                item = ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode.Parent).Data as ELRDefinition;

            if (item != null)
            {
                using (DomainDialog dialog = new DomainDialog())
                {
                    dialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
                    dialog.SelectedDomain = item.Primary;
                    foreach (DomainDefinition dom in item.Primary)
                    {
                        foreach (DimensionDefinition dim in dom.DimensionsDefinition)
                        {
                            foreach (DomainDefinitionValue value in dim.DomainDefinitionValues)
                                dialog.addSelectedValue(value);
                        }
                    }

                    // Called after the current values are loaded and before the dialog is shown,
                    // in the same order as in addELR.
                    dialog.BlockList();
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        item.Primary.Clear();
                        if (dialog.SelectedDomain != null && dialog.SelectedDomain.Count > 0)
                            item.Primary.Add(dialog.SelectedDomain.FirstOrDefault());
                    }
                    else
                    {
                        //BreakDown list from dialog may contain items without dimensions. These items have to be removed from the returned BreakDown list.
                        DomainDefinitionList list = new DomainDefinitionList();
                        foreach (DomainDefinition dom in item.Primary)
                        {
                            if (dom.DimensionsDefinition.Count > 0)
                            {
                                list.Add(dom);
                            }
                        }
                        item.Primary = list;
                    }
                }
                // Enforces at most one base-element domain per ELR. Example: the Cancel path
                // leaves two domains that have dimensions, and only Primary[0] is kept.
                if (item.Primary.Count > 1)
                {
                    DomainDefinition dom = item.Primary[0];
                    item.Primary.Clear();
                    item.Primary.Add(dom);
                }
                elrDef = item;
            }
        }

        /// <summary>
        /// Adds a single default cube only to an ELR that has none, with Arcrole "All", name and
        /// label "Hypercube". Its Id is the statement Prefix plus "_Hypercube", so the ELR's Parent
        /// must already be set when this runs.
        /// </summary>
        private void AddHypercubes(ELRDefinition elrDef)
        {
            if (elrDef != null && elrDef.Hypercubes.Count < 1)
            {
                HypercubeDefinition hypercube = new HypercubeDefinition()
                {
                    Parent = elrDef,
                    Label = "Hypercube",
                    Name = "Hypercube",
                    Arcrole = "All",
                    Id = elrDef.Parent.Prefix + "_" + "Hypercube"
                };
                
                elrDef.Hypercubes.Add(hypercube);
            }
        }

        /// <summary>
        /// Adds a "notAll" exclusion hypercube to the selected ELR, or to the ELR that is the
        /// parent of the selected node. It is named with the first free two-digit number.
        /// </summary>
        private void addHypercube()
        {
            ELRDefinition elrDef = propertiesGrid.SelectedObject as ELRDefinition;
            if (elrDef == null && this.tvwPresentation.SelectedNode != null && this.tvwPresentation.SelectedNode.Parent != null)
                elrDef = ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode.Parent).Data as ELRDefinition;
            if (elrDef != null)
            {
                int counter = 1;
                string hypName = "Hypercube_Exc_";
                string name = hypName + counter.ToString("D2");
                bool exists = false;
                // Here exists means "the candidate name is free". The loop repeats while any
                // hypercube already has the candidate name. Example: with Hypercube_Exc_01 and
                // Hypercube_Exc_02 present, it ends at 03. Past 99, D2 gives three digits, such as
                // 100.
                while (!exists)
                {
                    exists = true;
                    foreach (HypercubeDefinition item in elrDef.Hypercubes)
                    {
                        if (item.Name.Equals(name))
                        {
                            counter++;
                            name = hypName + counter.ToString("D2");
                            exists = false;
                            break;
                        }
                    }
                }
                // The label reuses the same counter ("Hypercube Exclusion 03"), and the Id is the
                // statement Prefix, an underscore and the name.
                HypercubeDefinition hypercube = new HypercubeDefinition()
                {
                    Parent = elrDef,
                    Label = "Hypercube Exclusion " + counter.ToString("D2"),
                    Name = name,
                    Arcrole = "notAll",
                    Id = elrDef.Parent.Prefix + "_" + name
                };

                elrDef.Hypercubes.Add(hypercube);
            }
        }

        /// <summary>
        /// Edits the breakdown domains of the selected hypercube, or of the hypercube that is the
        /// parent of the selected node. On OK, the hypercube's Domains are replaced by the dialog's
        /// selection; on Cancel, they are left unchanged.
        /// </summary>
        private void addDomain()
        {            
            HypercubeDefinition hypercube = propertiesGrid.SelectedObject as HypercubeDefinition;
            if (hypercube == null && this.tvwPresentation.SelectedNode != null && this.tvwPresentation.SelectedNode.Parent != null)
                hypercube = ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode.Parent).Data as HypercubeDefinition;
            if (hypercube != null)
            {
                using (DomainDialog dialog = new DomainDialog())
                {
                    ObservableCollection<Domain> availableDomains = new ObservableCollection<Domain>();
                    foreach (DomainDefinition dom in hypercube.Domains)
                    {
                        foreach (DimensionDefinition dim in dom.DimensionsDefinition)
                        {
                            foreach (DomainDefinitionValue value in dim.DomainDefinitionValues)
                                dialog.addSelectedValue(value);
                        }
                    }
                    foreach (Domain dom in DataModelManager.Instance.AvailableDomains)
                    {
                        // Every available domain is offered except the one whose name,
                        // lower-cased, is "base items". Base elements are handled by AddBase and
                        // kept out of the breakdowns.
                        if (!("base items"==dom.Name.ToLower()))
                            availableDomains.Add(dom);
                    }
                    dialog.AvailableDomains = availableDomains;
                    // The current domains are added to the dialog's own SelectedDomain list rather
                    // than assigned, so the dialog starts with them already chosen.
                    dialog.SelectedDomain.AddRange(hypercube.Domains);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        hypercube.Domains.Clear();
                        // The objects returned by the dialog are stored directly, not cloned.
                        foreach (DomainDefinition ddef in dialog.SelectedDomain)
                        {
                            hypercube.Domains.Add(ddef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows an error when no hypercube definition was found and returns whether one was.
        /// </summary>
        private bool ensureHypercubeDefExists(HypercubeDefinition HCDef)
        {
            if (HCDef == null)
                MessageBox.Show("A hypercube definition or a Hypercube child element must be selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return HCDef != null;
        }

        private HypercubeDefinition getSelectedHypercubeDef()
        {
            return getHypercubeDef(this.tvwPresentation.SelectedNode);
        }

        /// <summary>
        /// Returns the Hypercube of the nearest HypercubeNode at or above the given node, or null
        /// when there is none.
        /// </summary>
        private HypercubeDefinition getHypercubeDef(TreeNode initialNode)
        {
            HypercubeDefinition currentHypercubeDef = null;
            ExcelXBRLGen.ViewModel.HypercubeNode HCDefNode = getHypercubeDefNode(initialNode) as ExcelXBRLGen.ViewModel.HypercubeNode;
            if (HCDefNode != null)
            {
                currentHypercubeDef = HCDefNode.Hypercube;
            }
            return currentHypercubeDef;
        }

        /// <summary>
        /// Walks Parent links upward to the first HypercubeNode, returning null at the top of the
        /// tree or for a null start node.
        /// </summary>
        private TreeNode getHypercubeDefNode(TreeNode initialNode)
        {
            TreeNode current = initialNode;
            while (current != null && !(current is ExcelXBRLGen.ViewModel.HypercubeNode))
            {
                current = current.Parent;
            }
            return current;
        }

        /// <summary>
        /// Offers as members every item, at any depth, of each available dimension whose
        /// DomainItem.Label equals the target dimension's Text. Items are deduplicated by
        /// DomainItem.Id, and the first one seen is kept. The dialog receives the items both as an
        /// array and as an Id-keyed dictionary.
        /// </summary>
        private void addMember()
        {
            DimensionDefinition parent = propertiesGrid.SelectedObject as DimensionDefinition;
            if (parent == null && this.tvwPresentation.SelectedNode != null && this.tvwPresentation.SelectedNode.Parent != null)
                parent = ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode.Parent).Data as DimensionDefinition;
            if (parent != null)
            {
                using (AddMemberToDimensionForm dialog = new AddMemberToDimensionForm())
                {
                    dialog.Dimension = parent;
                    Dictionary<string, DimensionItem> availableValues = new Dictionary<string, DimensionItem>();
                    foreach (Domain dom in DataModelManager.Instance.AvailableDomains)
                    {
                        foreach (Dimension dim in dom.Dimensions)
                        {
                            // The match is by label text, so dimensions with the same label in
                            // different domains all contribute members.
                            if (parent.Text.Equals(dim.DomainItem.Label))
                            {
                                List<DimensionItem> list = searchForMembers(dim.DimensionItems);
                                foreach (DimensionItem item in list)
                                {
                                    if (!availableValues.ContainsKey(item.DomainItem.Id))
                                    {                                    
                                        availableValues.Add(item.DomainItem.Id, item);
                                    }
                                }
                            }
                        }
                    }
                    // The array is sized to the deduplicated count and filled in the dictionary's
                    // enumeration order. The same Id-to-item map is copied into the dialog.
                    DomainItem[] items = new DomainItem[availableValues.Count];
                    int k = 0;
                    foreach (KeyValuePair<string, DimensionItem> keyPair in availableValues)
                    {
                        items[k] = keyPair.Value.DomainItem;
                        dialog.dimensionItemsById.Add(keyPair.Value.DomainItem.Id, keyPair.Value);
                        k++;
                    }
                    dialog.Items = items;
                    dialog.ShowDialog();
                }
                // Control.Refresh only repaints the tree; it does not rebuild the view-model
                // nodes.
                this.tvwPresentation.Refresh();
            }
        }

        /// <summary>
        /// Flattens a member tree depth-first in pre-order, each item followed by all of its
        /// descendants. Example: A with children B (which has child C) and D gives A, B, C, D.
        /// </summary>
        private List<DimensionItem> searchForMembers(DimensionItemList list)
        {
            List<DimensionItem> result = new List<DimensionItem>();
            foreach (DimensionItem item in list)
            {
                result.Add(item);
                foreach (DimensionItem item2 in searchForMembers(item.DimensionItems))
                {
                    result.Add(item2);
                }                
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Builds a hypercube whose domains, dimensions and values mirror the flat value list.
        /// Domains are matched by the name of the value's domain, and dimensions by the value
        /// dimension's label. The values are not cloned: each passed value is attached to a
        /// dimension and has its Parent reassigned.
        /// </summary>
        private static HypercubeDefinition createHypercubeFromValues(DomainDefinitionValueList list)
        {
            HypercubeDefinition result = new HypercubeDefinition();

            DomainDefinitionList domDefList = new DomainDefinitionList();
            DimensionDefinitionList dimDefList = new DimensionDefinitionList();

            foreach (DomainDefinitionValue value in list)
            {
                // Both lookup objects are created up front. They are used only when no existing
                // domain or dimension with the same text is found.
                DomainDefinition domDef = new DomainDefinition() { Text = value.Dimension.DomainItem.Parent.Name };
                DimensionDefinition dimDef = new DimensionDefinition() { Text = value.Dimension.DomainItem.Label };
                int positionDom = -1, positionDim = -1;

                //look for a domain
                for (int i = 0; i < domDefList.Count; i++)
                {
                    if (domDef.Text.Equals(domDefList[i].Text))
                    {
                        positionDom = i;
                        break;
                    }
                }
                // When the domain already exists, the dimension is looked up in dimDefList. That
                // list holds dimensions added by the branch below for every domain built so far.
                if (positionDom != -1)
                {
                    //look for a dimension
                    for (int i = 0; i < dimDefList.Count; i++)
                    {
                        if (dimDef.Text.Equals(dimDefList[i].Text))
                        {
                            positionDim = i;
                            break;
                        }
                    }
                    if (positionDim != -1)
                    {
                        dimDefList[positionDim].DomainDefinitionValues.Add(value);

                        // The value joined an existing dimension, so that dimension is its Parent.
                        value.Parent = dimDefList[positionDim];
                    }
                    else
                    {
                        dimDefList.Add(dimDef);
                        domDefList[positionDom].DimensionsDefinition.Add(dimDef);
                        dimDef.DomainDefinitionValues.Add(value);

                        value.Parent = dimDef;
                    }
                }
                else
                {
                    // First value of a new domain: the domain, its first dimension and the value
                    // are created together, and the domain is added to the result.
                    domDefList.Add(domDef);
                    result.Domains.Add(domDef);
                    domDef.DimensionsDefinition.Add(dimDef);
                    dimDef.DomainDefinitionValues.Add(value);

                    value.Parent = dimDef;
                }
            }
            return result;
        }

        #region Overrides

        /// <summary>
        /// Rebuilds the whole tree from the model as StatementNode roots, then repaints. Expand
        /// state is lost. reloadDataCubes calls this after rebinding.
        /// </summary>
        public override void Refresh()
        {
            this.tvwPresentation.Nodes.Clear();
            foreach (StatementExtLinkRole stat in DataModelManager.Instance.StatementsHypercube)
            {
                this.addStatement(stat);
            }
            base.Refresh();
        }

        /// <summary>
        /// Sets which menu items are enabled just before the context menu is shown, based on the
        /// object the grid currently holds.
        /// </summary>
        void ctxtTvwPresentation_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.checkContextItemsEnabled();
        }

        /// <summary>
        /// Add ELR needs a statement. Base elements, Add Hypercube and the integrate submenu need
        /// an ELR. Breakdowns need a hypercube, and Add Member needs a dimension. The exclusion
        /// item needs a statement whose TableCube flag is set, which generateCube sets. Paste only
        /// needs something copied. Copy, Delete, Collapse and Expand stay enabled.
        /// </summary>
        void checkContextItemsEnabled()
        {
            this.addElrToolStripMenuItem.Enabled = ((propertiesGrid.SelectedObject as StatementExtLinkRole) != null);
            this.addBaseElementsToolStripMenuItem.Enabled = this.integrateHyperCubesInELRToolStripMenuItem.Enabled = ((propertiesGrid.SelectedObject as ELRDefinition) != null);
            this.addHypercubeToolStripMenuItem.Enabled = (propertiesGrid.SelectedObject as ELRDefinition != null);
            this.addBreakdownsToolStripMenuItem.Enabled = ((propertiesGrid.SelectedObject as HypercubeDefinition) != null);
            this.addMemberToolStripMenuItem.Enabled = ((propertiesGrid.SelectedObject as DimensionDefinition) != null);
            if (propertiesGrid.SelectedObject is StatementExtLinkRole)
                this.addSelectedCellAsHCExclusionToolStripMenuItem.Enabled = ((StatementExtLinkRole)propertiesGrid.SelectedObject).TableCube;
            else
                this.addSelectedCellAsHCExclusionToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Enabled = (copiedObject != null);

            this.undoToolStripMenuItem.Enabled = this.undoBuffer.canUndo();
            this.redoToolStripMenuItem.Enabled = this.undoBuffer.canRedo();
        }

        /// <summary>
        /// Context-menu Delete. It has the same effect as the toolbar delete button, including the
        /// snapshot.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.deleteItem();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Bound to the "Add Extended Link Role" menu item. It calls addELR, despite the handler's
        /// name.
        /// </summary>
        private void addPrimaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addELR();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// "Update items by Id": rebinds every domain, dimension and value by its id. No undo
        /// snapshot is recorded.
        /// </summary>
        private void idToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.reloadDataCubes(true);
        }

        /// <summary>
        /// "Update items by Label": rebinds by label and name instead of by id.
        /// </summary>
        private void nameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.reloadDataCubes(false);
        }

        /// <summary>
        /// Stores the selected node itself. If nothing is selected, the stored value becomes null
        /// and Paste is disabled.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.copiedObject = this.tvwPresentation.SelectedNode;
        }

        /// <summary>
        /// Pastes the copied node's data onto the selected node, cloning into the nearest suitable
        /// container. The first three type checks are independent ifs. The domain, dimension and
        /// value cases form one else-if chain that mirrors the rules in tvwPresentation_DragDrop.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.copiedObject != null && this.tvwPresentation.SelectedNode != null)
            {
                ExcelXBRLGen.ViewModel.TreeNode node = (ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode;
                object copObj = ((ExcelXBRLGen.ViewModel.TreeNode)this.copiedObject).Data;

                // A statement is pasted as a new root, whatever node is selected. Four properties
                // are copied and each ELR is cloned.
                if (copObj is ExcelXBRLGen.BusinessModel.Presentation.StatementExtLinkRole)
                {
                    StatementExtLinkRole sourceStat = (StatementExtLinkRole)copObj;
                    if (sourceStat != null)
                    {
                        StatementExtLinkRole stat = new StatementExtLinkRole()
                        {
                            ExtensionData = sourceStat.ExtensionData,
                            Prefix = sourceStat.Prefix,
                            TargetFileName = sourceStat.TargetFileName,
                            TargetNamespace = sourceStat.TargetNamespace
                        };
                        foreach (ELRDefinition elrDef in sourceStat.ExtLinkRoles)
                        {
                            stat.ExtLinkRoles.Add(elrDef.Clone());
                        }
                        // The copy is added to the model and shown as a StatementNode at the end
                        // of the roots, but it is not selected.
                        DataModelManager.Instance.StatementsHypercube.Add(stat);
                        ExcelXBRLGen.ViewModel.StatementNode newNode = new ExcelXBRLGen.ViewModel.StatementNode()
                        {
                            StatementExtLinkRoles = stat
                        };
                        tvwPresentation.Nodes.Add(newNode);
                        newNode.Refresh();
                    }
                }

                // The ELR clone goes into a statement. If an ELR node is selected, its parent
                // statement receives it, so pasting onto a sibling ELR also works.
                if (copObj is ELRDefinition)
                {
                    if (node.Data is StatementExtLinkRole || node.Data is ELRDefinition)
                    {
                        if (node.Data is ELRDefinition)
                            node = (ExcelXBRLGen.ViewModel.TreeNode)node.Parent;
                        ELRDefinition elr = (ELRDefinition)copObj;
                        if (elr != null)
                        {
                            (node.Data as StatementExtLinkRole).ExtLinkRoles.Add((ELRDefinition)elr.Clone());
                            node.Refresh();
                        }
                    }
                }
                
                // The hypercube clone goes into an ELR. If a hypercube node is selected, its
                // parent ELR receives it.
                if (copObj is HypercubeDefinition)
                {
                    if (node.Data is ELRDefinition || node.Data is HypercubeDefinition)
                    {                        
                        if (node.Data is HypercubeDefinition)
                            node = (ExcelXBRLGen.ViewModel.TreeNode)node.Parent;
                        HypercubeDefinition hyp = (HypercubeDefinition)copObj;
                        if (hyp != null)
                        {
                            (node.Data as ELRDefinition).Hypercubes.Add((HypercubeDefinition)hyp.Clone());
                            node.Refresh();
                        }
                    }
                }

                // Because of short-circuit evaluation, the [0] indexing runs only when a domain is
                // pasted onto an ELR. The domain then needs at least one dimension with at least
                // one value.
                if (copObj is DomainDefinition && node.Data is ELRDefinition &&
                    ((DomainDefinition)copObj).DimensionsDefinition[0].DomainDefinitionValues[0].Dimension.DomainItem.ItemType == ItemType.PrimaryItem)
                    {
                        // Merges into the existing primary domain with the same text, following
                        // the same steps as the drop handler: values are added when missing by
                        // DimensionItem, absent dimensions are cloned in, and otherwise the whole
                        // domain is cloned in.
                        DomainDefinition domain = (DomainDefinition)copObj;
                        if (domain != null)
                        {
                            ELRDefinition elr = (ELRDefinition)node.Data;
                            bool exists = false;

                            foreach (DomainDefinition dom in elr.Primary)
                            {

                                if (dom.Text.Equals(domain.Text))
                                {
                                    foreach (DimensionDefinition dim in domain.DimensionsDefinition)
                                    {
                                        exists = false;
                                        foreach (DimensionDefinition d in dom.DimensionsDefinition)
                                        {
                                            if (dim.Id.Equals(d.Id))
                                            {
                                                exists = true;

                                                foreach (DomainDefinitionValue value in dim.DomainDefinitionValues)
                                                {
                                                    if (d.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                        d.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                                }
                                            }
                                        }
                                        if (!exists)
                                            dom.DimensionsDefinition.Add((DimensionDefinition)dim.Clone());
                                    }
                                    exists = true;
                                }
                            }

                            if (!exists)
                                elr.Primary.Add((DomainDefinition)domain.Clone());
                            
                            node.Refresh();
                        }
                    }

                    else if (copObj is DimensionDefinition && node.Data is HypercubeDefinition &&
                         ((DimensionDefinition)copObj).DomainDefinitionValues[0].Dimension.DomainItem.ItemType != ItemType.PrimaryItem)
                    {
                        // A non-primary dimension pasted onto a hypercube joins the domain with
                        // the same Id as its Parent domain. When no such domain exists, a clone of
                        // that domain holding only this dimension is added.
                        DimensionDefinition dimension = (DimensionDefinition)copObj;
                        if (dimension != null)
                        {
                            DomainDefinition parentDomain = dimension.Parent;
                            HypercubeDefinition hypercube = (HypercubeDefinition)node.Data;
                            bool exists = false;
                            foreach (DomainDefinition dom in hypercube.Domains)
                            {
                                if (dom.Id.Equals(parentDomain.Id))
                                {

                                    foreach (DimensionDefinition dim in dom.DimensionsDefinition)
                                    {
                                        if (dim.Id.Equals(dimension.Id))
                                        {
                                            foreach (DomainDefinitionValue value in dimension.DomainDefinitionValues)
                                            {
                                                if (dim.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                    dim.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                            }
                                            exists = true;
                                            break;
                                        }

                                    }
                                    if (!exists)
                                        dom.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());

                                    // The matched domain has been handled, so the new-domain
                                    // fallback is skipped.
                                    exists = true;
                                    break;
                                }

                            }
                            if (!exists)
                            {
                                // The clone keeps the Parent domain's Id and Text, but its
                                // dimension list is emptied so that only the pasted dimension is
                                // added.
                                DomainDefinition newDomain = (DomainDefinition)parentDomain.Clone();
                                newDomain.DimensionsDefinition.Clear();
                                newDomain.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());
                                hypercube.Domains.Add(newDomain);
                            }

                            node.Refresh();
                        }
                    }

                    else if (copObj is DimensionDefinition && node.Data is DomainDefinition &&
                             ((DimensionDefinition)copObj).DomainDefinitionValues[0].Dimension.DomainItem.ItemType == ItemType.PrimaryItem)
                    {
                        // A primary-item dimension pasted onto a domain node has its values merged
                        // into the dimension with the same Id, or is cloned in when no such
                        // dimension exists.
                        DimensionDefinition dimension = (DimensionDefinition)copObj;
                        if (dimension != null)
                        {
                            DomainDefinition domain = (DomainDefinition)node.Data;
                            if (domain != null)
                            {
                                bool exists = false;
                                foreach (DimensionDefinition dim in domain.DimensionsDefinition)
                                {
                                    if (dim.Id.Equals(dimension.Id))
                                    {
                                        foreach (DomainDefinitionValue value in dimension.DomainDefinitionValues)
                                        {
                                            if (dim.DomainDefinitionValues.Where(i => i.DimensionItem == value.DimensionItem).Count() <= 0)
                                                dim.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                        }
                                        exists = true;
                                        break;
                                    }
                                }
                                if (!exists)
                                    domain.DimensionsDefinition.Add((DimensionDefinition)dimension.Clone());

                                node.Refresh();
                            }
                        }
                    }

                    else if (node.Data is DimensionDefinition)
                    {
                        // A value is pasted only into a dimension with the same DimensionName as
                        // the value's own parent. It is skipped when a value with the same
                        // DomainItem.Id already exists.
                        DimensionDefinition destDimension = (DimensionDefinition)node.Data;
                        if (destDimension != null && copObj is DomainDefinitionValue && ((DomainDefinitionValue)copObj).Parent.DimensionName.Equals(destDimension.DimensionName))
                        {
                            bool found = false;
                            DomainDefinitionValue value = (DomainDefinitionValue)copObj;
                            foreach (DomainDefinitionValue ddvalue in destDimension.DomainDefinitionValues)
                            {
                                if (value.DimensionItem.DomainItem.Id.Equals(ddvalue.DimensionItem.DomainItem.Id))
                                    found = true;
                            }

                            if (!found)
                            {
                                destDimension.DomainDefinitionValues.Add((DomainDefinitionValue)value.Clone());
                                node.Refresh();
                            }
                        }
                    }
            }
            // Recorded for every paste, including those that matched no case.
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }        

        /// <summary>
        /// Menu item "Add Base Elements"; does the same as the toolbar base-elements button.
        /// </summary>
        private void addBaseElementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddPrimary();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Menu item "Add Breakdowns"; edits the selected hypercube's domains through addDomain.
        /// </summary>
        private void addBreakdownsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addDomain();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Menu item "Add Hypercube"; adds the next numbered "notAll" exclusion to the selected
        /// ELR.
        /// </summary>
        private void addHypercubeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addHypercube();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Menu item "Add Member"; opens the member dialog for the selected dimension.
        /// </summary>
        private void addMemberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addMember();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// Replaces the model list with the one returned by Undo and rebuilds every root as a fully
        /// expanded CSCubeNode. Other code that still holds the old list reference keeps seeing the
        /// old list.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataModelManager.Instance.StatementsHypercube = this.undoBuffer.Undo();
            this.tvwPresentation.Nodes.Clear();
            foreach (StatementExtLinkRole stat in DataModelManager.Instance.StatementsHypercube)
            {
                TreeNode node = this.createCubeNode(stat);
                node.ExpandAll();
            }
        }

        /// <summary>
        /// Mirror of undo using Redo. The tree is rebuilt in the same way, with every root fully
        /// expanded.
        /// </summary>
        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataModelManager.Instance.StatementsHypercube = this.undoBuffer.Redo();
            this.tvwPresentation.Nodes.Clear();
            foreach (StatementExtLinkRole stat in DataModelManager.Instance.StatementsHypercube)
            {
                TreeNode node = this.createCubeNode(stat);
                node.ExpandAll();
            }
        }

        /// <summary>
        /// Acts on the selected node only, not the whole tree.
        /// </summary>
        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvwPresentation.SelectedNode != null)
            {
                tvwPresentation.SelectedNode.Collapse();
            }
        }

        /// <summary>
        /// ExpandAll opens the selected node and all of its descendants.
        /// </summary>
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvwPresentation.SelectedNode != null)
            {
                tvwPresentation.SelectedNode.ExpandAll();
            }
        }

        /// <summary>
        /// Menu item shown only for table cubes. The exclusion is built from the Excel active cell.
        /// </summary>
        private void addSelectedCellAsHCExclusionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addSelectedCellAsHCExclusion();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        /// <summary>
        /// The submenu is enabled only when the grid holds an ELR, which makes the cast valid. The
        /// selected node is refreshed so that merged exclusions replace the old ones on screen.
        /// </summary>
        private void notAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.integrateNotAllHypercubes((ELRDefinition)propertiesGrid.SelectedObject);
            ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode).Refresh();
            this.undoBuffer.addUndo(DataModelManager.Instance.StatementsHypercube);
        }

        #endregion

        #region Hypercube

        /// <summary>
        /// Finds the row and column coordinates that govern the Excel active cell, adds all Z-axis
        /// values of that table, and turns the combination into a "notAll" hypercube. The cube is
        /// added to the first ELR of the selected statement whose cubes contain those values. All
        /// notAll cubes of that ELR are then re-merged through optimize.
        /// </summary>
        private void addSelectedCellAsHCExclusion()
        {
            Range selectedCell = DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveCell;
            int row = selectedCell.Row;
            int column = selectedCell.Column;
            Workbook book = DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveWorkbook;
            Worksheet sheet = (Worksheet)DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveSheet;
            AxisCoordinate lastCoordinateInRow = null;
            // Scans left along the active row, starting with the active cell itself, for the
            // nearest cell mapped to a coordinate on a Row axis. A coordinate on another axis is
            // discarded and the scan continues. Example: active cell E7, row header at B7: E7, D7
            // and C7 give nothing, so B7's coordinate is used. The scan stops after column 1.
            while (lastCoordinateInRow == null && column > 0)
            {
                lastCoordinateInRow = DataModelManager.Instance.WorkbookSelectionHandler.GetItemFromLocation(book, sheet, selectedCell.Row, column) as AxisCoordinate;
                column--;
                if (lastCoordinateInRow != null && this.getAxisDef(lastCoordinateInRow).AxisType != AxisType.Row)
                {
                    lastCoordinateInRow = null;
                }
            }
            AxisCoordinate lastCoordinateInCol = null;
            // Same scan going upward along the active column, this time looking for a coordinate
            // on a Column axis.
            while (lastCoordinateInCol == null && row > 0)
            {
                lastCoordinateInCol = DataModelManager.Instance.WorkbookSelectionHandler.GetItemFromLocation(book, sheet, row, selectedCell.Column) as AxisCoordinate;
                row--;
                if (lastCoordinateInCol != null && this.getAxisDef(lastCoordinateInCol).AxisType != AxisType.Column)
                {
                    lastCoordinateInCol = null;
                }
            }
            // When a scan found nothing, getCoordinateValues receives null and returns an empty
            // list. The cell may therefore contribute only row values or only column values.
            List<AxisCoordinateValue> colscoordValues = new List<AxisCoordinateValue>(this.getCoordinateValues(lastCoordinateInCol));
            List<AxisCoordinateValue> rowscoordValues = new List<AxisCoordinateValue>(this.getCoordinateValues(lastCoordinateInRow));
            List<AxisCoordinateValue> zAxiscoordValues = new List<AxisCoordinateValue>();
            // Z-axis values are gathered only when a row or column coordinate was found, since the
            // table is reached through that coordinate's axis. The row coordinate is used when
            // both were found.
            if (lastCoordinateInRow != null || lastCoordinateInCol != null)
            {
                AxisDefinition lastCoordinate = null;
                if (lastCoordinateInRow != null)
                {
                    lastCoordinate = this.getAxisDefinition(lastCoordinateInRow);
                }
                else
                {
                    lastCoordinate = this.getAxisDefinition(lastCoordinateInCol);
                }
                if (lastCoordinate != null)
                {
                    // Every coordinate of every Z axis in the table contributes its values, not
                    // only those of a single Z selection.
                    foreach (AxisDefinition axisDef in lastCoordinate.Parent.Axises.Where(a => a.AxisType == AxisType.Z))
                    {
                        zAxiscoordValues.AddRange(this.getValuesFromZAxis(axisDef));
                    }
                }
            }

            // Converts the coordinate values into definition values in a fixed order: rows, then
            // columns, then Z.
            DomainDefinitionValueList listOfValues = new DomainDefinitionValueList();
            foreach (AxisCoordinateValue item in rowscoordValues)
            {
                DomainDefinitionValue value = new DomainDefinitionValue()
                {
                    Dimension = item.Dimension,
                    DimensionItem = item.DimensionItem,
                    ExtensionData = item.ExtensionData
                };
                listOfValues.Add(value);
            }

            foreach (AxisCoordinateValue item in colscoordValues)
            {
                DomainDefinitionValue value = new DomainDefinitionValue()
                {
                    Dimension = item.Dimension,
                    DimensionItem = item.DimensionItem,
                    ExtensionData = item.ExtensionData
                };
                listOfValues.Add(value);
            }

            foreach (AxisCoordinateValue item in zAxiscoordValues)
            {
                DomainDefinitionValue value = new DomainDefinitionValue()
                {
                    Dimension = item.Dimension,
                    DimensionItem = item.DimensionItem,
                    ExtensionData = item.ExtensionData
                };
                listOfValues.Add(value);
            }
            
            HypercubeDefinition hc_temp = createHypercubeFromValues(listOfValues);
            hc_temp.Arcrole = "notAll";
            DomainDefinitionList defList = new DomainDefinitionList();
            int positionDom = -1;
            // Domains whose name starts with "Base" are copied into defList so that they can be
            // matched against the ELR's base elements instead of its hypercube. The index found
            // last is removed from the temporary hypercube.
            for (int i = 0; i < hc_temp.Domains.Count; i++)
            {
                if (hc_temp.Domains[i].Text.StartsWith("Base"))
                {
                    positionDom = i;
                    defList.Add(hc_temp.Domains[i]);
                }
            }
            if (positionDom != -1)
            {
                hc_temp.Domains.RemoveAt(positionDom);
            }
            
            // The grid's object is cast to a statement; the menu item is enabled only when the
            // grid holds a table-cube statement.
            ELRDefinition elr = this.findElrWithValues((StatementExtLinkRole)propertiesGrid.SelectedObject, hc_temp, defList);
            if (elr != null)
            {
                // Finds the first unused label number, starting at 01. Example: labels "Hypercube
                // Exclusion 01" and "… 03" exist, so the new cube gets 02. The name and Id use the
                // same number.
                int iterationNumber = 0;
                bool check = false;
                string currentName = "";
                while (!check)
                {
                    check = true;
                    iterationNumber++;
                    currentName = "Hypercube Exclusion " + iterationNumber.ToString("D2");
                    foreach (HypercubeDefinition oneHypercube in elr.Hypercubes)
                    {
                        if (oneHypercube.Label.Equals(currentName))
                        {
                            check = false;
                            break;
                        }
                    }
                }
                hc_temp.Label = "Hypercube Exclusion " + iterationNumber.ToString("D2");
                hc_temp.Name = "Hypercube_Exc_" + iterationNumber.ToString("D2");
                hc_temp.Id = elr.Parent.Prefix + "_" + hc_temp.Name;
                elr.Hypercubes.Add(hc_temp);

                // The notAll list includes the new cube. Comparing the count before and after
                // optimize shows whether any exclusions were merged.
                HypercubeDefinitionList notAllList = new HypercubeDefinitionList();

                foreach (HypercubeDefinition hypercube in elr.Hypercubes)
                {
                    if (hypercube.Arcrole.Equals("notAll"))
                    {
                        notAllList.Add(hypercube);
                    }
                }
                int beforeInt = notAllList.Count;

                notAllList = this.optimize(notAllList);
                int afterInt = notAllList.Count;

                // The ELR's list is rebuilt with its "All" cubes first, in their original order,
                // followed by the optimized notAll cubes. A hypercube with any other Arcrole value
                // is not carried over.
                HypercubeDefinitionList result = new HypercubeDefinitionList();
                for (int i = 0; i < elr.Hypercubes.Count; i++)
                {
                    if (elr.Hypercubes[i].Arcrole.Equals("All"))
                    {
                        result.Add(elr.Hypercubes[i]);
                    }
                }

                elr.Hypercubes = result;

                foreach (HypercubeDefinition hypercube in notAllList)
                {
                    elr.Hypercubes.Add(hypercube);
                }

                ((ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode).Refresh();

                // Equal counts mean nothing merged, so the new cube was simply added. A smaller
                // count means existing exclusions were combined with it.
                if (beforeInt == afterInt)
                {
                    MessageBox.Show("Hypercube added to ELR: " + elr.Label);
                }
                else
                {
                    MessageBox.Show("Hypercubes in ELR: " + elr.Label + " were modified");
                }
            }
            else
            {
                // No ELR's first hypercube and base elements covered the cell's values, so nothing
                // was added.
                MessageBox.Show("Set of coordinate values from chosen cell does not exist in defined HC All for DataCube  - HC has not been added");
            }
        }

        /// <summary>
        /// Re-merges an ELR's existing notAll hypercubes without adding a new one. The same rebuild
        /// is used as above: "All" cubes first, then the optimized exclusions. The message reports
        /// whether the merge reduced their number.
        /// </summary>
        private void integrateNotAllHypercubes(ELRDefinition elr)
        {
            if (elr != null)
            {
                HypercubeDefinitionList notAllList = new HypercubeDefinitionList();

                foreach (HypercubeDefinition hypercube in elr.Hypercubes)
                {
                    if (hypercube.Arcrole.Equals("notAll"))
                    {
                        notAllList.Add(hypercube);
                    }
                }
                
                int beforeInt = notAllList.Count;
                notAllList = this.optimize(notAllList);
                int afterInt = notAllList.Count;

                HypercubeDefinitionList result = new HypercubeDefinitionList();
                for (int i = 0; i < elr.Hypercubes.Count; i++)
                {
                    if (elr.Hypercubes[i].Arcrole.Equals("All"))
                    {
                        result.Add(elr.Hypercubes[i]);
                    }
                }
                
                elr.Hypercubes = result;
                
                foreach (HypercubeDefinition hypercube in notAllList)
                {
                    elr.Hypercubes.Add(hypercube);
                }

                if (beforeInt == afterInt)
                {
                    MessageBox.Show("Hypercubes cannot be integrated");
                }
                else
                {
                    MessageBox.Show("Hypercubes have been integrated");
                }
            }
        }

        /// <summary>
        /// Returns the first ELR of the statement whose first hypercube and base elements cover the
        /// given cube and primary list. chk marks a mismatch. Each ELR needs at least one
        /// hypercube, since Hypercubes[0] is read for every ELR.
        /// </summary>
        private ELRDefinition findElrWithValues(StatementExtLinkRole statementExtLinkRole, HypercubeDefinition hypercube, DomainDefinitionList primary)
        {

            foreach (ELRDefinition e in statementExtLinkRole.ExtLinkRoles)
            {
                bool chk = false, dimChk;
                HypercubeDefinition firsthypercube = e.Hypercubes[0];
                // Every domain of the candidate needs a same-text domain in the first hypercube.
                // Each of its dimensions needs a same-name dimension there that shares at least
                // one value label with it. Example: candidate Country{FR} against Country{FR,DE}
                // matches.
                foreach (DomainDefinition dom1 in hypercube.Domains)
                {
                    bool dimChk2 = false;
                    foreach (DomainDefinition dom2 in firsthypercube.Domains)
                    {
                        if (dom1.Text.Equals(dom2.Text))
                        {
                            dimChk2 = true;
                            
                            foreach (DimensionDefinition dim1 in dom1.DimensionsDefinition)
                            {
                                dimChk = false;
                                foreach (DimensionDefinition dim2 in dom2.DimensionsDefinition)
                                {
                                    if (dim1.DimensionName.Equals(dim2.DimensionName))
                                    {
                                        foreach (DomainDefinitionValue value1 in dim1.DomainDefinitionValues)
                                        {
                                            foreach (DomainDefinitionValue value2 in dim2.DomainDefinitionValues)
                                            {
                                                if (value1.DimensionItem.Label.Equals(value2.DimensionItem.Label))
                                                {
                                                    dimChk = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!dimChk)
                                {
                                    chk = true;
                                    break;
                                }
                            }
                            // Only the first domain with matching text is checked.
                            break;
                        }
                        
                    }
                    if (!dimChk2)
                    {
                        chk = true;
                        break;
                    }
                }

                // The base elements are checked more strictly than the hypercube: every value
                // label of each dimension must be present in the ELR's matching primary dimension,
                // not just one shared label.
                foreach (DomainDefinition dom1 in primary)
                {
                    bool dimChk2 = false;
                    foreach (DomainDefinition dom2 in e.Primary)
                    {
                        if (dom1.Text.Equals(dom2.Text))
                        {
                            dimChk2 = true;
                            foreach (DimensionDefinition dim1 in dom1.DimensionsDefinition)
                            {
                                dimChk = false;
                                foreach (DimensionDefinition dim2 in dom2.DimensionsDefinition)
                                {
                                    if (dim1.DimensionName.Equals(dim2.DimensionName))
                                    {
                                        dimChk = true;
                                        foreach (DomainDefinitionValue value1 in dim1.DomainDefinitionValues)
                                        {
                                            bool v = false;
                                            foreach (DomainDefinitionValue value2 in dim2.DomainDefinitionValues)
                                            {
                                                if (value1.DimensionItem.Label.Equals(value2.DimensionItem.Label))
                                                {
                                                    v = true;
                                                    break;
                                                }                                                
                                            }
                                            if (!v)
                                            {
                                                chk = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (!dimChk)
                                {
                                    chk = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!dimChk2)
                    {
                        chk = true;
                        break;
                    }
                }

                if (!chk)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Climbs from a coordinate through its parent coordinates and returns the first parent
        /// that is not an AxisCoordinate, as an AxisDefinition. Returns null for a null input, or
        /// when that parent is not an axis.
        /// </summary>
        private AxisDefinition getAxisDefinition(IAxisCoordinateParent coordinate)
        {
            AxisDefinition result = null;
            while (coordinate != null && result == null)
            {
                if (coordinate is AxisCoordinate)
                {
                    AxisCoordinate coord = coordinate as AxisCoordinate;
                    coordinate = coord.Parent;
                }
                else
                {
                    result = coordinate as AxisDefinition;
                    coordinate = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Gathers the values of every coordinate in the axis, including nested coordinates, in
        /// depth-first order.
        /// </summary>
        private List<AxisCoordinateValue> getValuesFromZAxis(AxisDefinition axisDef)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();
            foreach (AxisCoordinate coordinate in axisDef.AxisCoordinates)
            {
                result.AddRange(this.getValuesFromCoordinate(coordinate));
            }
            return result;
        }

        /// <summary>
        /// Returns the coordinate's own values followed by those of all its descendants,
        /// recursively.
        /// </summary>
        private List<AxisCoordinateValue> getValuesFromCoordinate(AxisCoordinate coord)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();
            result.AddRange(coord.AxisCoordinateValues);
            foreach (AxisCoordinate coordinate in coord.AxisCoordinates)
            {
                result.AddRange(this.getValuesFromCoordinate(coordinate));
            }
            return result;
        }

        /// <summary>
        /// Walks from a coordinate up to its axis and collects values. A value is skipped when one
        /// for the same dimension, compared by DomainItem.Name, is already collected, so the
        /// deepest coordinate wins. Example: leaf Country=FR under parent Country=Total,
        /// Sector=Bank gives FR and Bank. A null coordinate yields an empty list.
        /// </summary>
        private List<AxisCoordinateValue> getCoordinateValues(AxisCoordinate coordinate)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();
            {
                IAxisCoordinateParent temp = coordinate;
                while (temp != null)
                {
                    AxisCoordinate tempCoord = temp as AxisCoordinate;
                    if (tempCoord != null)
                    {
                        foreach (AxisCoordinateValue val in tempCoord.AxisCoordinateValues)
                        {
                            AxisCoordinateValue check = result.Where(v => this.checkEqualIgnoreAlternatives(v.Dimension, val.Dimension)).FirstOrDefault();
                            if (check == null)
                            {
                                result.Add(val);
                            }
                        }
                        temp = tempCoord.Parent;
                    }
                    else
                    {
                        temp = null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Two dimensions are equal when both are null or both have the same Name.
        /// </summary>
        private bool checkEqual(Dimension first, Dimension second)
        {
            return (first == null && second == null) || (first != null && second != null && first.Name == second.Name);
        }

        /// <summary>
        /// Compares by the dimension's DomainItem.Name instead of its own Name, so dimensions that
        /// share a domain item count as the same.
        /// </summary>
        private bool checkEqualIgnoreAlternatives(Dimension first, Dimension second)
        {
            return (first == null && second == null) || (first != null && second != null && first.DomainItem.Name == second.DomainItem.Name);
        }

        /// <summary>
        /// Walks up the parents until one is an AxisDefinition. Every parent that is not an axis is
        /// cast to AxisCoordinate, and a null start returns null.
        /// </summary>
        private AxisDefinition getAxisDef(AxisCoordinate coord)
        {
            AxisDefinition result = null;
            IAxisCoordinateParent temp = coord;
            while (result == null && temp != null)
            {
                result = temp as AxisDefinition;
                if (result == null)
                {
                    temp = ((AxisCoordinate)temp).Parent;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a table-cube statement from a StatementTable. For each table, the non-abstract
        /// coordinates of every axis are crossed into value combinations, and each combination
        /// becomes an "All" hypercube. optimize then merges the cubes from all tables, and each
        /// merged cube is placed in its own ELR, numbered sc_01, sc_02 and so on.
        /// </summary>
        private void generateCube(StatementTable table)
        {
            StatementExtLinkRole statementExtLinkRole = new StatementExtLinkRole();
            statementExtLinkRole.TargetFileName = table.TargetFileName;
            statementExtLinkRole.TargetNamespace = table.TargetNamespace;
            
            ELRDefinition elrDef = new ELRDefinition();
            // The data-cube name comes from the first table, so Tables needs at least one entry.
            // The same name is used in every ELR label.
            string dataCubeName = table.Tables[0].RoleTypeDefintion;
            List<DomainDefinitionValueList> body = new List<DomainDefinitionValueList>();
            int counter;
            for (int k = 0; k < table.Tables.Count; k++)
            {
                counter = 0;
                body = new List<DomainDefinitionValueList>();

                AxisCoordinateList[] allAxisCoordinates = new AxisCoordinateList[table.Tables[k].Axises.Count];
                for (int i = 0; i < allAxisCoordinates.Length; i++)
                {
                    allAxisCoordinates[i] = new AxisCoordinateList();
                }
                foreach (AxisDefinition axisDef in table.Tables[k].Axises)
                {
                    // searchCoordinates writes inherited values into coordinates, and here it
                    // writes into the clone's coordinates. The clone's Parent is cleared before
                    // that.
                    AxisDefinition axisDef2 = (AxisDefinition)axisDef.Clone();
                    axisDef2.Parent = null;
                    this.searchCoordinates(axisDef2.AxisCoordinates, allAxisCoordinates[counter]);
                    counter++;
                }

                // Starts the product with one value list per coordinate of the first axis.
                foreach (AxisCoordinate coordinate in allAxisCoordinates[0])
                {
                    DomainDefinitionValueList temp = new DomainDefinitionValueList();
                    foreach (AxisCoordinateValue cVal in coordinate.AxisCoordinateValues)
                    {
                        DomainDefinitionValue dVal = new DomainDefinitionValue()
                        {
                            Dimension = cVal.Dimension,
                            DimensionItem = cVal.DimensionItem,
                            ExtensionData = cVal.ExtensionData
                        };
                        temp.Add(dVal);
                    }
                    body.Add(temp);
                }

                // Crosses the lists so far with each later axis. Earlier value objects are shared
                // between the new lists, while each axis's values are created fresh. Example: rows
                // r1, r2 and columns c1, c2, c3 give six lists in the order r1c1, r2c1, r1c2,
                // r2c2, r1c3, r2c3. An axis with no non-abstract coordinate leaves the product
                // empty.
                for (int i = 1; i < allAxisCoordinates.Length; i++)
                {
                    List<DomainDefinitionValueList> temp = new List<DomainDefinitionValueList>();
                    foreach (AxisCoordinate coordinate in allAxisCoordinates[i])
                    {
                        foreach (DomainDefinitionValueList value in body)
                        {
                            DomainDefinitionValueList temp2 = new DomainDefinitionValueList();
                            foreach (DomainDefinitionValue dVal in value)
                            {
                                temp2.Add(dVal);
                            }
                            foreach (AxisCoordinateValue cVal in coordinate.AxisCoordinateValues)
                            {
                                DomainDefinitionValue dVal = new DomainDefinitionValue()
                                {
                                    Dimension = cVal.Dimension,
                                    DimensionItem = cVal.DimensionItem,
                                    ExtensionData = cVal.ExtensionData
                                };
                                temp2.Add(dVal);
                            }
                            temp.Add(temp2);
                        }
                    }
                    body.Clear();
                    foreach (DomainDefinitionValueList value in temp)
                    {
                        body.Add(value);
                    }
                }

                // Each combination becomes one single-cell "All" hypercube in the shared temporary
                // ELR, collecting cubes from every table.
                foreach (DomainDefinitionValueList final in body)
                {
                    HypercubeDefinition resultHC = createHypercubeFromValues(final);
                    resultHC.Arcrole = "All";
                    elrDef.Hypercubes.Add(resultHC);
                }
            }

            // Merging cubes that share dimensions reduces the many single-cell cubes to a few
            // cubes that each cover many values.
            elrDef.Hypercubes = this.optimize(elrDef.Hypercubes);
            counter = 1;
            // Each merged cube gets its own ELR. ExtendedLinkRole is the target namespace plus
            // "/sc_NN", and the name, label and role definition read "Data Cube: <first table
            // name> sc_NN". Example: the second cube gets sc_02.
            foreach (HypercubeDefinition hyp in elrDef.Hypercubes)
            {
                ELRDefinition elrDef2 = new ELRDefinition();
                elrDef2.Hypercubes.Add(hyp);
                elrDef2.Parent = statementExtLinkRole;
                hyp.Name = hyp.Label = "Hypercube";
                hyp.Id = statementExtLinkRole.Prefix + "_" + hyp.Name;
                hyp.Parent = elrDef2;
                statementExtLinkRole.ExtLinkRoles.Add(elrDef2);
                elrDef2.ExtendedLinkRole = statementExtLinkRole.TargetNamespace + "/sc_" + counter.ToString("D2");
                elrDef2.Name = elrDef2.Label = elrDef2.RoleTypeDefintion = "Data Cube: " + dataCubeName + " sc_" + counter.ToString("D2");
                counter++;

                // A domain whose first value's DimensionItem is a primary item is cloned into the
                // ELR's base elements. The index found last is removed from the hypercube.
                int posDom = -1;
                for (int i = 0; i < hyp.Domains.Count; i++)
                {
                    if (hyp.Domains[i].DimensionsDefinition[0].DomainDefinitionValues[0].DimensionItem.DomainItem.ItemType.Equals(ItemType.PrimaryItem))
                    {
                        posDom = i;
                        elrDef2.Primary.Add(hyp.Domains[i].Clone());
                    }
                }
                if (posDom != -1)
                {
                    hyp.Domains.RemoveAt(posDom);
                }

            }
            // Adds the statement to the model and shows it as a selected CSCubeNode with the
            // statement-cube icon. TableCube set to true enables "Add selected cell as HC
            // Exclusion" for it.
            DataModelManager.Instance.StatementsHypercube.Add(statementExtLinkRole);
            ExcelXBRLGen.ViewModel.CSCubeNode rootNode = new ExcelXBRLGen.ViewModel.CSCubeNode();
            statementExtLinkRole.TableCube = true;
            rootNode.StatementExtLinkRoles = statementExtLinkRole;
            tvwPresentation.Nodes.Add(rootNode);
            tvwPresentation.SelectedNode = rootNode;
            rootNode.ImageKey = "stcube.png";
            rootNode.SelectedImageKey = "stcube.png";
            rootNode.Refresh();
        }

        /// <summary>
        /// Greedy merge of hypercubes. tList holds the results and tIntList the input indexes
        /// already covered. Each uncovered input is combined with the first result that has the
        /// same dimension labels, provided the combined cube expands only into combinations present
        /// in the input. Otherwise it becomes a new result. Example: FR and DE on Country merge
        /// into Country{FR,DE}. An empty input returns an empty list.
        /// </summary>
        private HypercubeDefinitionList optimize(HypercubeDefinitionList inList)
        {
            HypercubeDefinitionList tList = new HypercubeDefinitionList();
            List<int> tIntList = new List<int>();

            if (inList.Count == 0)
                return tList;

            tList.Add(inList[0].Clone());
            tIntList.Add(0);

            for (int i = 1; i < inList.Count; i++)
            {
                if (!tIntList.Contains(i))
                {
                    bool found = false;
                    for (int j = 0; j < tList.Count; j++)
                    {
                        // Only cubes with the same set of dimension labels are tried. A cube with
                        // an extra dimension always starts a new result.
                        if (this.checkTheSameDimensions(inList[i], tList[j]))
                        {
                            HypercubeDefinition hc_temp = this.combineHypercubes(tList[j], inList[i]);
                            // The combined cube is accepted only if each of its value combinations
                            // matches a distinct input cube. On success, checkCombinations marks
                            // those inputs as covered in tIntList.
                            bool check = checkCombinations(hc_temp, inList, tIntList);
                            if (check)
                            {
                                tList[j] = (HypercubeDefinition)hc_temp.Clone();
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        tList.Add(inList[i].Clone());
                        tIntList.Add(i);
                    }
                }
            }

            int totalCombinations = 0;
            foreach(HypercubeDefinition h in tList){
                totalCombinations += this.getCombinations(h).Count();
            }
            
            return tList;
        }

        /// <summary>
        /// Collects hypercube1's dimension labels across all its domains. Every dimension label of
        /// hypercube2 must be among them, and the counts must match. Example: {Country, Sector} and
        /// {Sector, Country} give true, while {Country} against {Country, Sector} gives false.
        /// Domain grouping is ignored.
        /// </summary>
        private bool checkTheSameDimensions(HypercubeDefinition hypercube1, HypercubeDefinition hypercube2)
        {
            List<string> list = new List<string>();
            foreach (DomainDefinition d in hypercube1.Domains)
            {
                foreach (DimensionDefinition dd in d.DimensionsDefinition)
                {
                    list.Add(dd.Text);
                }
            }
            int count = 0;
            foreach (DomainDefinition d in hypercube2.Domains)
            {
                foreach (DimensionDefinition dd in d.DimensionsDefinition)
                {
                    if (list.Contains(dd.Text))
                    {
                        count++;
                    }
                    else
                        return false;
                }
            }
            if (count == list.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expands the candidate into single-value cubes, and each one must match a different input
        /// by checkEqual. It returns false at the first unmatched combination, leaving list
        /// unchanged. Example: Country{FR,DE} by Sector{Bank,Insurer} yields four combinations,
        /// which need four distinct matching inputs. On success, the matched indexes are added to
        /// the caller's list.
        /// </summary>
        private bool checkCombinations(HypercubeDefinition hc_temp, HypercubeDefinitionList inList, List<int> list)
        {
            HypercubeDefinitionList hypercubeList = getCombinations(hc_temp);
            List<int> newIntList = new List<int>();
            foreach (HypercubeDefinition hypercube in hypercubeList)
            {
                bool exists = false;
                for (int i = 0; i < inList.Count; i++)
                {
                    if (!newIntList.Contains(i))
                    {
                        if (this.checkEqual(hypercube, inList[i]))
                        {
                            newIntList.Add(i);
                            exists = true;
                            break;
                        }
                    }
                }
                if (!exists)
                {
                    return false;
                }
            }
            foreach (int i in newIntList)
            {
                if (!list.Contains(i))
                {
                    list.Add(i);
                }
            }
            return true;
        }

        /// <summary>
        /// A one-way containment test: every domain, dimension and value label in hypercube1 must
        /// have a same-text counterpart in hypercube2, while extra entries in hypercube2 are
        /// ignored. Example: Country{FR} is contained in Country{FR,DE}, but not the other way
        /// round.
        /// </summary>
        private bool checkEqual(HypercubeDefinition hypercube1, HypercubeDefinition hypercube2)
        {
            //foreach domain in hc1
            foreach (DomainDefinition d1 in hypercube1.Domains)
            {
                bool exists = false;
                //look for domain in hc2
                foreach (DomainDefinition d2 in hypercube2.Domains)
                {
                    //if such a domain exists
                    if (d1.Text.Equals(d2.Text))
                    {
                        //if such a dimension exits:
                        foreach (DimensionDefinition dd1 in d1.DimensionsDefinition)
                        {
                            bool exists2 = false;
                            foreach (DimensionDefinition dd2 in d2.DimensionsDefinition)
                            {
                                if (dd1.Text.Equals(dd2.Text))
                                {
                                    //if such a value exists
                                    foreach (DomainDefinitionValue val1 in dd1.DomainDefinitionValues)
                                    {
                                        bool exists3 = false;
                                        foreach (DomainDefinitionValue val2 in dd2.DomainDefinitionValues)
                                        {
                                            if (val1.DimensionItem.Label.Equals(val2.DimensionItem.Label))
                                            {
                                                exists3 = true;
                                            }
                                        }
                                        if (!exists3)
                                        {
                                            return false;
                                        }
                                    }
                                    exists2 = true;
                                }
                            }
                            if (!exists2)
                            {
                                return false;
                            }
                        }
                        exists = true;
                    }
                }
                if (!exists)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lists every dimension across the cube's domains and builds the cartesian product of
        /// their values. Each product entry becomes one single-value hypercube. Example: X{a,b} and
        /// Y{c} give [a,c] and [b,c]. The cube's own value objects are passed on, and
        /// createHypercubeFromValues reassigns their Parent.
        /// </summary>
        private HypercubeDefinitionList getCombinations(HypercubeDefinition hc_temp)
        {
            HypercubeDefinitionList result = new HypercubeDefinitionList();

            DimensionDefinitionList dimensions = new DimensionDefinitionList();
            foreach (DomainDefinition domain in hc_temp.Domains)
            {
                foreach (DimensionDefinition dimension in domain.DimensionsDefinition)
                {
                    dimensions.Add(dimension);
                }
            }

            List<DomainDefinitionValueList> allCombinations = new List<DomainDefinitionValueList>();
            foreach (DimensionDefinition dimension in dimensions)
            {
                if (allCombinations.Count > 0)
                {
                    List<DomainDefinitionValueList> temp = new List<DomainDefinitionValueList>();
                    foreach (DomainDefinitionValueList hypercube in allCombinations)
                    {
                        foreach (DomainDefinitionValue val in dimension.DomainDefinitionValues)
                        {
                            DomainDefinitionValueList tempHC = new DomainDefinitionValueList();
                            foreach (DomainDefinitionValue internalVal in hypercube)
                            {
                                tempHC.Add(internalVal);
                            }
                            tempHC.Add(val);
                            temp.Add(tempHC);
                        }
                    }
                    allCombinations = temp;
                }
                else
                {
                    foreach (DomainDefinitionValue val in dimension.DomainDefinitionValues)
                    {
                        DomainDefinitionValueList hypercube = new DomainDefinitionValueList();
                        hypercube.Add(val);
                        allCombinations.Add(hypercube);
                    }
                }
            }

            foreach (DomainDefinitionValueList list in allCombinations)
            {
                result.Add(createHypercubeFromValues(list));
            }

            return result;
        }

        /// <summary>
        /// Clones hypercube1 and merges hypercube2 into the clone by text: domains by Text,
        /// dimensions by Text, values by DimensionItem label. Anything missing is cloned in.
        /// Example: Country{FR} combined with Country{DE} gives Country{FR,DE}; hypercube1 itself
        /// stays unchanged.
        /// </summary>
        private HypercubeDefinition combineHypercubes(HypercubeDefinition hypercube1, HypercubeDefinition hypercube2)
        {
            HypercubeDefinition result = (HypercubeDefinition)hypercube1.Clone();
            foreach (DomainDefinition d2 in hypercube2.Domains)
            {
                bool exists = false;
                foreach (DomainDefinition d1 in result.Domains)
                {
                    if (d2.Text.Equals(d1.Text))
                    {
                        foreach (DimensionDefinition dd2 in d2.DimensionsDefinition)
                        {
                            bool exists2 = false;
                            foreach (DimensionDefinition dd1 in d1.DimensionsDefinition)
                            {
                                if (dd2.Text.Equals(dd1.Text))
                                {
                                    foreach (DomainDefinitionValue val2 in dd2.DomainDefinitionValues)
                                    {
                                        bool exists3 = false;
                                        foreach (DomainDefinitionValue val1 in dd1.DomainDefinitionValues)
                                        {
                                            if (val2.DimensionItem.Label.Equals(val1.DimensionItem.Label))
                                            {
                                                exists3 = true;
                                            }
                                        }
                                        if (!exists3)
                                        {
                                            dd1.DomainDefinitionValues.Add((DomainDefinitionValue)val2.Clone());
                                        }
                                    }
                                    exists2 = true;
                                }
                            }
                            if (!exists2)
                            {
                                d1.DimensionsDefinition.Add(dd2.Clone());
                            }
                        }
                        exists = true;
                    }
                }
                if (!exists)
                {
                    result.Domains.Add(d2.Clone());
                }
            }
            return result;
        }

        /// <summary>
        /// Walks coordinates depth-first. Each child coordinate receives its parent coordinate's
        /// values for dimensions it does not set itself, compared by DomainItem.Id. Because parents
        /// are handled before their children, values build up down the tree. Example: parent
        /// Sector=Bank with child Country=FR leaves the child with both. Only non-abstract
        /// coordinates are listed, but abstract ones still pass values down.
        /// </summary>
        private void searchCoordinates(AxisCoordinateList axisCoordinateList, AxisCoordinateList resultList)
        {
            foreach (AxisCoordinate coordinate in axisCoordinateList)
            {
                if (coordinate.Parent is AxisCoordinate)
                {
                    AxisCoordinate parent = (AxisCoordinate)coordinate.Parent;
                    if (parent != null)
                    {
                        foreach (AxisCoordinateValue value in parent.AxisCoordinateValues)
                        {
                            bool exists = false;
                            foreach (AxisCoordinateValue value2 in coordinate.AxisCoordinateValues)
                            {
                                if (value.Dimension.DomainItem.Id.Equals(value2.Dimension.DomainItem.Id))
                                {
                                    exists = true;
                                }
                            }
                            if (!exists)
                            {
                                // The parent's value object itself is added, not a copy.
                                coordinate.AxisCoordinateValues.Add(value);
                            }
                        }
                    }
                }

                if (!coordinate.IsAbstract)
                {
                    resultList.Add(coordinate);
                }
                this.searchCoordinates(coordinate.AxisCoordinates, resultList);
            }
        }

        /// <summary>
        /// The three caches are shared across the whole run, so each domain, dimension or value
        /// that the user resolves is asked about at most once. Answers that were cancelled are not
        /// cached. Both the base elements and every hypercube of every ELR are rebound, and then
        /// the tree is rebuilt.
        /// </summary>
        private void reloadDataCubes(bool byId)
        {
            Dictionary<string, DomainDefinition> domains = new Dictionary<string, DomainDefinition>();
            Dictionary<string, DimensionDefinition> dimensions = new Dictionary<string, DimensionDefinition>();
            Dictionary<string, DomainDefinitionValue> values = new Dictionary<string, DomainDefinitionValue>();
            foreach (StatementExtLinkRole role in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.StatementsHypercube)
            {
                foreach (ELRDefinition elr in role.ExtLinkRoles)
                {
                    this.updateDomains(elr.Primary, domains, dimensions, values, byId);
                    foreach (HypercubeDefinition hypercube in elr.Hypercubes)
                    {
                        this.updateDomains(hypercube.Domains, domains, dimensions, values, byId);
                    }
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Rebinds each domain in place. The old dimension list is kept aside, because updateDomain
        /// returns a new domain without dimensions. The dimensions are rebound and reparented to
        /// the new domain. When no replacement is found, the old domain and its dimensions stay as
        /// they were.
        /// </summary>
        private void updateDomains(DomainDefinitionList domainDefinitionList, Dictionary<string, DomainDefinition> domains, Dictionary<string, DimensionDefinition> dimensions, Dictionary<string, DomainDefinitionValue> values, bool byId)
        {
            for (int i = 0; i < domainDefinitionList.Count; i++)
            {
                DomainDefinition domain = domainDefinitionList[i];
                DimensionDefinitionList temp = domain.DimensionsDefinition;
                DomainDefinition newDomain = this.updateDomain(domain, domains);
                if (newDomain != null)
                {
                    newDomain.DimensionsDefinition = temp;
                    newDomain.DimensionsDefinition = this.updateDimensions(newDomain.DimensionsDefinition, dimensions, values, byId);
                    foreach (DimensionDefinition dim in newDomain.DimensionsDefinition)
                    {
                        dim.Parent = newDomain;
                    }
                    domainDefinitionList[i] = newDomain;
                }
            }
        }

        /// <summary>
        /// Builds a new list. Dimensions that resolve to nothing are left out. Each kept dimension
        /// gets the old values, rebound by updateValues.
        /// </summary>
        private DimensionDefinitionList updateDimensions(DimensionDefinitionList dimensionDefinitionList, Dictionary<string, DimensionDefinition> dimensions, Dictionary<string, DomainDefinitionValue> values, bool byId)
        {
            DimensionDefinitionList result = new DimensionDefinitionList();
            for (int i = 0; i < dimensionDefinitionList.Count; i++)
            {
                DimensionDefinition dimension = dimensionDefinitionList[i];
                ObservableCollection<DomainDefinitionValue> temp = dimension.DomainDefinitionValues;
                DimensionDefinition newDimension = this.updateDimension(dimension, dimensions, byId);
                if (newDimension != null)
                {
                    newDimension.DomainDefinitionValues = temp;
                    newDimension.DomainDefinitionValues = this.updateValues(newDimension.DomainDefinitionValues, values, byId);
                    result.Add(newDimension);
                }
            }
            return result;
        }

        /// <summary>
        /// Values that cannot be resolved are dropped. Resolved values are stored as clones.
        /// </summary>
        private ObservableCollection<DomainDefinitionValue> updateValues(ObservableCollection<DomainDefinitionValue> observableCollection, Dictionary<string, DomainDefinitionValue> values, bool byId)
        {
            ObservableCollection<DomainDefinitionValue> result = new ObservableCollection<DomainDefinitionValue>();
            for (int i = 0; i < observableCollection.Count; i++)
            {
                DomainDefinitionValue value = observableCollection[i];
                DomainDefinitionValue newValue = this.updateValue(value, values, byId);
                if (newValue != null)
                {
                    result.Add((DomainDefinitionValue)newValue.Clone());
                }
            }
            return result;
        }

        private DomainDefinitionValue updateValue(DomainDefinitionValue value, Dictionary<string, DomainDefinitionValue> values, bool byId)
        {
            // A "Clear dimension" value names no item and is kept as it is.
            if (value.DimensionItem == null)
                return value;
            // Cache key = dimension Name followed by the item's Id (when byId) or its label, with
            // nothing between them. Example: Name "Country" and label "France" give
            // "CountryFrance". A cache hit returns a clone of the stored value.
            string domainCode = value.Dimension.DomainItem.Parent.Code;
            string oldValueLabel = value.DimensionItem.Label;
            string dimensionName = value.Dimension.DomainItem.Name;
            DomainDefinitionValue result = null;
            string key = byId ? value.DimensionItem.DomainItem.Id : value.DimensionItem.Label;
            if (values != null && values.ContainsKey(dimensionName + key))
            {
                result = (DomainDefinitionValue)values[dimensionName + key].Clone();
            }
            else
            {
                // Searches the first domain with the value's domain Code, then the dimension with
                // the same Name, then the item by id or label at any depth. A match keeps the old
                // value's Parent.
                foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
                {
                    if (availableDomain.Code.Equals(domainCode))
                    {
                        foreach (Dimension dimension in availableDomain.Dimensions)
                        {
                            if (dimension.DomainItem.Name.Equals(dimensionName))
                            {
                                DimensionItem newValue;
                                if (byId)
                                    newValue = this.findValueById(key, dimension);                                
                                else
                                    newValue = this.findValueByName(key, dimension);
                                
                                if (newValue != null)
                                {
                                    result = new DomainDefinitionValue()
                                    {
                                        DimensionItem = newValue,
                                        Dimension = dimension,
                                        Parent = value.Parent
                                    };
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
                if (result != null)
                {
                    values.Add(dimensionName + key, result);
                }
                else
                {
                    // The dialog lists entries as "[code/dimension name] label". The code is taken
                    // from between "[" and "/", and the label from after "] ". Example:
                    // "[D1/Country] France" gives "D1" and "France". The dimension name is not
                    // used.
                    using (SelectValueForm dialog = new SelectValueForm(oldValueLabel, this.getAllAvailableValues()))
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            string newValueS = dialog.comboBox1.SelectedValue.ToString();
                            string newValueDomain = newValueS.Substring(newValueS.IndexOf("[") + 1, newValueS.IndexOf("/") - newValueS.IndexOf("[") - 1);
                            string newValue = newValueS.Substring(newValueS.IndexOf("] ") + 2);
                            result = this.getValue(newValueDomain, newValue);
                            if (result != null)
                            {
                                values.Add(dimensionName + key, result);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a value for the first dimension in the matching domain that holds an item with
        /// this label, searching at any depth. The result's Parent is not set.
        /// </summary>
        private DomainDefinitionValue getValue(string domainCode, string value)
        {
            DomainDefinitionValue result = null;
            foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                if (availableDomain.Code.Equals(domainCode))
                {
                    foreach (Dimension dimension in availableDomain.Dimensions)
                    {
                        DimensionItem temp = findValueByName(value, dimension);
                        if (temp != null)
                        {
                            result = new DomainDefinitionValue()
                            {
                                DimensionItem = temp,
                                Dimension = dimension
                            };
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists every item of every dimension in the format "[code/dimension name] label", which
        /// updateValue parses back.
        /// </summary>
        private string[] getAllAvailableValues()
        {
            List<string> result = new List<string>();
            foreach (Domain d in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                foreach (Dimension dim in d.Dimensions)
                {
                    string code = "[" + d.Code + "/" + dim.DomainItem.Name + "] ";
                    result.AddRange(this.searchForValues(dim, code));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Lists every dimension as "[code] label", the format that updateDimension parses back.
        /// </summary>
        private string[] getAllAvailableDimensions()
        {
            List<string> result = new List<string>();
            foreach (Domain d in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                foreach (Dimension dim in d.Dimensions)
                {                    
                        result.Add("[" + d.Code + "] " + dim.DomainItem.Label);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Prefixes each item label with the code, depth-first in pre-order.
        /// </summary>
        private List<string> searchForValues(IDimensionItemParent item, string code)
        {
            List<string> temp = new List<string>();
            foreach (DimensionItem value in item.DimensionItems)
            {
                temp.Add(code + value.Label);
                temp.AddRange(this.searchForValues(value, code));
            }
            return temp;
        }

        /// <summary>
        /// Depth-first pre-order search. The first item whose Label matches is returned, so a
        /// parent wins over its descendants. Returns null when none matches.
        /// </summary>
        private DimensionItem findValueByName(string name, IDimensionItemParent dim)
        {
            DimensionItem result = null;
            foreach (DimensionItem val in dim.DimensionItems)
            {
                if (val.Label.Equals(name))
                {
                    return val;
                }
                result = this.findValueByName(name, val);
                if (result != null)
                {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Same search as findValueByName, but matched by DomainItem.Id.
        /// </summary>
        private DimensionItem findValueById(string id, IDimensionItemParent dim)
        {
            DimensionItem result = null;
            foreach (DimensionItem val in dim.DimensionItems)
            {
                if (val.DomainItem.Id.Equals(id))
                {
                    return val;
                }
                result = this.findValueById(id, val);
                if (result != null)
                {
                    return result;
                }
            }
            return result;
        }

        private DimensionDefinition updateDimension(DimensionDefinition dimension, Dictionary<string, DimensionDefinition> dimensions, bool byId)
        {
            // The domain code comes from the dimension's current Parent. The cache key is the
            // dimension's Id or name alone, without the domain. updateDomains resets Parent on
            // every returned dimension afterwards.
            string domainCode = dimension.Parent.Id;
            string dimensionName = dimension.DimensionName;
            DimensionDefinition result = null;
            string key = byId ? dimension.Id : dimension.DimensionName;
            if (dimensions != null && dimensions.ContainsKey(key))
            {
                result = (DimensionDefinition)dimensions[key].Clone();
            }
            else
            {
                bool found = false;
                foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
                {
                    if (availableDomain.Code.Equals(domainCode))
                    {
                        foreach (Dimension availableDimension in availableDomain.Dimensions)
                        {
                            // Compares the available dimension's Id or label with the key. The
                            // first match in the domain with this code wins, and the result copies
                            // its text, Id and domain name.
                            string tempKey = byId ? availableDimension.DomainItem.Id : availableDimension.DomainItem.Label;
                            if (tempKey.Equals(key))
                            {
                                result = new DimensionDefinition()
                                {
                                    Text = availableDimension.DomainItem.Label,
                                    Id = availableDimension.DomainItem.Id,
                                    DomainName = availableDomain.Name,
                                    Parent = dimension.Parent,
                                    ExtensionData = dimension.ExtensionData
                                };
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found)
                        break;
                }
                if (result != null)
                {
                    dimensions.Add(key, result);
                }
                else
                {
                    // When no dimension matches, the user picks one from "[code] label" entries.
                    // The code is read between "[" and "]" and the label after "] ". A cancelled
                    // dialog returns null, and updateDimensions then drops the dimension.
                    using (SelectValueForm dialog = new SelectValueForm(dimensionName, this.getAllAvailableDimensions()))
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            string newValueS = dialog.comboBox1.SelectedValue.ToString();
                            string newValueDomain = newValueS.Substring(newValueS.IndexOf("[") + 1, newValueS.IndexOf("]") - newValueS.IndexOf("[") - 1);
                            string newValue = newValueS.Substring(newValueS.IndexOf("] ") + 2);
                            result = this.getDimension(newValueDomain, newValue);
                            if (result != null)
                            {
                                dimensions.Add(key, result);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches on the dimension label, as getAllAvailableDimensions lists it, and keeps the
        /// last match. Only Text is set, so the result has no Id or Parent.
        /// </summary>
        private DimensionDefinition getDimension(string domainCode, string name)
        {
            DimensionDefinition result = null;
            foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                if (availableDomain.Code.Equals(domainCode))
                {
                    foreach (Dimension availableDimension in availableDomain.Dimensions)
                    {
                        if (availableDimension.DomainItem.Label.Equals(name))
                        {
                            result = new DimensionDefinition()
                            {
                                Text = availableDimension.DomainItem.Label
                            };
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks the domain up by its Id against the available domains' Code. On a cache hit, it
        /// returns a clone.
        /// </summary>
        private DomainDefinition updateDomain(DomainDefinition domain, Dictionary<string, DomainDefinition> domains)
        {
            string domainName = domain.Text;
            DomainDefinition result = null;
            string key = domain.Id;
            if (domains != null && domains.ContainsKey(key))
            {
                result = (DomainDefinition)domains[key].Clone();
            }
            else
            {
                // names collects the domains checked before a match. When nothing matches, it
                // holds every available name, which the dialog then offers.
                List<string> names = new List<string>();
                foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
                {
                    if (availableDomain.Code.Equals(key))
                    {
                        result = new DomainDefinition()
                        {
                            Id = availableDomain.Code,
                            Text = availableDomain.Name,
                            Parent = domain.Parent,
                            ExtensionData = domain.ExtensionData
                        };
                        break;
                    }
                    names.Add(availableDomain.Name);
                }
                if (result == null)
                {
                    using (SelectValueForm dialog = new SelectValueForm(domainName, names.ToArray()))
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            string newValue = dialog.comboBox1.SelectedValue.ToString();
                            result = this.getDomain(newValue);
                            if (result != null)
                            {
                                domains.Add(key, result);
                            }
                        }
                    }
                }
                else
                {
                    domains.Add(key, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a domain built from the last available domain with this name. Only Id and Text
        /// are set, with no Parent.
        /// </summary>
        private DomainDefinition getDomain(string name)
        {
            DomainDefinition result = null;
            foreach (Domain availableDomain in ExcelXBRLGen.BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                if (availableDomain.Name.Equals(name))
                {
                    result = new DomainDefinition()
                    {
                        Id = availableDomain.Code,
                        Text = availableDomain.Name
                    };
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Created in the constructor. Each editing path passes the current StatementsHypercube to
        /// addUndo after its change, and undo and redo replace the model list with what the buffer
        /// returns.
        /// </summary>
        private UndoBuffer undoBuffer;
    }
}
