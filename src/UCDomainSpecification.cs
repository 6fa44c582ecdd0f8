using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Task pane that edits the domain specification and the dimension settings of the common
    /// configuration of the current data model.
    /// </summary>
    public partial class UCDomainSpecification : UserControl
    {
        public UCDomainSpecification()
        {
            InitializeComponent();
            Refresh();
        }

        /// <summary>
        /// Load replaces DataModelManager.Instance, so the grids are bound to the new model's
        /// objects again.
        /// </summary>
        public override void Refresh()
        {
            pgDomainSpecification.SelectedObject = DataModelManager.Instance.DomainSpecification;
            pgCommonConfig.SelectedObject = DataModelManager.Instance.CommonConfig;
            base.Refresh();
        }
    }
}
