using System.Collections.Generic;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    /// <summary>
    /// Tree node that shows one extended link role: its base items and its hypercubes as direct
    /// children, rebuilt on Refresh.
    /// </summary>
    public class ELRDefinitionNode : TreeNode
    {
        /// <summary>
        /// Shared across all instances: maps each ELR to the node that last took it.
        /// </summary>
        internal static Dictionary<ELRDefinition, ELRDefinitionNode> NodesDictionary =
            new Dictionary<ELRDefinition, ELRDefinitionNode>();

        private const string ELR_IMAGE_KEY = "elr.png";
        private ELRDefinition _extendedLinkRole;

        public ELRDefinitionNode()
        {
            ImageKey = ELR_IMAGE_KEY;
            SelectedImageKey = ELR_IMAGE_KEY;
        }

        public ELRDefinition ExtendedLinkRole
        {
            get => _extendedLinkRole;
            set
            {
                // A null assignment is ignored, so the node keeps its current ELR and handler.
                if (value != null)
                {
                    if (_extendedLinkRole != null)
                    {
                        _extendedLinkRole.PropertyChanged -= _dataChangedHandler;
                    }
                    _extendedLinkRole = value;
                    _extendedLinkRole.PropertyChanged += _dataChangedHandler;
                    updateText();
                    updateNodesDictionary();
                    OnPropertyChanged("ExtendedLinkRole");
                }
            }
        }

        public override object Data
        {
            get => ExtendedLinkRole;
        }

        private void updateText()
        {
            if (_extendedLinkRole == null || string.IsNullOrEmpty(_extendedLinkRole.Label))
            {
                Text = "Extended link role";
                return;
            }
            Text = _extendedLinkRole.Label;
        }

        private void updateNodesDictionary()
        {
            // Overwrites any earlier owner, because Add would throw on a duplicate key.
            if (NodesDictionary.ContainsKey(_extendedLinkRole))
            {
                NodesDictionary[_extendedLinkRole] = this;
                return;
            }
            NodesDictionary.Add(_extendedLinkRole, this);
        }

        public override void Refresh()
        {
            updateText();

            // Children are cleared and re-added on every refresh; existing nodes are reused from
            // their own dictionaries.
            Nodes.Clear();
            foreach (DomainDefinition primary in ExtendedLinkRole.Primary)
            {
                DomainDefinitionNode node = null;
                if (DomainDefinitionNode.NodesDictionary.ContainsKey(primary))
                {
                    node = DomainDefinitionNode.NodesDictionary[primary];
                }
                else
                {
                    node = new DomainDefinitionNode { Domain = primary };
                }
                node.Refresh();
                Nodes.Add(node);
            }
            foreach (HypercubeDefinition hypercube in ExtendedLinkRole.Hypercubes)
            {
                HypercubeNode node = null;
                if (HypercubeNode.NodesDictionary.ContainsKey(hypercube))
                {
                    node = HypercubeNode.NodesDictionary[hypercube];
                }
                else
                {
                    node = new HypercubeNode { Hypercube = hypercube };
                }
                node.Refresh();
                Nodes.Add(node);
            }
        }
    }
}
