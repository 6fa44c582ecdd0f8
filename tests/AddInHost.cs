using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;

namespace ExcelXBRLGen.Tests
{
    /// <summary>
    /// Starts the add-in once per test run, as the example host does: an Excel application with a
    /// workbook, the add-in started on it, and its ribbon loaded.
    /// </summary>
    internal static class AddInHost
    {
        private static XBRLGenerator _addIn;
        private static string _emptyModel;

        public static XBRLGenerator AddIn
        {
            get
            {
                if (_addIn == null)
                {
                    Application app = new Application();
                    app.Workbooks.Add();
                    _addIn = new XBRLGenerator { Application = app };
                    _addIn.Start();
                    Ribbon.PerformLoad();
                    _emptyModel = System.IO.Path.GetTempFileName();
                    BusinessModel.Presentation.DataModelManager.Instance.Save(_emptyModel);
                }
                return _addIn;
            }
        }

        /// <summary>
        /// Loads the empty model saved at start, so a test does not see the data of the tests before it.
        /// </summary>
        public static void NewModel()
        {
            XBRLGenerator started = AddIn;
            BusinessModel.Presentation.DataModelManager.Instance.Load(_emptyModel);
        }

        public static Application Excel => AddIn.Application;

        public static XbrlGenRibbon Ribbon => (XbrlGenRibbon)AddIn.GetRibbons().Single();

        public static Worksheet Sheet => (Worksheet)Excel.ActiveSheet;

        public static RibbonButton Button(string name)
        {
            return Ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items)
                .SelectMany(i => i is RibbonBox ? ((RibbonBox)i).Items.AsEnumerable() : new[] { i })
                .OfType<RibbonButton>().Single(b => b.Name == name);
        }
    }
}
