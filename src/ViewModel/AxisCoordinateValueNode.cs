/*
 * Tree node that shows one AxisCoordinateValue, registering itself in a static lookup from value
 * to node and retitling itself whenever the value raises PropertyChanged. Its text combines the
 * dimension's domain label, when present, with the label of the chosen dimension item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.ViewModel
{
    public class AxisCoordinateValueNode : TreeNode
    {
        private const string DIMENSION_ITEM_IMAGE_KEY = "dimension";
        private PropertyChangedEventHandler _valueChangedHandler;

        /// <summary>
        /// Shared by all nodes; the shown code only adds or replaces entries, so the latest node
        /// assigned a value wins.
        /// </summary>
        internal static Dictionary<AxisCoordinateValue, AxisCoordinateValueNode> NodesDictionary = new Dictionary<AxisCoordinateValue, AxisCoordinateValueNode>();

        public AxisCoordinateValueNode()
        {
            ImageKey = SelectedImageKey = DIMENSION_ITEM_IMAGE_KEY;
            _valueChangedHandler = valuePropertyChanged;
        }

        private AxisCoordinateValue _axisCoordinateValue;
        public AxisCoordinateValue AxisCoordinateValue
        {
            get { return _axisCoordinateValue; }
            set
            {
                // The handler is moved from the old value to the new one so that only the
                // displayed value triggers Refresh.
                if (!ReferenceEquals(value, _axisCoordinateValue))
                {
                    if (_axisCoordinateValue != null) _axisCoordinateValue.PropertyChanged -= _valueChangedHandler;
                    _axisCoordinateValue = value;
                    _axisCoordinateValue.PropertyChanged += _valueChangedHandler;
                    updateNodesDictionary();
                    updateNodeText();

                    OnPropertyChanged(nameof(AxisCoordinateValue));
                }
            }
        }

        private void updateNodeText()
        {
            // For a Dimension labelled Region with no DomainItem and item North, the text is
            // "Region / North"; with no item it reads Clear dimension 'Region'.
            string dimensionLabel = _axisCoordinateValue.Dimension.DomainItem == null ? _axisCoordinateValue.Dimension.Label : _axisCoordinateValue.Dimension.DomainItem.Label;
            Text = _axisCoordinateValue.DimensionItem == null ? 
                $"Clear dimension '{dimensionLabel}'" :
                $"{dimensionLabel} / {_axisCoordinateValue.DimensionItem.Label}";
        }

        public override object Data { get => AxisCoordinateValue; }

        public override void Refresh()
        {
            updateNodeText();
            ExpandUp();
        }

        private void valuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void updateNodesDictionary()
        {
            if (NodesDictionary.ContainsKey(_axisCoordinateValue)) NodesDictionary[_axisCoordinateValue] = this;
            else NodesDictionary.Add(_axisCoordinateValue, this);
        } 
    }
}
