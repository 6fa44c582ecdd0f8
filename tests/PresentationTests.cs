/*
 * Integration tests that drive the add-in's presentation pane inside a running Excel. The pane's
 * private click handlers are reached by reflection, and each test works on a fresh copy of the
 * sample. The constructor resets the model, copies and opens the sample, and gives the pane its
 * window. Dispose reactivates the earlier workbook and deletes the copy. Helpers build a statement
 * and table, press axis buttons after selecting cells, and register a test domain. The tests cover
 * the built coordinate tree, the sheet-tree selection link, value import from cells, the values
 * dialog and editor, domain relinking, and the values review pane.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.ViewModel;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    /// <summary>
    /// The presentation pane the add-in created, driven through its own handlers on the sample
    /// workbook (sheet "Report").
    /// </summary>
    public class PresentationTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the workbook that was
        /// active before the sample copy is opened and activated.
        /// </summary>
        private readonly Workbook _activeBook = AddInHost.Excel.ActiveWorkbook;
        /// <summary>
        /// A new Guid per test instance gives each test its own copy of the sample file.
        /// </summary>
        private readonly string _copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
        private readonly Worksheet _report;

        /// <summary>
        /// Each test opens its own copy of the sample, so none of its cells is registered yet; the
        /// pane gets its window, as when the host shows it.
        /// </summary>
        public PresentationTests()
        {
            AddInHost.NewModel();
            // The sample is found by walking up four levels from the test binaries' base directory
            // into the host folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../host/sample.xlsx"), _copy);
            _report = (Worksheet)AddInHost.Excel.Workbooks.Open(_copy).ActiveSheet;
            Pane.CreateControl();
        }

        /// <summary>The workbook the other tests use is made active again.</summary>
        public void Dispose()
        {
            _activeBook.Activate();
            File.Delete(_copy);
        }

        /// <summary>
        /// The pane is the instance the add-in registered with the control manager, not one the
        /// tests create.
        /// </summary>
        private static UCPresentationTree Pane => UserControlManager.Instance.XbrlPresentationTree;

        /// <summary>
        /// The pane's tree view is private, so it is read by field name through reflection.
        /// </summary>
        private static TreeView Tree => (TreeView)Field(Pane, "tvwPresentation");

        /// <summary>
        /// Reads a private instance field by name. A misspelt name makes GetField return null, so
        /// the GetValue call then throws.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(object owner, string handler)
        {
            // Calls a private event handler as a click would, with a null sender and empty event
            // args. Exceptions thrown inside it reach the test wrapped in a
            // TargetInvocationException.
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>A new statement and table made from the pane's buttons, the table's node selected.</summary>
        private static TableDefinition NewTable()
        {
            Click(Pane, "cmdAddStatement_Click");
            Click(Pane, "cmdAddTableDef_Click");
            // The asserts rely on the new statement being the last one in the model and the new
            // table being its first.
            TableDefinition table = DataModelManager.Instance.StatementsTable.Last().Tables[0];
            // The table's node is found through the static map from model objects to tree nodes.
            Tree.SelectedNode = TableNode.NodesDictionary[table];
            return table;
        }

        private AxisDefinition AddAxis(TableDefinition table, string button, string selection)
        {
            // Cells first: selecting a registered cell selects its node in the tree.
            _report.get_Range(selection).Select();
            // The table node is selected again after the cells, because selecting a registered
            // cell may have moved the tree's selection away from it.
            Tree.SelectedNode = TableNode.NodesDictionary[table];
            Click(Pane, button);
            // The button's handler appends the new axis, so the table's last axis is the one just
            // made.
            return table.Axises.Last();
        }

        /// <summary>A domain with dimension "ATY" (members Cash and Property) and "CUR" (member EUR).</summary>
        private static Domain NewDomain(string code)
        {
            Domain domain = new Domain { Name = "Presentation test", Code = code };
            foreach (string[] names in new[] { new[] { "ATY", "Cash", "Property" }, new[] { "CUR", "EUR" } })
            {
                // The dimension's own domain item has type ExplicitDimension. Its id joins the
                // code and name, e.g. "PI_ATY" for code "PI", and its label gets " label"
                // appended.
                DomainItem dimensionItem = new DomainItem { Id = code + "_" + names[0], Name = names[0], Label = names[0] + " label", ItemType = ItemType.ExplicitDimension };
                domain.Items.Add(dimensionItem);
                Dimension dimension = new Dimension { Name = names[0], Label = names[0], DomainItem = dimensionItem };
                foreach (string member in names.Skip(1))
                {
                    // Member ids follow the same form, e.g. "PI_Cash". The member label is the
                    // bare name, which the value lookups compare against.
                    DomainItem item = new DomainItem { Id = code + "_" + member, Name = member, Label = member, ItemType = ItemType.Member };
                    domain.Items.Add(item);
                    dimension.DimensionItems.Add(new DimensionItem { DomainItem = item, Label = member });
                }
                domain.Dimensions.Add(dimension);
            }
            // Adding the domain to the model's available domains makes it reachable by its code
            // from the pane.
            DataModelManager.Instance.AvailableDomains.Add(domain);
            return domain;
        }

        [Fact]
        public void AddRowDefinitionNestsTheSelectedHeadersByIndentAndRegistersTheirCells()
        {
            TableDefinition table = NewTable();
            // The blank B11 is left out of the selection, as areas.
            AxisDefinition rows = AddAxis(table, "cmdAddRowDef_Click", "B5:B10,B12");

            // The headers nest by their indent: Total assets holds Current and Non-current assets,
            // which in turn hold Cash and Receivables, and Property.
            Assert.Equal(AxisType.Row, rows.AxisType);
            Assert.Equal(new[] { "Total assets", "Total equity" }, rows.AxisCoordinates.Select(c => c.Text));
            AxisCoordinate total = rows.AxisCoordinates[0];
            Assert.Equal(new[] { "Current assets", "Non-current assets" }, total.AxisCoordinates.Select(c => c.Text));
            Assert.Equal(new[] { "Cash", "Receivables" }, total.AxisCoordinates[0].AxisCoordinates.Select(c => c.Text));
            AxisCoordinate property = total.AxisCoordinates[1].AxisCoordinates.Single();
            // Each coordinate keeps the absolute address of its header cell.
            Assert.Equal("$B$10", property.ExcelLocation);

            // The sheet and the tree follow each other's selection.
            ((Range)_report.Cells[10, 2]).Select();
            // Selecting B10 selects the node whose data is the Property coordinate.
            Assert.Same(property, ((ViewModel.TreeNode)Tree.SelectedNode).Data);
            Tree.SelectedNode = AxisCoordinateNode.NodesDictionary[total];
            // Selecting the Total assets node moves Excel's active cell to its header in B5.
            Assert.Equal("$B$5", AddInHost.Excel.ActiveCell.get_Address(true, true, XlReferenceStyle.xlA1));
        }

        [Fact]
        public void AddRowDefinitionSkipsABlankRowOfTheSelection()
        {
            TableDefinition table = NewTable();
            AxisDefinition rows = null;
            // Dismissing runs the action and returns the texts of the messages shown meanwhile, as
            // the value import test compares them with a message. Empty here means the blank B11
            // raised no message.
            Assert.Empty(HypercubeTests.Dismissing(() => rows = AddAxis(table, "cmdAddRowDef_Click", "B9:B12")));
            // With B11 skipped, Total equity from B12 becomes a top coordinate beside Non-current
            // assets, not a child of Property.
            Assert.Equal(new[] { "Non-current assets", "Total equity" }, rows.AxisCoordinates.Select(c => c.Text));
            Assert.Equal("Property", rows.AxisCoordinates[0].AxisCoordinates.Single().Text);
        }

        [Fact]
        public void RenamingAStatementStoresItsNameAndANewTableKeepsIt()
        {
            Click(Pane, "cmdAddStatement_Click");
            StatementNode node = (StatementNode)Tree.SelectedNode;
            // The label edit handler is called directly, with the tree as sender and the new text,
            // just as the tree raises it after an in-place rename.
            Pane.GetType().GetMethod("handleAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Pane, new object[] { Tree, new NodeLabelEditEventArgs(node, "balance.xsd") });
            Assert.Equal("balance.xsd", node.StatementTable.TargetFileName);
            Click(Pane, "cmdAddTableDef_Click");
            // Adding a table must not reset the statement node's text to a default.
            Assert.Equal("balance.xsd", node.Text);
        }

        [Fact]
        public void PasteOnANestedCoordinateAddsTheCopyBesideIt()
        {
            TableDefinition table = NewTable();
            // B9:B10 gives a single top coordinate, Non-current assets, whose only child is
            // Property.
            AxisCoordinate parent = AddAxis(table, "cmdAddRowDef_Click", "B9:B10").AxisCoordinates.Single();
            Tree.SelectedNode = AxisCoordinateNode.NodesDictionary[parent.AxisCoordinates[0]];
            Click(Pane, "copyToolStripMenuItem_Click");
            // With the child's node still selected, paste puts the copy under the same parent
            // instead of under the copied coordinate.
            Click(Pane, "pasteToolStripMenuItem_Click");
            Assert.Equal(new[] { "Property", "Property" }, parent.AxisCoordinates.Select(c => c.Text));
        }

        [Fact]
        public void AddColumnDefinitionBuildsTheMergedHeaderHierarchy()
        {
            TableDefinition table = NewTable();
            // C3:F4 holds merged top headers in row 3 and the years below them in row 4.
            AxisDefinition columns = AddAxis(table, "cmdAddColDef_Click", "C3:F4");

            Assert.Equal(new[] { "Assets", "Liabilities" }, columns.AxisCoordinates.Select(c => c.Text));
            Assert.All(columns.AxisCoordinates, c => Assert.Equal(new[] { "2025", "2024" }, c.AxisCoordinates.Select(x => x.Text)));
            // F3 lies inside the merged Liabilities header, so the lookup at row 3, column 6 finds
            // that coordinate, and row 4, column 6 finds its second year.
            Assert.Same(columns.AxisCoordinates[1], DataModelManager.Instance.WorkbookSelectionHandler.GetItemFromLocation((Workbook)_report.Parent, _report, 3, 6));
            Assert.Same(columns.AxisCoordinates[1].AxisCoordinates[1], DataModelManager.Instance.WorkbookSelectionHandler.GetItemFromLocation((Workbook)_report.Parent, _report, 4, 6));
        }

        [Fact]
        public void GetCoordinateValuesReadsTheCodeAndItemTextOfTheSelectedCells()
        {
            Domain domain = NewDomain("PI");
            TableDefinition table = NewTable();
            AxisCoordinate cash = AddAxis(table, "cmdAddRowDef_Click", "B7").AxisCoordinates.Single();
            Tree.SelectedNode = AxisCoordinateNode.NodesDictionary[cash];

            // As the asserts show, case and spaces are ignored: "pi: ATY/ cash" resolves to the
            // Cash member of dimension ATY in domain PI.
            _report.Cells[20, 8] = "pi: ATY/ cash";
            // Without a dimension part, "PI:EUR" still resolves to the EUR member under CUR.
            _report.Cells[21, 8] = "PI:EUR";
            // A date-time, with its slash before the colon, is no code.
            _report.Cells[22, 8] = "1/2/2025 10:30";
            _report.get_Range("H20:H22").Select();
            // Only the date-time cell yields a message, and only once. Both code cells are read.
            Assert.Equal(new[] { "Value from selected cell not found in data model" },
                HypercubeTests.Dismissing(() => Click(Pane, "importCoordinateValueFromSelectedCellToolStripMenuItem_Click")));

            Assert.Equal(new[] { "Cash", "EUR" }, cash.AxisCoordinateValues.Select(v => v.DimensionItem.Label));
            // The values link to the registered domain's own dimension objects.
            Assert.Same(domain.Dimensions[0], cash.AxisCoordinateValues[0].Dimension);
            Assert.Same(domain.Dimensions[1], cash.AxisCoordinateValues[1].Dimension);
        }

        [Fact]
        public void ValuesDialogTicksTheValueOfACellAndNoneClearsItsDimension()
        {
            Domain domain = NewDomain("PD");
            AxisCoordinateValue eur = new AxisCoordinateValue { Dimension = domain.Dimensions[1], DimensionItem = domain.Dimensions[1].DimensionItems[0] };
            using (AxisCoordinateDimensionValuesDialog dialog = new AxisCoordinateDimensionValuesDialog())
            {
                dialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
                dialog.SelectedValues = new System.Collections.Generic.List<AxisCoordinateValue> { eur };
                dialog.SelectedValue = eur;
                // SelectValue reads a cell's code text and adds the Property value beside the EUR
                // value that is already selected.
                dialog.SelectValue("PD: ATY/Property");
                Assert.Equal(new[] { "EUR", "Property" }, dialog.SelectedValues.Select(v => v.DimensionItem.Label));

                TreeView dimensions = (TreeView)Field(dialog, "tvwDimensions");
                // Under each dimension node, the first child is the None entry and the next is the
                // first member, here EUR under CUR.
                System.Windows.Forms.TreeNode none = dimensions.Nodes[1].Nodes[0];
                Assert.True(dimensions.Nodes[1].Nodes[1].Checked);
                // Ticking None unticks the member. It keeps a value for CUR with a null item,
                // listed after Property.
                none.Checked = true;
                Assert.False(dimensions.Nodes[1].Nodes[1].Checked);
                Assert.Equal(new[] { "Property", null }, dialog.SelectedValues.Select(v => v.DimensionItem?.Label));
                Assert.Same(domain.Dimensions[1], dialog.SelectedValues[1].Dimension);
            }
        }

        [Fact]
        public void ValuesEditorConfirmedOnACoordinateWithoutValuesLeavesThemUnset()
        {
            // A coordinate from a file saved without its values has none.
            AxisCoordinate coordinate = new AxisCoordinate { Text = "Cash", AxisCoordinateValues = null };
            // EditValue runs with a null context and a service that confirms every dialog. A null
            // values list comes back null, not as an empty list.
            object edited = new DataPointDimensionValuesEditor().EditValue(null, new ConfirmingEditorService(), coordinate.AxisCoordinateValues);
            Assert.Null(edited);
        }

        /// <summary>The property grid's editor service; every dialog it shows is confirmed with OK.</summary>
        private class ConfirmingEditorService : IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            /// <summary>
            /// The provider returns itself for every service type, so the editor receives this
            /// object as its editor service.
            /// </summary>
            public object GetService(Type serviceType) => this;

            /// <summary>
            /// No dialog is ever displayed; OK is returned at once.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) => DialogResult.OK;

            public void DropDownControl(Control control) { }

            public void CloseDropDown() { }
        }

        [Fact]
        public void UpdateItemsPassesAClearedDimensionAndRelinksTheMemberValues()
        {
            Domain domain = NewDomain("PU");
            TableDefinition table = NewTable();
            // Property is the only child of the single top coordinate built from B9:B10.
            AxisCoordinate property = AddAxis(table, "cmdAddRowDef_Click", "B9:B10").AxisCoordinates[0].AxisCoordinates[0];
            // A1 holds no header. The next button gives this axis a coordinate of its own.
            AxisDefinition z = AddAxis(table, "cmdAddAxisDef_Click", "A1");
            Tree.SelectedNode = AxisTreeNode.NodesDictionary[z];
            Click(Pane, "cmdAddAxisCoordinate_Click");
            // A value with a dimension but a null item is a cleared dimension, which the update
            // must keep as it is.
            z.AxisCoordinates[0].AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = domain.Dimensions[1], DimensionItem = null });
            property.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = domain.Dimensions[0], DimensionItem = domain.Dimensions[0].DimensionItems[1] });

            // The domain is read again as new objects; each update links the values to them.
            foreach (string handler in new[] { "nameToolStripMenuItem_Click", "idToolStripMenuItem_Click" })
            {
                // The old domain is removed and an equal one is registered as new objects, so only
                // relinking can make the identity asserts pass.
                DataModelManager.Instance.AvailableDomains.Remove(domain);
                domain = NewDomain("PU");
                Click(Pane, handler);
                Assert.Same(domain.Dimensions[0].DimensionItems[1], property.AxisCoordinateValues.Single().DimensionItem);
                // The cleared Z value keeps its null item; it is neither dropped nor filled in.
                Assert.Null(z.AxisCoordinates[0].AxisCoordinateValues.Single().DimensionItem);
            }
        }

        [Fact]
        public void ReviewValuesShowsTheZRowAndColumnValuesAndTheJoinedCellCode()
        {
            Domain domain = NewDomain("PR");
            TableDefinition table = NewTable();
            AxisDefinition rows = AddAxis(table, "cmdAddRowDef_Click", "B9:B10");
            AxisDefinition columns = AddAxis(table, "cmdAddColDef_Click", "C3:D4");
            AxisDefinition z = AddAxis(table, "cmdAddAxisDef_Click", "A1");
            Tree.SelectedNode = AxisTreeNode.NodesDictionary[z];
            Click(Pane, "cmdAddAxisCoordinate_Click");

            AxisCoordinate property = rows.AxisCoordinates[0].AxisCoordinates[0];
            AxisCoordinate year = columns.AxisCoordinates[0].AxisCoordinates[1];
            // The review pads each code to three digits and joins row then column, so 10 and 20
            // show as 010020.
            property.CellCode = 10;
            year.CellCode = 20;
            // The ATY value is set on the top row coordinate, yet it shows for its child Property,
            // so row values are also gathered from ancestors.
            rows.AxisCoordinates[0].AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = domain.Dimensions[0], DimensionItem = domain.Dimensions[0].DimensionItems[1] });
            z.AxisCoordinates[0].AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = domain.Dimensions[1], DimensionItem = domain.Dimensions[1].DimensionItems[0] });

            ((Range)_report.Cells[10, 4]).Select();

            // Selecting D10, where the Property row meets the 2024 column, fills the review pane.
            // Blank lines are dropped before the compare.
            string[] lines = ((RichTextBox)Field(UserControlManager.Instance.CoordValues, "rtbCoordValues")).Lines;
            // A value line gives the dimension label with code and name in brackets, then the item
            // label with its id. The column section has no values here.
            Assert.Equal(new[] { "ZAxis coordinate values:", "CUR label [PR/CUR] :  EUR [PR_EUR]", "Row coordinate values:", "ATY label [PR/ATY] :  Property [PR_Property]",
                "Column coordinate values:", "Cell code: 010020" }, lines.Where(l => l.Length > 0));
        }
    }
}
