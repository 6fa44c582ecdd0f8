// Example host window (a stand-in for Excel's window): the add-in's ribbon as buttons, the active sheet in a
// grid with its sheet tabs, and the add-in's task panes docked at the right while they are Visible.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExampleHost
{
    /// <summary>
    /// Keeps the grid and the sheet's selection in step in both directions. Grid selections go to
    /// the sheet once the grid settles. The sheet's SheetSelectionChange event redraws or reselects
    /// the grid. The syncing flag stops each side from echoing the other.
    /// </summary>
    internal class HostForm : Form
    {
        private readonly Excel.Application excel;
        private readonly DataGridView grid = new DataGridView();
        private readonly ToolStrip sheetTabs = new ToolStrip();
        private readonly TabControl panes = new TabControl();
        /// <summary>
        /// The sheet the grid currently shows. sheetSelectionChange compares the event's sheet with
        /// it to decide whether to rebuild, and selectionToSheet selects ranges on it.
        /// </summary>
        private Excel._Worksheet shownSheet;
        /// <summary>
        /// True while the grid is filled or selected from the sheet. gridSelectionChanged and
        /// selectInGrid do nothing while it is set, so a selection that comes from the sheet is not
        /// sent back to it.
        /// </summary>
        private bool syncing;
        /// <summary>
        /// Set while a sheet update is queued with BeginInvoke, so a burst of SelectionChanged
        /// events queues only one update.
        /// </summary>
        private bool selectionPending;
        /// <summary>
        /// Grid cell (column, row) last seen under the pressed mouse. Moves over the same cell are
        /// skipped, so the block is rebuilt only when the mouse enters a new cell.
        /// </summary>
        private Point dragEnd;

        public HostForm(Excel.Application excel, Microsoft.Office.Tools.Excel.AddIn addIn)
        {
            this.excel = excel;
            Text = "Excel - " + excel.ActiveWorkbook.Name;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);
            Size = new Size(1280, 1000);

            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.ReadOnly = true;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.SelectionChanged += gridSelectionChanged;
            // Records the pressed cell, so moving within it selects nothing extra.
            grid.CellMouseDown += (s, e) => dragEnd = new Point(e.ColumnIndex, e.RowIndex);
            grid.CellMouseMove += gridCellMouseMove;
            sheetTabs.Dock = DockStyle.Bottom;
            panes.Dock = DockStyle.Right;
            // Stays hidden until showPane adds a tab for a visible pane.
            panes.Visible = false;
            // WinForms docks the last-added control first. So sheetTabs spans the whole bottom,
            // panes sits at the right above it, the splitter at panes' left edge, and the grid
            // fills the rest. Ribbon bars added later span the top.
            Controls.Add(grid);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(panes);
            Controls.Add(sheetTabs);

            excel.Hwnd = Handle.ToInt32();
            excel.SheetSelectionChange += sheetSelectionChange;
            // The add-in gets the application before Start, and its task panes and ribbons are
            // read only after Start.
            addIn.Application = excel;
            addIn.Start();
            foreach (CustomTaskPane pane in addIn.CustomTaskPanes)
            {
                // Each handler captures its own pane.
                CustomTaskPane shown = pane;
                // Showing, hiding and width changes all go through showPane, which works out the
                // tab and the strip width again from the current state.
                pane.VisibleChanged += (s, e) => showPane(shown);
                pane.WidthChanged += (s, e) => showPane(shown);
            }
            foreach (OfficeRibbon ribbon in addIn.GetRibbons())
            {
                Controls.Add(createRibbon(ribbon));
                // Load runs after the ribbon's controls are in the form, so drop-down items it
                // adds reach the combo boxes through their CollectionChanged handlers.
                ribbon.PerformLoad();
            }
            // Also reselects the sheet's current selection in the grid.
            showSheet();
        }

        /// <summary>
        /// Every group of every tab of the ribbon becomes a GroupBox in one top-docked bar. Its
        /// items are placed at (3, 16) inside it, and the box is sized from their preferred size
        /// plus 8 by 22 pixels.
        /// </summary>
        private Control createRibbon(OfficeRibbon ribbon)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            foreach (RibbonGroup group in ribbon.Tabs.SelectMany(t => t.Groups))
            {
                FlowLayoutPanel items = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, WrapContents = false };
                addItems(items, group.Items);
                GroupBox box = new GroupBox { Text = group.Label, Size = items.PreferredSize + new Size(8, 22) };
                box.Controls.Add(items);
                bar.Controls.Add(box);
            }
            return bar;
        }

        /// <summary>
        /// Buttons become Buttons and drop-downs become list-only ComboBoxes. Boxes are flattened
        /// into the same row recursively, and other control types are left out.
        /// </summary>
        private void addItems(FlowLayoutPanel items, IEnumerable<RibbonControl> controls)
        {
            foreach (RibbonControl control in controls)
            {
                RibbonButton button = control as RibbonButton;
                RibbonDropDown dropDown = control as RibbonDropDown;
                if (button != null)
                {
                    Button shown = new Button { Text = button.Label, AutoSize = true, Name = button.Name };
                    shown.Click += (s, e) => button.PerformClick();
                    items.Controls.Add(shown);
                }
                else if (dropDown != null)
                {
                    ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160, Name = dropDown.Name };
                    // The combo is refilled whenever the ribbon drop-down's items change, and
                    // shows the drop-down's selected item.
                    dropDown.Items.CollectionChanged += (s, e) =>
                    {
                        combo.Items.Clear();
                        combo.Items.AddRange(dropDown.Items.ToArray());
                        combo.SelectedItem = dropDown.SelectedItem;
                    };
                    combo.SelectedIndexChanged += (s, e) => dropDown.SelectedItem = combo.SelectedItem as RibbonDropDownItem;
                    items.Controls.Add(combo);
                }
                else if (control is RibbonBox)
                {
                    addItems(items, ((RibbonBox)control).Items);
                }
            }
        }

        private void showPane(CustomTaskPane pane)
        {
            // Tabs are matched to panes by their Tag, so a pane gets at most one tab.
            TabPage page = panes.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == pane);
            if (pane.Visible && page == null)
            {
                page = new TabPage(pane.Title) { Tag = pane };
                pane.Control.Dock = DockStyle.Fill;
                page.Controls.Add(pane.Control);
                panes.TabPages.Add(page);
            }
            else if (!pane.Visible && page != null)
            {
                panes.TabPages.Remove(page);
            }
            if (page != null && pane.Visible)
            {
                panes.SelectedTab = page;
            }
            // The strip is as wide as the widest shown pane, but at least 420. For example, panes
            // of 300 and 500 give 500, and no panes give 420.
            panes.Width = Math.Max(420, panes.TabPages.Cast<TabPage>().Select(p => ((CustomTaskPane)p.Tag).Width).DefaultIfEmpty(0).Max());
            panes.Visible = panes.TabPages.Count > 0;
        }

        /// <summary>
        /// Fills the grid with the displayed text of the active sheet; a merged range shows once, in its top-left cell.
        /// </summary>
        private void showSheet()
        {
            // Set for the whole rebuild, so the SelectionChanged events raised while clearing and
            // filling are not sent to the sheet.
            syncing = true;
            Excel.Workbook book = excel.ActiveWorkbook;
            shownSheet = (Excel._Worksheet)book.ActiveSheet;
            sheetTabs.Items.Clear();
            // Tabs are rebuilt on every redraw; a click selects that sheet and then redraws.
            foreach (Excel._Worksheet sheet in book.Sheets)
            {
                Excel._Worksheet tabSheet = sheet;
                ToolStripButton tab = new ToolStripButton(sheet.Name) { Checked = sheet == shownSheet };
                tab.Click += (s, e) => { tabSheet.Select(); showSheet(); };
                sheetTabs.Items.Add(tab);
            }

            Excel.Range used = shownSheet.UsedRange;
            // The grid runs from A1 past the used range, with spare rows and columns. For used
            // range B3:D10, rows = 3 + 8 + 5 = 16 and columns = 2 + 3 + 2 = 7 (A to G).
            int rows = used.Row + used.Rows.Count + 5, cols = used.Column + used.Columns.Count + 2;
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int c = 1; c <= cols; c++)
            {
                grid.Columns.Add(columnName(c), columnName(c));
                // Unsortable columns keep grid row r - 1 matching sheet row r.
                grid.Columns[c - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            grid.Rows.Add(rows);
            for (int r = 1; r <= rows; r++)
            {
                grid.Rows[r - 1].HeaderCell.Value = r.ToString();
                for (int c = 1; c <= cols; c++)
                {
                    Excel.Range cell = (Excel.Range)shownSheet.Cells[r, c];
                    Excel.Range area = cell.MergeArea;
                    // Only the top-left cell of a merged area gets text; its other cells stay
                    // empty.
                    if (area.Row == r && area.Column == c)
                    {
                        grid.Rows[r - 1].Cells[c - 1].Value = cell.Text;
                    }
                }
            }
            grid.RowHeadersWidth = 60;
            syncing = false;
            // Runs after syncing is cleared, because selectInGrid returns at once while it is set.
            selectInGrid(excel.Selection as Excel.Range);
        }

        /// <summary>
        /// Works as bijective base 26. For 28: (27 % 26) gives 'B', then column = 27 / 26 = 1 gives
        /// 'A', so the result is "AB". For 26, the result is "Z".
        /// </summary>
        private static string columnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        /// <summary>
        /// A selection made in the grid becomes the sheet's selection once the grid is done changing it (a click selects
        /// its cell before it clears the others).
        /// </summary>
        private void gridSelectionChanged(object sender, EventArgs e)
        {
            if (!syncing && !selectionPending)
            {
                selectionPending = true;
                // BeginInvoke runs the update only after the current message is handled, when the
                // grid's selection has settled.
                BeginInvoke((Action)selectionToSheet);
            }
        }

        /// <summary>
        /// Each run of selected cells in a column joins the same run of the column before it, so a block is one area.
        /// </summary>
        private void selectionToSheet()
        {
            // Cleared first, so a later change can queue another update.
            selectionPending = false;
            if (grid.SelectedCells.Count == 0)
            {
                return;
            }
            // Runs of rows are merged across adjacent columns. For B2:C3 plus E5: column 2 rows
            // 2–3 add {2,3,2,2}. Column 3 rows 2–3 extend it to {2,3,2,3}. E5 finds no area ending
            // at column 4 and adds {5,5,5,5}. The result is "B2:C3,E5:E5".
            List<int[]> areas = new List<int[]>();   // first row, last row, first column, last column
            foreach (IGrouping<int, int> column in grid.SelectedCells.Cast<DataGridViewCell>()
                .GroupBy(cell => cell.ColumnIndex + 1, cell => cell.RowIndex + 1).OrderBy(g => g.Key))
            {
                int[] rows = column.OrderBy(r => r).ToArray();
                for (int start = 0, end; start < rows.Length; start = end + 1)
                {
                    // The empty loop only moves end to the last row of a run of consecutive rows.
                    for (end = start; end + 1 < rows.Length && rows[end + 1] == rows[end] + 1; end++)
                    {
                    }
                    int[] left = areas.FirstOrDefault(a => a[0] == rows[start] && a[1] == rows[end] && a[3] == column.Key - 1);
                    if (left != null)
                    {
                        left[3] = column.Key;
                    }
                    else
                    {
                        areas.Add(new[] { rows[start], rows[end], column.Key, column.Key });
                    }
                }
            }
            shownSheet.get_Range(string.Join(",", areas.Select(a => columnName(a[2]) + a[0] + ":" + columnName(a[3]) + a[1]))).Select();
        }

        /// <summary>
        /// Dragging with the left button selects the block from the current cell to the cell under the mouse, as Excel
        /// does (Mono's grid does not select by dragging).
        /// </summary>
        private void gridCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The block is anchored at the grid's current cell, the one pressed.
            DataGridViewCell anchor = grid.CurrentCell;
            if (e.Button != MouseButtons.Left || anchor == null || e.RowIndex < 0 || e.ColumnIndex < 0 || dragEnd == new Point(e.ColumnIndex, e.RowIndex))
            {
                return;
            }
            dragEnd = new Point(e.ColumnIndex, e.RowIndex);
            grid.ClearSelection();
            for (int r = Math.Min(anchor.RowIndex, e.RowIndex); r <= Math.Max(anchor.RowIndex, e.RowIndex); r++)
            {
                for (int c = Math.Min(anchor.ColumnIndex, e.ColumnIndex); c <= Math.Max(anchor.ColumnIndex, e.ColumnIndex); c++)
                {
                    grid.Rows[r].Cells[c].Selected = true;
                }
            }
            // selectionPending keeps this call and the grid's own SelectionChanged events to one
            // queued update.
            gridSelectionChanged(grid, e);
        }

        private void sheetSelectionChange(object sheet, Excel.Range target)
        {
            // A selection on a sheet other than the shown one redraws the grid for the active
            // sheet first.
            if (sheet != shownSheet)
            {
                showSheet();
            }
            selectInGrid(target);
        }

        private void selectInGrid(Excel.Range target)
        {
            // target is null when the selection is not a Range.
            if (target == null || syncing)
            {
                return;
            }
            // Set so the selection changes made here are not sent back to the sheet.
            syncing = true;
            grid.ClearSelection();
            foreach (Excel.Range area in target.Areas)
            {
                // Cells beyond the grid are skipped. For example, a whole-column selection selects
                // only the grid's rows of that column.
                for (int r = area.Row; r < area.Row + area.Rows.Count && r <= grid.RowCount; r++)
                {
                    for (int c = area.Column; c < area.Column + area.Columns.Count && c <= grid.ColumnCount; c++)
                    {
                        grid.Rows[r - 1].Cells[c - 1].Selected = true;
                    }
                }
            }
            syncing = false;
        }
    }
}
