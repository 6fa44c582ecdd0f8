/*
 * Tree node that shows one domain definition and, on Refresh, rebuilds one child node per
 * dimension definition, reusing child nodes already found through their static dictionary. Setting
 * Domain moves the change subscription to the new object, updates the text and registers the node
 * in a static map shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using BD = ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    public class DomainTreeNode : TreeNode
    {
        /// <summary>
        /// Maps each domain definition to the node showing it. A later node for the same domain
        /// replaces the earlier entry, and no entry is removed here.
        /// </summary>
        internal static Dictionary<DomainDefinition, DomainTreeNode> NodesDictionary = new Dictionary<DomainDefinition, DomainTreeNode>();

        private DomainDefinition _domain;

        public DomainDefinition Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                // Skips the work when the same object is assigned again, so the handler is not
                // subscribed twice.
                if (value != _domain)
                {
                    if (_domain != null)
                    {
                        _domain.PropertyChanged -= _dataChangedHandler;
                    }
                    _domain = value;
                    // Text is refreshed once the new value is stored.
                    updateText();
                    _domain.PropertyChanged += _dataChangedHandler;
                    
                    updateNodesDictionary();
                }
            }
        }

        public override object Data
        {
            get
            {
                if (Domain != null)
                {
                    return Domain;
                }
                return null;
            }
        }

        private void updateText()
        {
            if (_domain == null || String.IsNullOrEmpty(_domain.Text))
            {
                // Falls back to "Domain" when there is no domain or its text is empty.
                this.Text = "Domain";
            }
            else
            {
                this.Text = _domain.Text;   
            }
        }

        private void updateNodesDictionary()
        {
            if (_domain != null)
            {
                if (NodesDictionary.ContainsKey(_domain))
                {
                    NodesDictionary[_domain] = this;
                }
                else
                {
                    NodesDictionary.Add(_domain, this);
                }
            }
        }

        public override void Refresh()
        {
            updateText();
            
            // Children are rebuilt each time in the order of DimensionsDefinition, and each one is
            // refreshed before being added.
            Nodes.Clear();
            if (Domain != null)
            {
                foreach (DimensionDefinition d in Domain.DimensionsDefinition)
                {
                    DimensionDefinitionNode dimensionDefinitionNode = null;
                    if (DimensionDefinitionNode.NodesDictionary.ContainsKey(d))
                    {
                        dimensionDefinitionNode = DimensionDefinitionNode.NodesDictionary[d];
                    }
                    else
                    {
                        dimensionDefinitionNode = new DimensionDefinitionNode();
                        dimensionDefinitionNode.DimensionDefinition = d;
                    }

                    dimensionDefinitionNode.Refresh();
                    Nodes.Add(dimensionDefinitionNode);
                }
            }
        }
    }
}
