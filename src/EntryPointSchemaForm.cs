using System;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Edits the entry point of the current model: the schema file (relative to the export
    /// folder), its target namespace and prefix. OK stores the values, creating the parameters
    /// when the model has none; Cancel leaves the model as it was.
    /// </summary>
    public partial class EntryPointSchemaForm : Form
    {
        public EntryPointSchemaForm()
        {
            InitializeComponent();
            Parameters parameters = DataModelManager.Instance.Parameters;
            if (parameters != null && parameters.EntryParameters != null)
            {
                txtTargetFile.Text = parameters.EntryParameters.TargetFile;
                txtTargetName.Text = parameters.EntryParameters.TargetName;
                txtPrefix.Text = parameters.EntryParameters.Prefix;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            DataModelManager model = DataModelManager.Instance;
            if (model.Parameters == null)
                model.Parameters = new Parameters();
            if (model.Parameters.EntryParameters == null)
                model.Parameters.EntryParameters = new EntryParameters();
            model.Parameters.EntryParameters.TargetFile = txtTargetFile.Text;
            model.Parameters.EntryParameters.TargetName = txtTargetName.Text;
            model.Parameters.EntryParameters.Prefix = txtPrefix.Text;
        }
    }
}
