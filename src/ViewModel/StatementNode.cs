/*
 * Tree node for one statement, backed by either a StatementTable or a StatementExtLinkRole.
 * Assigning either model object subscribes the node to that object's PropertyChanged, so any
 * change there calls Refresh through the base class handler, and it records the node in a static
 * dictionary keyed by that object. Refresh rebuilds the child nodes from the model, reusing
 * TableNode and ELRDefinitionNode instances found in their own static dictionaries, so the same
 * child objects reappear instead of new ones.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    public class StatementNode : TreeNode
    {
        private const string STATEMENT_IMAGE_KEY = "statement";
        private StatementTable _statementTable = null;
        /// <summary>
        /// Static and therefore shared by all nodes: it maps each table to the last node it was
        /// assigned to.
        /// </summary>
        internal static Dictionary<StatementTable, StatementNode> TableNodesDictionary = new Dictionary<StatementTable, StatementNode>();

        private StatementExtLinkRole _statementExtLinkRole = null;
        internal static Dictionary<StatementExtLinkRole, StatementNode> ExtLinkRoleNodesDictionary = new Dictionary<StatementExtLinkRole, StatementNode>();

        public StatementNode()
        {
            ImageKey = STATEMENT_IMAGE_KEY;
            SelectedImageKey = STATEMENT_IMAGE_KEY;
        }

        public StatementTable StatementTable
        {
            get { return _statementTable; }
            set
            {
                // null is ignored, so this setter cannot clear a node back to having no table.
                if (value != null)
                {
                    if (_statementTable != null)
                    {
                        // Unhooking the previous table first stops its later changes from still
                        // refreshing this node.
                        _statementTable.PropertyChanged -= _dataChangedHandler;
                    }
                    _statementTable = value;
                    _statementTable.PropertyChanged += _dataChangedHandler;

                    updateText();
                    updateTableNodesDictionary();

                    // Both setters raise the same property name, "Statement".
                    OnPropertyChanged("Statement");
                }
            }
        }

        public StatementExtLinkRole StatementExtLinkRoles
        {
            get { return _statementExtLinkRole; }
            set
            {
                if (value != null)
                {
                    if (_statementExtLinkRole != null)
                    {
                        _statementExtLinkRole.PropertyChanged -= _dataChangedHandler;
                    }
                    _statementExtLinkRole = value;
                    _statementExtLinkRole.PropertyChanged += _dataChangedHandler;

                    updateText();
                    updateExtLinkRoleNodesDictionary();

                    OnPropertyChanged("Statement");
                }
            }
        }

        /// <summary>
        /// StatementTable takes precedence when both are set; the result is null when neither is
        /// set.
        /// </summary>
        public override object Data
        {
            get
            {
                if (this.StatementTable != null)
                {
                    return this.StatementTable;
                }
                else if (this.StatementExtLinkRoles != null)
                {
                    return this.StatementExtLinkRoles;
                }

                return null;
            }
        }

        /// <summary>
        /// The caption is the backing object's TargetFileName, with the table checked before the
        /// ext link role, and falls back to the fixed text "Statement" when neither gives a
        /// non-empty name.
        /// </summary>
        private void updateText()
        {
            if (_statementTable != null && !string.IsNullOrEmpty(_statementTable.TargetFileName))
            {
                this.Text = _statementTable.TargetFileName;
            }
            else if (_statementExtLinkRole != null && !string.IsNullOrEmpty(_statementExtLinkRole.TargetFileName))
            {
                this.Text = _statementExtLinkRole.TargetFileName;
            } 
            else
            {
                this.Text = "Statement";
            }
        }

        private void updateTableNodesDictionary()
        {
            // The last node assigned a given table replaces any earlier entry, so the dictionary
            // holds one node per table.
            if (TableNodesDictionary.ContainsKey(_statementTable))
            {
                StatementNode.TableNodesDictionary[_statementTable] = this;
            }
            else
            {
                StatementNode.TableNodesDictionary.Add(_statementTable, this);
            }
        }

        private void updateExtLinkRoleNodesDictionary()
        {
            if (StatementNode.ExtLinkRoleNodesDictionary.ContainsKey(_statementExtLinkRole))
            {
                StatementNode.ExtLinkRoleNodesDictionary[_statementExtLinkRole] = this;
            }
            else
            {
                StatementNode.ExtLinkRoleNodesDictionary.Add(_statementExtLinkRole, this);
            }
        }

        public override void Refresh()
        {
            updateText();

            // Refresh child nodes
            Nodes.Clear();

            // The old children are cleared first, so nodes reused from the dictionaries can be
            // added back here.
            if (StatementTable != null && StatementTable.Tables != null)
            {
                foreach (TableDefinition table in StatementTable.Tables)
                {
                    TableNode node = null;
                    // Reusing the node stored for a table keeps the same node object across
                    // refreshes; a new TableNode is created only for a table that has no entry
                    // yet.
                    if (TableNode.NodesDictionary.ContainsKey(table))
                    {
                        node = TableNode.NodesDictionary[table];
                    }
                    else
                    {
                        node = new TableNode() { Table = table };
                    }

                    // Each child is refreshed before it is added, so the whole subtree is rebuilt
                    // recursively.
                    node.Refresh();
                    this.Nodes.Add(node);
                }
            }

            if (StatementExtLinkRoles != null && StatementExtLinkRoles.ExtLinkRoles != null)
            {
                // The TableCube flag picks the icon, replacing the statement icon set in the
                // constructor.
                if (StatementExtLinkRoles.TableCube)
                {
                    this.SelectedImageKey = "stcube.png";
                    this.ImageKey = "stcube.png";
                }
                else
                {
                    this.SelectedImageKey = "cscube.png";
                    this.ImageKey = "cscube.png";
                }
                foreach (ELRDefinition elrDef in StatementExtLinkRoles.ExtLinkRoles)
                {
                    ELRDefinitionNode node = null;
                    if (ELRDefinitionNode.NodesDictionary.ContainsKey(elrDef))
                    {
                        node = ELRDefinitionNode.NodesDictionary[elrDef];
                    }
                    else
                    {
                        node = new ELRDefinitionNode() { ExtendedLinkRole = elrDef };
                    }

                    node.Refresh();
                    this.Nodes.Add(node);
                }
            }
        }
    }
}
