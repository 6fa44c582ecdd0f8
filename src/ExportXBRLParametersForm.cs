using System;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Edits the defaults of Generate XBRL for the current model: the folder the folder dialog
    /// starts in and the label language. OK stores the values, creating the parameters when the
    /// model has none; Cancel leaves the model as it was.
    /// </summary>
    public partial class ExportXBRLParametersForm : Form
    {
        public ExportXBRLParametersForm()
        {
            InitializeComponent();
            Parameters parameters = DataModelManager.Instance.Parameters;
            if (parameters != null && parameters.ExportParameters != null)
            {
                txtLocation.Text = parameters.ExportParameters.Location;
                txtLanguage.Text = parameters.ExportParameters.Language;
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = true;
            folderDlg.SelectedPath = txtLocation.Text;
            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                txtLocation.Text = folderDlg.SelectedPath;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            DataModelManager model = DataModelManager.Instance;
            if (model.Parameters == null)
                model.Parameters = new Parameters();
            if (model.Parameters.ExportParameters == null)
                model.Parameters.ExportParameters = new ExportParameters();
            model.Parameters.ExportParameters.Location = txtLocation.Text;
            model.Parameters.ExportParameters.Language = txtLanguage.Text;
        }
    }
}
