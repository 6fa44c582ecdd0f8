// Stand-in for the VSTO Excel add-in runtime (Microsoft.Office.Tools.Excel): the add-in base class and the host item of a worksheet.
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>Base of an Excel add-in. The host sets Application, then calls GetRibbons and Start, and Stop at the end.</summary>
    public class AddIn
    {
        private OfficeRibbon[] ribbons;
        private bool started;
        private bool stopped;

        public AddIn()
        {
            CustomTaskPanes = new CustomTaskPaneCollection();
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        public Microsoft.Office.Interop.Excel.Application Application { get; set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        /// <summary>Host side: the add-in's ribbons, created once.</summary>
        public OfficeRibbon[] GetRibbons()
        {
            if (ribbons == null)
            {
                ribbons = CreateRibbonObjects() ?? new OfficeRibbon[0];
            }
            return ribbons;
        }

        /// <summary>Host side: raises Startup the first time; later calls do nothing.</summary>
        public void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            Raise(Startup);
        }

        /// <summary>Host side: raises Shutdown once, after Start.</summary>
        public void Stop()
        {
            if (!started || stopped)
            {
                return;
            }
            stopped = true;
            Raise(Shutdown);
        }

        protected virtual OfficeRibbon[] CreateRibbonObjects()
        {
            return new OfficeRibbon[0];
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The VSTO host item of a worksheet: Range[cell1, cell2] gives the interop Range.</summary>
    public class Worksheet
    {
        private Worksheet(Microsoft.Office.Interop.Excel._Worksheet innerObject)
        {
            InnerObject = innerObject;
            Range = new RangeIndexer(innerObject);
        }

        public Microsoft.Office.Interop.Excel._Worksheet InnerObject { get; private set; }

        public RangeIndexer Range { get; private set; }

        public static Worksheet GetVstoObject(Microsoft.Office.Interop.Excel._Worksheet worksheet)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }
            return new Worksheet(worksheet);
        }

        /// <summary>Range[cell1, cell2]: an address, or the block from cell1 to cell2.</summary>
        public sealed class RangeIndexer
        {
            private readonly Microsoft.Office.Interop.Excel._Worksheet sheet;

            internal RangeIndexer(Microsoft.Office.Interop.Excel._Worksheet sheet)
            {
                this.sheet = sheet;
            }

            public Microsoft.Office.Interop.Excel.Range this[object Cell1, object Cell2 = null]
            {
                get { return sheet.get_Range(Cell1, Cell2); }
            }
        }
    }
}
