// Stand-in for the Excel object model: A1 addresses and rectangular cell blocks, used inside the stand-in only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace OfficeStubs
{
    /// <summary>A rectangular block of cells, 1-based and inclusive.</summary>
    internal struct CellArea
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        public readonly int Row1;
        public readonly int Col1;
        public readonly int Row2;
        public readonly int Col2;

        public CellArea(int row1, int col1, int row2, int col2)
        {
            Row1 = Math.Min(row1, row2);
            Col1 = Math.Min(col1, col2);
            Row2 = Math.Max(row1, row2);
            Col2 = Math.Max(col1, col2);
        }

        public static CellArea Cell(int row, int col)
        {
            return new CellArea(row, col, row, col);
        }

        public int Rows
        {
            get { return Row2 - Row1 + 1; }
        }

        public int Columns
        {
            get { return Col2 - Col1 + 1; }
        }

        public long CellCount
        {
            get { return (long)Rows * Columns; }
        }

        public bool IsValid
        {
            get { return Row1 >= 1 && Col1 >= 1 && Row2 <= MaxRows && Col2 <= MaxColumns; }
        }

        public bool Contains(int row, int col)
        {
            return row >= Row1 && row <= Row2 && col >= Col1 && col <= Col2;
        }

        public bool Contains(CellArea other)
        {
            return Contains(other.Row1, other.Col1) && Contains(other.Row2, other.Col2);
        }

        public bool Intersects(CellArea other)
        {
            return Row1 <= other.Row2 && other.Row1 <= Row2 && Col1 <= other.Col2 && other.Col1 <= Col2;
        }

        public long IntersectionCount(CellArea other)
        {
            if (!Intersects(other))
            {
                return 0;
            }
            long rows = Math.Min(Row2, other.Row2) - Math.Max(Row1, other.Row1) + 1;
            long cols = Math.Min(Col2, other.Col2) - Math.Max(Col1, other.Col1) + 1;
            return rows * cols;
        }

        public CellArea Union(CellArea other)
        {
            return new CellArea(Math.Min(Row1, other.Row1), Math.Min(Col1, other.Col1),
                Math.Max(Row2, other.Row2), Math.Max(Col2, other.Col2));
        }
    }

    /// <summary>A1 references: formatting and parsing ("$B$3", "B3:D5", "Sheet!$A$1", "B3:B5,D3:D5", "C:D", "3:5").</summary>
    internal static class A1
    {
        private static readonly Regex CellRef = new Regex(@"^\$?([A-Za-z]{1,3})\$?([0-9]{1,7})$");
        private static readonly Regex ColumnRef = new Regex(@"^\$?([A-Za-z]{1,3})$");
        private static readonly Regex RowRef = new Regex(@"^\$?([0-9]{1,7})$");

        public static string ColumnName(int col)
        {
            var sb = new StringBuilder();
            while (col > 0)
            {
                int rest = (col - 1) % 26;
                sb.Insert(0, (char)('A' + rest));
                col = (col - 1) / 26;
            }
            return sb.ToString();
        }

        public static int ColumnNumber(string name)
        {
            int col = 0;
            foreach (char ch in name.ToUpperInvariant())
            {
                col = col * 26 + (ch - 'A' + 1);
            }
            return col;
        }

        public static string Format(CellArea area, bool rowAbsolute, bool colAbsolute)
        {
            string r = rowAbsolute ? "$" : "";
            string c = colAbsolute ? "$" : "";
            // An area spanning every row and every column also takes this branch. In this stub it
            // comes out as "$A:$XFD", because ColumnName(16384) gives "XFD". Excel instead writes
            // the whole sheet by rows, as "$1:$1048576".
            if (area.Row1 == 1 && area.Row2 == CellArea.MaxRows)
            {
                return c + ColumnName(area.Col1) + ":" + c + ColumnName(area.Col2);
            }
            if (area.Col1 == 1 && area.Col2 == CellArea.MaxColumns)
            {
                return r + area.Row1 + ":" + r + area.Row2;
            }
            string first = c + ColumnName(area.Col1) + r + area.Row1;
            if (area.Rows == 1 && area.Columns == 1)
            {
                return first;
            }
            return first + ":" + c + ColumnName(area.Col2) + r + area.Row2;
        }

        public static string QuoteSheet(string sheetName)
        {
            // A name that fits this pattern stays unquoted even when it reads like a cell
            // reference, such as "A1". Excel quotes such sheet names too, for example in a defined
            // name's RefersTo as ='A1'!$A$1.
            if (Regex.IsMatch(sheetName, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
            {
                return sheetName;
            }
            return "'" + sheetName.Replace("'", "''") + "'";
        }

        /// <summary>"[Book.xlsx]Sheet!", quoted as "'[My book.xlsx]My sheet'!" where a name needs it.</summary>
        public static string ExternalPrefix(string bookName, string sheetName)
        {
            string qualified = "[" + bookName + "]" + sheetName;
            bool plain = QuoteSheet(sheetName) == sheetName && Regex.IsMatch(bookName, @"^[A-Za-z0-9_.]+$");
            return (plain ? qualified : "'" + qualified.Replace("'", "''") + "'") + "!";
        }

        /// <summary>
        /// Parses a comma-separated list of references, each with an optional sheet prefix.
        /// Returns null when any part is not a reference. Sheet is null where no prefix is given.
        /// </summary>
        public static List<KeyValuePair<string, CellArea>> Parse(string text)
        {
            if (text == null)
            {
                return null;
            }
            text = text.Trim();
            if (text.StartsWith("="))
            {
                text = text.Substring(1);
            }
            var result = new List<KeyValuePair<string, CellArea>>();
            foreach (string part in SplitOutsideQuotes(text, ','))
            {
                string sheet = null;
                string reference = part.Trim();
                int bang = reference.LastIndexOf('!');
                if (bang >= 0)
                {
                    sheet = reference.Substring(0, bang);
                    if (sheet.Length >= 2 && sheet.StartsWith("'") && sheet.EndsWith("'"))
                    {
                        sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
                    }
                    reference = reference.Substring(bang + 1);
                }
                CellArea area;
                if (!TryParseArea(reference, out area))
                {
                    return null;
                }
                result.Add(new KeyValuePair<string, CellArea>(sheet, area));
            }
            return result.Count > 0 ? result : null;
        }

        private static bool TryParseArea(string reference, out CellArea area)
        {
            area = default(CellArea);
            string[] ends = reference.Split(':');
            if (ends.Length == 1)
            {
                Match m = CellRef.Match(ends[0]);
                if (!m.Success)
                {
                    return false;
                }
                int row = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                area = CellArea.Cell(row, ColumnNumber(m.Groups[1].Value));
                return area.IsValid;
            }
            if (ends.Length != 2)
            {
                return false;
            }
            Match a = CellRef.Match(ends[0]);
            Match b = CellRef.Match(ends[1]);
            if (a.Success && b.Success)
            {
                area = new CellArea(int.Parse(a.Groups[2].Value, CultureInfo.InvariantCulture), ColumnNumber(a.Groups[1].Value),
                    int.Parse(b.Groups[2].Value, CultureInfo.InvariantCulture), ColumnNumber(b.Groups[1].Value));
                return area.IsValid;
            }
            a = ColumnRef.Match(ends[0]);
            b = ColumnRef.Match(ends[1]);
            if (a.Success && b.Success)
            {
                area = new CellArea(1, ColumnNumber(a.Groups[1].Value), CellArea.MaxRows, ColumnNumber(b.Groups[1].Value));
                return area.IsValid;
            }
            a = RowRef.Match(ends[0]);
            b = RowRef.Match(ends[1]);
            if (a.Success && b.Success)
            {
                area = new CellArea(int.Parse(a.Groups[1].Value, CultureInfo.InvariantCulture), 1,
                    int.Parse(b.Groups[1].Value, CultureInfo.InvariantCulture), CellArea.MaxColumns);
                return area.IsValid;
            }
            return false;
        }

        private static IEnumerable<string> SplitOutsideQuotes(string text, char separator)
        {
            var current = new StringBuilder();
            bool quoted = false;
            foreach (char ch in text)
            {
                if (ch == '\'')
                {
                    quoted = !quoted;
                }
                if (ch == separator && !quoted)
                {
                    yield return current.ToString();
                    current.Clear();
                }
                else
                {
                    current.Append(ch);
                }
            }
            yield return current.ToString();
        }
    }

    /// <summary>Excel reports failures of its object model as a COMException with this HRESULT.</summary>
    internal static class ExcelError
    {
        public const int HResult = unchecked((int)0x800A03EC);

        public static COMException Fail(string message)
        {
            return new COMException(message, HResult);
        }

        public static bool IsMissing(object value)
        {
            return value == null || value is System.Reflection.Missing;
        }
    }
}
