/*
 * A picker for dimension values: the combo box chooses a domain, the checkbox tree shows that
 * domain's dimensions with a "[None]" node and their nested items, and the list box shows what is
 * picked. Ticks in the tree pass through AfterCheck into PrepareDimension or PrepareDimensionItem,
 * which edit _selectedValues and the definitions in _domainDefinitionList. Every change to
 * _selectedValues rebuilds the list box through its CollectionChanged handler. Tree nodes carry
 * their meaning in Tag: a Dimension on roots, null on "[None]" nodes, and a DimensionItem on item
 * nodes. On OK, definitions without dimension definitions are dropped and the values are
 * deduplicated into a new list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public partial class DomainDialog
    {
        #region Properties

        /// <summary>
        /// Gets or sets the list of available Domains.
        /// </summary>
        public ObservableCollection<Domain> AvailableDomains
        {
            get
            {
                // Returns null until a collection of exactly this type is assigned, since the
                // designer starts the binding source with a type, not a list.
                return this.domainBindingSource.DataSource as ObservableCollection<Domain>;
            }

            set
            {
                this.domainBindingSource.DataSource = value;
                // Binding a new list selects its first entry by itself; -1 clears that so no
                // domain is chosen until the user or code picks one.
                this.cboDomains.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Gets or sets the currently selected Member.
        /// </summary>
        public List<DomainDefinitionValue> SelectedValues
        {
            get
            {
                // A copy is returned, so callers can't add or remove items behind the
                // CollectionChanged handler.
                return new List<DomainDefinitionValue>(this._selectedValues);
            }

            set
            {
                // The list is copied into a new observable collection first, so the row lookup in
                // updateSelectedValue runs against rebuilt rows.
                this.initSelectedValues(value);
                this.updateSelectedValue();
            }
        }

        /// <summary>
        /// The list is stored as given, not copied, so the definitions the dialog edits are the
        /// caller's own objects; Cancel does not undo edits already made.
        /// </summary>
        public DomainDefinitionList SelectedDomain  
        {
            get { return _domainDefinitionList; }
            set { _domainDefinitionList = value; }
        }

        public DimensionDefinitionList SelectedDimension
        {
            get { return _dimensionDefinitionList; }
            set { _dimensionDefinitionList = value; }
        }

        /// <summary>
        /// Gets or sets the currently active domain element key-value pair.
        /// </summary>
        public DomainDefinitionValue SelectedValue
        {
            get
            {
                return this._selectedValue;
            }

            set
            {
                this._selectedValue = value;
                // Selecting the row raises SelectedIndexChanged, which can switch the domain and
                // rebuild the tree.
                this.updateSelectedValue();
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Update selected member list on selection change.
        /// </summary>
        private void selectedValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on every Add or Remove, so a loop that removes several values rebuilds the list
            // box once per change.
            this.refreshSelectedValuesListBox();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Empty definitions are removed before deduplication, so the list returned by
            // SelectedDomain holds only definitions with dimension definitions.
            DeleteEmptyDomain();
            // The field is replaced with a new list, so after OK, SelectedDomain no longer refers
            // to the list the caller assigned.
            _domainDefinitionList = DeleteDimensionsDuplicate();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void cboDomains_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted comes only from the user, so each pick appends a new
            // definition for the chosen domain before the tree is rebuilt for it.
            AddDomain();
            this.refreshDimensionValuesListBox();
        }

        /// <summary>
        /// Update selected member panel on listbox selection change
        /// </summary>
        private void lboxSelectedValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // if the selected change was caused by us clearing and repopulating the items, ignore it
            if (this.lboxSelectedValues.SelectedIndex != -1)
            {
                // Every row added by refreshSelectedValuesListBox is such a pair, with the picked
                // value as Value.
                DomainDefinitionValue selectedItem = ((KeyValuePair<string, DomainDefinitionValue>)this.lboxSelectedValues.SelectedItem).Value;
                
                // Switching the combo box and rebuilding the tree must come before the node
                // lookup, which only searches the current tree. A "[None]" row has no item, so its
                // dimension gives the domain.
                this.cboDomains.SelectedItem = selectedItem.DimensionItem == null ? selectedItem.Dimension.Parent : selectedItem.DimensionItem.DomainItem.Parent;
                // As a pick in the combo box does, this gives the shown domain the definition that
                // ticks and unticks are saved into.
                AddDomain();
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
                // tree is rebuilt here explicitly.
                this.refreshDimensionValuesListBox();

                this.tvwDimensions.SelectedNode = getNodeFromSelectedValue(selectedItem);
                // Moves focus to the tree so the found node shows as selected.
                this.tvwDimensions.Focus();
            }
        }

        private void tvwDimensions_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_inCheckProcess)
            {
                return;
            }
            _inCheckProcess = true;
            try
            {
                TreeNode node = e.Node;
                // Null for both "[None]" nodes and dimension roots; the Tag check below tells them
                // apart.
                DimensionItem item = node.Tag as DimensionItem;

                if (item != null)    //Node from Domain
                {
                    PrepareDimensionItem(node, item);
                }
                else if (e.Node.Tag == null)    //Node from Dimensions
                {
                    // Only "[None]" nodes carry a null Tag, and each sits under a root, so Parent
                    // is always set here.
                    Dimension dim = e.Node.Parent.Tag as Dimension;
                    if (dim != null)
                    {
                        PrepareDimension(node, dim);
                    }
                } 

                // Ticks on a dimension root match neither branch, and only this refresh runs for
                // them.
                refreshSelectedValuesListBox();
            }
            finally
            {
                // Cleared even when a handler above throws, so later check events still run.
                _inCheckProcess = false;
            }
        }
        #endregion

        /// <summary>
        /// Updates the currently active element in the list box.
        /// </summary>
        private void updateSelectedValue()
        {
            // When no row holds the value, FirstOrDefault yields an empty pair, IndexOf gives -1
            // and the selection is cleared. Only the one row kept per duplicate group can be
            // found.
            this.lboxSelectedValues.SelectedIndex = this.lboxSelectedValues.Items.IndexOf(
                this.lboxSelectedValues.Items.Cast<KeyValuePair<string, DomainDefinitionValue>>().Where(v => v.Value == this._selectedValue).FirstOrDefault());
        }

        /// <summary>
        /// Refreshes the member list on form.
        /// </summary>
        private void refreshSelectedValuesListBox()
        {
            // Clearing sets SelectedIndex to -1, and the handler ignores that.
            this.lboxSelectedValues.Items.Clear();
            // Holds the values already shown, for the duplicate check below; the check scans it
            // again for each value, so the work grows with the square of the count.
            List<DomainDefinitionValue> dimensions = new List<DomainDefinitionValue>();
            foreach (DomainDefinitionValue item in _selectedValues)
            {
                // Only one row is shown per domain item and label pair; a dimension without a
                // domain item matches only itself, and a null DimensionItem only another null one.
                if (dimensions.Where(value => (value.Dimension.DomainItem == null || item.Dimension.DomainItem == null ? value.Dimension == item.Dimension : value.Dimension.DomainItem.Id.Equals(item.Dimension.DomainItem.Id)) &&
                    (value.DimensionItem == null || item.DimensionItem == null ? value.DimensionItem == item.DimensionItem : value.DimensionItem.Label.Equals(item.DimensionItem.Label))).Count() == 0)
                {
                    // Dimensions without a domain item fall back to their own label and an empty
                    // code and name. For example code "C", name "N", domain item name "D", label
                    // "L" and item "I" give "[C] N: [D] L / I".
                    string domainLabel = item.Dimension.DomainItem == null ? item.Dimension.Label : item.Dimension.DomainItem.Label;
                    string codeDomain = item.Dimension.DomainItem == null ? "" : item.Dimension.DomainItem.Parent.Code;
                    string nameDomain = item.Dimension.DomainItem == null ? item.Dimension.Label : item.Dimension.DomainItem.Parent.Name;
                    string nameDimension = item.Dimension.DomainItem == null ? "" : item.Dimension.DomainItem.Name;

                    this.lboxSelectedValues.Items.Add(new KeyValuePair<string, DomainDefinitionValue>(
                    item.DimensionItem == null ? string.Format("Clear dimension '{0}'", domainLabel) : string.Format("[{0}] {1}: [{2}] {3} / {4}", codeDomain, nameDomain, nameDimension, domainLabel, item.DimensionItem.Label), item));
                    dimensions.Add(item);
                }
            }
        }

        /// <summary>
        /// Refreshes the member list on form.
        /// </summary>
        /// <param name="values">Set of items to be displayed in the Member list box.</param>
        private void initSelectedValues(List<DomainDefinitionValue> values)
        {
            if (this._selectedValues != null)
            {
                // Detaches from the old collection so it no longer rebuilds the list box once
                // replaced.
                this._selectedValues.CollectionChanged -= this.selectedValuesChangedHandler;
            }

            if (values != null)
            {
                // The caller's list is copied, so later adds and removes don't touch it.
                this._selectedValues = new ObservableCollection<DomainDefinitionValue>(values);
            }
            else
            {
                this._selectedValues = new ObservableCollection<DomainDefinitionValue>();
            }

            // The handler is created in the constructor before SelectedValues is first set; if it
            // were still null, this would subscribe nothing.
            this._selectedValues.CollectionChanged += this.selectedValuesChangedHandler;

            this.refreshSelectedValuesListBox();
        }

        private void AddDimensionToDomain(DomainDefinitionValue dimension)
        {
            // Throws NullReferenceException when no domain is selected in the combo box.
            string selectedDomainName = (cboDomains.SelectedItem as Domain).Name;
                        
            // First forces the lazy Where, which stops at the first definition whose text equals
            // the domain name, so only that one is changed; with no match First throws
            // InvalidOperationException. Repeat picks of a domain append more definitions with the
            // same name, and additions always go to the earliest.
            _domainDefinitionList.Where(dd =>
            {
                if (dd.Text == selectedDomainName)
                {
                    dd.DomainDefinitionValues.Add(dimension);
                    return true;
                }
                return false;
            }).First();         
        }

        private void AddDimensionDefinitionToDomain(DimensionDefinition dimdef)
        {
            string selectedDomainName = (cboDomains.SelectedItem as Domain).Name;

            // Same lookup as above: the earliest definition with the domain's name receives the
            // dimension definition, or InvalidOperationException if there is none.
            _domainDefinitionList.Where(dd =>
            {
                if (dd.Text == selectedDomainName)
                {
                    dd.DimensionsDefinition.Add(dimdef);
                    return true;
                }
                return false;
            }).First();         
        }

        private void DeleteDimensionFromDomain(DomainDefinitionValue dimension) 
        {
            string selectedDomainName = (cboDomains.SelectedItem as Domain).Name;

            // Same lookup as above; the value is removed from that domain definition and from its
            // dimension definitions.
            _domainDefinitionList.Where(dd =>
            {
                if (dd.Text == selectedDomainName)
                {
                    dd.DomainDefinitionValues.Remove(dimension);
                    foreach (DimensionDefinition item in dd.DimensionsDefinition)
                    {
                        // Matches by the text of the value's parent definition, so every dimension
                        // definition with that text in this domain loses the value.
                        if (item.Text.Equals(dimension.Parent.Text))
                        {
                            item.DomainDefinitionValues.Remove(dimension);
                        }
                    }

                    return true;
                }
                return false;
            }).First(); 
        }

        private void DeleteDimensionDefinitionFromDomain(DimensionDefinition dimdef)
        {
            string selectedDomainName = (cboDomains.SelectedItem as Domain).Name;

            _domainDefinitionList.Where(dd =>
            {
                if (dd.Text == selectedDomainName)
                {
                    DimensionDefinition definitionToRemove = null; 
                    // list to delete
                    foreach (DimensionDefinition item in dd.DimensionsDefinition)
                    {
                        // Only definitions with no values left qualify; if several match, the loop
                        // keeps the last one.
                        if (item.DomainDefinitionValues.Count == 0 && item.Text.Equals(dimdef.Text))
                        {
                            definitionToRemove = item;
                        }
                    }

                    // At most one definition is removed per call.
                    dd.DimensionsDefinition.Remove(definitionToRemove);
 
                    return true;
                }
                return false;
            }).First();
        }

        private void AddDomain()
        {
            int index = cboDomains.SelectedIndex;

            // SelectedIndex is -1 when nothing is chosen, and then nothing is appended.
            if (index > -1 && index <= cboDomains.Items.Count)
            {
                DomainDefinition definition = new DomainDefinition();
                definition.Text = (cboDomains.Items[index] as Domain).Name;

                // Appended without checking for an existing definition of the same name; those
                // left without dimension definitions are dropped on OK.
                _domainDefinitionList.Add(definition);
            }
        }

        private void DeleteEmptyDomain()
        {
            // The matches are collected first because removing from the list while enumerating it
            // would break the loop.
            List<DomainDefinition> elementsToRemove = FindElementsToRemove();
            elementsToRemove.ForEach(dd => _domainDefinitionList.Remove(dd));
        }

        private List<DomainDefinition> FindElementsToRemove()
        {
            List<DomainDefinition> elementsToRemove = new List<DomainDefinition>();

            foreach (DomainDefinition item in _domainDefinitionList)
            {
                if (item.DimensionsDefinition.Count == 0)
                {
                    elementsToRemove.Add(item);
                }
            }
            return elementsToRemove;
        }

        private DomainDefinitionList DeleteDimensionsDuplicate()
        {
            DomainDefinitionList output = new DomainDefinitionList();

            ObservableCollection<DomainDefinitionValue> values = new ObservableCollection<DomainDefinitionValue>();

            DomainDefinition definition = new DomainDefinition();
            // Builds a new list in the same order, one clone per definition.
            foreach(DomainDefinition item in _domainDefinitionList)
            {
                definition = item.Clone() as DomainDefinition;
                // The clone's value list is emptied so only the deduplicated values end up in it.
                definition.DomainDefinitionValues.Clear();

                // Only the domain-level value list is deduplicated; the rest of each definition is
                // as Clone returns it.
                values = EliminateDuplicate(item.DomainDefinitionValues);
                DomainDefinitionValue[] table = new DomainDefinitionValue[values.Count];
                values.CopyTo(table, 0);
                definition.DomainDefinitionValues.AddRange(table);

                output.Add(definition);
            }

            return output;
        }

        private ObservableCollection<DomainDefinitionValue> EliminateDuplicate(ObservableCollection<DomainDefinitionValue> observableCollection)
        {
            ObservableCollection<DomainDefinitionValue> observableCollectionToReturn = new ObservableCollection<DomainDefinitionValue>();
            DomainDefinitionValueComparer comparer = new DomainDefinitionValueComparer();

            foreach (DomainDefinitionValue item in observableCollection)
            {
                // Contains with the comparer scans the kept items each time, keeping the first of
                // each equal group in order; for example a, b and a copy of a give a and b.
                if (!observableCollectionToReturn.Contains(item, comparer))
                {
                     observableCollectionToReturn.Add(item);
                }    
            }

            return observableCollectionToReturn;
        }

        private void PrepareDimension(TreeNode node, Dimension dim)
        {
            if (node.Checked)       //Checked
            {
                // Collected into a list first, since removing while enumerating _selectedValues
                // would break the loop.
                List<DomainDefinitionValue> itemsToDelete = _selectedValues.Where(value => checkEqual(value.Dimension, dim)).ToList();
                foreach (DomainDefinitionValue item in itemsToDelete)
                {
                    // Unticks the item's node; the guard flag set by AfterCheck stops this tick
                    // from running the logic again.
                    checkItem(item, false);
                    _selectedValues.Remove(item);
                }

                // A value with no DimensionItem stands for clearing the whole dimension and shows
                // as "Clear dimension" in the list box. The domain definitions are not changed on
                // this path.
                _selectedValues.Add(new DomainDefinitionValue() { Dimension = dim, DimensionItem = null });
            }
            else                     //Unchecked
            {
                // Only the "[None]" value for this dimension is removed; the item values taken out
                // when it was ticked stay out.
                DomainDefinitionValue itemToDelete = _selectedValues.Where(value => checkEqual(value.Dimension, dim) && value.DimensionItem == null).FirstOrDefault();
                if (itemToDelete != null)
                {
                    _selectedValues.Remove(itemToDelete);
                }
            }
        }

        private void PrepareDimensionItem(TreeNode node, DimensionItem item)
        {
            // Lazy query, evaluated again by Count and FirstOrDefault below; it matches by
            // dimension name and item label, not by reference.
            IEnumerable<DomainDefinitionValue> itemsFound = _selectedValues.Where(val => checkEqual(val.DimensionItem, item));

            if (node.Checked)   //Checked
            {
                // A value already picked for this item is not added a second time.
                if (itemsFound.Count() == 0)
                {
                    DomainDefinitionValue ddv = new DomainDefinitionValue() { Dimension = DimensionItem.GetDimension(item), DimensionItem = item };
                    // A dimension without a domain item is named by its own label, as in the list box.
                    string dimensionLabel = ddv.Dimension.DomainItem == null ? ddv.Dimension.Label : ddv.Dimension.DomainItem.Label;

                    //save to model
                    DimensionDefinition dimensionDefinition = new DimensionDefinition();
                    // Records whether the search below found a dimension definition to reuse, so a
                    // new one is added to the domain only once.
                    bool elementExists = false;

                    // The last definition whose text equals the dimension label, in any domain,
                    // is reused; otherwise a new one is created and added to the current domain.
                    foreach (DomainDefinition domainDefinition in _domainDefinitionList)
                    {
                        foreach (DimensionDefinition tmpDimensionDefinition in domainDefinition.DimensionsDefinition)
                        {
                            if (tmpDimensionDefinition.Text == dimensionLabel)
                            {
                                dimensionDefinition = tmpDimensionDefinition;
                                elementExists = true;
                            }
                        }
                    }
                    // isNewValue is true when no equal value is present yet, and only then is the
                    // value added to the definition. A "[None]" value equals no item.
                    bool isNewValue = dimensionDefinition.DomainDefinitionValues.Where(value => (value.Dimension.DomainItem == null || ddv.Dimension.DomainItem == null ? value.Dimension == ddv.Dimension : value.Dimension.DomainItem.Id.Equals(ddv.Dimension.DomainItem.Id)) && value.DimensionItem != null && value.DimensionItem.Label.Equals(ddv.DimensionItem.Label)).Count() == 0;
                    if (isNewValue) dimensionDefinition.DomainDefinitionValues.Add(ddv);
                    // The parent link is set even when the value was not added to the definition's
                    // list, so removal later finds the definition by its text.
                    ddv.Parent = dimensionDefinition;
                    dimensionDefinition.Text = dimensionLabel;
                    // Adding raises CollectionChanged, which rebuilds the list box.
                    _selectedValues.Add(ddv);
                    

                    // AddDimensionDefinitionToDomain throws if no definition with the selected
                    // domain's name exists, which AddDomain provides on each domain pick.
                    if (elementExists == false)
                    {
                        AddDimensionDefinitionToDomain(dimensionDefinition);
                    }
                }
            }
            else                //Unchecked
            {
                // Takes only the first match; any further equal values stay selected.
                DomainDefinitionValue itemToDelete = itemsFound.FirstOrDefault();
                if (itemToDelete != null)
                {
                    // The node is already unticked by the user; this also clears a matching node
                    // elsewhere in the tree, with AfterCheck blocked by the guard flag.
                    checkItem(itemToDelete, false);
                    _selectedValues.Remove(itemToDelete);
                    
                    //delete from model
                    DeleteDimensionFromDomain(itemToDelete);  

                    // if domainDimensionDefinition do not exists - delete it
                    // The parent definition is dropped only once its value list is empty.
                    DeleteDimensionDefinitionFromDomain(itemToDelete.Parent);
                }
            }
        }
        
        private void checkItem(DomainDefinitionValue value, bool checkValue)
        {
            // Searches root by root and stops at the first subtree holding a matching node, so at
            // most one node changes.
            foreach (TreeNode node in tvwDimensions.Nodes)
            {
                if (internalCheckItem(value, node, checkValue))
                {
                    break;
                }
            }
        }

        private bool internalCheckItem(DomainDefinitionValue value, TreeNode parent, bool checkValue)
        {
            bool changed = false;

            // A null DimensionItem matches the null-tagged "[None]" node of its dimension. The
            // search stops at the first node that matches.
            if ((value.DimensionItem != null && checkEqual(parent.Tag as DimensionItem, value.DimensionItem)) ||
                (value.DimensionItem == null && parent.Tag == null && checkEqual(parent.Parent.Tag as Dimension, value.Dimension)))
            {
                parent.Checked = checkValue;
                changed = true;
            }

            if (!changed)
            {
                // Depth-first through the children, stopping at the first match below.
                foreach (TreeNode node in parent.Nodes)
                {
                    changed |= internalCheckItem(value, node, checkValue);
                    if (changed) break;
                }
            }

            return changed;
        }
        /// <summary>
        /// Refreshes the element list box.
        /// </summary>
        private void refreshDimensionValuesListBox()
        {
            // BeginUpdate defers repainting while the nodes are rebuilt; the guard flag keeps the
            // ticks set below from running the add and remove logic.
            _inCheckProcess = true;
            this.tvwDimensions.BeginUpdate();
            this.tvwDimensions.Nodes.Clear();
            // With no ValueMember set, SelectedValue returns the selected item itself, here a
            // Domain; with nothing selected the tree stays empty.
            Domain domain = this.cboDomains.SelectedValue as Domain;

            if (domain != null)
            {
                foreach (Dimension dim in domain.Dimensions)
                {
                    // Root text is the dimension label, or "(name) definition (label)" when it has
                    // a domain item.
                    TreeNode node = this.tvwDimensions.Nodes.Add(
                        dim.DomainItem == null ? dim.Label : string.Format("({0}) {1} ({2})", dim.DomainItem.Name, dim.Definition, dim.Label));

                    //add NONE element
                    TreeNode nodeNone;

                    // The Dimension tag lets AfterCheck find the dimension of a "[None]" child
                    // through its parent.
                    node.Tag = dim;

                    nodeNone = node.Nodes.Add("[None]");
                    nodeNone.Tag = null;
                    // Ticked when a "Clear dimension" value for this dimension is selected; the
                    // guard flag keeps AfterCheck from acting on it.
                    nodeNone.Checked = _selectedValues.Where(value => value.DimensionItem == null && checkEqual(value.Dimension, dim)).Count() > 0;

                    // The item subtree is added after the "[None]" node, so "[None]" is always the
                    // first child.
                    AddDomainItemsToNode(node, dim);
                }
            }
            this.tvwDimensions.EndUpdate();
            _inCheckProcess = false;

            // Scrolls the first root into view after the rebuild.
            if (this.tvwDimensions.Nodes.Count > 0)
            {
                this.tvwDimensions.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        /// Adds domain items to specific node.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parent"></param>
        private void AddDomainItemsToNode(TreeNode parentNode, IDimensionItemParent parent)
        {
            TreeNode node;

            foreach ( DimensionItem item in parent.DimensionItems)
            {
                // Each item becomes a node tagged with its DimensionItem, then its own items
                // follow, since an item is also a parent.
                node = parentNode.Nodes.Add(item.Label);
                node.Tag = item;
                // Ticked only when a selected value matches both the item and its dimension.
                node.Checked = _selectedValues.Where(value => checkEqual(value.DimensionItem, item) && checkEqual(value.Dimension, DimensionItem.GetDimension(item))).Count() > 0;

                AddDomainItemsToNode(node, item);
            }
        }

        private bool checkEqual(Dimension first, Dimension second)
        {
            // Dimensions are equal by Name; two nulls count as equal, one null as different.
            return (first == null && second == null) ||
                (first != null && second != null && first.Name == second.Name);
        }

        private bool checkEqual(DimensionItem first, DimensionItem second)
        {
            // Items are equal when their dimensions share a name and their labels match, even if
            // they are different objects.
            return checkEqual(DimensionItem.GetDimension(first), DimensionItem.GetDimension(second)) &&
                first.Label == second.Label;
        }

        /// <summary>
        /// Searches node by text.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="nodes"></param>
        private void FindNodeByText(string text, TreeNodeCollection nodes, bool searchAllChildren) 
        {
            // Highlight colours painted on each matching node.
            Color selectedBackColor = Color.FromArgb(51,153,255);
            Color selectedForeColor = Color.White;

            foreach (TreeNode item in nodes)
            {
                // Children are searched before the node itself, so with a deep search the last
                // match in that order ends up selected.
                if (searchAllChildren && item.Nodes.Count > 0)
                {
                    FindNodeByText(text, item.Nodes, searchAllChildren);
                }

                // Matches on a substring, so each node whose text contains the text is coloured
                // and the last one stays selected.
                if (item.Text.Contains(text))
                {
                    this.tvwDimensions.SelectedNode = item;
                    this.tvwDimensions.SelectedNode.BackColor = selectedBackColor;
                    this.tvwDimensions.SelectedNode.ForeColor = selectedForeColor;
                }
            }
        }

        /// <summary>
        /// Get node to select from selected item
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        private TreeNode getNodeFromSelectedValue(DomainDefinitionValue selectedItem)
        {
            TreeNode node = null;

            // Searches the roots in order and returns the first match, or null when no node
            // matches.
            foreach (TreeNode treeNode in this.tvwDimensions.Nodes)
            {
                node = getNodeFromSelectedValue(treeNode, selectedItem);
                if (node != null) { break; }
            }

            return node;
        }

        private TreeNode getNodeFromSelectedValue(TreeNode currentNode, DomainDefinitionValue selectedItem)
        {
            TreeNode node = null;
            DimensionItem item = currentNode.Tag as DimensionItem;
            
            // Items are compared by reference. A "[None]" row has a null DimensionItem, so it
            // matches the null-tagged "[None]" node of its dimension.
            if (selectedItem.DimensionItem == null ? currentNode.Tag == null && checkEqual(currentNode.Parent.Tag as Dimension, selectedItem.Dimension) : item == selectedItem.DimensionItem)
            {
                node = currentNode;
            }
            else
            {
                // Depth-first search of the children, stopping at the first hit.
                foreach (TreeNode treeNode in currentNode.Nodes)
                {
                    node = getNodeFromSelectedValue(treeNode, selectedItem);
                    if (node != null) { break; }
                }
            }

            return node;
        }

        internal void BlockList()
        {
            // Locks the dialog to the first domain. This needs at least one available domain, or
            // the indexer throws. The combo box takes its items from the binding source only once
            // it has a binding context, which a form not yet shown may still lack.
            this.cboDomains.BindingContext = this.BindingContext;
            this.cboDomains.SelectedItem = cboDomains.Items[0];
            AddDomain();
            this.refreshDimensionValuesListBox();
            // Disabling the combo box keeps the domain fixed, since the user can no longer pick
            // another.
            this.cboDomains.Enabled = false;
        }

        public void SelectValue(string value)
        {
            // Splits on ": " and "/" and drops empty parts; for example "C: X / Y" gives "C", "X "
            // and " Y", with the spaces kept.
            string[] parts = value.Split(new string[] { ": ", "/" }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // The first part must equal a domain's Code exactly; otherwise First throws and
                // the message below is shown.
                Domain domain = this.AvailableDomains.Where(w => w.Code == parts[0]).First();
                // Setting the index from code raises no SelectionChangeCommitted, so AddDomain
                // does not run here.
                this.cboDomains.SelectedIndex = this.cboDomains.FindString(domain.NameAndCode);
                this.refreshDimensionValuesListBox();
                // Picks a root whose text contains the second part; a missing part throws
                // IndexOutOfRangeException, caught below.
                FindNodeByText(parts[1], tvwDimensions.Nodes, false);
                // Searches every level under that root for the third part; if no root matched,
                // SelectedNode is null and the exception is caught below.
                FindNodeByText(parts[2], this.tvwDimensions.SelectedNode.Nodes, true);
                // Ticking raises AfterCheck, which runs the same logic as a tick by the user.
                this.tvwDimensions.SelectedNode.Checked = true;
            }
            catch (Exception ex)
            {
                // Any failure in parsing, lookup or ticking ends here with the exception text.
                MessageBox.Show(this, string.Format("Nieprawidłowy format: \n{0}", ex.Message));
            }
        }

        public void addSelectedValue(DomainDefinitionValue value) 
        {
            // Raises CollectionChanged, so the list box is rebuilt, but tree ticks change only
            // when the tree is next rebuilt.
            this._selectedValues.Add(value);
        }
    }    
}
