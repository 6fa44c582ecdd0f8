/*
 * Connects the ribbon's buttons to the shared DataModelManager and UserControlManager singletons.
 * Load and save go through DataModelManager.Instance using file dialogs. XBRL generation collects
 * a language and an export folder, then calls GenerateXBRL with Excel's main window wrapped as a
 * NativeWindow. Most other buttons only make a task pane visible or open a form. The domain
 * drop-down is filled only when the static DomainsChanged event fires, and the Load handler makes
 * that subscription.
 */
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using ExcelXBRLGen.Tools;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using Microsoft.Office.Interop.Excel;

namespace ExcelXBRLGen

{
    public partial class XbrlGenRibbon : OfficeRibbon
    {
        /// <summary>
        /// InitializeComponent builds every tab, group and control and hooks the click handlers, so
        /// it must run before any handler touches cboDom.
        /// </summary>
        public XbrlGenRibbon()
        {
            InitializeComponent();
        }

        private void XBRLGenRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // DomainsChanged is a static event on DataModelManager, and this handler is how cboDom
            // gets its items.
            DataModelManager.DomainsChanged += new EventHandler(DataModelManager_DomainsChanged);
        }

        #region Handlers for main buttons

        private void cmdSave_Click(object sender, RibbonControlEventArgs e)
        {
            // Passes the current file name so Save writes over it; if that name is null or empty,
            // doSave falls back to the dialog, so the first Save acts like Save As.
            doSave(DataModelManager.Instance.FileName);
        }
        private void cmdSaveAs_Click(object sender, RibbonControlEventArgs e)
        {
            // An empty name forces the dialog in doSave even when a file name is already known.
            doSave(String.Empty);
        }

