/*
 * Shows one hypercube definition as a tree node and builds its dimension children on Refresh.
 * Assigning Hypercube moves the change subscription to the new definition, updates the text and
 * records this node in the static NodesDictionary. Refresh chooses the icon from the arcrole. It
 * reuses dimension nodes already registered in DimensionDefinitionNode.NodesDictionary rather than
 * creating new ones.
 */
using System.Collections.Generic;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{

    internal class HypercubeNode : TreeNode
    {
        /// <summary>
        /// Shared by all instances. A definition maps to the last node assigned to it, and nothing
        /// here removes entries.
        /// </summary>
        internal static Dictionary<HypercubeDefinition, HypercubeNode> NodesDictionary =
            new Dictionary<HypercubeDefinition, HypercubeNode>();

        private const string HYPERCUBE_IMAGE_KEY = "hypercube.png";
        private const string NOTALL_IMAGE_KEY = "notall.png";
        private HypercubeDefinition _hypercube;

        public HypercubeDefinition Hypercube
        {
            get => _hypercube;
            set
            {
                // A null value is ignored, so the old definition and its subscription stay in
                // place.
                if (value != null)
                {
                    if (_hypercube != null)
                    {
                        _hypercube.PropertyChanged -= _dataChangedHandler;
                    }
                    _hypercube = value;
                    _hypercube.PropertyChanged += _dataChangedHandler;
                    updateText();
                    updateNodesDictionary();
                    OnPropertyChanged("Hypercube");
                }
            }
        }

        public override object Data
        {
            get => Hypercube;
        }

        public HypercubeNode()
        {
            ImageKey = HYPERCUBE_IMAGE_KEY;
            SelectedImageKey = HYPERCUBE_IMAGE_KEY;
        }

        private void updateText()
        {
            // An empty or missing label falls back to a fixed caption, so the node never has empty
            // text.
            if (_hypercube == null || string.IsNullOrEmpty(_hypercube.Label))
            {
                Text = "Hybercube";
                return;
            }
            Text = _hypercube.Label;
        }

        private void updateNodesDictionary()
        {
            if (NodesDictionary.ContainsKey(_hypercube))
            {
                NodesDictionary[_hypercube] = this;
                return;
            }
            NodesDictionary.Add(_hypercube, this);
        }

        /// <summary>
        /// Requires Hypercube to be set and its Arcrole to be non-null. Only an exact,
        /// case-sensitive "notAll" selects the notall icon; any other value gives the hypercube
        /// icon.
        /// </summary>
        public override void Refresh()
        {
            updateText();

            if (Hypercube.Arcrole.Equals("notAll"))
            {
                ImageKey = NOTALL_IMAGE_KEY;
                SelectedImageKey = NOTALL_IMAGE_KEY;
            }
            else
            {
                ImageKey = HYPERCUBE_IMAGE_KEY;
                SelectedImageKey = HYPERCUBE_IMAGE_KEY;
            }
            // The children are rebuilt from scratch each time: one node for each dimension
            // definition of every domain, in domain order.
            Nodes.Clear();
            foreach (var d in Hypercube.Domains) {
                foreach (var e in d.DimensionsDefinition) {
                    DimensionDefinitionNode node = null;
                    if (DimensionDefinitionNode.NodesDictionary.ContainsKey(e))
                    {
                        node = DimensionDefinitionNode.NodesDictionary[e];
                    }
                    else
                    {
                        node = new DimensionDefinitionNode { DimensionDefinition = e };
                    }
                    node.Refresh();
                    Nodes.Add(node);
                }
            }
        }

    }
}
