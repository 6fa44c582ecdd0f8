/*
 * Tests the add-in's startup, and saving and loading its model, inside a running Excel, each from
 * a new model. Startup must create the panes, point the selection handler at the add-in's Excel
 * application, and let ribbon buttons show their panes. A saved and reloaded model of domains, a
 * statement table with a registered cell, and a hypercube must relink parents and shared
 * references. It must also hook into the sheet and tree selection. Loading a non-configuration
 * file must fail and leave the model alone.
 */
using System.IO;
using System.Reflection;
using ExcelXBRLGen.BusinessModel.Presentation;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            AddInHost.NewModel();
        }

        [Fact]
        public void StartRegistersThePanesAndTheRibbonShowsThem()
        {
            XBRLGenerator addIn = AddInHost.AddIn;
            UserControlManager panes = UserControlManager.Instance;
            Assert.NotNull(panes.DomainSpec);
            Assert.NotNull(panes.FormulaEditor);
            Assert.NotNull(panes.CoordValues);
            Assert.Same(addIn.Application, DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp);
            Assert.Equal(5, addIn.CustomTaskPanes.Count);

            // Each ribbon button is clicked in turn and must make its own pane visible.
            AddInHost.Button("cmdShowTrees").PerformClick();
            Assert.True(panes.XbrlPresentationTreePane.Visible);
            AddInHost.Button("btnHypercubesDefinition").PerformClick();
            Assert.True(panes.HyperCubesPane.Visible);
            AddInHost.Button("cmdConfigureDomains").PerformClick();
            Assert.True(panes.DomainSpecPane.Visible);
        }

        [Fact]
        public void SaveThenLoadBringsBackTheModelAndItsSelection()
        {
            Worksheet sheet = AddInHost.Sheet;
            DataModelManager model = DataModelManager.Instance;
            Domain domain = new Domain { Name = "Assets", Code = "AS" };
            DomainItem member = new DomainItem { Id = "as_x1", Name = "x1", Label = "Cash", ItemType = ItemType.Member };
            domain.Items.Add(member);
            Dimension dimension = new Dimension { Name = "DIM", Label = "Asset type" };
            // The top dimension item has no label, while its child has one that the reload must
            // keep.
            DimensionItem top = new DimensionItem { DomainItem = member };
            top.DimensionItems.Add(new DimensionItem { DomainItem = member, Label = "child" });
            dimension.DimensionItems.Add(top);
            domain.Dimensions.Add(dimension);
            model.AvailableDomains.Add(domain);

            StatementTable statement = new StatementTable { TargetFileName = "t1.xsd" };
            TableDefinition table = new TableDefinition { Name = "T1" };
            AxisDefinition rows = new AxisDefinition { AxisType = AxisType.Row };
            AxisCoordinate coordinate = new AxisCoordinate { Text = "Cash" };
            coordinate.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = dimension, DimensionItem = top });
            rows.AxisCoordinates.Add(coordinate);
            table.Axises.Add(rows);
            statement.Tables.Add(table);
            model.StatementsTable.Add(statement);
            // B5 is registered for the coordinate, so later selections on the sheet and in the
            // tree can find each other.
            model.WorkbookSelectionHandler.RegisterItem(sheet.Parent as Workbook, sheet, (Range)sheet.Cells[5, 2], coordinate);

            // TableCube is set so that the reload can be shown to keep it.
            StatementExtLinkRole cube = new StatementExtLinkRole { TargetFileName = "t1.xsd", Prefix = "t1", TableCube = true };
            ELRDefinition elr = new ELRDefinition();
            elr.Hypercubes.Add(new HypercubeDefinition { Name = "H", Arcrole = "All" });
            cube.ExtLinkRoles.Add(elr);
            model.StatementsHypercube.Add(cube);

            // A fixed temp file name, so each run overwrites the file from the previous run.
            string file = Path.Combine(Path.GetTempPath(), "roundtrip.exc");
            model.Save(file);
            // Load returns true on success and installs a new model instance, which the next lines
            // read.
            Assert.True(model.Load(file));

            DataModelManager loaded = DataModelManager.Instance;
            Assert.NotSame(model, loaded);
            // Loaded objects are taken from the ends of their lists, where the ones added by this
            // test sit.
            Domain loadedDomain = loaded.AvailableDomains[loaded.AvailableDomains.Count - 1];
            Assert.Same(loadedDomain, loadedDomain.Items[0].Parent);
            Dimension loadedDimension = loadedDomain.Dimensions[0];
            Assert.Same(loadedDimension, loadedDimension.DimensionItems[0].Parent);
            Assert.Equal("child", loadedDimension.DimensionItems[0].DimensionItems[0].Label);
            // Shared references survive as identity: the dimension item points at the loaded
            // domain's own member, not at a copy of it.
            Assert.Same(loadedDomain.Items[0], loadedDimension.DimensionItems[0].DomainItem);

            StatementTable loadedStatement = loaded.StatementsTable[loaded.StatementsTable.Count - 1];
            AxisCoordinate loadedCoordinate = loadedStatement.Tables[0].Axises[0].AxisCoordinates[0];
            Assert.Same(loadedStatement, loadedStatement.Tables[0].Parent);
            Assert.Same(loadedDimension, loadedCoordinate.AxisCoordinateValues[0].Dimension);
            StatementExtLinkRole loadedCube = loaded.StatementsHypercube[loaded.StatementsHypercube.Count - 1];
            Assert.Same(loadedCube.ExtLinkRoles[0], loadedCube.ExtLinkRoles[0].Hypercubes[0].Parent);
            Assert.True(loadedCube.TableCube);

            // The loaded model's handler is hooked into Excel: selecting the cell finds the coordinate.
            AxisCoordinate selectedRow = null;
            System.EventHandler<AxisCoordinateSelectedEventArgs> handler = (s, e) => selectedRow = e.RowCoordinate;
            // The event is static, so the handler is removed right after the one selection to keep
            // it out of other tests.
            DataModelManager.AxisCoordinatesSelected += handler;
            ((Range)sheet.Cells[5, 4]).Select();
            DataModelManager.AxisCoordinatesSelected -= handler;
            Assert.Same(loadedCoordinate, selectedRow);

            // The tree, rebuilt as Load does, and the sheet follow each other's selection.
            UCPresentationTree pane = UserControlManager.Instance.XbrlPresentationTree;
            // Refresh rebuilds the tree from the loaded model.
            pane.Refresh();
            System.Windows.Forms.TreeView tree = (System.Windows.Forms.TreeView)typeof(UCPresentationTree)
                .GetField("tvwPresentation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
            ((Range)sheet.Cells[5, 2]).Select();
            Assert.Same(loadedCoordinate, ((ViewModel.TreeNode)tree.SelectedNode).Data);
            ((Range)sheet.Cells[1, 1]).Select();
            // From A1, the node is left and selected again via its parent, so the tree's selection
            // change moves the active cell back to B5.
            tree.SelectedNode = tree.SelectedNode.Parent;
            tree.SelectedNode = tree.SelectedNode.Nodes[0];
            Assert.Equal("$B$5", AddInHost.Excel.ActiveCell.get_Address(true, true, XlReferenceStyle.xlA1));
        }

        [Fact]
        public void LoadingAFileThatIsNoConfigurationFailsAndKeepsTheModel()
        {
            DataModelManager model = DataModelManager.Instance;
            string file = Path.Combine(Path.GetTempPath(), "not-a-configuration.exc");
            // Plain text that is not a saved model.
            File.WriteAllText(file, "hello");
            Assert.False(model.Load(file));
            // A failed load returns false and leaves the same model instance in place.
            Assert.Same(model, DataModelManager.Instance);
        }
    }
}
