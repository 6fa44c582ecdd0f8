/*
 * Shows an AxisCoordinate as a tree node and keeps the node in step with the model. Assigning
 * DataPoint subscribes to the coordinate's PropertyChanged, and any change rebuilds the node's
 * label, icon and children through Refresh. Child nodes for values and nested coordinates are
 * looked up in static per-type dictionaries and reused when present, so one model object keeps one
 * node across refreshes. Refresh recurses into every child node, whether reused or new, so a
 * single change redraws the whole subtree below it.
 */
using ExcelXBRLGen.BusinessModel.Presentation;
using System;
using System.Collections.Generic;

namespace ExcelXBRLGen.ViewModel
{
    public class AxisCoordinateNode : TreeNode
    {
        private const string DATAPOINT_IMAGE_KEY = "datapoint";
        private const string DATAPOINT_DIM_IMAGE_KEY = "dataPointDimmed";
        private System.ComponentModel.PropertyChangedEventHandler _dataPointChangedHandler;
        private AxisCoordinate _dataPoint;
        

        /// <summary>
        /// Shared across all nodes: the latest node assigned a given coordinate replaces any
        /// earlier entry, and Refresh uses these entries to reuse nodes.
        /// </summary>
        internal static Dictionary<AxisCoordinate, AxisCoordinateNode> NodesDictionary = new Dictionary<AxisCoordinate, AxisCoordinateNode>();

        public AxisCoordinateNode()
        {
            this.ImageKey = DATAPOINT_IMAGE_KEY;
            this.SelectedImageKey = DATAPOINT_IMAGE_KEY;
            _dataPointChangedHandler = dataPointPropertyChanged;
        }

        public AxisCoordinate DataPoint
        {
            get
            {
                return _dataPoint;
            }

            set
            {
                if (value != _dataPoint)
                {
                    if (_dataPoint != null)
                    {
                        _dataPoint.PropertyChanged -= _dataPointChangedHandler;
                    }

                    _dataPoint = value;

                    // Subscribed after the old coordinate's handler is removed, so a node listens
                    // only to its current coordinate.
                    _dataPoint.PropertyChanged += _dataPointChangedHandler;

                    updateNodesDictionary();

                    // The label is "Text (CellCode)": Text "Assets" with CellCode 10 gives "Assets
                    // (10)", and a null CellCode gives "Assets ()".
                    this.Text = String.Format("{0} ({1})", _dataPoint.Text, _dataPoint.CellCode);


                    OnPropertyChanged("DataPoint");
                }
            }
        }

        public override object Data
        {
            get
            {
                return this.DataPoint;
            }
        }

        public override void Refresh()
        {
            // Abstract coordinates switch to the dimmed image key, and clearing IsAbstract
            // switches them back.
            if (_dataPoint.IsAbstract)
            {
                this.ImageKey = DATAPOINT_DIM_IMAGE_KEY;
                this.SelectedImageKey = DATAPOINT_DIM_IMAGE_KEY;
            }
            else
            {
                this.ImageKey = DATAPOINT_IMAGE_KEY;
                this.SelectedImageKey = DATAPOINT_IMAGE_KEY;
            }

            
            this.Text = String.Format("{0} ({1})", _dataPoint.Text, _dataPoint.CellCode);

            // Refresh children nodes
            this.Nodes.Clear();

            // After the clear, children are re-added in a fixed order: value nodes first, then
            // nested coordinate nodes, each refreshed before it is added.
            AxisCoordinateValueNode axisCoordinateValueNode;
            if (DataPoint.AxisCoordinateValues != null && DataPoint.AxisCoordinateValues.Count > 0)
            {
                foreach (AxisCoordinateValue tAxisCoordinateValue in DataPoint.AxisCoordinateValues)
                {
                    axisCoordinateValueNode = null;

                    // Reusing the registered node avoids creating a second node for the same value
                    // on every refresh.
                    if (AxisCoordinateValueNode.NodesDictionary.ContainsKey(tAxisCoordinateValue))
                    {
                        axisCoordinateValueNode = AxisCoordinateValueNode.NodesDictionary[tAxisCoordinateValue];
                    }
                    else
                    {
                        axisCoordinateValueNode = new AxisCoordinateValueNode { AxisCoordinateValue = tAxisCoordinateValue };
                    }

                    axisCoordinateValueNode.Refresh();
                    this.Nodes.Add(axisCoordinateValueNode);
                }
            }

            AxisCoordinateNode tDataPointNode;

            // Unlike the values above, AxisCoordinates is not null-checked here, so it must be
            // non-null when Refresh runs.
            foreach (AxisCoordinate tDataPoint in DataPoint.AxisCoordinates)
            {
                tDataPointNode = null;

                if (NodesDictionary.ContainsKey(tDataPoint))
                {
                    tDataPointNode = NodesDictionary[tDataPoint];
                }
                else
                {
                    tDataPointNode = new AxisCoordinateNode { DataPoint = tDataPoint };
                }

                tDataPointNode.Refresh();
                this.Nodes.Add(tDataPointNode);
            }
        }

        private void dataPointPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Refresh();
        }
        

        private void updateNodesDictionary()
        {
            if (NodesDictionary.ContainsKey(_dataPoint))
            {
                NodesDictionary[_dataPoint] = this;
            }
            else
            {
                NodesDictionary.Add(_dataPoint, this);
            }
        }
    }
}
