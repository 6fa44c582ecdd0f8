/*
 * Shows a DomainDefinition as a tree node whose children are its dimension definitions followed by
 * its nested domains. The node can also carry a DimensionDefinition. Domain and Dimension
 * subscribe the same handler, so a property change on either object triggers Refresh, which
 * rebuilds the label and the whole child subtree. Nodes register themselves in static dictionaries
 * keyed by their domain and dimension, and Refresh looks children up there so each model object
 * reuses its existing node.
 */
using ExcelXBRLGen.BusinessModel.Presentation;
using System;
using System.Collections.Generic;
using ExcelXBRLGen.Properties;

namespace ExcelXBRLGen.ViewModel
{
    public class DomainDefinitionNode : TreeNode
    {
        /// <summary>
        /// Both constants hold the same key, so Refresh always shows one icon.
        /// </summary>
        private const string BASE_IMAGE_KEY = "base.png";
        private const string BASE_DIM_IMAGE_KEY = "base.png";
        private System.ComponentModel.PropertyChangedEventHandler _domainChangedHandler;
        private DomainDefinition _domain;
        private DimensionDefinition _dimension;

        /// <summary>
        /// Shared by all nodes: the most recent node set for a domain or dimension replaces any
        /// earlier entry.
        /// </summary>
        internal static Dictionary<DomainDefinition, DomainDefinitionNode> NodesDictionary = new Dictionary<DomainDefinition, DomainDefinitionNode>();
        internal static Dictionary<DimensionDefinition, DomainDefinitionNode> NodesDictionaryDim = new Dictionary<DimensionDefinition, DomainDefinitionNode>();
        internal static Dictionary<DomainDefinitionValue, DomainDefinitionNode> NodesDictionaryValue = new Dictionary<DomainDefinitionValue, DomainDefinitionNode>();
        
        public DomainDefinitionNode()
        {
            this.ImageKey = BASE_IMAGE_KEY;
            this.SelectedImageKey = BASE_IMAGE_KEY;
            // One handler instance serves both subscriptions, so it can later be removed from
            // either object.
            _domainChangedHandler = domainPropertyChanged;
        }

        public DomainDefinition Domain
        {
            get
            {
                return _domain;
            }

            set
            {
                if (value != _domain)
                {
                    if (_domain != null)
                    {
                        _domain.PropertyChanged -= _domainChangedHandler;
                    }

                    _domain = value;

                    // Attached after the previous domain is detached, so edits to a replaced
                    // domain no longer refresh this node.
                    _domain.PropertyChanged += _domainChangedHandler;

                    updateNodesDictionary();

                    this.Text = String.Format("{0}", _domain.Text);


                    OnPropertyChanged("Domain");
                }
            }
        }

        public DimensionDefinition Dimension
        {
            get
            {
                return _dimension;
            }

            set
            {
                if (value != _dimension)
                {
                    if (_dimension != null)
                    {
                        _dimension.PropertyChanged -= _domainChangedHandler;
                    }

                    _dimension = value;

                    // Dimension changes share the domain handler, so they too lead to a full
                    // Refresh of this node.
                    _dimension.PropertyChanged += _domainChangedHandler;

                    updateNodesDictionary();

                    // The label comes from Domain, not from Dimension, so this throws if
                    // Domain has not been set yet.
                    this.Text = String.Format("{0}", _domain.Text);

                    OnPropertyChanged("Dimension");
                }
            }
        }

        public override object Data
        {
            get
            {
                return this.Domain;
            }
        }

        /// <summary>
        /// Any property name rebuilds the whole node; the event's property name is not examined.
        /// </summary>
        private void domainPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Refresh();
        }
        

        private void updateNodesDictionary()
        {

            // Registers under each key that is set: with only Domain set, the node appears in
            // NodesDictionary but not in NodesDictionaryDim.
            if (Domain != null)
            {
                // Overwriting an existing key instead of calling Add avoids a duplicate-key
                // exception when a second node takes the same domain.
                if (NodesDictionary.ContainsKey(_domain))
                {
                    NodesDictionary[_domain] = this;
                }
                else
                {
                    NodesDictionary.Add(_domain, this);
                }
            }

            if (Dimension != null)
            {
                if (NodesDictionaryDim.ContainsKey(_dimension))
                {
                    NodesDictionaryDim[_dimension] = this;
                }
                else
                {
                    NodesDictionaryDim.Add(_dimension, this);
                }
            }


        }

        /// <summary>
        /// Requires Domain to be set and its DomainsDefinition to be non-null; only
        /// DimensionsDefinition is checked for null.
        /// </summary>
        public override void Refresh()
        {
            this.ImageKey = BASE_IMAGE_KEY;
            this.SelectedImageKey = BASE_IMAGE_KEY;

            this.Text = String.Format("{0}", _domain.Text);

            // Refresh children nodes
            this.Nodes.Clear();

            DimensionDefinitionNode dimensionDefinitionNode;
            // Dimension nodes come from DimensionDefinitionNode's own dictionary and are added
            // before the nested domain nodes.
            if (Domain.DimensionsDefinition != null && Domain.DimensionsDefinition.Count > 0)
            {
                foreach (DimensionDefinition tDimensionDefinition in Domain.DimensionsDefinition)
                {
                    dimensionDefinitionNode = null;

                    if (DimensionDefinitionNode.NodesDictionary.ContainsKey(tDimensionDefinition))
                    {
                        dimensionDefinitionNode = DimensionDefinitionNode.NodesDictionary[tDimensionDefinition];
                    }
                    else
                    {
                        // A new node is created only when none is registered for this definition.
                        dimensionDefinitionNode = new DimensionDefinitionNode { DimensionDefinition = tDimensionDefinition };
                    }

                    dimensionDefinitionNode.Refresh();
                    this.Nodes.Add(dimensionDefinitionNode);
                }
            }

            DomainDefinitionNode tDomainNode;

            // Each nested domain node is refreshed before it is added, so Refresh recurses through
            // the whole domain tree below this node.
            foreach (DomainDefinition tDomain in Domain.DomainsDefinition)
            {
                tDomainNode = null;

                if (NodesDictionary.ContainsKey(tDomain))
                {
                    tDomainNode = NodesDictionary[tDomain];
                }
                else
                {
                    tDomainNode = new DomainDefinitionNode { Domain = tDomain };
                }

                tDomainNode.Refresh();
                this.Nodes.Add(tDomainNode);
            }
        }
    }
}
