/*
 * Tree node that shows one AxisDefinition: its text and icon follow the axis type, and its
 * children are one node per axis coordinate. Setting Axis hooks the node to the axis's
 * PropertyChanged through _dataChangedHandler and records the node in the static NodesDictionary,
 * keyed by axis, so other code can find the node for an axis. Refresh rebuilds the children,
 * reusing any node that AxisCoordinateNode.NodesDictionary already holds for a coordinate.
 */
using System.Collections.Generic;
using ExcelXBRLGen.BusinessModel.Presentation;
using System.Windows.Forms;

namespace ExcelXBRLGen.ViewModel
{
    public class AxisTreeNode : TreeNode
    {
        /// <summary>
        /// Holds one node per axis; a later node set to the same axis replaces the earlier entry.
        /// </summary>
        internal static Dictionary<AxisDefinition, AxisTreeNode> NodesDictionary = new Dictionary<AxisDefinition, AxisTreeNode>();
        private const string ROW_IMAGE_KEY = "row";
        private const string COL_IMAGE_KEY = "column";
        private const string AXIS_IMAGE_KEY = "axis";
        private AxisDefinition _axis;

        public AxisDefinition Axis
        {
            get { return _axis; }
            set
            {
                if (value != _axis)
                {

                    // Text is only computed here when no axis was set before; Refresh recomputes
                    // it for the current axis.
                    if (_axis != null)
                    {
                        _axis.PropertyChanged -= _dataChangedHandler;
                    }
                    else
                    {
                        updateText(value);
                    }
                    _axis = value;
                    _axis.PropertyChanged += _dataChangedHandler;

                    updateNodesDictionary();
                    updateIcon();
                }
            }
        }

        public override object Data
        {
            get { return Axis; }
        }

        public override void Refresh()
        {
            updateText(_axis);
            updateIcon();
            // Children are cleared and re-added in the order of the axis's coordinate list, so the
            // tree matches that list after each refresh.
            Nodes.Clear();
            foreach (AxisCoordinate dp in Axis.AxisCoordinates)
            {
                var node = default(AxisCoordinateNode);
                // A coordinate that already has a registered node keeps that node object rather
                // than getting a new one.
                if (AxisCoordinateNode.NodesDictionary.ContainsKey(dp))
                {
                    node = AxisCoordinateNode.NodesDictionary[dp];
                }
                else
                {
                    node = new AxisCoordinateNode { DataPoint = dp };
                }
                node.Refresh();
                Nodes.Add(node);
            }
        }

        private void axisPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void updateText(AxisDefinition value)
        {
            // Text stays "Axis" when the value is null or its type matches no case below.
            Text = "Axis";
            if (value != null)
            {
                switch (value.AxisType)
                {
                    case AxisType.Column:
                        Text = "Column";
                        break;
                    case AxisType.Row:
                        Text = "Row";
                        break;
                    case AxisType.Z:
                        Text = "Z Axis";
                        break;
                    default:
                        break;
                }
            }
        }

        private void updateIcon()
        {
            // For an unmatched type, the image keys are left as they were.
            if (_axis != null)
            {
                switch (_axis.AxisType)
                {
                    case AxisType.Column:
                        ImageKey = COL_IMAGE_KEY;
                        SelectedImageKey = COL_IMAGE_KEY;
                        break;
                    case AxisType.Row:
                        ImageKey = ROW_IMAGE_KEY;
                        SelectedImageKey = ROW_IMAGE_KEY;
                        break;
                    case AxisType.Z:
                        ImageKey = AXIS_IMAGE_KEY;
                        SelectedImageKey = AXIS_IMAGE_KEY;
                        break;
                    default:
                        break;
                }
            }
        }
        private void updateNodesDictionary()
        {
            if (NodesDictionary.ContainsKey(_axis))
            {
                NodesDictionary[_axis] = this;
            }
            else
            {
                NodesDictionary.Add(_axis, this);
            }
        }
    }
}
