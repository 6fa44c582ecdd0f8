/*
 * Lets a property grid edit a TimeReference through a modal dialog that is built in code.
 * GetEditStyle reports Modal, so the grid offers a button that calls EditValue. EditValue gets the
 * Windows Forms editor service from the provider and shows the dialog through it. The dialog
 * starts from the current value, or from End and 0 when there is none.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Edits a TimeReference (instant and offset) in a small dialog; OK returns a new object, so
    /// the owner's setter runs and raises its change.
    /// </summary>
    public class TimeReferenceEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = null;
            if (provider != null)
            {
                edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            // Without a provider or editor service, no dialog is shown and the value comes back
            // unchanged.
            if (edSvc != null)
            {
                // A null value, or one of another type, leaves current null, so the controls fall
                // back to End and 0.
                TimeReference current = value as TimeReference;
                using (Form dialog = new Form())
                {
                    ComboBox cboInstant = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(70, 12), Width = 120 };
                    cboInstant.Items.AddRange(new object[] { Instant.Start, Instant.End });
                    cboInstant.SelectedItem = current != null ? current.Instant : Instant.End;
                    // Minimum and Maximum are set in the initializer before Value is assigned,
                    // because an offset outside -1000..1000 would throw
                    // ArgumentOutOfRangeException.
                    NumericUpDown numOffset = new NumericUpDown { Location = new Point(70, 40), Width = 120, Minimum = -1000, Maximum = 1000 };
                    numOffset.Value = current != null ? current.Offset : 0;
                    // Each button's DialogResult closes the dialog with that result, so no click
                    // handlers are needed.
                    Button cmdOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(34, 72) };
                    Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(115, 72) };

                    dialog.Text = "Time reference";
                    dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.ClientSize = new Size(204, 106);
                    dialog.AcceptButton = cmdOk;
                    dialog.CancelButton = cmdCancel;
                    dialog.Controls.AddRange(new Control[]
                    {
                        new Label { Text = "Instant:", Location = new Point(12, 15), AutoSize = true }, cboInstant,
                        new Label { Text = "Offset:", Location = new Point(12, 43), AutoSize = true }, numOffset,
                        cmdOk, cmdCancel
                    });

                    // Cancel or closing the dialog skips the assignment, so the grid gets back the
                    // value it passed in.
                    if (edSvc.ShowDialog(dialog) == DialogResult.OK)
                    {
                        // SelectedItem cannot be null here, because a DropDownList only takes
                        // listed items and one was selected when the dialog opened; the decimal
                        // offset stays within -1000..1000, so the int cast cannot overflow.
                        value = new TimeReference { Instant = (Instant)cboInstant.SelectedItem, Offset = (int)numOffset.Value };
                    }
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
