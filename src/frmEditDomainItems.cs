using System.Windows.Forms;

namespace ExcelXBRLGen
{
    // SKELETON
    public class frmEditDomainItems : Form
    {
        public BusinessModel.Presentation.Domain Domain { get; set; }
    }
}
