using System;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// The add-in: at startup it creates the task panes, registers them in the
    /// UserControlManager and hands the Excel application to the selection handler.
    /// </summary>
    public partial class XBRLGenerator
    {
        private void XBRLGenerator_Startup(object sender, EventArgs e)
        {
            UserControlManager manager = UserControlManager.Instance;

            manager.XbrlPresentationTree = new UCPresentationTree();
            manager.XbrlPresentationTreePane = this.CustomTaskPanes.Add(manager.XbrlPresentationTree, "Presentation");

            manager.DomainSpec = new UCDomainSpecification();
            manager.DomainSpecPane = this.CustomTaskPanes.Add(manager.DomainSpec, "Domain specification");

            manager.FormulaEditor = new UCFormulaEditor();
            manager.FormulaEditorPane = this.CustomTaskPanes.Add(manager.FormulaEditor, "Formulas");

            manager.CoordValues = new UCCoordValues();
            manager.CoordValuesPane = this.CustomTaskPanes.Add(manager.CoordValues, "Review values");

            manager.HyperCubes = new UCHypercubes();
            manager.HyperCubesPane = this.CustomTaskPanes.Add(manager.HyperCubes, "Hypercubes");

            DataModelManager.Instance.WorkbookSelectionHandler.ExcelApp = this.Application;
        }

        private void XBRLGenerator_Shutdown(object sender, EventArgs e)
        {
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(XBRLGenerator_Startup);
            this.Shutdown += new System.EventHandler(XBRLGenerator_Shutdown);
        }

        #endregion
    }
}
