/*
 * Tree node showing one TableDefinition, labelled with the table's name or with 'Table' when the
 * name is empty, and with one child node per axis. A static dictionary records the latest node
 * assigned to each table so that nodes can be looked up by table. Refresh rebuilds the children
 * and reuses axis nodes already registered for an axis.
 */
using ExcelXBRLGen.BusinessModel.Presentation;
using System.Collections.Generic;

namespace ExcelXBRLGen.ViewModel
{
    public class TableNode : TreeNode
    {
        private const string TABLE_IMAGE_KEY = "table";

        /// <summary>
        /// Shared by all table nodes; when a table is given to a second node, that node replaces
        /// the first in the map.
        /// </summary>
        internal static Dictionary<TableDefinition, TableNode> NodesDictionary = new Dictionary<TableDefinition, TableNode>();

        private TableDefinition _table;

        public TableNode()
        {
            ImageKey = TABLE_IMAGE_KEY;
            SelectedImageKey = TABLE_IMAGE_KEY;
        }

        public TableDefinition Table
        {
            get => _table;
            set
            {
                // Null is ignored. Reassigning the same table unsubscribes and then resubscribes,
                // so it still ends with one subscription.
                if (value != null)
                {
                    if (_table != null)
                    {
                        _table.PropertyChanged -= _dataChangedHandler;
                    }

                    _table = value;
                    _table.PropertyChanged += _dataChangedHandler;

                    updateText();

                    updateNodesDictionary();

                    OnPropertyChanged("Table");
                }
            }
        }
        private void updateText()
        {
            if (_table == null || string.IsNullOrEmpty(_table.Name))
            {
                Text = "Table";
            }
            else
            {
                Text = _table.Name;
            }
        }

        public override object Data => Table;

        public override void Refresh()
        {
            updateText();

            // Children are cleared and re-added in the order of the table's axes.
            Nodes.Clear();
            AxisTreeNode node;
            foreach (AxisDefinition axis in Table.Axises)
            {
                node = null;
                if (AxisTreeNode.NodesDictionary.ContainsKey(axis))
                {
                    node = AxisTreeNode.NodesDictionary[axis];
                }
                else
                {
                    node = new AxisTreeNode() { Axis = axis };
                }

                node.Refresh();

                Nodes.Add(node);
            }
        }

        private void updateNodesDictionary()
        {
            if (TableNode.NodesDictionary.ContainsKey(_table))
            {
                TableNode.NodesDictionary[_table] = this;
            }
            else
            {
                TableNode.NodesDictionary.Add(_table, this);
            }
        }
    }
}
