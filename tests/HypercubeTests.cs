/*
 * Tests the hypercube pane and its domain dialog by calling their private handlers and reading
 * their private controls through reflection, as the host's buttons and menus would. Most tests
 * build a table with BuildTable, turn it into a statement cube with GenerateCube, then check the
 * resulting ELRs, hypercubes and values, mostly flattened by Values. Modal windows raised during a
 * blocking call are answered by a WinForms timer in Dismissing or Choosing, which is started
 * before the call. xUnit makes a new instance for each fact, so the constructor gives every test
 * its own model.
 */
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
        /// <summary>
        /// Runs before every fact, so StatementsHypercube.Last() and the tree's last root node
        /// refer to what the current test just built.
        /// </summary>
        public HypercubeTests()
        {
            AddInHost.NewModel();
        }

        [Fact]
        public void StatementCubeIsBuiltFromTheTablesCells()
        {
            UCHypercubes pane = Pane();
            // With row 30, BuildTable registers Cash and Debt to G30 and G31, and Cash at bank and
            // Loans to H29 and I29.
            StatementTable statement = BuildTable("hc-cube.xsd", 30);
            // A complete-scope cube has no file name; the table list must still be offered.
            Call(pane, "cmdAddStatement_Click");
            // A freshly made TableSelectForm is expected to list the statement's target file name
            // among its items.
            Assert.Contains("hc-cube.xsd", new TableSelectForm().tableList.Items.Cast<string>());

            StatementExtLinkRole cube = GenerateCube(pane, statement);

            Assert.True(cube.TableCube);
            ELRDefinition elr = cube.ExtLinkRoles.Single();
            // The label is expected to carry the table's RoleTypeDefintion, set to "Table 1" in
            // BuildTable.
            Assert.Equal("Data Cube: Table 1 sc_01", elr.Label);
            // The four cells merge into one "All" cube; the primary items move to the ELR.
            Assert.Equal(new[] { "Cash", "Debt" }, Values(elr.Primary));
            HypercubeDefinition all = elr.Hypercubes.Single();
            Assert.Equal("All", all.Arcrole);
            // Single() also asserts that both column members sit under one domain, whose Text is
            // expected to be the domain name "Assets".
            Assert.Equal("Assets", all.Domains.Single().Text);
            Assert.Equal(new[] { "Cash at bank", "Loans" }, Values(all.Domains));
            // The last root node is expected to be the new statement, holding the very object
            // GenerateCube returned.
            Assert.Same(cube, ((ViewModel.StatementNode)Tree(pane).Nodes[Tree(pane).Nodes.Count - 1]).StatementExtLinkRoles);
        }

        [Fact]
        public void SelectedBodyCellBecomesAnExclusionOfItsElr()
        {
            UCHypercubes pane = Pane();
            // Row 40 puts Cash and Debt in G40 and G41, and Cash at bank and Loans in H39 and I39.
            StatementExtLinkRole cube = GenerateCube(pane, BuildTable("hc-excl.xsd", 40));
            // The prefix is expected to lead the exclusion id checked below,
            // "ex_Hypercube_Exc_01".
            cube.Prefix = "ex";
            // The statement node is selected so the menu handler works on this cube.
            Tree(pane).SelectedNode = Tree(pane).Nodes[Tree(pane).Nodes.Count - 1];
            ELRDefinition elr = cube.ExtLinkRoles.Single();

            ((Range)AddInHost.Sheet.Cells[40, 8]).Select();
            // H40 is the body cell under Cash at bank (H39) and beside Cash (G40); the exclusion
            // is expected to take only the column member. Dismissing closes the single message box
            // and returns its text.
            List<string> messages = Dismissing(() => Call(pane, "addSelectedCellAsHCExclusionToolStripMenuItem_Click"));
            // "notAll" marks an exclusion, against the "All" arcrole of the cube itself.
            HypercubeDefinition exclusion = elr.Hypercubes.Single(h => h.Arcrole == "notAll");
            Assert.Equal("ex_Hypercube_Exc_01", exclusion.Id);
            Assert.Equal(new[] { "Cash at bank" }, Values(exclusion.Domains));
            Assert.Contains("Hypercube added to ELR: " + elr.Label, messages.Single());

            // The cell beside it merges into the same exclusion.
            ((Range)AddInHost.Sheet.Cells[40, 9]).Select();
            // I40 lies under Loans; Single below expects Loans merged into the first exclusion
            // rather than a second one, and the message to say hypercubes were modified.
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
            // Appends a value with no DimensionItem to the first breakdown, a cleared entry of the
            // same dimension.
            types.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = types.DomainDefinitionValues[0].Dimension, DimensionItem = null });

            // Going by the test name, this menu item updates the items; the cleared entry is
            // expected to survive it, in place after the two members.
            Call(pane, "nameToolStripMenuItem_Click");
            // The ?. keeps the null label from throwing, which Values would do since it reads
            // DimensionItem.Label directly.
            Assert.Equal(new[] { "Cash at bank", "Loans", null }, all.Domains.SelectMany(d => d.DimensionsDefinition).SelectMany(d => d.DomainDefinitionValues).Select(v => v.DimensionItem?.Label));
        }

        [Fact]
        public void UpdateItemsByLabelTakesTheDimensionPickedForARenamedOne()
        {
            UCHypercubes pane = Pane();
            HypercubeDefinition all = GenerateCube(pane, BuildTable("hc-pick.xsd", 70)).ExtLinkRoles[0].Hypercubes.Single();
            Dimension types = all.Domains[0].DimensionsDefinition[0].DomainDefinitionValues[0].Dimension;
            // After this rename the dimension no longer reads "Asset type"; Choosing answers the
            // selection window with "[As] Kind of asset", where "As" is the domain Code, the first
            // two letters of "Assets".
            types.DomainItem.Label = "Kind of asset";

            Choosing("[As] Kind of asset", () => Call(pane, "nameToolStripMenuItem_Click"));
            // The breakdown is expected to take the picked dimension's label as its Text and keep
            // both members.
            Assert.Equal("Kind of asset", all.Domains[0].DimensionsDefinition.Single().Text);
            Assert.Equal(new[] { "Cash at bank", "Loans" }, Values(all.Domains));
        }

        [Fact]
        public void UpdateItemsByIdShowsTheNewItemsInTreeAndGrid()
        {
            UCHypercubes pane = Pane();
            GenerateCube(pane, BuildTable("hc-reload.xsd", 80));
            TreeView tree = Tree(pane);
            // Root statement node, its first child, that child's second child, then its first
            // child; the assert shows this node holds a DimensionDefinition.
            tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1].Nodes[0].Nodes[1].Nodes[0];
            Assert.IsType<DimensionDefinition>(Grid(pane).SelectedObject);

            // After the id update the grid is expected to show the Data of whichever node is then
            // selected, which the next assert expects to be the last statement cube itself, no
            // longer the DimensionDefinition picked above.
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
            // Starts from a clone of the first ELR's primary domain and adds an "Other items"
            // breakdown to it, the one dimension the first ELR lacks.
            DomainDefinition wider = (DomainDefinition)elr.Primary[0].Clone();
            DimensionDefinition extra = new DimensionDefinition { Text = "Other items" };
            extra.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = other, DimensionItem = other.DimensionItems[0] });
            wider.DimensionsDefinition.Add(extra);
            ELRDefinition second = new ELRDefinition();
            second.Primary.Add(wider);
            cube.ExtLinkRoles.Add(second);
            TreeView tree = Tree(pane);
            ViewModel.TreeNode statementNode = (ViewModel.TreeNode)tree.Nodes[tree.Nodes.Count - 1];
            // Refresh is called after adding the ELR straight to the model; Nodes[1] below is
            // taken to be that second ELR.
            statementNode.Refresh();

            // Copy from the second ELR's first child, then paste onto the first ELR.
            tree.SelectedNode = statementNode.Nodes[1].Nodes[0];
            Call(pane, "copyToolStripMenuItem_Click");
            tree.SelectedNode = statementNode.Nodes[0];
            Call(pane, "pasteToolStripMenuItem_Click");
            // Only Tax is expected to be added; the Primary items breakdown already present is not
            // repeated, so Values gives Cash, Debt, Tax.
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
                // With the root statement node, and then with nothing selected, each of the four
                // add handlers has no ELR, hypercube or dimension to act on; any exception from
                // them would reach the test wrapped in TargetInvocationException and fail it.
                tree.SelectedNode = selected;
                foreach (string handler in new[] { "cmdAddPrimary_Click", "cmdAddNotAll_Click", "cmdAddDomain_Click", "cmdAddMember_Click" })
                    Call(pane, handler);
            }
            // The cube's only hypercube keeps its name and no primary item is added.
            Assert.Equal("Hypercube", elr.Hypercubes.Single().Name);
            Assert.Equal(new[] { "Cash", "Debt" }, Values(elr.Primary));
        }

        [Fact]
        public void UndoAndRedoStepThroughTheEdits()
        {
            UCHypercubes pane = Pane();
            GenerateCube(pane, BuildTable("hc-undo.xsd", 50));
            TreeView tree = Tree(pane);
            // The lambdas re-read the model each time they are called, so every assert sees the
            // state left by the latest undo or redo rather than objects captured earlier.
            Func<ELRDefinition> elr = () => DataModelManager.Instance.StatementsHypercube.Last().ExtLinkRoles[0];
            Func<int> notAll = () => elr().Hypercubes.Count(h => h.Arcrole == "notAll");
            // The first child of the last root is the ELR the exclusions are added to.
            Action selectElr = () => tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1].Nodes[0];

            // States run 0, 1, 2 exclusions: undo goes to 1, redo back to 2, and two undos down to
            // 0, the state GenerateCube recorded.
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
            // The restored statement is expected to still carry its TargetFileName.
            Assert.Equal("hc-undo.xsd", ((ViewModel.StatementNode)tree.Nodes[tree.Nodes.Count - 1]).StatementExtLinkRoles.TargetFileName);

            // An edit made on an undone state drops the states undone before it, and can itself be undone.
            selectElr();
            // Adding from the 0 state drops the undone states, so redo changes nothing and the
            // count stays 1; undo then returns to 0.
            Call(pane, "cmdAddNotAll_Click");
            Call(pane, "redoToolStripMenuItem_Click");
            Assert.Equal(1, notAll());
            Call(pane, "undoToolStripMenuItem_Click");
            Assert.Equal(0, notAll());
        }

        [Fact]
        public void BreakdownsDialogShowsTheDimensionOfAClearedRowAndTicksEachNone()
        {
            HypercubeDefinition all = GenerateCube(Pane(), BuildTable("hc-none.xsd", 70)).ExtLinkRoles[0].Hypercubes.Single();
            DimensionDefinition types = all.Domains[0].DimensionsDefinition[0];
            Dimension type = types.DomainDefinitionValues[0].Dimension;
            // Currency gets a domain item, since head is true, and a member EUR in the same Assets
            // domain.
            Dimension currency = AddDimension(type.Parent, "Currency", true, "EUR");
            // The breakdown clears both of its dimensions.
            types.DomainDefinitionValues.Clear();
            types.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = type, DimensionItem = null });
            DimensionDefinition cleared = new DimensionDefinition { Text = "Currency" };
            cleared.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = currency, DimensionItem = null });
            all.Domains[0].DimensionsDefinition.Add(cleared);

            // BreakdownsDialog hands each of the cube's values to the dialog; rows for cleared
            // values are expected to read "Clear dimension '<label>'".
            using (DomainDialog dialog = BreakdownsDialog(all))
            {
                ListBox rows = (ListBox)DialogField(dialog, "lboxSelectedValues");
                Assert.Equal(new[] { "Clear dimension 'Asset type'", "Clear dimension 'Currency'" }, rows.Items.Cast<KeyValuePair<string, DomainDefinitionValue>>().Select(r => r.Key));
                // Choosing a cleared row shows its dimension's domain; each "[None]" stays ticked.
                rows.SelectedIndex = 1;

                // Row 1 is the cleared Currency value; its dimension's Parent, the Assets domain,
                // is expected to be selected in the domain combo.
                Assert.Same(type.Parent, ((ComboBox)DialogField(dialog, "cboDomains")).SelectedItem);
                TreeView tree = (TreeView)DialogField(dialog, "tvwDimensions");
                // Assets now holds Asset type and Currency, so two dimension nodes are expected,
                // each with its first child ticked.
                Assert.Equal(new[] { true, true }, tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Nodes[0].Checked));
                // The ticks add no members: SelectedValues still holds the two null items.
                Assert.Equal(new DimensionItem[] { null, null }, dialog.SelectedValues.Select(v => v.DimensionItem));
            }
        }

        [Fact]
        public void BreakdownsDialogTicksMembersOfADimensionWithoutDomainItemAndOfAClearedDimension()
        {
            HypercubeDefinition all = GenerateCube(Pane(), BuildTable("hc-region.xsd", 80)).ExtLinkRoles[0].Hypercubes.Single();
            Domain assets = all.Domains[0].DimensionsDefinition[0].DomainDefinitionValues[0].Dimension.Parent;
            Dimension currency = AddDimension(assets, "Currency", true, "EUR");
            // Region is added with head false, so it has no DomainItem.
            AddDimension(assets, "Region", false, "North", "South");
            DimensionDefinition cleared = new DimensionDefinition { Text = "Currency" };
            cleared.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = currency, DimensionItem = null });
            all.Domains[0].DimensionsDefinition.Add(cleared);

            using (DomainDialog dialog = BreakdownsDialog(all))
            {
                ListBox rows = (ListBox)DialogField(dialog, "lboxSelectedValues");
                // Selecting row 0 shows the Assets domain; the indices below take Asset type,
                // Currency and Region as nodes 0, 1 and 2, each with its first child before its
                // members.
                rows.SelectedIndex = 0;
                TreeView tree = (TreeView)DialogField(dialog, "tvwDimensions");
                // EUR of the cleared Currency, then North and South of Region, which has no domain item.
                tree.Nodes[1].Nodes[1].Checked = true;
                tree.Nodes[2].Nodes[1].Checked = true;
                tree.Nodes[2].Nodes[2].Checked = true;
                // Ticking Region's members is expected to add a third breakdown titled with the
                // dimension's label.
                Assert.Equal(new[] { "Asset type", "Currency", "Region" }, all.Domains[0].DimensionsDefinition.Select(d => d.Text));
                // EUR is expected to be added beside the cleared Currency entry, not in place of
                // it.
                Assert.Equal(new[] { null, "EUR" }, cleared.DomainDefinitionValues.Select(v => v.DimensionItem?.Label));
                Assert.Equal(new[] { "North", "South" }, all.Domains[0].DimensionsDefinition[2].DomainDefinitionValues.Select(v => v.DimensionItem.Label));

                // Ticking Region's first child is expected to turn North and South into one
                // cleared row, as the last key shows.
                tree.Nodes[2].Nodes[0].Checked = true;
                // Row keys read "[code] domain: [dimension name] dimension label / member"; for
                // example, Code "As", domain "Assets", dimension "Asset type" and member "Cash at
                // bank" give the first key.
                Assert.Equal(new[] { "[As] Assets: [Asset type] Asset type / Cash at bank", "[As] Assets: [Asset type] Asset type / Loans", "Clear dimension 'Currency'",
                    "[As] Assets: [Currency] Currency / EUR", "Clear dimension 'Region'" }, rows.Items.Cast<KeyValuePair<string, DomainDefinitionValue>>().Select(r => r.Key));
            }
        }

        [Fact]
        public void ValuesEditorDialogSavesATickInTheDomainOfAClickedValueAndTakesChecksAfterOneFails()
        {
            DimensionDefinition types = GenerateCube(Pane(), BuildTable("hc-check.xsd", 90)).ExtLinkRoles[0].Hypercubes.Single().Domains[0].DimensionsDefinition[0];
            // The dialog opens with one value, Cash at bank, and no breakdown domains.
            using (DomainDialog dialog = ValuesDialog(types.DomainDefinitionValues[0]))
            {
                ((ListBox)DialogField(dialog, "lboxSelectedValues")).SelectedIndex = 0;
                ((TreeView)DialogField(dialog, "tvwDimensions")).Nodes[0].Nodes[2].Checked = true;
                // Ticking Nodes[0].Nodes[2] after clicking the value row is expected to add Loans
                // to the values.
                Assert.Equal(new[] { "Cash at bank", "Loans" }, dialog.SelectedValues.Select(v => v.DimensionItem.Label));
            }

            using (DomainDialog dialog = ValuesDialog(types.DomainDefinitionValues[0]))
            {
                // No domain was picked, so saving the value named in the cell fails; a message says so.
                Assert.Single(Dismissing(() => dialog.SelectValue("As: Asset type/Loans")));
                TreeView tree = (TreeView)DialogField(dialog, "tvwDimensions");
                // After the failed SelectValue, ticking the first child is still expected to take
                // effect: the values become one null item and Loans stays unticked.
                tree.Nodes[0].Nodes[0].Checked = true;
                Assert.Equal(new DimensionItem[] { null }, dialog.SelectedValues.Select(v => v.DimensionItem));
                Assert.False(tree.Nodes[0].Nodes[1].Checked);
            }
        }

        private static UCHypercubes Pane()
        {
            // The add-in host must be up before the pane is taken from UserControlManager.
            Assert.NotNull(AddInHost.AddIn);
            UCHypercubes pane = UserControlManager.Instance.HyperCubes;
            // The tree tells the pane about a selected node once it has a window, as in the host.
            Assert.NotEqual(IntPtr.Zero, pane.Handle);
            return pane;
        }

        private static TreeView Tree(UCHypercubes pane)
        {
            // tvwPresentation is a private field, so it is read by reflection on the pane
            // instance.
            return (TreeView)typeof(UCHypercubes).GetField("tvwPresentation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        private static PropertyGrid Grid(UCHypercubes pane)
        {
            return (PropertyGrid)typeof(UCHypercubes).GetField("propertiesGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        private static object Call(UCHypercubes pane, string handler, params object[] args)
        {
            MethodInfo method = typeof(UCHypercubes).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // Without extra args a handler gets a null sender and EventArgs.Empty, as from a
            // click; with args, such as the statement for generateCube, these are passed as the
            // method's own parameters. An exception from the handler reaches the test wrapped in
            // TargetInvocationException.
            return method.Invoke(pane, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// What "Add Statement Cube" does for a table chosen in TableSelectForm, whose OK a test cannot click.
        /// </summary>
        private static StatementExtLinkRole GenerateCube(UCHypercubes pane, StatementTable statement)
        {
            // The handler gets the statement directly; the undo state recorded after it is the
            // base state the undo test returns to.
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
            // A WinForms timer raises Tick through this thread's message loop, so it only fires
            // while the action runs a modal loop, such as a message box; every 50 ms it closes
            // each modal form then open.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, since closing a form changes OpenForms while it is
                    // being enumerated.
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // msgbox_text is looked up on the form's own type; a form without that
                        // field reports its caption instead.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                        // Closing the modal form ends its loop, so the action can go on and
                        // return.
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            // Empty if the action returned without showing a modal form.
            return texts;
        }

        /// <summary>
        /// Runs the action and answers each value selection it shows with the given entry and OK.
        /// </summary>
        private static void Choosing(string entry, Action action)
        {
            // Same timer scheme as Dismissing, but every 50 ms it answers each modal
            // SelectValueForm instead of closing it.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (SelectValueForm form in System.Windows.Forms.Application.OpenForms.OfType<SelectValueForm>().Where(f => f.Modal).ToList())
                    {
                        // The entry has to match an item of the combo, as "[As] Kind of asset"
                        // does.
                        form.comboBox1.SelectedItem = entry;
                        // Setting DialogResult on a modal form closes it and returns OK to the
                        // code that showed it.
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
        }

        private static IEnumerable<string> Values(DomainDefinitionList domains)
        {
            // Flattens domains, then breakdowns, then values, into member labels in order.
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
            // The two domains get Codes "Ba" and "As", the first two letters of their names.
            Dimension items = NewDimension("Base items", "Primary items", ItemType.PrimaryItem, "Cash", "Debt");
            Dimension types = NewDimension("Assets", "Asset type", ItemType.Member, "Cash at bank", "Loans");
            StatementTable statement = new StatementTable { TargetFileName = fileName };
            TableDefinition table = new TableDefinition { Name = "T1", RoleTypeDefintion = "Table 1" };
            statement.Tables.Add(table);
            // Adding it to StatementsTable is what the first test expects the table list to show.
            model.StatementsTable.Add(statement);
            Worksheet sheet = AddInHost.Sheet;
            foreach (AxisType type in new[] { AxisType.Row, AxisType.Column })
            {
                AxisDefinition axis = new AxisDefinition { AxisType = type };
                table.Axises.Add(axis);
                // The row axis takes the primary items and the column axis the asset types.
                Dimension dimension = type == AxisType.Row ? items : types;
                for (int i = 0; i < 2; i++)
                {
                    AxisCoordinate coordinate = new AxisCoordinate { Text = dimension.DimensionItems[i].Label };
                    coordinate.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = dimension, DimensionItem = dimension.DimensionItems[i] });
                    axis.AxisCoordinates.Add(coordinate);
                    // For row 30: i = 0 gives G30 for Cash and H29 for Cash at bank; i = 1 gives
                    // G31 for Debt and I29 for Loans.
                    Range cell = (Range)(type == AxisType.Row ? sheet.Cells[row + i, 7] : sheet.Cells[row - 1, 8 + i]);
                    // Each coordinate is registered to its cell in the sheet's workbook; the
                    // exclusion test expects a selected body cell to be resolved through these
                    // registrations.
                    model.WorkbookSelectionHandler.RegisterItem((Workbook)sheet.Parent, sheet, cell, coordinate);
                }
            }
            return statement;
        }

        /// <summary>
        /// The breakdowns dialog as "Add Breakdowns" opens it for a cube, shown.
        /// </summary>
        private static DomainDialog BreakdownsDialog(HypercubeDefinition hypercube)
        {
            DomainDialog dialog = new DomainDialog();
            foreach (DomainDefinitionValue value in hypercube.Domains.SelectMany(d => d.DimensionsDefinition).SelectMany(d => d.DomainDefinitionValues))
            {
                // Values are handed over one at a time through addSelectedValue, unlike
                // ValuesDialog, which sets the whole list.
                dialog.addSelectedValue(value);
            }
            dialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
            // SelectedDomain carries the cube's domains, which ValuesDialog leaves out.
            dialog.SelectedDomain.AddRange(hypercube.Domains);
            // Show is modeless, so the test can drive the controls; each test disposes the dialog
            // in its using block.
            dialog.Show();
            return dialog;
        }

        /// <summary>
        /// The dialog as the property grid's values editor opens it: the values, but no breakdown domains; shown.
        /// </summary>
        private static DomainDialog ValuesDialog(params DomainDefinitionValue[] values)
        {
            DomainDialog dialog = new DomainDialog();
            dialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
            // The whole list is set at once, with no breakdown domains given.
            dialog.SelectedValues = values.ToList();
            dialog.Show();
            return dialog;
        }

        private static object DialogField(DomainDialog dialog, string name)
        {
            // Reads a private control of the dialog by name, for tests that click or tick it
            // directly.
            return typeof(DomainDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        /// <summary>
        /// Adds a dimension with the given members to a domain; without a domain item of its own unless head is set.
        /// </summary>
        private static Dimension AddDimension(Domain domain, string label, bool head, params string[] members)
        {
            Dimension dimension = new Dimension { Name = label, Label = label };
            if (head)
            {
                // The head item is typed ExplicitDimension and stored in the domain's Items before
                // the members.
                dimension.DomainItem = new DomainItem { Id = label, Name = label, Label = label, ItemType = ItemType.ExplicitDimension };
                domain.Items.Add(dimension.DomainItem);
            }
            foreach (string member in members)
            {
                DomainItem item = new DomainItem { Id = member, Name = member, Label = member, ItemType = ItemType.Member };
                domain.Items.Add(item);
                dimension.DimensionItems.Add(new DimensionItem { DomainItem = item, Label = member });
            }
            // The dimension is added to the existing domain, not to AvailableDomains as in
            // NewDimension.
            domain.Dimensions.Add(dimension);
            return dimension;
        }

        private static Dimension NewDimension(string domainName, string label, ItemType memberType, params string[] members)
        {
            // Code is the first two letters of the name, so "Assets" gives "As"; a name shorter
            // than two characters would throw in Substring.
            Domain domain = new Domain { Name = domainName, Code = domainName.Substring(0, 2) };
            // For Member the head becomes an ExplicitDimension; for PrimaryItem it keeps that
            // type, so "Primary items" has the same item type as its members.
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
            // Added to AvailableDomains, which both dialog helpers pass to DomainDialog.
            DataModelManager.Instance.AvailableDomains.Add(domain);
            return dimension;
        }
    }
}
