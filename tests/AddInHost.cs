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
                }
                return _addIn;
            }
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
