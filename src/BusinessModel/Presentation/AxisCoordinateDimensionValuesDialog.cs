using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Selects the dimension values of an axis coordinate: a checkbox tree of the chosen domain's
    /// dimensions, each with "[None]" (clear the dimension) and its members.
    /// </summary>
    public partial class AxisCoordinateDimensionValuesDialog : Form
    {
        #region Members

        private AxisCoordinateValue _selectedValue;

        private List<AxisCoordinateValue> _selectedValues = new List<AxisCoordinateValue>();

        /// <summary>
        /// Set while AfterCheck runs or the tree is rebuilt, so check changes made from code do
        /// not run the selection logic again.
        /// </summary>
        private bool _inCheckProcess;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AxisCoordinateDimensionValuesDialog class.
        /// </summary>
        public AxisCoordinateDimensionValuesDialog()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the list of available Domains.
        /// </summary>
        public ObservableCollection<Domain> AvailableDomains
        {
            get
            {
                return this.domainBindingSource.DataSource as ObservableCollection<Domain>;
            }

            set
            {
                this.domainBindingSource.DataSource = value;
                this.cboDomains.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Gets or sets the chosen values; both directions copy the list.
        /// </summary>
        public List<AxisCoordinateValue> SelectedValues
        {
            get
            {
                return new List<AxisCoordinateValue>(this._selectedValues);
            }

            set
            {
                this._selectedValues = value == null ? new List<AxisCoordinateValue>() : new List<AxisCoordinateValue>(value);
                this.refreshSelectedValuesListBox();
            }
        }

        /// <summary>
        /// Gets or sets the value made current in the list box.
        /// </summary>
        public AxisCoordinateValue SelectedValue
        {
            get
            {
                return this._selectedValue;
            }

            set
            {
                this._selectedValue = value;
                this.lboxSelectedValues.SelectedIndex = this._selectedValues.IndexOf(value);
            }
        }
        #endregion

        #region Event handlers

        private void cboDomains_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.refreshDimensionValuesListBox(this.cboDomains.SelectedItem as Domain);
        }

        /// <summary>
        /// Shows the domain of the value chosen in the list box and selects its node.
        /// </summary>
        private void lboxSelectedValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // if the selected change was caused by us clearing and repopulating the items, ignore it
            if (this.lboxSelectedValues.SelectedIndex != -1)
            {
                AxisCoordinateValue selectedItem = ((KeyValuePair<string, AxisCoordinateValue>)this.lboxSelectedValues.SelectedItem).Value;

                this.cboDomains.SelectedItem = selectedItem.Dimension.Parent;
                this.refreshDimensionValuesListBox(selectedItem.Dimension.Parent);

                this.tvwDimensions.SelectedNode = findValueNode(this.tvwDimensions.Nodes, selectedItem);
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

            DimensionItem item = e.Node.Tag as DimensionItem;
            if (item != null)    //Node from Domain
            {
                AxisCoordinateValue found = _selectedValues.FirstOrDefault(value => checkEqual(value.DimensionItem, item));
                if (e.Node.Checked && found == null)
                {
                    _selectedValues.Add(new AxisCoordinateValue() { Dimension = DimensionItem.GetDimension(item), DimensionItem = item });
                }
                else if (!e.Node.Checked && found != null)
                {
                    _selectedValues.Remove(found);
                }
            }
            else if (e.Node.Tag == null)    //"[None]" node, its parent holds the Dimension
            {
                Dimension dim = (Dimension)e.Node.Parent.Tag;
                // Ticking "[None]" replaces every value of that dimension with one value whose
                // DimensionItem is null; unticking removes that value.
                foreach (AxisCoordinateValue value in _selectedValues.Where(value => checkEqual(value.Dimension, dim) && (e.Node.Checked || value.DimensionItem == null)).ToList())
                {
                    TreeNode node = findValueNode(this.tvwDimensions.Nodes, value);
                    if (node != null)
                    {
                        node.Checked = false;
                    }
                    _selectedValues.Remove(value);
                }
                if (e.Node.Checked)
                {
                    _selectedValues.Add(new AxisCoordinateValue() { Dimension = dim, DimensionItem = null });
                }
            }

            refreshSelectedValuesListBox();
            _inCheckProcess = false;
        }
        #endregion

        /// <summary>
        /// Refreshes the list of chosen values.
        /// </summary>
        private void refreshSelectedValuesListBox()
        {
            this.lboxSelectedValues.Items.Clear();
            foreach (AxisCoordinateValue item in _selectedValues)
            {
                string domainLabel = item.Dimension.DomainItem == null ? item.Dimension.Label : item.Dimension.DomainItem.Label;
                string codeDomain = item.Dimension.DomainItem == null ? "" : item.Dimension.DomainItem.Parent.Code;
                string nameDomain = item.Dimension.DomainItem == null ? item.Dimension.Label : item.Dimension.DomainItem.Parent.Name;
                string nameDimension = item.Dimension.DomainItem == null ? "" : item.Dimension.DomainItem.Name;

                this.lboxSelectedValues.Items.Add(new KeyValuePair<string, AxisCoordinateValue>(
                    item.DimensionItem == null ? string.Format("Clear dimension '{0}'", domainLabel) : string.Format("[{0}] {1}: [{2}] {3} / {4}", codeDomain, nameDomain, nameDimension, domainLabel, item.DimensionItem.Label), item));
            }
        }

        /// <summary>
        /// Rebuilds the dimension tree of a domain, ticking the chosen values. The domain is
        /// passed in, because the combo box fills its items only once the dialog shows.
        /// </summary>
        private void refreshDimensionValuesListBox(Domain domain)
        {
            _inCheckProcess = true;
            this.tvwDimensions.BeginUpdate();
            this.tvwDimensions.Nodes.Clear();

            if (domain != null)
            {
                foreach (Dimension dim in domain.Dimensions)
                {
                    TreeNode node = this.tvwDimensions.Nodes.Add(
                        dim.DomainItem == null ? dim.Label : string.Format("({0}) {1} ({2})", dim.DomainItem.Name, dim.Definition, dim.Label));
                    node.Tag = dim;

                    //add NONE element
                    TreeNode nodeNone = node.Nodes.Add("[None]");
                    nodeNone.Checked = _selectedValues.Any(value => value.DimensionItem == null && checkEqual(value.Dimension, dim));

                    addDomainItemsToNode(node, dim);
                }
            }
            this.tvwDimensions.EndUpdate();
            _inCheckProcess = false;
        }

        /// <summary>
        /// Adds the dimension items below a node, ticking the chosen ones.
        /// </summary>
        private void addDomainItemsToNode(TreeNode parentNode, IDimensionItemParent parent)
        {
            foreach (DimensionItem item in parent.DimensionItems)
            {
                TreeNode node = parentNode.Nodes.Add(item.Label);
                node.Tag = item;
                node.Checked = _selectedValues.Any(value => checkEqual(value.DimensionItem, item));

                addDomainItemsToNode(node, item);
            }
        }

        private bool checkEqual(Dimension first, Dimension second)
        {
            // Dimensions are compared by Name only, as in DomainDialog.
            return (first == null && second == null) ||
                (first != null && second != null && first.Name == second.Name);
        }

        private bool checkEqual(DimensionItem first, DimensionItem second)
        {
            // Two items are equal when they share a dimension name and a label.
            return first != null && second != null &&
                checkEqual(DimensionItem.GetDimension(first), DimensionItem.GetDimension(second)) &&
                first.Label == second.Label;
        }

        /// <summary>
        /// Finds the node of a value: its member node, or the "[None]" node of its dimension.
        /// </summary>
        private TreeNode findValueNode(TreeNodeCollection nodes, AxisCoordinateValue value)
        {
            foreach (TreeNode node in nodes)
            {
                bool found = value.DimensionItem == null ?
                    node.Tag == null && checkEqual(node.Parent.Tag as Dimension, value.Dimension) :
                    checkEqual(node.Tag as DimensionItem, value.DimensionItem);
                TreeNode result = found ? node : findValueNode(node.Nodes, value);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Selects (highlights) the last node whose text contains the given text.
        /// </summary>
        private void findNodeByText(string text, TreeNodeCollection nodes, bool searchAllChildren)
        {
            foreach (TreeNode item in nodes)
            {
                if (searchAllChildren && item.Nodes.Count > 0)
                {
                    findNodeByText(text, item.Nodes, searchAllChildren);
                }

                if (item.Text.Contains(text))
                {
                    this.tvwDimensions.SelectedNode = item;
                    item.BackColor = Color.FromArgb(51, 153, 255);
                    item.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Ticks the value written in a cell as "code: dimension/item": the domain code, the name
        /// of the dimension's domain item and the member label.
        /// </summary>
        public void SelectValue(string value)
        {
            string[] parts = value.Split(new string[] { ": ", "/" }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Domain domain = this.AvailableDomains.First(w => w.Code == parts[0]);
                this.cboDomains.SelectedItem = domain;
                this.refreshDimensionValuesListBox(domain);
                findNodeByText(parts[1], this.tvwDimensions.Nodes, false);
                // If no dimension was found, SelectedNode is null; the exception is caught and
                // shown in the message box.
                findNodeByText(parts[2], this.tvwDimensions.SelectedNode.Nodes, true);
                this.tvwDimensions.SelectedNode.Checked = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Invalid format: \n{0}", ex.Message));
            }
        }
    }
}
