// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OfficeStubs;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A cell, a block of cells, or several blocks (areas) on one sheet. Rows, Columns and Cells
    /// give the same cells counted and indexed by row, by column or by cell.
    /// </summary>
    public class Range : IEnumerable
    {
        private enum Kind
        {
            Cells,
            Rows,
            Columns
        }

        private readonly Worksheet sheet;
        private readonly List<CellArea> areas;
        private readonly Kind kind;

        internal Range(Worksheet sheet, IEnumerable<CellArea> areas)
            : this(sheet, areas, Kind.Cells)
        {
        }

        internal Range(Worksheet sheet, CellArea area)
            : this(sheet, new[] { area }, Kind.Cells)
        {
        }

        internal Range(Worksheet sheet, int row, int col)
            : this(sheet, new[] { CellArea.Cell(row, col) }, Kind.Cells)
        {
        }

        private Range(Worksheet sheet, IEnumerable<CellArea> areas, Kind kind)
        {
            this.sheet = sheet;
            this.areas = areas.ToList();
            this.kind = kind;
        }

        public Application Application
        {
            get { return sheet.Application; }
        }

        public Worksheet Worksheet
        {
            get { return sheet; }
        }

        /// <summary>Row of the top-left cell (of the first area), 1-based.</summary>
        public int Row
        {
            get { return First.Row1; }
        }

        /// <summary>Column of the top-left cell (of the first area), 1-based.</summary>
        public int Column
        {
            get { return First.Col1; }
        }

        /// <summary>Number of cells (all areas), or of rows / columns (first area) for Rows / Columns.</summary>
        public int Count
        {
            get
            {
                if (kind == Kind.Rows)
                {
                    return First.Rows;
                }
                if (kind == Kind.Columns)
                {
                    return First.Columns;
                }
                return (int)areas.Sum(a => a.CellCount);
            }
        }

        public Range Cells
        {
            get { return new Range(sheet, areas, Kind.Cells); }
        }

        public Range Rows
        {
            get { return new Range(sheet, areas, Kind.Rows); }
        }

        public Range Columns
        {
            get { return new Range(sheet, areas, Kind.Columns); }
        }

        /// <summary>One Range per rectangular block.</summary>
        public Areas Areas
        {
            get { return new Areas(areas.Select(a => new Range(sheet, a)).ToList()); }
        }

        /// <summary>
        /// [row, column] relative to the top-left cell (1-based; may reach outside the range), returned as object.
        /// With one index: the n-th cell, row, or column. Setting assigns the cell's Value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get { return ItemAt(RowIndex, ColumnIndex); }
            set { ItemAt(RowIndex, ColumnIndex).Value = value; }
        }

        /// <summary>The displayed text: of the cell, or of all cells when they show the same, else null.</summary>
        public object Text
        {
            get
            {
                string text = null;
                bool first = true;
                foreach (CellData data in CellsIn(true))
                {
                    string cellText = data == null ? "" : data.Text;
                    if (!first && cellText != text)
                    {
                        return null;
                    }
                    text = cellText;
                    first = false;
                }
                return text;
            }
            set
            {
                // Excel's Text is read-only; the stand-in lets a host or test set what a cell shows.
                string text = Convert.ToString(value);
                EachCell(data => data.Text = text ?? "");
            }
        }

        /// <summary>The value of a single cell; an object[,] (1-based) for a block of the first area.</summary>
        public object Value
        {
            get { return GetValues(false); }
            set { SetValues(value); }
        }

        /// <summary>As Value, but dates come as double (OLE Automation dates).</summary>
        public object Value2
        {
            get { return GetValues(true); }
            set { SetValues(value); }
        }

        /// <summary>The indent level as a boxed int; null when the cells differ.</summary>
        public object IndentLevel
        {
            get
            {
                int? level = null;
                foreach (CellData data in CellsIn(true))
                {
                    int cellLevel = data == null ? 0 : data.IndentLevel;
                    if (level.HasValue && level.Value != cellLevel)
                    {
                        return null;
                    }
                    level = cellLevel;
                }
                return level ?? 0;
            }
            set
            {
                int level = Convert.ToInt32(value);
                if (level < 0 || level > 250)
                {
                    throw ExcelError.Fail("Unable to set the IndentLevel property of the Range class.");
                }
                EachCell(data => data.IndentLevel = level);
            }
        }

        /// <summary>True when every cell of the range lies in a merged area. Setting true merges, false unmerges.</summary>
        public bool MergeCells
        {
            get
            {
                long covered = 0;
                foreach (CellArea area in areas)
                {
                    covered += sheet.MergedAreas.Sum(m => m.IntersectionCount(area));
                }
                return covered == areas.Sum(a => a.CellCount);
            }
            set
            {
                if (value)
                {
                    Merge();
                }
                else
                {
                    UnMerge();
                }
            }
        }

        /// <summary>The merged area holding the top-left cell; the cell itself when it is not merged.</summary>
        public Range MergeArea
        {
            get
            {
                CellArea? merge = sheet.FindMerge(Row, Column);
                return new Range(sheet, merge ?? CellArea.Cell(Row, Column));
            }
        }

        /// <summary>
        /// The address, e.g. "$B$3", "$B$3:$D$5", areas joined by ",". Absolute unless told otherwise;
        /// External prefixes "[Book]Sheet!"; R1C1 is relative to RelativeTo (or A1).
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null,
            XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = ExcelError.IsMissing(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
            bool colAbsolute = ExcelError.IsMissing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
            bool external = !ExcelError.IsMissing(External) && Convert.ToBoolean(External);
            Range origin = RelativeTo as Range;
            string prefix = external ? A1.ExternalPrefix(((Workbook)sheet.Parent).Name, sheet.Name) : "";
            var parts = new List<string>();
            foreach (CellArea area in areas)
            {
                string text = ReferenceStyle == XlReferenceStyle.xlR1C1
                    ? R1C1(area, rowAbsolute, colAbsolute, origin == null ? 1 : origin.Row, origin == null ? 1 : origin.Column)
                    : A1.Format(area, rowAbsolute, colAbsolute);
                parts.Add(prefix + text);
            }
            return string.Join(",", parts);
        }

        /// <summary>Merges each area into one cell; only the top-left value is kept.</summary>
        public void Merge(object Across = null)
        {
            bool across = !ExcelError.IsMissing(Across) && Convert.ToBoolean(Across);
            foreach (CellArea area in areas)
            {
                if (across)
                {
                    for (int row = area.Row1; row <= area.Row2; row++)
                    {
                        sheet.Merge(new CellArea(row, area.Col1, row, area.Col2));
                    }
                }
                else
                {
                    sheet.Merge(area);
                }
            }
        }

        public void UnMerge()
        {
            foreach (CellArea area in areas)
            {
                sheet.UnMerge(area);
            }
        }

        /// <summary>
        /// Selects the range (grown over the merged cells it touches): it becomes the Application's
        /// Selection, its top-left cell the ActiveCell, its sheet the active sheet, and
        /// Application.SheetSelectionChange is raised.
        /// </summary>
        public object Select()
        {
            sheet.SelectRange(areas);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            var items = new List<Range>();
            foreach (CellArea area in areas)
            {
                if (kind == Kind.Rows)
                {
                    for (int row = area.Row1; row <= area.Row2; row++)
                    {
                        items.Add(new Range(sheet, new CellArea(row, area.Col1, row, area.Col2)));
                    }
                }
                else if (kind == Kind.Columns)
                {
                    for (int col = area.Col1; col <= area.Col2; col++)
                    {
                        items.Add(new Range(sheet, new CellArea(area.Row1, col, area.Row2, col)));
                    }
                }
                else
                {
                    for (int row = area.Row1; row <= area.Row2; row++)
                    {
                        for (int col = area.Col1; col <= area.Col2; col++)
                        {
                            items.Add(new Range(sheet, row, col));
                        }
                    }
                }
            }
            return items.GetEnumerator();
        }

        internal IEnumerable<CellArea> AreaList
        {
            get { return areas; }
        }

        /// <summary>"Sheet!$A$1,Sheet!$C$3" for a defined name's RefersTo.</summary>
        internal string ExternalAddress()
        {
            string prefix = A1.QuoteSheet(sheet.Name) + "!";
            return "=" + string.Join(",", areas.Select(a => prefix + A1.Format(a, true, true)));
        }

        private CellArea First
        {
            get { return areas[0]; }
        }

        private Range ItemAt(object rowIndex, object columnIndex)
        {
            int row;
            int col;
            int index = Convert.ToInt32(rowIndex);
            if (!ExcelError.IsMissing(columnIndex))
            {
                row = First.Row1 + index - 1;
                col = First.Col1 + Convert.ToInt32(columnIndex) - 1;
            }
            else if (kind == Kind.Rows)
            {
                CellArea rowArea = new CellArea(First.Row1 + index - 1, First.Col1, First.Row1 + index - 1, First.Col2);
                return Checked(rowArea);
            }
            else if (kind == Kind.Columns)
            {
                CellArea colArea = new CellArea(First.Row1, First.Col1 + index - 1, First.Row2, First.Col1 + index - 1);
                return Checked(colArea);
            }
            else
            {
                row = First.Row1 + (index - 1) / First.Columns;
                col = First.Col1 + (index - 1) % First.Columns;
            }
            return Checked(CellArea.Cell(row, col));
        }

        private Range Checked(CellArea area)
        {
            if (!area.IsValid)
            {
                throw ExcelError.Fail("The cell index lies outside the sheet.");
            }
            return new Range(sheet, area);
        }

        /// <summary>The stored data of every cell in the range (null for a cell that holds nothing).</summary>
        private IEnumerable<CellData> CellsIn(bool includeEmpty)
        {
            foreach (CellArea area in areas)
            {
                long stored = 0;
                foreach (var pair in sheet.StoredCells(area))
                {
                    stored++;
                    yield return pair.Value;
                }
                if (includeEmpty && stored < area.CellCount)
                {
                    yield return null;
                }
            }
        }

        private void EachCell(Action<CellData> action)
        {
            foreach (CellArea area in areas)
            {
                for (int row = area.Row1; row <= area.Row2; row++)
                {
                    for (int col = area.Col1; col <= area.Col2; col++)
                    {
                        action(sheet.GetCell(row, col, true));
                    }
                }
            }
        }

        private object GetValues(bool datesAsDouble)
        {
            if (First.CellCount == 1)
            {
                return CellValue(First.Row1, First.Col1, datesAsDouble);
            }
            Array values = Array.CreateInstance(typeof(object), new[] { First.Rows, First.Columns }, new[] { 1, 1 });
            for (int row = First.Row1; row <= First.Row2; row++)
            {
                for (int col = First.Col1; col <= First.Col2; col++)
                {
                    values.SetValue(CellValue(row, col, datesAsDouble), row - First.Row1 + 1, col - First.Col1 + 1);
                }
            }
            return values;
        }

        private object CellValue(int row, int col, bool datesAsDouble)
        {
            CellData data = sheet.GetCell(row, col, false);
            object value = data == null ? null : data.Value;
            if (datesAsDouble && value is DateTime)
            {
                return ((DateTime)value).ToOADate();
            }
            return value;
        }

        private void SetValues(object value)
        {
            Array array = value as Array;
            if (array != null && array.Rank == 2)
            {
                int rowBase = array.GetLowerBound(0);
                int colBase = array.GetLowerBound(1);
                for (int i = 0; i < array.GetLength(0) && i < First.Rows; i++)
                {
                    for (int j = 0; j < array.GetLength(1) && j < First.Columns; j++)
                    {
                        sheet.GetCell(First.Row1 + i, First.Col1 + j, true).SetValue(array.GetValue(rowBase + i, colBase + j));
                    }
                }
                return;
            }
            EachCell(data => data.SetValue(value));
        }

        private static string R1C1(CellArea area, bool rowAbsolute, bool colAbsolute, int originRow, int originCol)
        {
            Func<int, int, bool, string, string> part = (n, origin, absolute, letter) =>
                absolute ? letter + n : (n == origin ? letter : letter + "[" + (n - origin) + "]");
            string first = part(area.Row1, originRow, rowAbsolute, "R") + part(area.Col1, originCol, colAbsolute, "C");
            if (area.CellCount == 1)
            {
                return first;
            }
            return first + ":" + part(area.Row2, originRow, rowAbsolute, "R") + part(area.Col2, originCol, colAbsolute, "C");
        }
    }

    /// <summary>The rectangular blocks of a range, 1-based.</summary>
    public class Areas : IEnumerable
    {
        private readonly List<Range> items;

        internal Areas(List<Range> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Range this[int Index]
        {
            get
            {
                if (Index < 1 || Index > items.Count)
                {
                    throw ExcelError.Fail("Area index out of range.");
                }
                return items[Index - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
