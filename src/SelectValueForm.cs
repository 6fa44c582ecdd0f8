/*
 * Names a value that was not found and lets the user pick another from a fixed drop-down list.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Asks the user for a replacement when a value is no longer found: shows the old value and
    /// offers the given values in comboBox1, whose SelectedValue the caller reads after OK.
    /// </summary>
    public class SelectValueForm : Form
    {
        public ComboBox comboBox1;
        private Label lblOldValue;
        private Button cmdOk;
        private Button cmdCancel;

        public SelectValueForm(string oldValue, string[] values)
        {
            InitializeComponent();
            lblOldValue.Text = string.Format("\"{0}\" was not found. Select the value to use instead:", oldValue);
            // With no ValueMember set, SelectedValue is the chosen string itself; an empty array
            // leaves nothing to select, so SelectedValue is null.
            comboBox1.DataSource = values;
        }

        private void InitializeComponent()
        {
            this.lblOldValue = new Label();
            this.comboBox1 = new ComboBox();
            this.cmdOk = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // lblOldValue
            // 
            this.lblOldValue.Location = new Point(12, 9);
            this.lblOldValue.Name = "lblOldValue";
            this.lblOldValue.Size = new Size(400, 30);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(12, 42);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(400, 21);
            this.comboBox1.TabIndex = 0;
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Location = new Point(256, 75);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(75, 23);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(337, 75);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            // 
            // SelectValueForm
            // 
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(424, 110);
            this.Controls.Add(this.lblOldValue);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SelectValueForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select value";
            this.ResumeLayout(false);
        }
    }
}
