using System.Windows.Forms;

namespace ExcelXBRLGen
{
    // SKELETON
    public class ExportXBRLParametersForm : Form
    {
    }
}
