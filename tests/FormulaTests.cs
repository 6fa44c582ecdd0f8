/*
 * These tests cover the formula editor pane and how formulas persist. The first opens the pane
 * from the ribbon, adds a formula and a variable by calling the pane's private handlers through
 * Call, and checks that the tree nodes and the model's Formulas list stay linked. The second
 * builds a formula in code, saves and loads the model, and checks the copy that is read back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Formula;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.ViewModel;
using TreeNode = System.Windows.Forms.TreeNode;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class FormulaTests
    {
        public FormulaTests()
        {
            AddInHost.NewModel();
        }

        [Fact]
        public void FormulasPaneAddsANamedFormulaAndShowsItsVariableAndValues()
        {
            AddInHost.Button("cmdShowFormulas").PerformClick();
            Assert.True(UserControlManager.Instance.FormulaEditorPane.Visible);
            UCFormulaEditor pane = UserControlManager.Instance.FormulaEditor;
            TreeView tree = (TreeView)Field(pane, "tvwFormulas");

            // Call passes its arguments exactly as given, so each handler gets an explicit sender
            // and event args.
            Call(pane, "addFormulaToolStripButton_Click", null, EventArgs.Empty);
            FormulaNode node = (FormulaNode)tree.Nodes[tree.Nodes.Count - 1];
            // A new formula node starts in label edit; handleAfterLabelEdit is then called with
            // the typed text "Assets check", as the tree would call it when the edit ends.
            Assert.True(node.IsEditing);
            Call(pane, "handleAfterLabelEdit", tree, new NodeLabelEditEventArgs(node, "Assets check"));
            Formula formula = DataModelManager.Instance.Formulas[DataModelManager.Instance.Formulas.Count - 1];
            Assert.Same(formula, node.Formula);
            Assert.Equal("Assets check", formula.Name);

            // The variable is added under the selected node, so the formula node is selected
            // first.
            tree.SelectedNode = node;
            Call(pane, "addVariableToolStripButton_Click", null, EventArgs.Empty);
            VariableNode variableNode = Assert.IsType<VariableNode>(Assert.Single(node.Nodes));
            Variable variable = Assert.Single(formula.Variables);
            Assert.Same(variable, variableNode.Variable);

            // The values editor refills the variable's collection in place.
            Dimension dimension = new Dimension { Label = "Asset type" };
            variable.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = dimension, DimensionItem = new DimensionItem { Label = "Cash" } });
            // Adding a value to the variable's collection adds a child node whose text is the
            // dimension label and the item label joined by " / ".
            Assert.Equal("Asset type / Cash", ((TreeNode)Assert.Single(variableNode.Nodes)).Text);
        }

        [Fact]
        public void SaveThenLoadBringsBackFormulasWithTheirVariables()
        {
            Formula formula = new Formula { Name = "F1" };
            Variable variable = new Variable { Name = "v1" };
            variable.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = new Dimension { Label = "D" } });
            formula.Variables.Add(variable);
            DataModelManager.Instance.Formulas.Add(formula);

            string file = Path.Combine(Path.GetTempPath(), "formulas.exc");
            DataModelManager.Instance.Save(file);
            Assert.True(DataModelManager.Instance.Load(file));

            Formula loaded = DataModelManager.Instance.Formulas[DataModelManager.Instance.Formulas.Count - 1];
            // Loading builds new objects, so the loaded formula is a different instance that
            // carries the same values.
            Assert.NotSame(formula, loaded);
            Assert.Equal("F1", loaded.Name);
            Assert.Equal("v1", loaded.Variables[0].Name);
            Assert.Equal("D", loaded.Variables[0].AxisCoordinateValues[0].Dimension.Label);

            // A loaded formula still reports a variable added to it.
            string changed = null;
            loaded.PropertyChanged += (s, e) => changed = e.PropertyName;
            loaded.Variables.Add(new Variable());
            // PropertyChanged must be wired to Variables on loaded formulas too, and named
            // "Variables".
            Assert.Equal("Variables", changed);
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Calls a non-public instance method with the given arguments.
        /// </summary>
        private static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }
    }
}
