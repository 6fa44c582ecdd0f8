using System.Collections.Generic;
using System.ComponentModel;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    public class AxisCoordinateValueNode : TreeNode
    {
        private const string DIMENSION_ITEM_IMAGE_KEY = "dimension";
        private PropertyChangedEventHandler _dimensionChangedHandler;

        /// <summary>
        /// Shared across all nodes and keyed by model object, so entries stay until overwritten.
        /// </summary>
        internal static Dictionary<AxisCoordinateValue, AxisCoordinateValueNode> NodesDictionary = new Dictionary<AxisCoordinateValue, AxisCoordinateValueNode>();

        public AxisCoordinateValueNode()
        {
            ImageKey = SelectedImageKey = DIMENSION_ITEM_IMAGE_KEY;
            _dimensionChangedHandler = dataPointPropertyChanged;
        }

        private AxisCoordinateValue _dimensionItem;
        public AxisCoordinateValue AxisCoordinateValue
        {
            get { return _dimensionItem; }
            set
            {
                // Assigning null is not supported: the new value is subscribed and used for the
                // text without a null check.
                if (!ReferenceEquals(value, _dimensionItem))
                {
                    if (_dimensionItem != null) _dimensionItem.PropertyChanged -= _dimensionChangedHandler;
                    _dimensionItem = value;
                    _dimensionItem.PropertyChanged += _dimensionChangedHandler;
                    updateNodesDictionary();
                    updateNodeText();

                    OnPropertyChanged(nameof(AxisCoordinateValue));
                }
            }
        }

        private void updateNodeText()
        {
            // Prefers the domain item's label over the dimension's own label.
            string _dimension = _dimensionItem.Dimension.DomainItem == null ? _dimensionItem.Dimension.Label : _dimensionItem.Dimension.DomainItem.Label;
            // No DimensionItem means this coordinate clears the dimension, for example "Clear
            // dimension 'Region'" versus "Region / North".
            Text = _dimensionItem.DimensionItem == null ? 
                $"Clear dimension '{_dimension}'" :
                $"{_dimension} / {_dimensionItem.DimensionItem.Label}";
        }

        public override object Data { get => AxisCoordinateValue; }

        public override void Refresh()
        {
            updateNodeText();
            ExpandUp();
        }

        private void dataPointPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void updateNodesDictionary()
        {
            // Re-pointing an existing key lets the newest node win for a model object shown more
            // than once.
            if (NodesDictionary.ContainsKey(_dimensionItem)) NodesDictionary[_dimensionItem] = this;
            else NodesDictionary.Add(_dimensionItem, this);
        } 
    }
}
