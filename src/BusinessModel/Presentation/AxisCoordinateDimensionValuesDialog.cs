using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    // SKELETON
    public class AxisCoordinateDimensionValuesDialog : Form
    {
        public ObservableCollection<Domain> AvailableDomains { get; set; }
        public List<AxisCoordinateValue> SelectedValues { get; set; }
        public AxisCoordinateValue SelectedValue { get; set; }
        public void SelectValue(string value) { }
    }
}
