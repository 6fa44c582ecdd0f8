using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    /// <summary>
    /// Lists the available domains; Add and Remove change the live collection and the property
    /// grid edits the selected domain.
    /// </summary>
    public partial class frmEditDomains : Form
    {
        private ObservableCollection<Domain> _domains;

        public frmEditDomains()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The live collection of the data model, so every change reaches the ribbon's dropdown
        /// through DataModelManager.DomainsChanged.
        /// </summary>
        public ObservableCollection<Domain> Domains
        {
            get { return _domains; }
            set
            {
                _domains = value;
                refreshDomains(null);
            }
        }

        private void refreshDomains(Domain selected)
        {
            lstDomains.Items.Clear();
            foreach (Domain d in _domains)
            {
                lstDomains.Items.Add(d);
            }
            lstDomains.SelectedItem = selected;
            pgDomain.SelectedObject = selected;
        }

        private void lstDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            pgDomain.SelectedObject = lstDomains.SelectedItem;
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            Domain domain = new Domain();
            _domains.Add(domain);
            refreshDomains(domain);
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            Domain domain = lstDomains.SelectedItem as Domain;
            if (domain != null)
            {
                _domains.Remove(domain);
                refreshDomains(null);
            }
        }

        /// <summary>
        /// The dropdown only reloads when the collection changes, so the edited domain is put back
        /// in its place to show a new name there too.
        /// </summary>
        private void pgDomain_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Domain domain = (Domain)pgDomain.SelectedObject;
            _domains[_domains.IndexOf(domain)] = domain;
            refreshDomains(domain);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
