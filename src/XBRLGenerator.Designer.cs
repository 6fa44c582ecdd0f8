namespace ExcelXBRLGen
{
    /// <summary>
    /// The host's side of the add-in: it is created by the host, which then starts it and asks
    /// for its ribbons.
    /// </summary>
    public sealed partial class XBRLGenerator : Microsoft.Office.Tools.Excel.AddIn
    {
        public XBRLGenerator()
        {
            Globals.XBRLGenerator = this;
            this.InternalStartup();
        }

        /// <summary>
        /// VSTO 3 style: the add-in hands its OfficeRibbon objects to the host.
        /// </summary>
        protected override Microsoft.Office.Tools.Ribbon.OfficeRibbon[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.OfficeRibbon[] { new XbrlGenRibbon() };
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static XBRLGenerator XBRLGenerator { get; set; }
    }
}
