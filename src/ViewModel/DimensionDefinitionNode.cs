/*
 * A tree node that shows a DimensionDefinition and rebuilds its children from it. Setting
 * DimensionDefinition subscribes the node to that definition's PropertyChanged, so any change runs
 * Refresh. It also records the node in a static dictionary keyed by definition, so later Refresh
 * calls reuse the existing node for a definition instead of making another. Refresh sets the label
 * and writes ids back into the definition and its parent. It then replaces the children with
 * domain value nodes followed by nested dimension nodes, and refreshes each child in turn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using System.ComponentModel;

namespace ExcelXBRLGen.ViewModel {
    public class DimensionDefinitionNode : TreeNode {
        public DimensionDefinitionNode() {
            this.ImageKey = DIMENSION_IMAGE_KEY;
            this.SelectedImageKey = DIMENSION_IMAGE_KEY;
			// One handler instance is created up front so that the same delegate can be removed
			// when the definition is swapped.
			_dimensionChangedHandler = new PropertyChangedEventHandler(dimensionPropertyChanged);
		}
        public DimensionDefinition DimensionDefinition {
            get {
                return _dimension;
            }
            set {
                if (value != _dimension) {
					if (_dimension != null) {
						_dimension.PropertyChanged -= _dimensionChangedHandler;
					}
                    _dimension = value;
					_dimension.PropertyChanged += _dimensionChangedHandler;
					// Registration happens in the setter, so nodes made through object
					// initializers in Refresh are added to the dictionary automatically.
					updateNodesDictionary();
                    OnPropertyChanged("DimensionDefinition");
                }
            }
        }
        public override object Data {
            get {
                return DimensionDefinition;
            }
        }
		private void dimensionPropertyChanged(Object sender, PropertyChangedEventArgs e) {
			this.Refresh();
		}
		internal static Dictionary<DimensionDefinition, DimensionDefinitionNode> NodesDictionary = new Dictionary<DimensionDefinition, DimensionDefinitionNode>();
		private void updateNodesDictionary() {
			// If another node already maps to this definition, it is overwritten, so the entry
			// always points to the node that took the definition most recently.
			if (NodesDictionary.ContainsKey(_dimension)) {
				NodesDictionary[_dimension] = this;
			}
			else {
				NodesDictionary.Add(_dimension, this);
			}
		}
		public override void Refresh() {
            this.ImageKey = DIMENSION_IMAGE_KEY;
            this.SelectedImageKey = DIMENSION_IMAGE_KEY;
            string prefix;
            if (_dimension.DomainDefinitionValues.Count > 0) {
                // The prefix, the Id and the parent Id all come from the first domain value's
                // domain item. The other values play no part in the label.
                prefix = _dimension.DomainDefinitionValues[0].Dimension.DomainItem.Parent.Code;
                _dimension.Id = _dimension.DomainDefinitionValues[0].Dimension.DomainItem.Id;
                if (_dimension.Parent != null) {
                    _dimension.Parent.Id = _dimension.DomainDefinitionValues[0].Dimension.DomainItem.Parent.Code;
                }
                // For example, prefix "abc", item name "D1" and text "Sales" give "abc:D1/Sales",
                // while any prefix that starts with "base" shows only "Sales".
                if (!prefix.StartsWith("base")) {
                    this.Text = string.Format("{0}:{1}/{2}", prefix, _dimension.DomainDefinitionValues[0].Dimension.DomainItem.Name, _dimension.Text);
                }
                else {
                    this.Text = string.Format("{0}", _dimension.Text);
                }
            }
            else {
                this.Text = string.Format("{0}", _dimension.Text);
            }
			// The children are cleared first so that the reused nodes added below are not
			// duplicated across refreshes.
			this.Nodes.Clear();
			if (_dimension.DomainDefinitionValues != null && _dimension.DomainDefinitionValues.Count > 0) {
				foreach (DomainDefinitionValue item in _dimension.DomainDefinitionValues) {
					DomainDefinitionValueNode tmpNode = null;
					DomainDefinitionValue tmpProperty = item;
					// Domain value nodes are looked up in that class's own dictionary, so an
					// existing node is reused rather than rebuilt.
					if (DomainDefinitionValueNode.NodesDictionary.ContainsKey(tmpProperty)) {
						tmpNode = DomainDefinitionValueNode.NodesDictionary[tmpProperty];
					}
					else {
						tmpNode = new DomainDefinitionValueNode { DomainDefinitionValue = tmpProperty };
					}
					tmpNode.Refresh();
					this.Nodes.Add(tmpNode);
				}
			}

            // Nested dimensions come after the domain values. Calling Refresh on each child
            // rebuilds the whole subtree in depth order.
            foreach (DimensionDefinition item in _dimension.DimensionsDefinition) {
				DimensionDefinitionNode tmpNode = null;
				DimensionDefinition tmpDimension = item;
				if (NodesDictionary.ContainsKey(tmpDimension)) {
					tmpNode = NodesDictionary[tmpDimension];
				}
				else {
					// The setter makes this child listen for changes and adds it to NodesDictionary.
					tmpNode = new DimensionDefinitionNode { DimensionDefinition = tmpDimension };
				}
                tmpNode.Refresh();
                Nodes.Add(tmpNode);
            }
		}
		/// <summary>
		/// Set both in the constructor and in Refresh, so the icon is restored whenever the node is
		/// redrawn.
		/// </summary>
		private const string DIMENSION_IMAGE_KEY = "breakdowns.png";
        private PropertyChangedEventHandler _dimensionChangedHandler;
        private DimensionDefinition _dimension;
    }
}
