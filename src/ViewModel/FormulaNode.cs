/*
 * Tree node that shows one formula and lists its variables as child nodes. Assigning Formula moves
 * the property-change subscription to the new formula, registers the node in a static map, updates
 * the text and raises a Formula property change. Any later change on the formula triggers Refresh,
 * which rebuilds the variable nodes, reusing those already found in VariableNode's dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Formula;
using ExcelXBRLGen.BusinessModel.Presentation;
using BD = ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    public class FormulaNode : TreeNode
    {
        /// <summary>
        /// Shared by all instances; it maps each formula to its latest node, and a newer node
        /// replaces an older entry for the same formula.
        /// </summary>
        internal static Dictionary<Formula, FormulaNode> NodesDictionary = new Dictionary<Formula, FormulaNode>();

        private const string FORMULA_IMAGE_KEY = "formula";
        
        private ExcelXBRLGen.BusinessModel.Formula.Formula _formula;

        /// <summary>
        /// Created once in the constructor and kept, so the same handler can be removed when the
        /// formula is replaced.
        /// </summary>
        private PropertyChangedEventHandler _formulaChangedHandler;

        public FormulaNode()
            : base()
        {
            base.ImageKey = base.SelectedImageKey = FORMULA_IMAGE_KEY;
            _formulaChangedHandler = new PropertyChangedEventHandler(formulaPropertyChanged);
        }

        public Formula Formula
        {
            get
            {
                return _formula;
            }
            set
            {
                // Assigning the same formula again does nothing, so no duplicate subscription or
                // event occurs.
                if (value != _formula)
                {
                    if (_formula != null)
                    {
                        _formula.PropertyChanged -= _formulaChangedHandler;   
                    }
                    _formula = value;
                    _formula.PropertyChanged += _formulaChangedHandler;
                    
                    updateNodesDictionary();
                    updateNodeText();
                    OnPropertyChanged("Formula");
                }
            }
        }

        private void updateNodeText()
        {
			// Shows "Formula" until the formula has a non-empty name.
			if (_formula == null || String.IsNullOrEmpty(_formula.Name))
            {
                this.Text = "Formula";
            }
            else
            {
                this.Text = _formula.Name;
            }
        }

        public override object Data
        {
            get
            {
                return this.Formula;
            }
        }

        public override void Refresh()
        {
            updateNodeText();
            
            // Variable nodes are rebuilt in the order of Formula.Variables, and each one is
            // refreshed before being added.
            Nodes.Clear();

            foreach (Variable v in Formula.Variables)
            {
                VariableNode variableNode = null;
                if (VariableNode.NodesDictionary.ContainsKey(v))
                {
                    variableNode = VariableNode.NodesDictionary[v];
                }
                else
                {
                    variableNode = new VariableNode();
                    variableNode.Variable = v;
                }

                variableNode.Refresh();
                Nodes.Add(variableNode);
            }

            ExpandUp();
        }

        private void formulaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void updateNodesDictionary()
        {
            if (NodesDictionary.ContainsKey(_formula))
            {
                NodesDictionary[_formula] = this;
            }
            else
            {
                NodesDictionary.Add(_formula, this);
            }
        }
    }
}
