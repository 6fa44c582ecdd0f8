using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class HypercubeTests
    {
        public HypercubeTests()
        {
            AddInHost.NewModel();
        }

        [Fact]
        public void StatementCubeIsBuiltFromTheTablesCells()
        {
            UCHypercubes pane = Pane();
            StatementTable statement = BuildTable("hc-cube.xsd", 30);
            // A complete-scope cube has no file name; the table list must still be offered.
            Call(pane, "cmdAddStatement_Click");
            Assert.Contains("hc-cube.xsd", new TableSelectForm().tableList.Items.Cast<string>());

            StatementExtLinkRole cube = GenerateCube(pane, statement);

            Assert.True(cube.TableCube);
            ELRDefinition elr = cube.ExtLinkRoles.Single();
            Assert.Equal("Data Cube: Table 1 sc_01", elr.Label);
            // The four cells merge into one "All" cube; the primary items move to the ELR.
            Assert.Equal(new[] { "Cash", "Debt" }, Values(elr.Primary));
            HypercubeDefinition all = elr.Hypercubes.Single();
            Assert.Equal("All", all.Arcrole);
            Assert.Equal("Assets", all.Domains.Single().Text);
            Assert.Equal(new[] { "Cash at bank", "Loans" }, Values(all.Domains));
            Assert.Same(cube, ((ViewModel.StatementNode)Tree(pane).Nodes[Tree(pane).Nodes.Count - 1]).StatementExtLinkRoles);
        }

        [Fact]
        public void SelectedBodyCellBecomesAnExclusionOfItsElr()
        {
            UCHypercubes pane = Pane();
            StatementExtLinkRole cube = GenerateCube(pane, BuildTable("hc-excl.xsd", 40));
            cube.Prefix = "ex";
            Tree(pane).SelectedNode = Tree(pane).Nodes[Tree(pane).Nodes.Count - 1];
            ELRDefinition elr = cube.ExtLinkRoles.Single();

            ((Range)AddInHost.Sheet.Cells[40, 8]).Select();
            List<string> messages = Dismissing(() => Call(pane, "addSelectedCellAsHCExclusionToolStripMenuItem_Click"));
            HypercubeDefinition exclusion = elr.Hypercubes.Single(h => h.Arcrole == "notAll");
            Assert.Equal("ex_Hypercube_Exc_01", exclusion.Id);
            Assert.Equal(new[] { "Cash at bank" }, Values(exclusion.Domains));
            Assert.Contains("Hypercube added to ELR: " + elr.Label, messages.Single());

            // The cell beside it merges into the same exclusion.
            ((Range)AddInHost.Sheet.Cells[40, 9]).Select();
            messages = Dismissing(() => Call(pane, "addSelectedCellAsHCExclusionToolStripMenuItem_Click"));
            Assert.Equal(new[] { "Cash at bank", "Loans" }, Values(elr.Hypercubes.Single(h => h.Arcrole == "notAll").Domains));
            Assert.Contains("were modified", messages.Single());
        }

        [Fact]
        public void UpdateItemsKeepsAClearedDimension()
        {
            UCHypercubes pane = Pane();
            HypercubeDefinition all = GenerateCube(pane, BuildTable("hc-update.xsd", 60)).ExtLinkRoles[0].Hypercubes.Single();
            DimensionDefinition types = all.Domains[0].DimensionsDefinition[0];
            types.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = types.DomainDefinitionValues[0].Dimension, DimensionItem = null });

            Call(pane, "nameToolStripMenuItem_Click");
            Assert.Equal(new[] { "Cash at bank", "Loans", null }, all.Domains.SelectMany(d => d.DimensionsDefinition).SelectMany(d => d.DomainDefinitionValues).Select(v => v.DimensionItem?.Label));
        }

        [Fact]
        public void UpdateItemsByLabelTakesTheDimensionPickedForARenamedOne()
        {
            UCHypercubes pane = Pane();
            HypercubeDefinition all = GenerateCube(pane, BuildTable("hc-pick.xsd", 70)).ExtLinkRoles[0].Hypercubes.Single();
            Dimension types = all.Domains[0].DimensionsDefinition[0].DomainDefinitionValues[0].Dimension;
            types.DomainItem.Label = "Kind of asset";

            Choosing("[As] Kind of asset", () => Call(pane, "nameToolStripMenuItem_Click"));
            Assert.Equal("Kind of asset", all.Domains[0].DimensionsDefinition.Single().Text);
            Assert.Equal(new[] { "Cash at bank", "Loans" }, Values(all.Domains));
        }

        [Fact]
        public void UpdateItemsByIdShowsTheNewItemsInTreeAndGrid()
        {
            UCHypercubes pane = Pane();
            GenerateCube(pane, BuildTable("hc-reload.xsd", 80));
            TreeView tree = Tree(pane);
            tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1].Nodes[0].Nodes[1].Nodes[0];
            Assert.IsType<DimensionDefinition>(Grid(pane).SelectedObject);

            Call(pane, "idToolStripMenuItem_Click");
            // The grid edits the object of the selected node, and that node shows the model as it now is.
            Assert.Same(((ViewModel.TreeNode)tree.SelectedNode).Data, Grid(pane).SelectedObject);
            Assert.Same(DataModelManager.Instance.StatementsHypercube.Last(), Grid(pane).SelectedObject);
        }

        [Fact]
        public void PastedBaseItemsAddEachDimensionTheElrLacks()
        {
            UCHypercubes pane = Pane();
            StatementExtLinkRole cube = GenerateCube(pane, BuildTable("hc-paste.xsd", 90));
            ELRDefinition elr = cube.ExtLinkRoles[0];
            // A second ELR whose base items hold the same first dimension and one more.
            Dimension other = NewDimension("Base items", "Other items", ItemType.PrimaryItem, "Tax");
            DomainDefinition wider = (DomainDefinition)elr.Primary[0].Clone();
            DimensionDefinition extra = new DimensionDefinition { Text = "Other items" };
            extra.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = other, DimensionItem = other.DimensionItems[0] });
            wider.DimensionsDefinition.Add(extra);
            ELRDefinition second = new ELRDefinition();
            second.Primary.Add(wider);
            cube.ExtLinkRoles.Add(second);
            TreeView tree = Tree(pane);
            ViewModel.TreeNode statementNode = (ViewModel.TreeNode)tree.Nodes[tree.Nodes.Count - 1];
            statementNode.Refresh();

            tree.SelectedNode = statementNode.Nodes[1].Nodes[0];
            Call(pane, "copyToolStripMenuItem_Click");
            tree.SelectedNode = statementNode.Nodes[0];
            Call(pane, "pasteToolStripMenuItem_Click");
            Assert.Equal(new[] { "Cash", "Debt", "Tax" }, Values(elr.Primary));
        }

        [Fact]
        public void AddButtonsDoNothingWithoutAnElrHypercubeOrDimension()
        {
            UCHypercubes pane = Pane();
            ELRDefinition elr = GenerateCube(pane, BuildTable("hc-none.xsd", 100)).ExtLinkRoles.Single();
            TreeView tree = Tree(pane);
            // A root statement node, then no node at all.
            foreach (TreeNode selected in new[] { tree.Nodes[tree.Nodes.Count - 1], null })
            {
                tree.SelectedNode = selected;
                foreach (string handler in new[] { "cmdAddPrimary_Click", "cmdAddNotAll_Click", "cmdAddDomain_Click", "cmdAddMember_Click" })
                    Call(pane, handler);
            }
            Assert.Equal("Hypercube", elr.Hypercubes.Single().Name);
            Assert.Equal(new[] { "Cash", "Debt" }, Values(elr.Primary));
        }

        [Fact]
        public void UndoAndRedoStepThroughTheEdits()
        {
            UCHypercubes pane = Pane();
            GenerateCube(pane, BuildTable("hc-undo.xsd", 50));
            TreeView tree = Tree(pane);
            Func<ELRDefinition> elr = () => DataModelManager.Instance.StatementsHypercube.Last().ExtLinkRoles[0];
            Func<int> notAll = () => elr().Hypercubes.Count(h => h.Arcrole == "notAll");
            Action selectElr = () => tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1].Nodes[0];

            selectElr();
            Call(pane, "cmdAddNotAll_Click");
            Call(pane, "cmdAddNotAll_Click");
            Assert.Equal(2, notAll());
            Call(pane, "undoToolStripMenuItem_Click");
            Assert.Equal(1, notAll());
            Call(pane, "redoToolStripMenuItem_Click");
            Assert.Equal(2, notAll());
            Call(pane, "undoToolStripMenuItem_Click");
            Call(pane, "undoToolStripMenuItem_Click");
            Assert.Equal(0, notAll());
            Assert.Equal("hc-undo.xsd", ((ViewModel.StatementNode)tree.Nodes[tree.Nodes.Count - 1]).StatementExtLinkRoles.TargetFileName);

            // An edit made on an undone state drops the states undone before it, and can itself be undone.
            selectElr();
            Call(pane, "cmdAddNotAll_Click");
            Call(pane, "redoToolStripMenuItem_Click");
            Assert.Equal(1, notAll());
            Call(pane, "undoToolStripMenuItem_Click");
            Assert.Equal(0, notAll());
        }

        private static UCHypercubes Pane()
        {
            Assert.NotNull(AddInHost.AddIn);
            UCHypercubes pane = UserControlManager.Instance.HyperCubes;
            // The tree tells the pane about a selected node once it has a window, as in the host.
            Assert.NotEqual(IntPtr.Zero, pane.Handle);
            return pane;
        }

        private static TreeView Tree(UCHypercubes pane)
        {
            return (TreeView)typeof(UCHypercubes).GetField("tvwPresentation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        private static PropertyGrid Grid(UCHypercubes pane)
        {
            return (PropertyGrid)typeof(UCHypercubes).GetField("propertiesGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        private static object Call(UCHypercubes pane, string handler, params object[] args)
        {
            MethodInfo method = typeof(UCHypercubes).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            return method.Invoke(pane, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// What "Add Statement Cube" does for a table chosen in TableSelectForm, whose OK a test cannot click.
        /// </summary>
        private static StatementExtLinkRole GenerateCube(UCHypercubes pane, StatementTable statement)
        {
            Call(pane, "generateCube", statement);
            ((UndoBuffer)typeof(UCHypercubes).GetField("undoBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane))
                .addUndo(DataModelManager.Instance.StatementsHypercube);
            return DataModelManager.Instance.StatementsHypercube.Last();
        }

        /// <summary>
        /// Runs the action and closes each message box it shows, returning their texts.
        /// </summary>
        internal static List<string> Dismissing(Action action)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Runs the action and answers each value selection it shows with the given entry and OK.
        /// </summary>
        private static void Choosing(string entry, Action action)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (SelectValueForm form in System.Windows.Forms.Application.OpenForms.OfType<SelectValueForm>().Where(f => f.Modal).ToList())
                    {
                        form.comboBox1.SelectedItem = entry;
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
        }

        private static IEnumerable<string> Values(DomainDefinitionList domains)
        {
            return domains.SelectMany(d => d.DimensionsDefinition).SelectMany(d => d.DomainDefinitionValues).Select(v => v.DimensionItem.Label);
        }

        /// <summary>
        /// A "Base items" domain and an "Assets" domain, and a table whose rows Cash and Debt (column G from
        /// the given row) and columns Cash at bank and Loans (the row above, from column H) are registered to
        /// their cells.
        /// </summary>
        private static StatementTable BuildTable(string fileName, int row)
        {
            DataModelManager model = DataModelManager.Instance;
            Dimension items = NewDimension("Base items", "Primary items", ItemType.PrimaryItem, "Cash", "Debt");
            Dimension types = NewDimension("Assets", "Asset type", ItemType.Member, "Cash at bank", "Loans");
            StatementTable statement = new StatementTable { TargetFileName = fileName };
            TableDefinition table = new TableDefinition { Name = "T1", RoleTypeDefintion = "Table 1" };
            statement.Tables.Add(table);
            model.StatementsTable.Add(statement);
            Worksheet sheet = AddInHost.Sheet;
            foreach (AxisType type in new[] { AxisType.Row, AxisType.Column })
            {
                AxisDefinition axis = new AxisDefinition { AxisType = type };
                table.Axises.Add(axis);
                Dimension dimension = type == AxisType.Row ? items : types;
                for (int i = 0; i < 2; i++)
                {
                    AxisCoordinate coordinate = new AxisCoordinate { Text = dimension.DimensionItems[i].Label };
                    coordinate.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = dimension, DimensionItem = dimension.DimensionItems[i] });
                    axis.AxisCoordinates.Add(coordinate);
                    Range cell = (Range)(type == AxisType.Row ? sheet.Cells[row + i, 7] : sheet.Cells[row - 1, 8 + i]);
                    model.WorkbookSelectionHandler.RegisterItem((Workbook)sheet.Parent, sheet, cell, coordinate);
                }
            }
            return statement;
        }

        private static Dimension NewDimension(string domainName, string label, ItemType memberType, params string[] members)
        {
            Domain domain = new Domain { Name = domainName, Code = domainName.Substring(0, 2) };
            DomainItem head = new DomainItem { Id = label, Name = label, Label = label, ItemType = memberType == ItemType.Member ? ItemType.ExplicitDimension : memberType };
            domain.Items.Add(head);
            Dimension dimension = new Dimension { Name = label, Label = label, DomainItem = head };
            foreach (string member in members)
            {
                DomainItem item = new DomainItem { Id = member, Name = member, Label = member, ItemType = memberType };
                domain.Items.Add(item);
                dimension.DimensionItems.Add(new DimensionItem { DomainItem = item, Label = member });
            }
            domain.Dimensions.Add(dimension);
            DataModelManager.Instance.AvailableDomains.Add(domain);
            return dimension;
        }
    }
}
