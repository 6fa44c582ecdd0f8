/*
 * Abstract base for the tree's nodes: it pairs a WinForms tree node with a Data object and a
 * Refresh method, and gives subclasses one shared handler that rebuilds the node whenever its data
 * reports any property change.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace ExcelXBRLGen.ViewModel
{
    public abstract class TreeNode : System.Windows.Forms.TreeNode, INotifyPropertyChanged
    {
        /// <summary>
        /// One delegate per node, so subclasses can unsubscribe exactly the instance they
        /// subscribed.
        /// </summary>
        protected PropertyChangedEventHandler _dataChangedHandler;

        public string RangeString{ get; set; }

        public TreeNode()
        {
            _dataChangedHandler = new PropertyChangedEventHandler(dataPropertyChanged);
        }

        public abstract object Data { get; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void dataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked, so every change triggers a full Refresh.
            Refresh();
        }

        public abstract void Refresh();

        /// <summary>
        /// Expands this node and each ancestor up to the root, so the node becomes visible in the
        /// tree.
        /// </summary>
        protected void ExpandUp()
        {
            System.Windows.Forms.TreeNode current = this;
            while (current != null)
            {
                current.Expand();
                current = current.Parent;
            }
        }
    }
}
