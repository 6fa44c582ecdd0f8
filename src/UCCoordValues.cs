/*
 * User control that shows, for each axis-coordinate selection event, the Z-axis, row and column
 * dimension values and the cell code as formatted rich text. Text is built in the hidden
 * formattingRtb. Each fragment is appended by moving the selection to the end and setting its font
 * and colour before writing. The finished RTF is then copied into the visible read-only box in one
 * assignment, and an event without values shows a bold notice instead.
 */
using ExcelXBRLGen.BusinessModel.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelXBRLGen
{
    public partial class UCCoordValues : UserControl
    {
        public UCCoordValues()
        {
            InitializeComponent();

            DataModelManager.AxisCoordinatesSelected += DataModelManager_AxisCoordinatesSelected;

            formattingRtb.Font = new System.Drawing.Font(rtbCoordValues.Font, System.Drawing.FontStyle.Regular);
        }

        private void DataModelManager_AxisCoordinatesSelected(object sender, AxisCoordinateSelectedEventArgs e)
        {
            if (e.HasValues)
            {
                updateText(e);
            }
            else
            {
                clearText();
            }
        }

        private void clearText()
        {
            // Setting Text replaces all earlier content, and selecting all makes the bold font
            // apply to the whole notice.
            formattingRtb.Text = "No coordinate values found.";
            formattingRtb.SelectAll();
            formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Bold);

            // The visible box is made writable only while its RTF is replaced, then made read-only
            // again.
            rtbCoordValues.ReadOnly = false;
            rtbCoordValues.Rtf = formattingRtb.Rtf;
            rtbCoordValues.ReadOnly = true;
        }

        private void updateText(AxisCoordinateSelectedEventArgs e)
        {
            // Sections are written in the order Z axis, row, column, each under a bold heading
            // even when it has no values.
            formattingRtb.Clear();

            appendValues(e.ZAxisCoordinateValues, "ZAxis");
            appendValues(e.RowCoordinateValues, "Row");
            appendValues(e.ColCoordinateValues, "Column");


            // The cell code needs both coordinates. If CellCode is numeric, the 000 format pads
            // each part to three digits, so row 7 and column 12 give 007012.
            if (e.RowCoordinate != null && e.ColCoordinate != null)
            {
                formattingRtb.Select(formattingRtb.TextLength, 1);
                formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Bold);

                formattingRtb.SelectedText = string.Format("Cell code: {0:000}{1:000}{2}", e.RowCoordinate.CellCode, e.ColCoordinate.CellCode, Environment.NewLine);

                formattingRtb.Select(formattingRtb.TextLength, 1);
                formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Regular);
            }

            rtbCoordValues.ReadOnly = false;
            rtbCoordValues.Rtf = formattingRtb.Rtf;
            rtbCoordValues.ReadOnly = true;
        }

        private void appendValues(List<AxisCoordinateValue> values, string axisName)
        {
            List<string> result = new List<string>();

            formattingRtb.Select(formattingRtb.TextLength, 1);
            formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Bold);

            formattingRtb.SelectedText = string.Format("{0} coordinate values:{1}", axisName, Environment.NewLine);

            formattingRtb.Select(formattingRtb.TextLength, 1);
            formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Regular);

            // Values without a DimensionItem are skipped; the rest become 'dimension ## member'
            // strings and are sorted as strings, so lines are ordered by dimension text.
            foreach (AxisCoordinateValue item in values.Where(v => v.DimensionItem != null))
            {
                result.Add(getAxisCoordValDescription(item));
            }

            result.Sort();
            foreach(var item in result)
            {
                // The description contains ' ## ' once, so the split gives the dimension part and
                // the member part. The space kept before the separator appears before the colon:
                // 'A [D/N] ## M [I]' prints 'A [D/N] : ' then ' M [I]'.
                var splittedItems = item.Split(new string[]{ "##" }, StringSplitOptions.RemoveEmptyEntries);

                formattingRtb.Select(formattingRtb.TextLength, 1);
                formattingRtb.SelectionColor = System.Drawing.Color.DarkBlue;
                formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Bold);
                formattingRtb.SelectedText = string.Format("{0}: ", splittedItems[0]);

                formattingRtb.Select(formattingRtb.TextLength, 1);
                formattingRtb.SelectionColor = System.Drawing.Color.Black;
                formattingRtb.SelectionFont = new System.Drawing.Font(formattingRtb.Font, System.Drawing.FontStyle.Regular);
                formattingRtb.SelectedText = splittedItems[1];

                formattingRtb.AppendText(Environment.NewLine);
            }

            formattingRtb.AppendText(Environment.NewLine);
        }

        private string getAxisCoordValDescription(AxisCoordinateValue item)
        {
            // Uses the domain item's label when the dimension has a domain item, otherwise the
            // dimension's own label.
            var prefix = item.Dimension.DomainItem == null? 
                            item.Dimension.Label : 
                            item.Dimension.DomainItem.Label;
            // Null-conditional parts become empty text, so a dimension without a domain item
            // renders its brackets as '[/]'.
            return $"{prefix + " [" + item.Dimension.DomainItem?.Parent?.Code + "/" + item.Dimension.DomainItem?.Name + "]"} ## {item.DimensionItem.Label + " [" + item.DimensionItem.DomainItem.Id + "]" }";
        }


    }
}
