using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public partial class DomainDialog : Form
    {
        #region Members

        /// <summary>
        /// Event handler for updating selected value list box when collection changes.
        /// </summary>
        private NotifyCollectionChangedEventHandler selectedValuesChangedHandler;

        private DomainDefinitionValue _selectedValue;

        private DomainDefinitionList _domainDefinitionList;

        private DimensionDefinitionList _dimensionDefinitionList;

        private ObservableCollection<DomainDefinitionValue> _selectedValues;
        
        /// <summary>
        /// Set while AfterCheck is running or the tree is rebuilt, so check changes made from
        /// code do not run the selection logic again.
        /// </summary>
        private bool _inCheckProcess;
        
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DomainDialog class.
        /// </summary>
        public DomainDialog()
        {
            this.InitializeComponent();
            // The handler is created before SelectedValues is assigned, because that setter
            // attaches it to the new collection.
            this.selectedValuesChangedHandler = new NotifyCollectionChangedEventHandler(this.selectedValues_CollectionChanged);
            SelectedValues = new List<DomainDefinitionValue>();

            // Starts with empty domain and dimension lists; callers may replace them through the
            // setters before showing the dialog.
            SelectedDomain = new DomainDefinitionList();
            SelectedDimension = new DimensionDefinitionList();
        }
        #endregion
    }
}