        /// <summary>
        /// Executed the save operation once the file name has been determined
        /// </summary>
        private void doSave(String fileName)
        {
            // Only a missing name opens the dialog; cancelling it leaves fileName empty.
            if (String.IsNullOrEmpty(fileName))
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Excel XBRL configuration files (*.exc)|*.exc|All Files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    fileName = dlg.FileName;
                }
            }
            // This guard covers the cancelled dialog: nothing is saved and no message is shown.
            if (!String.IsNullOrEmpty(fileName))
            {
                DataModelManager.Instance.Save(fileName);
            }
        }

        private void cmdShowTrees_Click(object sender, RibbonControlEventArgs e)
        {
            UserControlManager.Instance.XbrlPresentationTreePane.Visible = true;
        }
        private void cmdConfigureDatapoints_Click(object sender, RibbonControlEventArgs e)
        {
            // The width is set before Visible so the pane opens 300 wide.
            UserControlManager.Instance.DomainSpecPane.Width = 300;
            UserControlManager.Instance.DomainSpecPane.Visible = true;
        }
        private void cmdGenerateXbrl_Click(object sender, RibbonControlEventArgs e)
        {
            // Get Excel's main window
            NativeWindow excelNativeWindow = new NativeWindow();
            // Wraps Excel's top-level window handle so GenerateXBRL and the exception handler get
            // it as owner; the finally block detaches it whatever path is taken.
            excelNativeWindow.AssignHandle(new IntPtr(Globals.XBRLGenerator.Application.Hwnd));

            try
            {
                string defaultFolderPath = null;
                string lang = null;
                // first check if any defaults need to be supplied
                if (DataModelManager.Instance.Parameters != null && DataModelManager.Instance.Parameters.ExportParameters != null)
                {
                    defaultFolderPath = DataModelManager.Instance.Parameters.ExportParameters.Location;
                    lang = DataModelManager.Instance.Parameters.ExportParameters.Language;
                }

                string exportFolderPath = null;

                using (frmExportXbrl dlgbox = new frmExportXbrl())
                {
                    if (!String.IsNullOrEmpty(lang))
                    {
                        // A stored language is filled in only when one exists; otherwise the form
                        // keeps its own initial text.
                        dlgbox.languageTextBox.Text = lang;
                    }

                    if (dlgbox.ShowDialog() == DialogResult.OK)
                    {
                        // The language chosen in the form is used for this run only; this method
                        // does not write it back to Parameters.
                        lang = dlgbox.Language;
                        
                        // Ask the user for the export folder
                        if (String.IsNullOrEmpty(exportFolderPath))
                        {
                            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                            folderDlg.Description = "Please, select the folder where the files will be created.";
                            folderDlg.ShowNewFolderButton = true;
                            // The folder dialog starts at the stored Location when one is set.
                            if (!String.IsNullOrEmpty(defaultFolderPath))
                            {
                                folderDlg.SelectedPath = defaultFolderPath; // set default folder path
                            }
                            if (folderDlg.ShowDialog() == DialogResult.OK) 
                            {
                                exportFolderPath = folderDlg.SelectedPath; // get the path selected by the user
                                // A false return means generation failed without throwing, and the
                                // user gets a message; exceptions go to the catch. Cancelling
                                // either dialog ends the method with no message.
                                if (!DataModelManager.Instance.GenerateXBRL(exportFolderPath, lang, excelNativeWindow))
                                {
                                    // Tell the user that the XBRL files couldn't be generated.
                                    MessageBox.Show(String.Format("Couldn't generate XBRL files in {0} folder.", exportFolderPath), "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the dialogs or from generation goes to ExceptionHandler along
                // with Excel's window.
                ExceptionHandler.getInstance().HandleException(ex, excelNativeWindow);
            }
            finally
            {
                excelNativeWindow.ReleaseHandle();
            }
        }
        private void cmdLoad_Click(object sender, RibbonControlEventArgs e)
        {
            String fileName = null;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel XBRL configuration files (*.exc)|*.exc|All Files (*.*)|*.*";
            // Cancelling leaves fileName null, so the check below skips loading.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fileName = dlg.FileName;
            }

            if (!String.IsNullOrEmpty(fileName))
            {
                // A false return means the file wasn't loaded, and the views are left untouched.
                if (!DataModelManager.Instance.Load(fileName))
                {
                    // Tell the user that the file couldn't be loaded.
                    MessageBox.Show(String.Format("Couldn't load file {0}.", fileName), "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // After a good load, the three views are refreshed so they show the new
                    // model's data.
                    UserControlManager.Instance.XbrlPresentationTree.Refresh();
                    UserControlManager.Instance.HyperCubes.Refresh();
                    UserControlManager.Instance.DomainSpec.Refresh();
                }
            }
        }
        #endregion 

        #region Handlers for other buttons (ribbon management)
        
        private void cmdEditDimensions_Click(object sender, RibbonControlEventArgs e)
        {
            // Edit dimensions
            frmEditDomains dlgDims = new frmEditDomains();
            // The form gets AvailableDomains and is shown modelessly, so Excel stays usable while
            // it is open.
            dlgDims.Domains = DataModelManager.Instance.AvailableDomains;
            dlgDims.Show();
        }

        private void cmdEditOneDimension_Click(object sender, RibbonControlEventArgs e)
        {
            // Edit dimensions
            RibbonDropDownItem rddi = this.cboDom.SelectedItem;
            // SelectedItem can be null, for example when no DomainsChanged event has filled the
            // drop-down yet.
            if (rddi != null) // this should never ever happen, but just-in-case-coding...
            {
                // Tag holds the Domain object stored by reloadDomainsCombo; the "as" cast skips
                // any item whose tag is not a Domain.
                Domain domain = rddi.Tag as Domain;
                if (domain != null) // this should never ever happen, but just-in-case-coding...
                {
                    frmEditDomainItems dlgDomainItems = new frmEditDomainItems();
                    dlgDomainItems.Domain = domain;  // we only need one domain
                    dlgDomainItems.Show();
                }
            }
        }
        #endregion 

        #region Handling event from the DataModel Manager
        private void DataModelManager_DomainsChanged(object sender, EventArgs e)
        {
            this.reloadDomainsCombo();
        }

        private  void reloadDomainsCombo()
        {
            // Clearing first stops repeated DomainsChanged events from duplicating entries; with
            // two domains the list ends with exactly two items.
            this.cboDom.Items.Clear();
             // Each item shows the domain's Name and keeps the Domain itself in Tag, so
             // cmdEditOneDimension_Click can recover it.
             var dropDownItems = DataModelManager.Instance.AvailableDomains
                .Select(d =>
                {
                    return new RibbonDropDownItem()  // we have to use a complex lambda here to populate the datatype properly for the dropdown
                    {
                        Label = d.Name,
                        Tag = d
                    };
                });
            // Select is lazy, so AvailableDomains is actually enumerated here while the items are
            // added.
            foreach (var item in dropDownItems)
            {
                this.cboDom.Items.Add(item);
            }
        }
        #endregion 


        private void cmdShowFormulas_Click(object sender, RibbonControlEventArgs e)
        {
            // These pane buttons only set Visible; clicking one whose pane is already open changes
            // nothing.
            UserControlManager.Instance.FormulaEditorPane.Visible = true;
        }



        private void cmdReviewValues_Click(object sender, RibbonControlEventArgs e)
        {
            UserControlManager.Instance.CoordValuesPane.Visible = true;
        }

        private void btnHypercubesDefinition_Click(object sender, RibbonControlEventArgs e)
        {
            UserControlManager.Instance.HyperCubesPane.Visible = true;
        }

        private void btnEntryPoint_Click(object sender, RibbonControlEventArgs e)
        {
            EntryPointSchemaForm edEntryPoint = new EntryPointSchemaForm();
            // Opened modally, so the ribbon handler waits until the form closes.
            edEntryPoint.ShowDialog();
        }

        private void btnExportParameters_Click(object sender, RibbonControlEventArgs e)
        {
            ExportXBRLParametersForm edExport = new ExportXBRLParametersForm();
            // Opened modally, like the entry-point form.
            edExport.ShowDialog();
        }
    }


}
