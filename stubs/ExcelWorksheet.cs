// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): only the members the add-in calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OfficeStubs;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A worksheet, as the interop assembly's _Worksheet interface gives it.</summary>
    public interface _Worksheet
    {
        string Name { get; set; }

        /// <summary>The Workbook.</summary>
        object Parent { get; }

        Application Application { get; }

        /// <summary>All cells; Cells[row, column] (1-based) returns a Range as object.</summary>
        Range Cells { get; }

        Range UsedRange { get; }

        /// <summary>The sheet's own (sheet-scoped) names.</summary>
        Names Names { get; }

        /// <summary>A range by address ("$B$3", "B3:D5", "B3:B5,D3:D5", a defined name) or by corner cells.</summary>
        Range get_Range(object Cell1, object Cell2 = null);

        /// <summary>Makes this the active sheet of its workbook and activates the workbook.</summary>
        void Select(object Replace = null);
    }

    /// <summary>A worksheet: its cells (value, displayed text, indent level), merged areas, names and selection.</summary>
    public class Worksheet : _Worksheet
    {
        private readonly Workbook book;
        private readonly Dictionary<long, CellData> cells = new Dictionary<long, CellData>();
        private readonly List<CellArea> merges = new List<CellArea>();
        private string name;

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
            SelectionRange = new Range(this, CellArea.Cell(1, 1));
            ActiveCellRange = SelectionRange;
        }

        public string Name
        {
            get { return name; }
            set
            {
                Worksheet other = book.FindSheet(value);
                if (string.IsNullOrEmpty(value) || (other != null && other != this))
                {
                    throw ExcelError.Fail("That sheet name is empty or already taken.");
                }
                name = value;
            }
        }

        public object Parent
        {
            get { return book; }
        }

        public Application Application
        {
            get { return book.Application; }
        }

        public Range Cells
        {
            get { return new Range(this, new CellArea(1, 1, CellArea.MaxRows, CellArea.MaxColumns)); }
        }

        /// <summary>The block from the first to the last cell that holds a value or a format, merged areas included; $A$1 when empty.</summary>
        public Range UsedRange
        {
            get
            {
                CellArea? used = null;
                foreach (long key in cells.Keys)
                {
                    CellArea cell = CellArea.Cell((int)(key >> 16), (int)(key & 0xFFFF));
                    used = used.HasValue ? used.Value.Union(cell) : cell;
                }
                foreach (CellArea merge in merges)
                {
                    used = used.HasValue ? used.Value.Union(merge) : merge;
                }
                return new Range(this, used ?? CellArea.Cell(1, 1));
            }
        }

        public Names Names
        {
            get { return new Names(book, this); }
        }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            List<CellArea> first = Resolve(Cell1);
            if (ExcelError.IsMissing(Cell2))
            {
                return new Range(this, first);
            }
            List<CellArea> second = Resolve(Cell2);
            CellArea span = first.Concat(second).Aggregate((a, b) => a.Union(b));
            return new Range(this, span);
        }

        public void Select(object Replace = null)
        {
            book.ActiveSheet = this;
            book.Activate();
        }

        internal Range SelectionRange { get; private set; }

        internal Range ActiveCellRange { get; private set; }

        internal IEnumerable<CellArea> MergedAreas
        {
            get { return merges; }
        }

        /// <summary>Selects a range as Excel does: merged cells it touches are taken in whole, and SheetSelectionChange is raised.</summary>
        internal void SelectRange(IList<CellArea> areas)
        {
            SetSelection(areas, areas[0].Row1, areas[0].Col1);
            Select();
            Application.OnSheetSelectionChange(this, SelectionRange);
        }

        /// <summary>Sets the sheet's selection and active cell without raising any event (as a workbook opens).</summary>
        internal void SetSelection(IList<CellArea> areas, int activeRow, int activeCol)
        {
            Range active = new Range(this, activeRow, activeCol).MergeArea;
            SelectionRange = new Range(this, areas.Select(ExpandToMerges).ToList());
            ActiveCellRange = new Range(this, active.Row, active.Column);
        }

        internal CellData GetCell(int row, int col, bool create)
        {
            long key = ((long)row << 16) | (uint)col;
            CellData data;
            if (!cells.TryGetValue(key, out data) && create)
            {
                data = new CellData();
                cells.Add(key, data);
            }
            return data;
        }

        /// <summary>The cells of an area that hold data, looked up cell by cell when the area is the smaller.</summary>
        internal IEnumerable<KeyValuePair<CellArea, CellData>> StoredCells(CellArea within)
        {
            if (within.CellCount <= cells.Count)
            {
                for (int row = within.Row1; row <= within.Row2; row++)
                {
                    for (int col = within.Col1; col <= within.Col2; col++)
                    {
                        CellData data = GetCell(row, col, false);
                        if (data != null)
                        {
                            yield return new KeyValuePair<CellArea, CellData>(CellArea.Cell(row, col), data);
                        }
                    }
                }
                yield break;
            }
            foreach (KeyValuePair<long, CellData> pair in cells)
            {
                CellArea cell = CellArea.Cell((int)(pair.Key >> 16), (int)(pair.Key & 0xFFFF));
                if (within.Contains(cell))
                {
                    yield return new KeyValuePair<CellArea, CellData>(cell, pair.Value);
                }
            }
        }

        internal CellArea? FindMerge(int row, int col)
        {
            foreach (CellArea merge in merges)
            {
                if (merge.Contains(row, col))
                {
                    return merge;
                }
            }
            return null;
        }

        /// <summary>Merges an area: merges it overlaps are undone, and only the top-left cell keeps its value.</summary>
        internal void Merge(CellArea area)
        {
            UnMerge(area);
            if (area.CellCount < 2)
            {
                return;
            }
            foreach (var pair in StoredCells(area).ToList())
            {
                if (pair.Key.Row1 != area.Row1 || pair.Key.Col1 != area.Col1)
                {
                    pair.Value.SetValue(null);
                }
            }
            merges.Add(area);
        }

        internal void UnMerge(CellArea area)
        {
            merges.RemoveAll(m => m.Intersects(area));
        }

        private CellArea ExpandToMerges(CellArea area)
        {
            bool grown = true;
            while (grown)
            {
                grown = false;
                foreach (CellArea merge in merges)
                {
                    if (merge.Intersects(area) && !area.Contains(merge))
                    {
                        area = area.Union(merge);
                        grown = true;
                    }
                }
            }
            return area;
        }

        private List<CellArea> Resolve(object cell)
        {
            Range range = cell as Range;
            if (range != null)
            {
                return range.AreaList.ToList();
            }
            string text = Convert.ToString(cell, CultureInfo.InvariantCulture);
            var parts = A1.Parse(text);
            if (parts != null && parts.All(p => p.Key == null || string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)))
            {
                return parts.Select(p => p.Value).ToList();
            }
            Name defined = book.NameList.FirstOrDefault(n => n.Scope == this && string.Equals(n.LocalName, text, StringComparison.OrdinalIgnoreCase))
                ?? book.NameList.FirstOrDefault(n => n.Scope == null && string.Equals(n.LocalName, text, StringComparison.OrdinalIgnoreCase));
            if (defined != null)
            {
                Range named = defined.RefersToRange;
                if (named.Worksheet == this)
                {
                    return named.AreaList.ToList();
                }
            }
            throw ExcelError.Fail("Method 'Range' of object '_Worksheet' failed: '" + text + "' is not a range on sheet " + name + ".");
        }
    }
}

namespace OfficeStubs
{
    using Microsoft.Office.Interop.Excel;

    /// <summary>What a cell holds: its value, its displayed text and its indent level.</summary>
    internal sealed class CellData
    {
        public object Value;
        public string Text = "";
        public int IndentLevel;

        /// <summary>Sets the value as Excel stores it (numbers become double) and shows it in General format.</summary>
        public void SetValue(object value)
        {
            if (value is int || value is long || value is short || value is byte || value is float || value is decimal
                || value is uint || value is ulong || value is ushort || value is sbyte)
            {
                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            Value = value;
            if (value == null)
            {
                Text = "";
            }
            else if (value is bool)
            {
                Text = (bool)value ? "TRUE" : "FALSE";
            }
            else if (value is DateTime)
            {
                Text = ((DateTime)value).ToString("d", CultureInfo.CurrentCulture);
            }
            else
            {
                Text = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }
}
