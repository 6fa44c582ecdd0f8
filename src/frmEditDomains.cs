using System.Windows.Forms;

namespace ExcelXBRLGen
{
    // SKELETON
    public class frmEditDomains : Form
    {
        public System.Collections.ObjectModel.ObservableCollection<BusinessModel.Presentation.Domain> Domains { get; set; }
    }
}
