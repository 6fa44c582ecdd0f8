/*
 * Shows the presentation model held by DataModelManager.Instance as a tree of statements, table
 * definitions, axis definitions, axis coordinates and coordinate values, with a property grid
 * under it for the selected item. Selecting a node puts its Data into the grid and passes it to
 * the WorkbookSelectionHandler, and the handler's ItemSelected event selects the node whose Data
 * matches, so the grid's SelectedObject is the shared state that many commands act on. Toolbar,
 * context menu and drag-and-drop commands change the model's lists and then refresh the affected
 * nodes. Row and column axes are built by reading the current Excel selection's indentation,
 * merged cells and text, and coordinate values can be read from cells or rebound to the current
 * domains by id or by label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ExcelXBRLGen.ViewModel;
using ExcelXBRLGen.BusinessModel.Presentation;
using System.Runtime.InteropServices;
using Excel=Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using TreeNode = System.Windows.Forms.TreeNode;



namespace ExcelXBRLGen
{
    public partial class UCPresentationTree:UserControl
    {
        #region Fields

        //constant value that defines node's image key
        private const string TABLE_IMAGE_KEY = "table";
        /// <summary>
        /// WM_HSCROLL and WM_VSCROLL are the Win32 scroll messages that dragScroll sends to the
        /// tree's window handle.
        /// </summary>
        private const uint WM_HSCROLL = 0x0114;
        private const uint WM_VSCROLL = 0x0115;
		/// <summary>
		/// The SB_ codes go in the message's wParam; up and left share one code and down and right
		/// share another, because the choice of WM_VSCROLL or WM_HSCROLL already fixes the
		/// direction's axis.
		/// </summary>
		private const uint SB_LINEUP = 0x0000;
        private const uint SB_LINELEFT = 0x0000;
        private const uint SB_LINEDOWN = 0x0001;
        private const uint SB_LINERIGHT = 0x0001;

        /// <summary>
        /// Data of the dragged node's parent, set in tvwPresentation_ItemDrag and used by the drop
        /// helpers to remove the item from its old list on a Move. tvwPresentation_DragDrop sets it
        /// back to null after each drop, so a drop that did not begin with an ItemDrag in this tree
        /// does nothing.
        /// </summary>
        private object _oldParentItem;

        /// <summary>
        /// Holds the copied tree node itself, not its data; pasteToolStripMenuItem_Click reads the
        /// node's Data and clones it only at paste time, so edits made to the item between Copy and
        /// Paste are part of the pasted copy.
        /// </summary>
        private object copiedObject = null;
        #endregion

       
        /// <summary>
        /// Builds the designer controls, hooks label editing and subscribes to Excel selection
        /// changes, so a cell selected in Excel selects the matching tree node.
        /// </summary>
        public UCPresentationTree()
        {
            InitializeComponent();
            // LabelEdit is on in the designer; this handler is what writes a renamed node's label
            // back into the model.
            tvwPresentation.AfterLabelEdit += new NodeLabelEditEventHandler(handleAfterLabelEdit);
			
            // AttachItemSelection dereferences DataModelManager.Instance.WorkbookSelectionHandler,
            // so the model manager and its handler must exist before this control is constructed.
            AttachItemSelection();
        }

        /// <summary>
        /// A new label is written back to a TableNode's table name or a StatementNode's file name,
        /// and an emptied label is cancelled, so the node keeps its text.
        /// </summary>
        private void handleAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            /* if label is not empty or null and Node is the TableNode ,set the name */
            if (!e.CancelEdit && !String.IsNullOrEmpty(e.Label) && e.Node is TableNode)
            {
                TableNode node=e.Node as TableNode;
                // Only the model's name changes here; the TreeView itself puts e.Label into the
                // node text once the edit is accepted.
                node.Table.Name = e.Label;
            }
            else if (!e.CancelEdit && !String.IsNullOrEmpty(e.Label) && e.Node is StatementNode)
            {
                ((StatementNode)e.Node).StatementTable.TargetFileName = e.Label;
            }
            else if (e.Label == "")
            {
                // Only an empty string is cancelled; a null label, which the TreeView passes when
                // the text was left unchanged, falls through and nothing changes.
                e.CancelEdit = true;
            }
        }
        #region Events implementation


        //handle the add statement
        private void cmdAddStatement_Click(object sender, EventArgs e)
        {
            // The new statement goes to the root of the tree whatever node is selected.
            addStatement();
        }

        //handle the add table definition
        private void cmdAddTableDef_Click(object sender, EventArgs e)
        {
            // The table goes to the statement found by walking up from the selected node; with no
            // statement ancestor an error box is shown instead.
            addTableDef();
        }

        //handle the add axis definition (z axis)
        private void cmdAddAxisDef_Click(object sender, EventArgs e)
        {
            // A Z axis is added with no coordinates, since addAxisDef parses the Excel selection
            // only for Row and Column axes.
            addAxisDef(AxisType.Z);
        }
        //handle the add row definition (row axis)
        private void cmdAddRowDef_Click(object sender, EventArgs e)
        {
            // Row coordinates are read from the current Excel selection by parseRowStructure,
            // which nests them by indentation and by the first filled column.
            addAxisDef(AxisType.Row);
        }
        //handle the add column definition (column axis)
        private void cmdAddColDef_Click(object sender, EventArgs e)
        {
            // Column coordinates are read from the current Excel selection by
            // parseColumnStructure, which nests them under the merged header cells above them.
            addAxisDef(AxisType.Column);
        }
        
        //handle the add axis coordinate
        private void cmdAddAxisCoordinate_Click(object sender, EventArgs e)
        {
            // The new coordinate goes under the property grid's object, which must be an axis
            // definition or an axis coordinate.
            addAxisCoordinate();
        }

        private void cmdDeleteItem_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context menu Delete share deleteItem, which acts on the
            // property grid's object rather than on the tree node.
            deleteItem();
        }

        private void addAxisCoordinateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu item runs the same action as the toolbar button;
            // checkContextItemsEnabled disables it unless the grid's object can hold coordinates.
            addAxisCoordinate();
        }

        private void editCoordinateValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the values dialog for the selected coordinate, or for the coordinate that owns
            // the selected value.
            editAxisCoordinateValues();
        }
                
        private void ctxtTvwPresentation_Opening(object sender, CancelEventArgs e)
        {
            // Runs each time the menu opens, so the enabled and checked states follow the grid's
            // object at that moment, which tvwPresentation_MouseDown has just updated for a right
            // click.
            checkContextItemsEnabled();
        }

        #endregion

		#region Public methods

        /// <summary>
        /// Handles selection change event
        /// </summary>
        void handleExcelSelectionChanged(object sender, ItemSelectedEventArgs e)
        {
            /* look for the requested item in the presentation model */
            foreach (TreeNode node in tvwPresentation.Nodes)
            {
                // Each root subtree is searched depth first and the loop stops at the first root
                // that holds e.Item, so if the same object sits under several nodes only the first
                // in tree order is selected. Selecting the node raises AfterSelect, which
                // refreshes the property grid and calls WorkbookSelectionHandler.SelectItem.
                if (selectItemInTree(e.Item, node))
                    break;
            }
        }

        #endregion

       #region DragandDrop

        /// <summary>
        /// Only a node with data and a view-model parent starts a drag, so root statement nodes,
        /// whose Parent is null, cannot be dragged; the drag payload is the model object, not the
        /// tree node.
        /// </summary>
        private void tvwPresentation_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ExcelXBRLGen.ViewModel.TreeNode dragNode = (ExcelXBRLGen.ViewModel.TreeNode)e.Item;
            if ((dragNode.Data != null)&&(dragNode.Parent is ExcelXBRLGen.ViewModel.TreeNode))
            {
                // The old parent's data is kept so that a Move can take the item out of its former
                // list when the drop lands.
                _oldParentItem = (dragNode.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data;
                // DoDragDrop returns only after the drop or cancel; allowing both Move and Copy
                // lets DragOver pick one from the Ctrl key.
                this.tvwPresentation.DoDragDrop(dragNode.Data,DragDropEffects.Move | DragDropEffects.Copy);     
            }
        }


        /// <summary>
        /// Runs repeatedly while something is dragged over the tree: it scrolls near the edges,
        /// selects or expands the hovered node, and sets e.Effect, which the drop helpers later
        /// read to choose between moving and copying.
        /// </summary>
        private void tvwPresentation_DragOver(object sender, DragEventArgs e)
        {
            dragScroll(sender, e);
            // e.X and e.Y are screen coordinates, so they are converted to the tree's client area
            // before the hit test.
            Point pt = tvwPresentation.PointToClient(new Point(e.X, e.Y));
            ViewModel.TreeNode currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode) tvwPresentation.HitTest(pt).Node;
            // Over empty space no node is hit, and e.Effect keeps whatever the previous DragOver
            // event set.
            if (currentTreeNode != null)
            {
                // Hovering on the node already selected expands it, so holding still over a
                // collapsed parent opens it on the next event; moving onto another node selects
                // that node first.
                if (tvwPresentation.SelectedNode == currentTreeNode)
                    currentTreeNode.Expand();
                else
                    tvwPresentation.SelectedNode = currentTreeNode;

                // The payload is read through its first reported format; data that does not
                // implement IParentTester gives null below and so no drop effect.
                string[] formats = e.Data.GetFormats();
                if (formats != null && formats.Length > 0 && e.Data.GetDataPresent(formats[0]))
                {
                    BusinessModel.IParentTester draggedData = e.Data.GetData(formats[0]) as BusinessModel.IParentTester;
                    // A drop is allowed only when the dragged item accepts the hovered node's data
                    // as its parent and is not that data itself.
                    if (draggedData != null && draggedData.CanBeParent(currentTreeNode.Data)&& draggedData!=currentTreeNode.Data)
                    {
                        // The value 8 in KeyState is the Ctrl key, so a Ctrl-drag copies and a
                        // plain drag moves.
                        if ((e.KeyState & 8) == 8)
                            e.Effect = DragDropEffects.Copy;
                        else
                            e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        #endregion

        #region Property Grid Events
        /// <summary>
        /// Only an ExcelLocation edit is handled; the grid has already stored the new value in the
        /// object when this event fires, so other properties need no work here.
        /// </summary>
        private void propertiesGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            string changedProp = e.ChangedItem.PropertyDescriptor.Name;
            if (changedProp == "ExcelLocation")
            {
                BusinessModel.Presentation.WorkbookSelectionHandler handler = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler;
                // The new address is looked up first, so an invalid one throws while the item is
                // still registered at the old address.
                Excel.Range newLocation = handler.GetCurrentSheet().get_Range(e.ChangedItem.Value, e.ChangedItem.Value);
                handler.UnregisterItem(propertiesGrid.SelectedObject);
                // The item is registered against the current book and sheet, so the edited address
                // is taken as a cell of the active sheet whatever sheet it was on before.
                handler.RegisterItem(handler.GetCurrentBook(), handler.GetCurrentSheet(), newLocation, propertiesGrid.SelectedObject);
            }
        }


        #endregion

        /// <summary>
        /// A right click selects the node under the pointer before the context menu opens, so the
        /// menu acts on that node; clicking empty space gives a null node and clears the selection
        /// and the grid.
        /// </summary>
        private void tvwPresentation_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
            {
                this.tvwPresentation.SelectedNode = this.tvwPresentation.HitTest(e.Location).Node; //select the node the user right clicked on
            }
        }

        #region ContextMenu

        /// <summary>
        /// CheckOnClick has already flipped Checked when Click fires, so Checked holds the wanted
        /// value; the direct cast relies on checkContextItemsEnabled leaving this item disabled
        /// unless the grid holds an AxisCoordinate.
        /// </summary>
        private void itemIsAbstractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AxisCoordinate axis = (AxisCoordinate)propertiesGrid.SelectedObject;
            // The setter is called only when the value really changes.
            if (itemIsAbstractToolStripMenuItem.Checked != axis.IsAbstract)
                axis.IsAbstract = itemIsAbstractToolStripMenuItem.Checked  ;
        }

        /// <summary>
        /// With a coordinate value in the grid, the coordinate of the parent node is used, so the
        /// command works from either level of the tree.
        /// </summary>
        private void addSelectedCellAsCoordinateReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AxisCoordinate coord = propertiesGrid.SelectedObject as AxisCoordinate;
            if(coord==null)
                coord=(tvwPresentation.SelectedNode.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data as AxisCoordinate;

            if (coord != null)
            {
                Microsoft.Office.Interop.Excel.Range cell = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveCell;
                // Text is the cell's displayed, formatted string, not its underlying value.
                coord.CoordinateReference = (string)cell.Text;
                // The reference was set on the object directly, not through the grid, so the grid
                // is refreshed to show it.
                propertiesGrid.Refresh();
            }
        }

        private void editSelectedCellAsCoordinateValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {

            AxisCoordinate coord = propertiesGrid.SelectedObject as AxisCoordinate;
            AxisCoordinateValue value = propertiesGrid.SelectedObject as AxisCoordinateValue;

            if (coord == null)
                coord = (tvwPresentation.SelectedNode.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data as AxisCoordinate;

            if (coord != null)
            {
                Microsoft.Office.Interop.Excel.Range cell = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveCell;
                string cellValue = (string)cell.Text;

                AxisCoordinateDimensionValuesDialog dialog = new AxisCoordinateDimensionValuesDialog();
                dialog.AvailableDomains = BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains;
                dialog.SelectedValues = new List<AxisCoordinateValue>(coord.AxisCoordinateValues);
                dialog.SelectedValue = value;
                dialog.SelectValue(cellValue);
                

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    coord.AxisCoordinateValues.Clear();
                    foreach (AxisCoordinateValue newValue in dialog.SelectedValues)
                    {
                        coord.AxisCoordinateValues.Add(newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Collapse the selected node
        /// </summary>
        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the selected node's subtree is affected, not the whole tree; with no selection
            // nothing happens.
            if (tvwPresentation.SelectedNode != null)
            {
                tvwPresentation.SelectedNode.Collapse();
            }
        }

        /// <summary>
        /// Expand the selected node and all its children
        /// </summary>
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvwPresentation.SelectedNode != null)
            {
                // ExpandAll opens the selected node and every descendant under it.
                tvwPresentation.SelectedNode.ExpandAll();
            }
        }

        #endregion

        #region Tree View Operations

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy stores a reference only; nothing is cloned until Paste.
            copiedObject = this.tvwPresentation.SelectedNode;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same path as the toolbar delete button.
            deleteItem();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Paste needs both a copied node and a selection; each block below handles one kind of
            // copied data and picks its target from the selection, and a selection of the wrong
            // kind for that data pastes nothing.
            if (copiedObject != null && tvwPresentation.SelectedNode != null)
            {
                
                ViewModel.TreeNode currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)this.tvwPresentation.SelectedNode;
                object copiedInnerObject = ((ExcelXBRLGen.ViewModel.TreeNode)copiedObject).Data;

                //paste Statement
                if (copiedInnerObject is ExcelXBRLGen.BusinessModel.Presentation.StatementTable)
                {
                    // A statement is pasted as a new root statement whatever node is selected: its
                    // clone is added to the model's StatementsTable and gets its own
                    // StatementNode.
                    ExcelXBRLGen.BusinessModel.Presentation.StatementTable copiedStatement = (ExcelXBRLGen.BusinessModel.Presentation.StatementTable)copiedInnerObject;
                    if (copiedStatement != null)
                    {
                        ExcelXBRLGen.BusinessModel.Presentation.StatementTable statement = (ExcelXBRLGen.BusinessModel.Presentation.StatementTable)copiedStatement.Clone();
                        BusinessModel.Presentation.DataModelManager.Instance.StatementsTable.Add(statement);
                        ExcelXBRLGen.ViewModel.StatementNode statementNode = new StatementNode();
                        statementNode.StatementTable = statement;
                        this.tvwPresentation.Nodes.Add(statementNode);
                        // Refresh fills the new statement node from the cloned statement.
                        statementNode.Refresh();
                    }
                }

                //paste TableDefinition
                if (copiedInnerObject is ExcelXBRLGen.BusinessModel.Presentation.TableDefinition)
                {
                    // A table pastes into the selected statement, or beside the selected table:
                    // selecting a table moves the target up to its parent statement, so a table is
                    // never nested inside a table.
                    if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.StatementTable || currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.TableDefinition)
                    {
                        if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.TableDefinition)
                            currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)currentTreeNode.Parent;

                        ExcelXBRLGen.BusinessModel.Presentation.TableDefinition copiedTableDefinition = (ExcelXBRLGen.BusinessModel.Presentation.TableDefinition)copiedInnerObject;
                        if (copiedTableDefinition != null)
                        {
                            ((ExcelXBRLGen.BusinessModel.Presentation.StatementTable)currentTreeNode.Data).Tables.Add(copiedTableDefinition.Clone());
                            // Only the receiving node is refreshed to show the added clone.
                            currentTreeNode.Refresh();
                        }
                    }
                }

                //paste Axis Definition
                if (copiedInnerObject is ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition)
                {
                    // An axis pastes into the selected table, or beside the selected axis, whose
                    // parent table then receives it.
                    if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.TableDefinition || currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition)
                    {
                        if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition)
                            currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)currentTreeNode.Parent;

                        ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition copiedObjectAxis = (ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition)copiedInnerObject;
                        if (copiedObjectAxis != null)
                        {
                            ((ExcelXBRLGen.BusinessModel.Presentation.TableDefinition)currentTreeNode.Data).Axises.Add(copiedObjectAxis.Clone());
                            currentTreeNode.Refresh();
                        }
                    }
                }

                //paste Axis Coordinate
                if (copiedInnerObject is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate)
                {
                    // A coordinate pastes under a selected axis definition, but with a coordinate
                    // selected it goes to that coordinate's parent as a sibling, never as a child
                    // of the selected coordinate; the parent's data is then used as an
                    // IAxisCoordinateParent.
                    if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisDefinition || currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate)
                    {
                        if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate)
                            currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)currentTreeNode.Parent;

                        ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate copiedObjectAxisCoordinate = (ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate)copiedInnerObject;
                        if (copiedObjectAxisCoordinate != null)
                        {
                            ((ExcelXBRLGen.BusinessModel.Presentation.IAxisCoordinateParent)currentTreeNode.Data).AxisCoordinates.Add(copiedObjectAxisCoordinate.Clone());
                            currentTreeNode.Refresh();
                        }
                    }
                }
                          

                //paste Axis Coordinate Value
                if (copiedInnerObject is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue)
                {
                    // A value pastes into the selected coordinate, or beside the selected value in
                    // that value's parent coordinate.
                    if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate || currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue)
                    {
                        if (currentTreeNode.Data is ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue)
                            currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)currentTreeNode.Parent;

                        ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue copiedObjectAxisCoordinateValue = (ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue)copiedInnerObject;
                        if (copiedObjectAxisCoordinateValue != null)
                        {
                            ((ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate)currentTreeNode.Data).AxisCoordinateValues.Add((ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue)copiedObjectAxisCoordinateValue.Clone());
                            currentTreeNode.Refresh();
                        }
                    }
                }                
            }
        }
        #endregion
       
        #region SharedFunctions


        /// <summary>
        /// Each call adds one more subscription to ItemSelected, so every extra call makes each
        /// Excel selection search the tree once more.
        /// </summary>
        internal void AttachItemSelection()
        {
            BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ItemSelected += new EventHandler<ItemSelectedEventArgs>(handleExcelSelectionChanged);
        }

        /// <summary>
        /// Sets states from the property grid's object, which mirrors the selected tree node; Copy,
        /// Paste, Delete, Collapse all and Expand all are not touched here and keep their designer
        /// state.
        /// </summary>
        private void checkContextItemsEnabled()
        {
            // Any IAxisCoordinateParent, an axis definition or an axis coordinate, can receive a
            // new coordinate.
            addAxisCoordinateToolStripMenuItem.Enabled = propertiesGrid.SelectedObject as BusinessModel.Presentation.IAxisCoordinateParent != null;
            
            // Value-level commands find the owning coordinate through the parent node, so a
            // selected value enables them as well as a selected coordinate.
            editCoordinateValuesToolStripMenuItem.Enabled = (propertiesGrid.SelectedObject is BusinessModel.Presentation.AxisCoordinate)||(propertiesGrid.SelectedObject as BusinessModel.Presentation.AxisCoordinateValue!=null);
            
            
            addSelectedCellAsCoordinateReferenceToolStripMenuItem.Enabled = (propertiesGrid.SelectedObject is BusinessModel.Presentation.AxisCoordinate) || (propertiesGrid.SelectedObject as BusinessModel.Presentation.AxisCoordinateValue != null);
            importCoordinateValueFromSelectedCellToolStripMenuItem.Enabled = (propertiesGrid.SelectedObject is BusinessModel.Presentation.AxisCoordinate) || (propertiesGrid.SelectedObject as BusinessModel.Presentation.AxisCoordinateValue != null);
            
            
            // Checked is synced from IsAbstract only when the item is enabled; otherwise it keeps
            // its last state.
            itemIsAbstractToolStripMenuItem.Enabled = propertiesGrid.SelectedObject as BusinessModel.Presentation.AxisCoordinate != null;
            if (itemIsAbstractToolStripMenuItem.Enabled)
            {                
                itemIsAbstractToolStripMenuItem.Checked = (propertiesGrid.SelectedObject as BusinessModel.Presentation.AxisCoordinate).IsAbstract;
            }
        }

      

        /// <summary>
        /// The dialog edits a copied list, and the coordinate's own values are replaced with the
        /// dialog's SelectedValues only on OK, so Cancel leaves the coordinate unchanged.
        /// </summary>
        private void editAxisCoordinateValues()
        {
            AxisCoordinate coord = propertiesGrid.SelectedObject as AxisCoordinate;
            // With a value in the grid, the first cast gives null and the coordinate comes from
            // the parent node, while the value itself is handed to the dialog as SelectedValue.
            AxisCoordinateValue value = propertiesGrid.SelectedObject as AxisCoordinateValue;
            if (coord == null)
                coord = (tvwPresentation.SelectedNode.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data as AxisCoordinate;
            
            
            if (coord != null)
            {
                AxisCoordinateDimensionValuesDialog dialog = new AxisCoordinateDimensionValuesDialog();
                dialog.AvailableDomains = BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains;
                dialog.SelectedValues = new List<AxisCoordinateValue>(coord.AxisCoordinateValues);
                dialog.SelectedValue = value;

                if (dialog.ShowDialog() == DialogResult.OK) 
                {
                    // Clearing and re-adding keeps the same list object the coordinate owns
                    // instead of assigning a new one.
                    coord.AxisCoordinateValues.Clear();
                    foreach (AxisCoordinateValue newValue in dialog.SelectedValues)
                    {
                        coord.AxisCoordinateValues.Add(newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order depth-first search comparing Data by reference; it returns true as soon as a
        /// match is selected, and the recursion then unwinds without visiting further nodes.
        /// EnsureVisible expands the match's ancestors and scrolls it into view before it is
        /// selected.
        /// </summary>
        private bool selectItemInTree(object item, TreeNode currentNode)
        {
            bool result = false;
            ExcelXBRLGen.ViewModel.TreeNode currentTreeNode = currentNode as ExcelXBRLGen.ViewModel.TreeNode;
            if (currentTreeNode.Data == item)
            {
                currentTreeNode.EnsureVisible();
                tvwPresentation.SelectedNode = currentTreeNode;
                result = true;
            }
            else
                foreach (TreeNode node in currentNode.Nodes)
                {
                    result = selectItemInTree(item, node);
                    if (result)
                        break;
                }
            return result;
        }
        /// <summary>
        /// The item is removed from its model parent's list; only a statement also has its tree
        /// node removed directly here. A null grid object gives an error box instead.
        /// </summary>
        private void deleteItem()
        {
            object item = propertiesGrid.SelectedObject;
            if (item != null)
            {
                if (item is StatementTable)
                {
                    // Statements sit in the manager's StatementsTable and have no model parent, so
                    // both the list entry and the root node are removed here.
                    BusinessModel.Presentation.DataModelManager.Instance.StatementsTable.Remove(item as StatementTable);
                    tvwPresentation.Nodes.Remove(tvwPresentation.SelectedNode);
                }
                if (item is TableDefinition)
                {
                    TableDefinition table = item as TableDefinition;
                    table.Parent.Tables.Remove(table);
                }
                if (item is AxisDefinition)
                {
                    AxisDefinition axis = item as AxisDefinition;
                    axis.Parent.Axises.Remove(axis);
                }
                if (item is AxisCoordinate)
                {
                    AxisCoordinate axisCoordinate = item as AxisCoordinate;
                    axisCoordinate.Parent.AxisCoordinates.Remove(axisCoordinate);
                }
                if (item is AxisCoordinateValue)
                {
                    // A value is removed from the coordinate of the parent tree node, read through
                    // AxisCoordinateNode.DataPoint, not through a parent reference on the value.
                    AxisCoordinate coordinate = ((ExcelXBRLGen.ViewModel.AxisCoordinateNode)tvwPresentation.SelectedNode.Parent).DataPoint;
                    coordinate.AxisCoordinateValues.Remove(item as AxisCoordinateValue);
                }
                // Only the deleted item itself is unregistered from the workbook selection
                // handler, not its children.
                DataModelManager.Instance.WorkbookSelectionHandler.UnregisterItem(item);
                // The grid is reloaded from whatever node is selected after the removal.
                updateSelection();
            }
            else
                MessageBox.Show("The selected item cannot be deleted","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        #region Statements

        /// <summary>
        /// Add new statement
        /// </summary>
        private void addStatement()
        {
            // Creates a statement, adds it to the model, shows it at the root and starts renaming
            // it.
            StatementTable newItem = new StatementTable();
            // Every new statement starts with the same fixed rendering schema path.
            newItem.RenderingPath = "http://www.eurofiling.info/eu/fr/xbrl/2010/rendering.xsd";
            // An empty list is set so addTableDef can add to Tables at once.
            newItem.Tables = new TableDefinitionList();
            BusinessModel.Presentation.DataModelManager.Instance.StatementsTable.Add(newItem);
            TreeNode statementNode = createStatementNode(newItem);
            // BeginEdit opens label editing on the new node, and handleAfterLabelEdit stores the
            // typed label as the statement's TargetFileName.
            statementNode.BeginEdit();
        }


        /// <summary>
        /// Used by Refresh to rebuild the node of a statement already in the model, without adding
        /// it to StatementsTable again.
        /// </summary>
        private void addStatement(StatementTable stat)
        {
            this.createStatementNode(stat);
        }

        /// <summary>
        /// Create a new statement node
        /// </summary>
        /// <param name="newItem">Statement</param>
        private TreeNode createStatementNode(StatementTable newItem)
        {
            // The node is added at the root and selected, which raises AfterSelect and so updates
            // the grid and the Excel selection.
            StatementNode statementNode = new StatementNode();
            statementNode.StatementTable = newItem;
            tvwPresentation.Nodes.Add(statementNode);
            this.tvwPresentation.SelectedNode = statementNode;
            statementNode.Refresh();
            return statementNode;
        }


        /// <summary>
        /// Get selected 
        /// </summary>
        /// <returns> Selected statement</returns>
        private StatementTable getSelectedStatement()
        {
            // Gives null when nothing is selected or the selection has no statement ancestor.
            return getStatement(this.tvwPresentation.SelectedNode);
        }

        /// <summary>
        /// Search upwards for statement starting from an inputed node to get a statement
        /// </summary>
        /// <param name="initialNode"><see cref="TreeNode"/></param>
        /// <returns><see cref="StatementTable"/></returns>
        private StatementTable getStatement(TreeNode initialNode)
        {
            StatementTable result = null;
            // The upward search returns null when no StatementNode is found, and then so does this
            // method.
            StatementNode statementNode = getStatementNode(initialNode) as StatementNode;
            if (statementNode != null)
                result = statementNode.StatementTable;
            return result;
        }

        /// <summary>
        /// Search upwards for statement starting from an inputed node to get a statement node
        /// </summary>
        /// <param name="initialNode"><see cref="TreeNode"/></param>
        /// <returns><see cref="StatementNode"/></returns>
        private TreeNode getStatementNode(TreeNode initialNode)
        {
            // Starts at the given node itself, so a selected statement node is returned as is;
            // passing the root ends the loop with null.
            TreeNode node = initialNode;
            while (node != null)
            {
                if (node is StatementNode)
                    break;
                node = node.Parent;
            }
            return node;
        }

        /// <summary>
        /// Ensure that a statement exist in inputed object and if not alert user
        /// </summary>
        private bool ensureStatementExists(Statement stat)
        {
            // Shows the error and returns false for a null statement, so callers only need to test
            // the result.
            if (stat == null)
            {
                MessageBox.Show("A statement or a statement child element must be selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            return true;
        }

        #endregion

        #region TableDefinition

        /// <summary>
        /// Add new TableDefinition
        /// </summary>
        private void addTableDef()
        {
            // The statement is found by walking up from the selected node, so any node inside a
            // statement works.
            StatementTable statement = getSelectedStatement();
            if (ensureStatementExists(statement))
            {
                TableDefinition newItem = new TableDefinition();
                statement.Tables.Add(newItem);
                // The node stored for this statement in StatementNode.TableNodesDictionary is
                // refreshed to show the new table.
                StatementNode.TableNodesDictionary[statement].Refresh();
            }
        }
        
        /// <summary>
        /// Search upwards for table definition starting from a selected node to get a TableDefinition
        /// </summary>
        /// <returns>TableDefinition</returns>
        private TableDefinition getSelectedTableDef()
        {
            // Gives null when nothing is selected or the selection has no TableNode ancestor.
            return getTableDef(this.tvwPresentation.SelectedNode);
        }

        /// <summary>
        /// Search upwards for table definition starting from a param node to get a TableDefinition
        /// </summary>
        /// <param name="initialNode">TreeNode</param>
        /// <returns>TableDefinition</returns>
        private TableDefinition getTableDef(TreeNode initialNode)
        {
            TableDefinition result = null;
            // The upward search returns null when no TableNode is found, and then so does this
            // method.
            TableNode tableNode = getTableDefNode(initialNode) as TableNode;
            if (tableNode != null)
                result = tableNode.Table;
            return result;
        }

        /// <summary>
        /// Search upwards for table definition starting from a param node to get a TableNode
        /// </summary>
        /// <param name="initialNode"><see cref="TreeNode"/></param>
        /// <returns><see cref="TableNode"/></returns>
        private TreeNode getTableDefNode(TreeNode initialNode)
        {
            // Starts at the given node itself, so a selected table node is returned as is; passing
            // the root ends the loop with null.
            TreeNode node = initialNode;
            while (node != null)
            {
                if (node is TableNode)
                    break;
                node = node.Parent;
            }
            return node;
        }

        /// <summary>
        /// Determine if table definition exists and if not alert user
        /// </summary>
        /// <returns>table definition exists in the param</returns>
        private bool ensureTableDefExists(TableDefinition tableDef)
        {
            // Shows the error and returns false for a null table, so callers only need to test the
            // result.
            if (tableDef == null)
            {
                MessageBox.Show("A table definition or a table child element must be selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #endregion
        
        #region TreeNode
        /// <summary>
        /// Create a  new TableDefinition node
        /// </summary>
        /// <param name="newItem">new TableDefinition</param>
        /// <param name="parent">Parent statement</param>
        /// <returns>tree node</returns>
        private TreeNode createTableDefinitionNode(TableDefinition newItem,Statement parent)
        {
            TableNode tableDefNode = new TableNode();
            tableDefNode.Table = newItem;
            tvwPresentation.Nodes.Add(tableDefNode);
            tvwPresentation.SelectedNode = tableDefNode;
            tableDefNode.Refresh();
            return tableDefNode;
        }

        #endregion


        /// <summary>
        /// Add a new axis coordinate as child of the currently selected item in the tree.
        /// </summary>
        private AxisCoordinate addAxisCoordinate()
        {
            // Returns the new coordinate, or null after an error box when the grid's object cannot
            // hold coordinates.
            AxisCoordinate coordinate = null;
            IAxisCoordinateParent parentAxis = propertiesGrid.SelectedObject as IAxisCoordinateParent;
            if (parentAxis != null)
            {
                coordinate = new AxisCoordinate();
                // New coordinates start with a fixed placeholder text, added at the end of the
                // parent's list.
                coordinate.Text = "AxisCoordinate";
                parentAxis.AxisCoordinates.Add(coordinate);
                // An AxisDefinition parent is refreshed through AxisTreeNode.NodesDictionary; any
                // other parent is looked up as an AxisCoordinate in
                // AxisCoordinateNode.NodesDictionary.
                if (parentAxis is AxisDefinition)
                {
                    AxisTreeNode.NodesDictionary[parentAxis as AxisDefinition].Refresh();
                }
                else
                {
                    AxisCoordinateNode.NodesDictionary[parentAxis as AxisCoordinate].Refresh();
                }
            }
            else
            {
                MessageBox.Show("No suitable parent item was selected in the current presentation tree.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return coordinate;
        }

        /// <summary>
        /// Add a new axis definition as child of the currently selected table definition.
        /// </summary>
        private AxisDefinition addAxisDef(AxisType axisType)
        {
            // Returns null when there is no active workbook or no table ancestor, each case after
            // its own error box.
            AxisDefinition axis = null;
            if (BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveWorkbook != null)
            {
                TableDefinition currentTableDef = getSelectedTableDef();
                if (ensureTableDefExists(currentTableDef))
                {
                    axis = addAxisDef(axisType, currentTableDef);
                    // The table's node, found through TableNode.NodesDictionary, is refreshed to
                    // show the new axis and the coordinates parsed into it.
                    TableNode.NodesDictionary[currentTableDef].Refresh();
                }
            }
            else
                MessageBox.Show("Please, open the table definition workbook first.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return axis;
        }

        /// <summary>
        /// Add a new axis definition to parent TableDefinition
        /// </summary>
        private AxisDefinition addAxisDef(AxisType axisType,TableDefinition tableDef)
        {
            AxisDefinition axis = null;
            // The axis is added to the table before parsing, so if parsing throws, the axis stays
            // with the coordinates added before the failure and only a message is shown.
            Excel.Workbook activeWorkbook = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveWorkbook;
            if (activeWorkbook != null && activeWorkbook.Sheets.Count > 0)
            {
                // Cells are read from the active sheet, while the ranges to parse come from the
                // application's current Selection.
                Excel.Worksheet activeSheet = (Excel.Worksheet)activeWorkbook.ActiveSheet;
                axis = new BusinessModel.Presentation.AxisDefinition();
                axis.AxisType = axisType;
                tableDef.Axises.Add(axis);
                if (axis.AxisType == AxisType.Column)
                {
                    try
                    {
                        // Column and Row are parsed from the selection here; any other axis type
                        // gets no coordinates.
                        parseColumnStructure(axis, activeSheet);
                    }
                    catch
                    {
                        MessageBox.Show("Couldn't parse column structure in current selection.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                if (axis.AxisType == AxisType.Row)
                {
                    try
                    {
                        parseRowStructure(axis, activeSheet);
                    }
                    catch
                    {
                        MessageBox.Show("Couldn't parse row structure in current selection.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Couldn't find an active workbook, or the current workbook has no sheets.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return axis;
        }

        /// <summary>
        /// Turns each selected row into a coordinate and nests it using three stacks that move
        /// together: the indent, the start column and the parent object of each open level.
        /// </summary>
        private void parseRowStructure(AxisDefinition axisDef, Excel.Worksheet sheet)
        {
            // BeginUpdate stops the tree repainting while coordinates are added, and the finally
            // makes EndUpdate run even when a cell read throws, since addAxisDef catches that
            // exception.
            tvwPresentation.BeginUpdate();
            try
            {
                // initial setup
                Excel.Range rng = (Excel.Range)BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.Selection;

                // parsing structures
                Stack<IAxisCoordinateParent> parentStack = new Stack<IAxisCoordinateParent>();
                // The stacks always have the same size. Their bottom entry, indent 0, column 0 and
                // axisDef, is never popped, because every real column number is at least 1 and
                // indent is never below 0.
                Stack<int> indentStack = new Stack<int>();
                Stack<int> indexStack = new Stack<int>();

                parentStack.Push(axisDef);
                indentStack.Push(0);
                indexStack.Push(0);
                // current is the last coordinate created; it becomes the parent when a later row
                // goes deeper.
                IAxisCoordinateParent current = axisDef;

                // Areas of a multi-area selection are parsed in order, and the stacks and current
                // carry over, so a later area continues the hierarchy left by the earlier one.
                foreach (Excel.Range area in rng.Areas)
                {
                    int colStart = area.Column;
                    int rowStart = area.Row;
                    // colEnd and rowEnd are exclusive; for area B3:D10 this gives colStart 2,
                    // colEnd 5, rowStart 3, rowEnd 11.
                    int colEnd = colStart + area.Columns.Count;
                    int rowEnd = rowStart + area.Rows.Count;

                    for (int row = rowStart; row < rowEnd; row++)
                    {
                        //obtaining indent level
                        Excel.Range firstCell = (Excel.Range)sheet.Cells[row, (colEnd - 1)];
                        // Indent is always read from the cell in the area's last column, at colEnd
                        // - 1.
                        int indentLevel = (int)firstCell.IndentLevel;

                        //obtaining text (from the first non-empty cell)
                        int leastIndex = -1;
                        // If that last-column cell is merged, leastIndex becomes colEnd minus the
                        // merge width, the merge's first column when the merge ends at the area's
                        // right edge: colEnd 5 with a 3-column merge gives 2. The loop below then
                        // keeps that value.
                        if ((bool)firstCell.MergeCells)
                        {
                            leastIndex = colEnd - (firstCell.MergeArea.Columns.Count);
                        }

                        //assembling full text
                        StringBuilder sb = new StringBuilder();
                        // The text joins every cell of the row within the area, each followed by a
                        // space, so cells "A", "" and "B" give "A  B " before trimming; leastIndex
                        // takes the first non-empty column if still unset.
                        for (int col = colStart; col < colEnd; col++)
                        {
                            string txt = ((Excel.Range)sheet.Cells[row, col]).Text.ToString();
                            if (!string.IsNullOrEmpty(txt) && leastIndex == -1)
                            {
                                leastIndex = col;
                            }
                            sb.AppendFormat("{0} ", txt);
                        }

                        // A blank row without a merge has no text cell, so it gives no coordinate.
                        if (leastIndex == -1)
                        {
                            continue;
                        }

                        //adding item to data model

                        firstCell = (Excel.Range)sheet.Cells[row, leastIndex];

                        AxisCoordinate axisCoordinate = null;

                        //verify indentLevel (popup is indent decreased or the right bottom cell reached begining)
                        if (indentLevel < indentStack.Peek() || leastIndex < indexStack.Peek())
                        {
                            // Pops while the row is shallower than the top level by indent or by
                            // column. With stacked columns 0, 2, 3 and a row starting in column 2,
                            // the column-3 level is popped, 2 < 2 fails, and the row is added to
                            // the parent stored with the column-2 level, as a sibling of the
                            // earlier column-2 rows.
                            while (indentLevel < indentStack.Peek() || leastIndex < indexStack.Peek())
                            {
                                indentStack.Pop();
                                indexStack.Pop();
                                parentStack.Pop();
                            }
                        }//verify the intedLevel (increase or same indent level)
                        else if (leastIndex > indexStack.Peek() || indentLevel > indentStack.Peek())
                        {
                            // A deeper row pushes a level whose parent is current, the previous
                            // row's coordinate. Example: row A in column 2 pushes (0, 2, axisDef)
                            // and goes under axisDef; row B in column 3 pushes (0, 3, A) and goes
                            // under A; row C in column 3 changes nothing and also goes under A.
                            indentStack.Push(indentLevel);
                            indexStack.Push(leastIndex);
                            parentStack.Push(current);
                        };
                        axisCoordinate = new AxisCoordinate();
                        // Trimming comes first, then removeDots strips trailing dot leaders from
                        // the label.
                        axisCoordinate.Text = removeDots(sb.ToString().Trim());
                        // ExcelLocation is the absolute A1 address of the text cell, such as
                        // "$C$7".
                        axisCoordinate.ExcelLocation = firstCell.get_Address(true, true, Excel.XlReferenceStyle.xlA1, null, null);
                        
                        current = axisCoordinate;

                        // The coordinate is always added to the parent on top of the stack after
                        // the push or pops above.
                        parentStack.Peek().AxisCoordinates.Add(current);
                        // The text cell is registered with the workbook selection handler under
                        // the new coordinate, the same pairing propertiesGrid_PropertyValueChanged
                        // replaces when ExcelLocation is edited.
                        DataModelManager.Instance.WorkbookSelectionHandler.RegisterItem(sheet.Application.ActiveWorkbook, sheet, firstCell, current);

                        if ((bool)firstCell.MergeCells)
                        {
                            // A vertically merged text cell covers several rows; skipping them
                            // stops the covered rows being read again. A 3-row merge starting at
                            // row 5 sets row to 7, and the loop's increment moves on to row 8.
                            row = row + (firstCell.MergeArea.Rows.Count - 1);
                        }
                    }
                }
            }
            finally
            {
                tvwPresentation.EndUpdate();
            }
        }

        /// <summary>
        /// Strips a run of two or more dots at the end of the text: "Cash...." becomes "Cash" and
        /// "Cash ...." becomes "Cash " with its space kept. A single dot, as in "Inc.", and dots
        /// not at the end are left unchanged; text with no match is returned as is.
        /// </summary>
        private string removeDots(string inString)
        {
            string pattern = @"(?'before'.*?)(?'after'\.{2,})$";
            string replacement = "${before}";
            Regex rgx = new Regex(pattern);
            return rgx.Replace(inString, replacement);
        }


        /// <summary>
        /// Parse column structures using Excel formatting
        /// </summary>
        private void parseColumnStructure(AxisDefinition axisDef,Excel.Worksheet sheet)
        {
            // Builds nested column coordinates from header rows: for each column of the area it
            // tracks the current parent and the last merge area used, so a merged header becomes
            // the parent of the cells below every column it spans.
            tvwPresentation.BeginUpdate();	
            try
            {
                // initial setup
                 Excel.Range rng = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.Selection as Excel.Range;
                // If the selection is not a range, such as a selected shape, the cast gives null
                // and nothing is added.
                if (rng != null)
                {
       
                    foreach (Excel.Range area in rng.Areas)
                    {
                        int colStart = area.Column;
                        int rowStart = area.Row;
                        int colEnd = colStart + area.Columns.Count;
                        int rowEnd = rowStart + area.Rows.Count;
                        // parentArray[i] is the parent for a new coordinate in column colStart + i
                        // and starts as axisDef; lastHeadRanges[i] is the address of the merge
                        // area last turned into a coordinate in that column and starts as null.
                        IAxisCoordinateParent[] parentArray = new IAxisCoordinateParent[area.Columns.Count];
                        string[] lastHeadRanges = new string[area.Columns.Count];

                        for (int i = 0; i < area.Columns.Count; i++)
                        {
                            parentArray[i] = axisDef;
                        }

                        for (int row = rowStart; row < rowEnd; row++)
                        {
                            int arrayIndex = 0;
                            for (int col = colStart; col < colEnd; col++)
                            {
                                Excel.Range firstCell = (Excel.Range)sheet.Cells[row, col];
                                // The MergeArea of an unmerged cell is the cell itself, so
                                // headRange is always an address, such as "$B$1:$C$1" for a merge
                                // or "$B$2" for a single cell.
                                string headRange = firstCell.MergeArea.get_Address(true, true, Excel.XlReferenceStyle.xlA1, null, null);
                               
                                // A merge area already used in this column, as when a vertical
                                // merge continues from an earlier row, gives no new coordinate and
                                // the column keeps its parent.
                                if (headRange != lastHeadRanges[arrayIndex])
                                {
                                    AxisCoordinate axisCoordinate = new AxisCoordinate();
                                    axisCoordinate.Text = firstCell.Text.ToString();
                                    axisCoordinate.ExcelLocation = firstCell.get_Address(true, true, Excel.XlReferenceStyle.xlA1, null, null);
                                 
                                    // The new coordinate goes under the parent of its leftmost
                                    // column, and the loop below makes it the parent and last
                                    // range of every column it spans. Example: B1:C1 merged as
                                    // "Total" becomes parent of columns 0 and 1; in row 2, B2 and
                                    // C2 each become children of "Total".
                                    parentArray[arrayIndex].AxisCoordinates.Add(axisCoordinate);
                                    DataModelManager.Instance.WorkbookSelectionHandler.RegisterItem(sheet.Application.ActiveWorkbook, sheet, firstCell, axisCoordinate);
                                    for (int i = 0; i < firstCell.MergeArea.Columns.Count; i++)
                                    {
                                        parentArray[arrayIndex] = axisCoordinate;
                                        lastHeadRanges[arrayIndex] = headRange;
                                        arrayIndex++;
                                    }
                                }
                                else
                                {
                                    // A reused merge still advances the column index by its full
                                    // width, so later columns keep lining up with their array
                                    // slots.
                                    arrayIndex = arrayIndex + firstCell.MergeArea.Columns.Count;
                                }
                                // col jumps past the rest of the merge; with the loop's increment
                                // the next cell read is the first column after it.
                                col = col + (firstCell.MergeArea.Columns.Count - 1);
                            }
                        }
                    }
                }
            }
            finally
            {
                tvwPresentation.EndUpdate();
            }
        }

        /// <summary>
        /// Handle selection change in tree control
        /// </summary>
        private void tvwPresentation_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // AfterSelect fires for mouse, keyboard and code changes of SelectedNode alike, so
            // every selection path ends in updateSelection.
            updateSelection(); 
        }

        /// <summary>
        /// Also called by deleteItem, so the grid never keeps showing a deleted object.
        /// </summary>
        private void updateSelection()
        {
            // if current selection is a ExcelXBRLGen.ViewModel.TreeNode
            if (tvwPresentation.SelectedNode is ExcelXBRLGen.ViewModel.TreeNode)
            {
                propertiesGrid.SelectedObject = ((ExcelXBRLGen.ViewModel.TreeNode)tvwPresentation.SelectedNode).Data;
                // The same object is handed to WorkbookSelectionHandler.SelectItem, so the Excel
                // side follows the tree selection.
                BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.SelectItem(propertiesGrid.SelectedObject);
            }
            else
            {
                // otherwise, the selection is cleared
                propertiesGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// Applies a drop prepared by ItemDrag and DragOver: it rechecks the parent rule at the
        /// drop point, then hands off to one helper chosen by the target's data type, passing both
        /// the dragged object and a clone.
        /// </summary>
        private void tvwPresentation_DragDrop(object sender, DragEventArgs e)
        {            
            Point pt = tvwPresentation.PointToClient(new Point(e.X, e.Y));
            ViewModel.TreeNode currentTreeNode = (ExcelXBRLGen.ViewModel.TreeNode)tvwPresentation.HitTest(pt).Node;            
            // A null _oldParentItem means the drag did not start in this tree, so such drops are
            // ignored.
            if (currentTreeNode != null && _oldParentItem != null)
            {
                tvwPresentation.SelectedNode = currentTreeNode;
                string[] formats = e.Data.GetFormats();
                if (formats != null && formats.Length > 0 && e.Data.GetDataPresent(formats[0]))
                {
                    ExcelXBRLGen.BusinessModel.IParentTester draggedData = e.Data.GetData(formats[0]) as ExcelXBRLGen.BusinessModel.IParentTester;
                    // The clone is made for every drop with a readable payload, but the helpers
                    // use it only when the effect is Copy.
                    ICloneable clone=(ICloneable)draggedData;
                    ExcelXBRLGen.BusinessModel.IParentTester draggedCopy = clone.Clone() as ExcelXBRLGen.BusinessModel.IParentTester;
                    // The DragOver test is repeated because the drop point is hit-tested afresh
                    // here.
                    if (draggedData != null && draggedData.CanBeParent(currentTreeNode.Data) && draggedData != currentTreeNode.Data)
                    {
                        // Targets are tested with separate ifs: a Statement target goes to
                        // dropTable, a TableDefinition target to dropAxis, and a coordinate parent
                        // to the coordinate or value helper.
                        if (currentTreeNode.Data is BusinessModel.Presentation.Statement)
                        {
                            dropTable(e, currentTreeNode, draggedData, draggedCopy);

                        }
                        if (currentTreeNode.Data is BusinessModel.Presentation.TableDefinition)
                        {
                            dropAxis(e, currentTreeNode, draggedData, draggedCopy);
                        }
                        // Under a coordinate parent, the dragged object's own type decides between
                        // moving a coordinate and moving a coordinate value.
                        if (currentTreeNode.Data is BusinessModel.Presentation.IAxisCoordinateParent)
                        {
                            if (draggedData is BusinessModel.Presentation.AxisCoordinate)
                            {
                                dropAxisCoord(e, currentTreeNode, draggedData, draggedCopy);
                            }
                            if (draggedData is BusinessModel.Presentation.AxisCoordinateValue)
                            {
                                dropAxisCoordValue(e, currentTreeNode, draggedData, draggedCopy);
                            }
                            
                        }
                    }

                }                
            }
            // Cleared on every path, including ignored drops, so it cannot leak into the next
            // drag.
            _oldParentItem = null;
        }

        /// <summary>
        /// On Move the value is removed from the old parent coordinate and the same object is added
        /// to the target; on Copy the clone is added and the original stays where it was.
        /// </summary>
        private void dropAxisCoordValue(DragEventArgs e, ExcelXBRLGen.ViewModel.TreeNode currentTreeNode, ExcelXBRLGen.BusinessModel.IParentTester draggedData, ExcelXBRLGen.BusinessModel.IParentTester draggedCopy)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate ac = _oldParentItem as ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate;
                ac.AxisCoordinateValues.Remove(draggedData as ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue);

            }
            // The target is used as an AxisCoordinate, since only coordinates hold values.
            ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate target = currentTreeNode.Data as ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinate;
            if (e.Effect == DragDropEffects.Copy)
            {   
                target.AxisCoordinateValues.Add(draggedCopy as ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue);
            }
            else
                target.AxisCoordinateValues.Add(draggedData as ExcelXBRLGen.BusinessModel.Presentation.AxisCoordinateValue);
                      
        }

        /// <summary>
        /// On Move the coordinate leaves its old parent's AxisCoordinates and the same object joins
        /// the target's; on Copy the clone is added and the original stays.
        /// </summary>
        private void dropAxisCoord(DragEventArgs e, ExcelXBRLGen.ViewModel.TreeNode currentTreeNode, ExcelXBRLGen.BusinessModel.IParentTester draggedData, ExcelXBRLGen.BusinessModel.IParentTester draggedCopy)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                ExcelXBRLGen.BusinessModel.Presentation.IAxisCoordinateParent ac = _oldParentItem as ExcelXBRLGen.BusinessModel.Presentation.IAxisCoordinateParent;
                ac.AxisCoordinates.Remove(draggedData);

            }
            ExcelXBRLGen.BusinessModel.Presentation.IAxisCoordinateParent target = currentTreeNode.Data as ExcelXBRLGen.BusinessModel.Presentation.IAxisCoordinateParent;
            if (e.Effect == DragDropEffects.Copy)
            {
                target.AxisCoordinates.Add(draggedCopy);
            }
            else
                target.AxisCoordinates.Add(draggedData);

        }

        /// <summary>
        /// On Move the axis leaves the old table's Axises and the same object joins the target
        /// table's; on Copy the clone is added instead.
        /// </summary>
        private void dropAxis(DragEventArgs e, ExcelXBRLGen.ViewModel.TreeNode currentTreeNode, ExcelXBRLGen.BusinessModel.IParentTester draggedData, ExcelXBRLGen.BusinessModel.IParentTester draggedCopy)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                ExcelXBRLGen.BusinessModel.Presentation.TableDefinition td = _oldParentItem as ExcelXBRLGen.BusinessModel.Presentation.TableDefinition;
                td.Axises.Remove(draggedData);

            }
            ExcelXBRLGen.BusinessModel.Presentation.TableDefinition target = currentTreeNode.Data as ExcelXBRLGen.BusinessModel.Presentation.TableDefinition;
            if (e.Effect == DragDropEffects.Copy)
            {
                target.Axises.Add(draggedCopy);
            }
            else
                target.Axises.Add(draggedData);

        }

        /// <summary>
        /// On Move the table leaves the old statement's Tables and the same object joins the target
        /// statement's; on Copy the clone is added instead.
        /// </summary>
        private void dropTable(DragEventArgs e, ExcelXBRLGen.ViewModel.TreeNode currentTreeNode, ExcelXBRLGen.BusinessModel.IParentTester draggedData, ExcelXBRLGen.BusinessModel.IParentTester draggedCopy)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                ExcelXBRLGen.BusinessModel.Presentation.StatementTable st = _oldParentItem as ExcelXBRLGen.BusinessModel.Presentation.StatementTable;
                st.Tables.Remove(draggedData);

            }
            ExcelXBRLGen.BusinessModel.Presentation.StatementTable target = currentTreeNode.Data as ExcelXBRLGen.BusinessModel.Presentation.StatementTable;
            if (e.Effect == DragDropEffects.Copy)
            {
                target.Tables.Add(draggedCopy);
            }
            else
                target.Tables.Add(draggedData);

        }

        private void dragScroll(object sender, DragEventArgs e)
        {
            // sender is the tree, and the pointer is read from Cursor.Position rather than from
            // the event arguments.
            TreeView treeview = sender as TreeView;
            Point pt = treeview.PointToClient(Cursor.Position);
            // DragOver comes only while the cursor is over the tree, so the tree scrolls one line
            // on every DragOver while the cursor is within one item height of an edge.
            if (pt.Y > treeview.ClientSize.Height - treeview.ItemHeight)
            {
                SendMessage(treeview.Handle, WM_VSCROLL, SB_LINEDOWN, 0);
            }
            if (pt.Y < treeview.ItemHeight)
            {
                SendMessage(treeview.Handle, WM_VSCROLL, SB_LINEUP, 0);
            }
            // The left and right margins use ItemHeight as their width too, so both axes share one
            // edge size.
            if (pt.X > treeview.ClientSize.Width - treeview.ItemHeight)
            {
                SendMessage(treeview.Handle, WM_HSCROLL, SB_LINERIGHT, 0);
            }
            if (pt.X < treeview.ItemHeight)
            {
                SendMessage(treeview.Handle, WM_HSCROLL, SB_LINELEFT, 0);
            }
        }


        #endregion

        /// <summary>
        /// Win32 SendMessage from user32, used by dragScroll to scroll the tree by one line.
        /// </summary>
        [DllImport("user32.dll")]
        static extern Int32 SendMessage(IntPtr hWnd, UInt32 wMsg, UInt32 wParam, Int32 lParam);

        /// <summary>
        /// Reads every cell of the Excel selection, looks each text up as a domain value and adds
        /// it to the target coordinate, refusing a second value of the same dimension and asking
        /// first when an ancestor coordinate already has the same value.
        /// </summary>
        private void importCoordinateValueFromSelectedCellToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // With a coordinate value in the grid, the coordinate of its parent node is the target
            // instead.
            AxisCoordinate coord = propertiesGrid.SelectedObject as AxisCoordinate;

            if (coord == null)
                coord = (tvwPresentation.SelectedNode.Parent as ExcelXBRLGen.ViewModel.TreeNode).Data as AxisCoordinate;

            if (coord != null)
            {
                Excel.Workbook activeWorkbook = BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.ActiveWorkbook;
                
                if (activeWorkbook != null && activeWorkbook.Sheets.Count > 0)
                {
                    Excel.Worksheet activeSheet = (Excel.Worksheet)activeWorkbook.ActiveSheet;
                    // The selection is cast to a range directly, so a non-range selection fails
                    // here.
                    Excel.Range rng = (Excel.Range)BusinessModel.Presentation.DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp.Selection;

                    foreach (Excel.Range area in rng.Areas)
                    {
                        int x = area.Column;
                        int y = area.Row;
                        int colEnd = x + area.Columns.Count;
                        int rowEnd = y + area.Rows.Count;

                        // empty and total are counted per area, so an area of only blank cells
                        // shows the empty message even when another area held values.
                        int empty=0, total=0;
                        for (int row = y; row < rowEnd; row++)
                        {
                            for (int col = x; col < colEnd; col++)
                            {
                                Excel.Range firstCell = (Excel.Range)activeSheet.Cells[row, col];
                                // Text is the cell's displayed string, so the lookup sees
                                // formatted text, not the raw value.
                                string value = (string)firstCell.Text;

                                total++;
                                if (String.IsNullOrEmpty(value.Trim()))
                                    empty++;

                                // findItemByText returns a fresh value object, or null when the
                                // text does not name a known item.
                                AxisCoordinateValue item = findItemByText(value);
                                if (item!=null)
                                {
                                    bool isExists = false;
                                    // One value per dimension: a cell whose dimension the
                                    // coordinate already has is refused with a message, whatever
                                    // item it names.
                                    foreach (AxisCoordinateValue existValue in coord.AxisCoordinateValues)
                                    {

                                        if (item.Dimension.DomainItem.Name.Equals(existValue.Dimension.DomainItem.Name))
                                        {
                                            isExists = true; break;
                                        }

                                    }
                                    if (!isExists)
                                    {
                                        bool isValueExistOnUpperLevel=false;
                                        // Walks up through ancestor coordinates only; a match
                                        // needs both the same dimension name and the same item
                                        // label, and the walk stops at the first match or at a
                                        // non-coordinate parent.
                                        if (coord.Parent is AxisCoordinate)
                                        {

                                            AxisCoordinate upperCoord = (AxisCoordinate)coord.Parent;
                                            while (upperCoord != null)
                                            {
                                                
                                                foreach (AxisCoordinateValue existValue in upperCoord.AxisCoordinateValues)
                                                {
                                                    if (item.Dimension.DomainItem.Name.Equals(existValue.Dimension.DomainItem.Name) && item.DimensionItem.DomainItem.Label.Equals(existValue.DimensionItem.DomainItem.Label))
                                                    {
                                                        isValueExistOnUpperLevel = true;
                                                        break;
                                                    }

                                                }
                                                if (isValueExistOnUpperLevel)
                                                    break;

                                                if (upperCoord.Parent is AxisCoordinate)
                                                    upperCoord = (AxisCoordinate)upperCoord.Parent;
                                                else
                                                    upperCoord = null;
                                            }
                                        }

                                        if (!isValueExistOnUpperLevel)
                                        {
                                            coord.AxisCoordinateValues.Add(item);
                                            tvwPresentation.Refresh();
                                        }
                                        else
                                        {
                                            // The question defaults to No, so pressing Enter does
                                            // not add the duplicate.
                                            DialogResult dialogResult = MessageBox.Show(value + " is assigned to coordinate on upper level. Do you want to add it to current coordinate?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                            if (dialogResult == DialogResult.Yes)
                                            {
                                                coord.AxisCoordinateValues.Add(item);
                                                tvwPresentation.Refresh();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Coordinate has already value of the same dimension as selected cell – delete it and try again");
                                    }
                                }
                                else if (!String.IsNullOrEmpty(value.Trim()))
                                {
                                    // Only non-blank text that matched nothing gets this message;
                                    // blank cells are just counted.
                                    MessageBox.Show("Value from selected cell not found in data model");
                                }

                            }
                        }
                        // Shown once per area, after all its cells were read.
                        if (empty == total)
                        {
                            MessageBox.Show("Empty cell(s) chosen");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses cell text as "domain:dimension/item" or "domain:item" and returns a new value
        /// bound to the first matching dimension item, or null.
        /// </summary>
        private AxisCoordinateValue findItemByText(string value)
        {
            
            AxisCoordinateValue item = null;
            string[] code;

            if (value.Contains("/"))
            {
                code = new string[3];

                // Without ":" before the "/" (as in a date-time such as "1/2/2025 10:30") no parts
                // are built, and the method returns null.
                int domainPosition = value.IndexOf(":");
                // Both positions are of the first ":" and the first "/" in the text.
                int dimensionDomainItemPosition = value.IndexOf("/");
                if (domainPosition != -1 && domainPosition < dimensionDomainItemPosition)
                {
                    // Example: "X1 : d2 / Item A" splits into "X1", "d2" and "Item A" once each
                    // part is trimmed.
                    code[0] = value.Substring(0, domainPosition);
                    code[1] = value.Substring(domainPosition + 1, dimensionDomainItemPosition - domainPosition - 1);
                    code[2] = value.Substring(dimensionDomainItemPosition + 1);

                    for (int i = 0; i < 3; i++)
                    {
                        code[i] = code[i].Trim();
                    }

                    foreach (Domain domain in DataModelManager.Instance.AvailableDomains)
                    {
                        // The domain code is compared ignoring case.
                        if (domain.Code.ToUpper().Equals(code[0].ToUpper()))
                        {
                            foreach (Dimension dimension in domain.Dimensions)
                            {
                                // The dimension name must match exactly, including case.
                                if (dimension.DomainItem.Name.Equals(code[1]))
                                {
                                    DimensionItem result = findValue(code[2], dimension);
                                    if (result != null)
                                    {
                                        item = new AxisCoordinateValue();
                                        item.DimensionItem = result;
                                        item.Dimension = dimension;
                                        break;
                                    }
                                }

                            }
                            // If no dimension named by the middle part holds the item, the text
                            // after ":" is treated as one label containing "/" and searched in
                            // every dimension of the domain; "X1:Total/Other" then looks for a
                            // label "Total/Other".
                            if (item == null)
                            {
                                foreach (Dimension dimension in domain.Dimensions)
                                {
                                    DimensionItem result = findValue(code[1] + "/" + code[2], dimension);
                                    if (result != null)
                                    {
                                        item = new AxisCoordinateValue();
                                        item.DimensionItem = result;
                                        item.Dimension = dimension;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                // Two-part form: every dimension of the matching domain is searched, and the first
                // one holding the item wins.
                code = new string[2];

                int domainPosition = value.IndexOf(":");


                // Text without ":" builds nothing and gives null, which the caller reports only
                // when it is not blank.
                if (domainPosition != -1)
                {
                    code[0] = value.Substring(0, domainPosition);
                    code[1] = value.Substring(domainPosition + 1);

                    for (int i = 0; i < 2; i++)
                    {
                        code[i] = code[i].Trim();
                    }

                    foreach (Domain domain in DataModelManager.Instance.AvailableDomains)
                    {
                        if (domain.Code.ToUpper().Equals(code[0].ToUpper()))
                        {
                            foreach (Dimension dimension in domain.Dimensions )
                            {
                                DimensionItem result = findValue(code[1], dimension);
                                if (result != null)
                                {
                                    item = new AxisCoordinateValue();
                                    item.DimensionItem = result;
                                    item.Dimension = dimension;
                                    break;
                                }
                            }
                        }
                    }
                }

            }


            return item;
        }

        /// <summary>
        /// Depth-first, pre-order search comparing labels with spaces removed and case ignored, so
        /// "Item A" matches "ITEMA". A label equal to the value plus "/NOT-APPLICABLE" also
        /// matches: "Item A" finds "Item A/Not-applicable". The first match in tree order is
        /// returned.
        /// </summary>
        private DimensionItem findValue(string value, IDimensionItemParent dim)
        {
            DimensionItem result = null;
            string valueString = value.Replace(" ", "").ToUpper();
            foreach (DimensionItem dItem in dim.DimensionItems)
            {
                string itemString = (dItem.Label.Replace(" ", "").ToUpper());
                if (itemString.Equals(valueString) || (valueString + "/NOT-APPLICABLE").Equals(itemString))
                    return dItem;
                else
                {
                    result = findValue(value, dItem);
                    if (result != null)
                        return result;
                }
            }
            return result;            
        }

        #region reload statement tables

        /// <summary>
        /// Rebinds every coordinate value to the current domains by matching each dimension item's
        /// Id.
        /// </summary>
        private void idToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reloadStatementTables(true);
        }

        /// <summary>
        /// Rebinds every coordinate value to the current domains by matching each dimension item's
        /// label.
        /// </summary>
        private void nameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reloadStatementTables(false);
        }

        /// <summary>
        /// Walks every statement, table and axis definition and rebinds each coordinate value,
        /// asking the user to pick a replacement whenever no match is found.
        /// </summary>
        private void reloadStatementTables(bool byId)
        {
            // newValues caches replacements for the whole run, so one old value is resolved or
            // asked about only once.
            Dictionary<string, AxisCoordinateValue> newValues = new Dictionary<string, AxisCoordinateValue>();
            // The list of all selectable values is built once and shared by every prompt of this
            // run.
            string[] comboValues = getAllAvailableValues();
            foreach (StatementTable st in DataModelManager.Instance.StatementsTable)
            {                
                foreach (TableDefinition td in st.Tables)
                {
                    foreach (AxisDefinition ad in td.Axises)
                    {
                        // Only coordinates reached through axis definitions are visited;
                        // updateAxisCoordinates recurses into child coordinates.
                        updateAxisCoordinates(ad.AxisCoordinates, byId, newValues, comboValues);
                    }
                }
            }
            tvwPresentation.Refresh();
        }

        private void updateAxisCoordinates(AxisCoordinateList axisCoordinateList, bool byId, Dictionary<string, AxisCoordinateValue> newValues, string[] comboValues)
        {

            foreach (AxisCoordinate ac in axisCoordinateList)
            {
                // An index loop is used so the value at position i can be replaced in place.
                for (int i = 0; i < ac.AxisCoordinateValues.Count; i++)
                {
                    AxisCoordinateValue acv = ac.AxisCoordinateValues[i];
                    // A "Clear dimension" value names no item, so there is nothing to update.
                    if (acv.DimensionItem == null)
                        continue;
                    // The old identity is captured before acv is overwritten, since it forms the
                    // cache key for a manual choice.
                    string oldName = acv.DimensionItem.Label;
                    string oldDomainCode = acv.Dimension.DomainItem.Parent.Code;
                    string oldDimCode = acv.Dimension.DomainItem.Name;
                    string oldId = acv.DimensionItem.DomainItem.Id;
                    if (byId)
                    {
                        acv = updateAxisCoordinateValueById(acv, newValues);
                    }
                    else
                    {
                        acv = updateAxisCoordinateValueByName(acv, newValues);
                    }
                    // No match: the user picks from every available value, shown with the old
                    // label.
                    if (acv == null)
                    {
                        SelectValueForm svf = new SelectValueForm(oldName, comboValues);
                        if (svf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string selectedValue = svf.comboBox1.SelectedValue.ToString();
                            // The picked string has the shape built by getAllAvailableValues;
                            // "[D1/d2] Item A" gives domainCode "D1", dimCode "d2" and value "Item
                            // A".
                            string domainCode = selectedValue.Substring(selectedValue.IndexOf("[") + 1, selectedValue.IndexOf("/") - selectedValue.IndexOf("[") - 1);
                            string dimCode = selectedValue.Substring(selectedValue.IndexOf("/") + 1, selectedValue.IndexOf("] ") - selectedValue.IndexOf("/") - 1);
                            string value = selectedValue.Substring(selectedValue.IndexOf("] ") + 2);
                            // The cache is first tried under two keys built from the picked
                            // domain, dimension and label, with a clone taken on a hit.
                            if (newValues != null && newValues.ContainsKey(domainCode + dimCode + value))
                            {
                                acv = (AxisCoordinateValue)newValues[domainCode + dimCode + value].Clone();                                
                            }
                            else if (newValues != null & newValues.ContainsKey(dimCode + value))
                            {
                                acv = (AxisCoordinateValue)newValues[dimCode + value].Clone();
                            }
                            else
                            {
                                // Otherwise a fresh value is built and cached under the old
                                // value's key, the shape the by-id or by-label lookup uses, so
                                // later uses of the same old value take this choice without
                                // asking. That key is absent, since the same lookup has just
                                // missed it.
                                acv = getAxisCoordinateValue(domainCode, dimCode, value);
                                if (acv != null)
                                {
                                    if (byId)
                                    {
                                        newValues.Add(oldDimCode + oldId, acv);
                                    }
                                    else
                                    {
                                        newValues.Add(oldDomainCode + oldDimCode + oldName, acv);
                                    }
                                }
                            }
                        }
                    }
                    // A cancelled or unmatched choice leaves the old value in place; a replacement
                    // gets the coordinate as Parent and takes the old value's slot.
                    if (acv != null)
                    {
                        acv.Parent = ac;
                        ac.AxisCoordinateValues[i] = acv;
                    }
                }
                // Child coordinates are updated with the same cache and value list.
                updateAxisCoordinates(ac.AxisCoordinates, byId, newValues, comboValues);
            }
        }

        /// <summary>
        /// Matches the domain code and dimension name exactly, including case, then finds the item
        /// by exact label; the first hit is returned, or null.
        /// </summary>
        private AxisCoordinateValue getAxisCoordinateValue(String domainCode, String dimensionCode, String value)
        {
            AxisCoordinateValue result = null ;
            bool found = false;
            //search in available domains
            foreach (Domain domain in BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                if (domain.Code.Equals(domainCode))
                {
                    foreach (Dimension dimension in domain.Dimensions)
                    {
                        if (dimension.DomainItem.Name.Equals(dimensionCode))
                        {
                            DimensionItem dimensionItem = findValueByName(value, dimension);
                            if (dimensionItem != null)
                            {
                                result = new AxisCoordinateValue();
                                result.DimensionItem = dimensionItem;
                                result.Dimension = dimension;
                                found=true;
                                break;
                            }
                        }
                    }
                }
                if (found)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists every dimension item as "[domain/dimension] label", such as "[D1/d2] Item A",
        /// including nested items; updateAxisCoordinates parses this shape back after a pick.
        /// </summary>
        private string[] getAllAvailableValues()
        {
            List<string> result = new List<string>();
            foreach (Domain domain in BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
            {
                foreach (Dimension dimension in domain.Dimensions)
                {
                    string domDimCode = "[" + domain.Code + "/" + dimension.DomainItem.Name + "] ";
                    result.AddRange(searchForValues(dimension, domDimCode));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Pre-order: each item is listed before its own children, all with the same domain and
        /// dimension prefix.
        /// </summary>
        private List<string> searchForValues(IDimensionItemParent item, string code)
        {
            List<string> result = new List<string>();
            foreach (DimensionItem di in item.DimensionItems)
            {
                result.Add(code + di.Label);                
                result.AddRange(searchForValues(di, code));
            }
            return result;
        }

        /// <summary>
        /// Looks in the cache under domain code + dimension name + label, then searches the domains
        /// by exact code, name and label; a value found in the domains is not cached here.
        /// </summary>
        private AxisCoordinateValue updateAxisCoordinateValueByName(AxisCoordinateValue value, Dictionary<string, AxisCoordinateValue> newValues)
        {
            AxisCoordinateValue result = null;
            string domainCode = value.Dimension.DomainItem.Parent.Code;                
            string valueName=value.DimensionItem.Label;
            string dimensionName=value.Dimension.DomainItem.Name;
            //search in map of values (user selected in previous)
            if (newValues != null && newValues.ContainsKey(domainCode + dimensionName + valueName))
            {
                // A clone is used so each coordinate gets its own value object.
                result = (AxisCoordinateValue)newValues[domainCode + dimensionName+valueName].Clone();
            }
            else
            {
                bool found = false;
                //search in available domains
                foreach (Domain domain in BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
                {
                    if (domain.Code.Equals(domainCode))
                    {
                        foreach (Dimension dimension in domain.Dimensions)
                        {
                            if (dimension.DomainItem.Name.Equals(dimensionName))
                            {
                                DimensionItem dimensionItem = findValueByName(valueName, dimension);
                                if (dimensionItem != null)
                                {
                                    result = new AxisCoordinateValue();
                                    result.DimensionItem = dimensionItem;
                                    result.Dimension = dimension;
                                    found=true;
                                    break;
                                }
                            }
                        }
                    }
                    if (found)
                        break;
                }
            }
            return result;
        }
     
        
        /// <summary>
        /// Depth-first, pre-order search for an exact, case-sensitive label; the first match in
        /// tree order is returned, or null.
        /// </summary>
        private DimensionItem findValueByName(string name, IDimensionItemParent dim)
        {
            DimensionItem result = null;
            foreach (DimensionItem dItem in dim.DimensionItems)
            {
                if (dItem.Label.Equals(name))
                    return dItem;
                else
                {
                    result = findValueByName(name, dItem);
                    if (result != null)
                        return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks in the cache under dimension name + id, then searches every domain for a dimension
        /// of that name holding an item with the same DomainItem.Id; the domain code is not
        /// compared.
        /// </summary>
        private AxisCoordinateValue updateAxisCoordinateValueById(AxisCoordinateValue value, Dictionary<string, AxisCoordinateValue> newValues)
        {
            AxisCoordinateValue result = null;                
            string id = value.DimensionItem.DomainItem.Id;
            string dimensionName = value.Dimension.DomainItem.Name;
            //search in map of values (user selected in previous)
            if (newValues!=null && newValues.ContainsKey(dimensionName + id))
            {
                result = (AxisCoordinateValue)newValues[dimensionName + id].Clone();
            }
            else
            {
                bool found = false;
                //search in available domains
                foreach (Domain domain in BusinessModel.Presentation.DataModelManager.Instance.AvailableDomains)
                {
                    foreach (Dimension dimension in domain.Dimensions)
                    {
                        if (dimension.DomainItem.Name.Equals(dimensionName))
                        {
                            DimensionItem dimensionItem = findValueById(id, dimension);
                            if (dimensionItem != null)
                            {
                                result = new AxisCoordinateValue();
                                result.DimensionItem = dimensionItem;
                                result.Dimension = dimension;
                                // The first coordinate gets this object itself, and later values
                                // with the same key get clones from the cache.
                                newValues.Add(dimensionName + id, result);
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Depth-first, pre-order search by DomainItem.Id; the first match in tree order is
        /// returned, or null.
        /// </summary>
        private DimensionItem findValueById(string id, IDimensionItemParent dim)
        {
            DimensionItem result = null;
            foreach (DimensionItem dItem in dim.DimensionItems)
            {
                if (dItem.DomainItem.Id.Equals(id))
                    return dItem;
                else
                {
                    result = findValueById(id, dItem);
                    if (result != null)
                        return result;
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Rebuilds the whole tree from the model's statements inside BeginUpdate and EndUpdate, so
        /// it repaints once.
        /// </summary>
        public override void Refresh()
        {
            tvwPresentation.BeginUpdate();	
            // Each rebuilt statement node is selected as it is added, so the last statement ends
            // selected and fills the grid.
            tvwPresentation.Nodes.Clear();
            foreach (StatementTable st in DataModelManager.Instance.StatementsTable)
            { 
                addStatement(st);
            } 
            // The base refresh repaints the control itself; the tree nodes are already rebuilt at
            // this point.
            base.Refresh();
            tvwPresentation.EndUpdate();
        }
    }
}
