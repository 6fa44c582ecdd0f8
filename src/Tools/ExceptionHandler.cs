using System;
using System.Windows.Forms;

namespace ExcelXBRLGen.Tools
{
    /// <summary>
    /// Process-wide place where the add-in reports an exception to the user. It never throws, so
    /// it can be called from any catch block.
    /// </summary>
    public class ExceptionHandler
    {
        // Singleton:
        private static ExceptionHandler _instance = new ExceptionHandler();

        private ExceptionHandler()
        {
        }

        public static ExceptionHandler getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Shows the exception's message over the owner window; owner may be null.
        /// </summary>
        public void HandleException(Exception ex, IWin32Window owner)
        {
            try
            {
                MessageBox.Show(owner, ex.Message, "Excel XBRL Generator", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                // Nothing is left to report to when the message box itself fails.
            }
        }
    }
}
