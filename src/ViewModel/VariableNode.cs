/*
 * Tree node for a formula Variable, labelled with the variable's name or 'Unnamed variable', with
 * one child per axis coordinate value of the variable. Any property change on the variable
 * triggers Refresh, which rebuilds the children and then calls ExpandUp. Refresh reuses value
 * nodes already registered in AxisCoordinateValueNode.NodesDictionary. A static dictionary maps
 * each variable to the node that most recently took it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ExcelXBRLGen.ViewModel
{
    public class VariableNode : TreeNode
    {
        private const string VARIABLE_IMAGE_KEY = "variable";

        /// <summary>
        /// Shared across all variable nodes; the latest node assigned a variable replaces any
        /// earlier entry for it.
        /// </summary>
        internal static Dictionary<BusinessModel.Formula.Variable, VariableNode> NodesDictionary = new Dictionary<BusinessModel.Formula.Variable, VariableNode>();

        private PropertyChangedEventHandler _variableChangedHandler;
        private BusinessModel.Formula.Variable _variable;
        
        public VariableNode()
        {
            ImageKey = VARIABLE_IMAGE_KEY;
            SelectedImageKey = VARIABLE_IMAGE_KEY;

            // Created once per node so the same delegate can later be removed from a replaced
            // variable.
            _variableChangedHandler = new PropertyChangedEventHandler(variablePropertyChanged);

        }

        public BusinessModel.Formula.Variable Variable
        {
            get => _variable;
            set
            {
                // Reassigning the same variable does nothing, so no second subscription is added.
                // Null is ignored and the current variable stays.
                if (value != null && value != _variable)
                {
                    if (_variable != null)
                    {
                        // Detach from the previous variable so its changes no longer refresh this
                        // node.
                        _variable.PropertyChanged -= _variableChangedHandler;
                    }

                    _variable = value;
                    _variable.PropertyChanged += _variableChangedHandler;

                    updateNodesDictionary();

                    updateNodeText();

                    OnPropertyChanged("Variable");
                }
            }
        }

        private void updateNodeText()
        {
            if (_variable == null || string.IsNullOrEmpty(_variable.Name))
            {
                Text = "Unnamed variable";
            }
            else
            {
                Text = _variable.Name;
            }
        }

        public override object Data => Variable;

        public override void Refresh()
        {
            updateNodeText();

            Nodes.Clear();
            AxisCoordinateValueNode node;
            // Refresh needs Variable to be set; children follow the order of the variable's
            // AxisCoordinateValues.
            foreach (BusinessModel.Presentation.AxisCoordinateValue axValue in Variable.AxisCoordinateValues)
            {
                node = null;
                if (AxisCoordinateValueNode.NodesDictionary.ContainsKey(axValue))
                {
                    node = AxisCoordinateValueNode.NodesDictionary[axValue];
                }
                else
                {
                    node = new AxisCoordinateValueNode() { AxisCoordinateValue = axValue };
                }

                node.Refresh();

                Nodes.Add(node);
            }

            ExpandUp();
        }

        private void variablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Whatever property changed, the whole node is rebuilt.
            Refresh();
        }

        private void updateNodesDictionary()
        {
            // Add-or-replace: when the key is present the entry is overwritten, since Add would
            // throw on a duplicate key.
            if (VariableNode.NodesDictionary.ContainsKey(_variable))
            {
                VariableNode.NodesDictionary[_variable] = this;
            }
            else
            {
                VariableNode.NodesDictionary.Add(_variable, this);
            }
        }
    }
}
