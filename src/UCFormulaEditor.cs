/*
 * Lets the user build formulas in a tree view. The add button creates a Formula in the shared
 * DataModelManager list, shows it as a FormulaNode and opens its label for editing; the finished
 * label becomes the formula's name. The variable button finds the formula that owns the current
 * selection by walking up the tree, then adds a new Variable to it.
 */
using ExcelXBRLGen.BusinessModel.Formula;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.ViewModel;
using System;
using System.Windows.Forms;
using TreeNode = System.Windows.Forms.TreeNode;

namespace ExcelXBRLGen
{
    public partial class UCFormulaEditor : UserControl
    {
        public UCFormulaEditor()
        {
            InitializeComponent();
        }

        private void addFormulaToolStripButton_Click(object sender, EventArgs e)
        {
            addFormula();
        }

        private void addFormula()
        {
            Formula tFormula = new Formula();

            DataModelManager.Instance.Formulas.Add(tFormula);

            FormulaNode tFormulaNode = new FormulaNode();
            tFormulaNode.Formula = tFormula;

            this.tvwFormulas.Nodes.Add(tFormulaNode);

            // The label edit starts at once so the user can type a name; handleAfterLabelEdit then
            // copies that name into the model.
            tFormulaNode.BeginEdit();
        }


        private void addVariableToolStripButton_Click(object sender, EventArgs e)
        {
            Formula tFormula = getSelectedFormula();
            if (tFormula != null)
            {
                Variable tVariable = new Variable();
                // Only the model's Variables collection changes here; this method creates no tree
                // node.
                tFormula.Variables.Add(tVariable);
            }
        }

        private void handleAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when an edit ends with the text unchanged, so neither branch runs in
            // that case and the formula keeps its name.
            if (!e.CancelEdit && !string.IsNullOrEmpty(e.Label))
            {
                if (e.Node as FormulaNode != null)
                {
                    FormulaNode tFormulaNode = e.Node as FormulaNode;
                    tFormulaNode.Formula.Name = e.Label;
                }
            }
            else if (e.Label == "")
            {
                // An emptied label is cancelled, so the node keeps the name the model holds.
                e.CancelEdit = true;
            }
        }


        private Formula getSelectedFormula()
        {
            Formula tFormula = null;
            TreeNode tSelectedTreeNode = this.tvwFormulas.SelectedNode;
            if (tSelectedTreeNode != null)
            {
                // Walking up the tree means a selected child node still resolves to the formula
                // that contains it.
                TreeNode tTreeNode = getNodeOfType(typeof(FormulaNode), tSelectedTreeNode);
                ViewModel.TreeNode tFormulaNode = tTreeNode as ViewModel.TreeNode;
                if (tFormulaNode != null)
                {
                    tFormula = tFormulaNode.Data as Formula;
                }
            }
            return tFormula;
        }

        private TreeNode getNodeOfType(Type nodeType, TreeNode node)
        {
            TreeNode tFoundTreeNode = null;

            TreeNode tWorkingTreeNode = node;
            // Stops at the first match or after the root's null Parent. For a node two levels
            // below a FormulaNode, the loop checks three nodes and returns the FormulaNode.
            while (tFoundTreeNode == null && tWorkingTreeNode != null)
            {
                if (nodeType.IsAssignableFrom(tWorkingTreeNode.GetType()))
                {
                    tFoundTreeNode = tWorkingTreeNode;
                }
                else
                {
                    tWorkingTreeNode = tWorkingTreeNode.Parent;
                }
            }
            return tFoundTreeNode;
        }
    }
}
