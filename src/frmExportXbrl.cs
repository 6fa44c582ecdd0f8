/*
 * Small dialog whose Export button stores the typed text in Language and closes the form.
 */
using System;
using System.Windows.Forms;

namespace ExcelXBRLGen {
    public partial class frmExportXbrl : Form {
        public frmExportXbrl() {
            InitializeComponent();
        }

        private void cmdExport_Click(object sender, EventArgs e) {
            Language = languageTextBox.Text;
            Close();
        }
    }
}
