// Example host: plays Excel's part for the add-in (a stand-in, not Excel). It opens the workbook named on the
// command line, starts the add-in on it and shows one window with the ribbon, the sheet and the task panes.
using System;
using System.IO;
using ExcelXBRLGen;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExampleHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ExampleHost.exe <workbook.xlsx>");
                return 2;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            Excel.Application excel = new Excel.Application();
            object missing = Type.Missing;
            excel.Workbooks.Open(Path.GetFullPath(args[0]), missing, missing, missing, missing, missing, missing,
                missing, missing, missing, missing, missing, missing, missing, missing);
            System.Windows.Forms.Application.Run(new HostForm(excel, new XBRLGenerator()));
            return 0;
        }
    }
}
