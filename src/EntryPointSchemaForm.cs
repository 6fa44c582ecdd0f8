using System.Windows.Forms;

namespace ExcelXBRLGen
{
    // SKELETON
    public class EntryPointSchemaForm : Form
    {
    }
}
