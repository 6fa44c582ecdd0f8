using System;
using System.Linq;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Edits one domain: its items in the grid, and its dimensions as a tree whose member nodes
    /// point at items of the grid.
    /// </summary>
    public partial class frmEditDomainItems : Form
    {
        private Domain _domain;

        public frmEditDomainItems()
        {
            InitializeComponent();
            colItemType.DataSource = Enum.GetValues(typeof(ItemType));
            colDataType.DataSource = XbrlDataType.TypesByName.Keys.ToList();
        }

        public Domain Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                itemsBindingSource.DataSource = _domain.Items;
                refreshDimensions(null);
            }
        }

        /// <summary>
        /// Rebuilds the tree and selects the node of the given dimension or member again.
        /// </summary>
        private void refreshDimensions(object selected)
        {
            TreeNode selectedNode = null;
            tvwDimensions.Nodes.Clear();
            pgDimension.SelectedObject = null;
            foreach (Dimension d in _domain.Dimensions)
            {
                tvwDimensions.Nodes.Add(createNode(d, selected, ref selectedNode));
            }
            tvwDimensions.ExpandAll();
            tvwDimensions.SelectedNode = selectedNode;
        }

        /// <summary>
        /// A dimension shows its name, a member its label; the children are its dimension items.
        /// </summary>
        private TreeNode createNode(IDimensionItemParent data, object selected, ref TreeNode selectedNode)
        {
            Dimension dimension = data as Dimension;
            TreeNode node = new TreeNode(dimension != null ? dimension.Name : ((DimensionItem)data).Label);
            node.Tag = data;
            if (data == selected)
            {
                selectedNode = node;
            }
            foreach (DimensionItem item in data.DimensionItems)
            {
                node.Nodes.Add(createNode(item, selected, ref selectedNode));
            }
            return node;
        }

        private void cmdAddItem_Click(object sender, EventArgs e)
        {
            itemsBindingSource.Add(new DomainItem());
        }

        private void cmdRemoveItem_Click(object sender, EventArgs e)
        {
            if (itemsBindingSource.Current != null)
            {
                itemsBindingSource.RemoveCurrent();
            }
        }

        /// <summary>
        /// The item selected in the grid becomes the new dimension's own item.
        /// </summary>
        private void cmdAddDimension_Click(object sender, EventArgs e)
        {
            DomainItem item = itemsBindingSource.Current as DomainItem;
            if (item != null)
            {
                Dimension dimension = new Dimension { DomainItem = item, Name = item.Name, Label = item.Label };
                _domain.Dimensions.Add(dimension);
                refreshDimensions(dimension);
            }
        }

        /// <summary>
        /// Adds the item selected in the grid as a member under the selected dimension or member,
        /// and selects the new member so the next one goes one level deeper.
        /// </summary>
        private void cmdAddMember_Click(object sender, EventArgs e)
        {
            DomainItem item = itemsBindingSource.Current as DomainItem;
            if (item != null && tvwDimensions.SelectedNode != null)
            {
                DimensionItem member = new DimensionItem { DomainItem = item, Label = item.Label };
                ((IDimensionItemParent)tvwDimensions.SelectedNode.Tag).DimensionItems.Add(member);
                refreshDimensions(member);
            }
        }

        private void cmdRemoveDimension_Click(object sender, EventArgs e)
        {
            TreeNode node = tvwDimensions.SelectedNode;
            if (node != null)
            {
                if (node.Parent == null)
                {
                    _domain.Dimensions.Remove(node.Tag);
                }
                else
                {
                    ((IDimensionItemParent)node.Parent.Tag).DimensionItems.Remove(node.Tag);
                }
                refreshDimensions(null);
            }
        }

        private void tvwDimensions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            pgDimension.SelectedObject = e.Node.Tag;
        }

        /// <summary>
        /// Names, labels and members edited in the grid show in the tree.
        /// </summary>
        private void pgDimension_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            refreshDimensions(pgDimension.SelectedObject);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
