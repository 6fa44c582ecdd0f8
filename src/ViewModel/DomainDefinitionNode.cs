using ExcelXBRLGen.BusinessModel.Presentation;
using System;
using System.Collections.Generic;
using ExcelXBRLGen.Properties;

namespace ExcelXBRLGen.ViewModel
{
    /// <summary>
    /// Tree node for a DomainDefinition; it re-renders itself and its children whenever the bound
    /// item raises PropertyChanged.
    /// </summary>
    public class DomainDefinitionNode : TreeNode
    {
        private const string DATAPOINT_IMAGE_KEY = "base.png";
        private const string DATAPOINT_DIM_IMAGE_KEY = "base.png";
        private System.ComponentModel.PropertyChangedEventHandler _dataPointChangedHandler;
        private DomainDefinition _dataPoint;
        private DimensionDefinition _dataPointValue;

        /// <summary>
        /// Static maps from model item to its node, shared by every tree in the process; a node is
        /// reused from here instead of created again during Refresh.
        /// </summary>
        internal static Dictionary<DomainDefinition, DomainDefinitionNode> NodesDictionary = new Dictionary<DomainDefinition, DomainDefinitionNode>();
        internal static Dictionary<DimensionDefinition, DomainDefinitionNode> NodesDictionaryDim = new Dictionary<DimensionDefinition, DomainDefinitionNode>();
        internal static Dictionary<DomainDefinitionValue, DomainDefinitionNode> NodesDictionaryValue = new Dictionary<DomainDefinitionValue, DomainDefinitionNode>();
        
        public DomainDefinitionNode()
        {
            this.ImageKey = DATAPOINT_IMAGE_KEY;
            this.SelectedImageKey = DATAPOINT_IMAGE_KEY;
            // The handler is stored once so the same delegate instance can be unsubscribed when
            // the bound item is replaced.
            _dataPointChangedHandler = dataPointPropertyChanged;
        }

        public DomainDefinition DataPoint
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
                        // Detach from the old item first, or it would keep this node alive and
                        // keep refreshing it.
                        _dataPoint.PropertyChanged -= _dataPointChangedHandler;
                    }

                    _dataPoint = value;

                    // Assigning null throws here, because the new value is dereferenced without a
                    // check.
                    _dataPoint.PropertyChanged += _dataPointChangedHandler;

                    // Registration runs after the field is set, so the map is keyed by the new
                    // item; the old item's entry is left in place.
                    updateNodesDictionary();

                    this.Text = String.Format("{0}", _dataPoint.Text);


                    OnPropertyChanged("DataPoint");
                }
            }
        }

        public DimensionDefinition DataPointValue
        {
            get
            {
                return _dataPointValue;
            }

            set
            {
                if (value != _dataPointValue)
                {
                    if (_dataPointValue != null)
                    {
                        _dataPointValue.PropertyChanged -= _dataPointChangedHandler;
                    }

                    _dataPointValue = value;

                    _dataPointValue.PropertyChanged += _dataPointChangedHandler;

                    updateNodesDictionary();

                    // The label comes from DataPoint, not from DataPointValue, so this throws if
                    // DataPoint has not been set yet.
                    this.Text = String.Format("{0}", _dataPoint.Text);

                    OnPropertyChanged("DataPointValue");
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

        private void dataPointPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Refresh();
        }
        

        /// <summary>
        /// The last node bound to an item wins: an existing entry is overwritten rather than
        /// rejected as a duplicate.
        /// </summary>
        private void updateNodesDictionary()
        {

            if (DataPoint != null)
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

            if (DataPointValue != null)
            {
                if (NodesDictionaryDim.ContainsKey(_dataPointValue))
                {
                    NodesDictionaryDim[_dataPointValue] = this;
                }
                else
                {
                    NodesDictionaryDim.Add(_dataPointValue, this);
                }
            }


        }

        /// <summary>
        /// Requires DataPoint to be set and its DomainsDefinition to be non-null; only
        /// DimensionsDefinition is checked for null.
        /// </summary>
        public override void Refresh()
        {
            this.ImageKey = DATAPOINT_IMAGE_KEY;
            this.SelectedImageKey = DATAPOINT_IMAGE_KEY;

            this.Text = String.Format("{0}", _dataPoint.Text);

            // Refresh children nodes
            this.Nodes.Clear();

            DimensionDefinitionNode dimensionDefinitionNode;
            if (DataPoint.DimensionsDefinition != null && DataPoint.DimensionsDefinition.Count > 0)
            {
                foreach (DimensionDefinition tDimensionDefinition in DataPoint.DimensionsDefinition)
                {
                    dimensionDefinitionNode = null;

                    if (DimensionDefinitionNode.NodesDictionary.ContainsKey(tDimensionDefinition))
                    {
                        dimensionDefinitionNode = DimensionDefinitionNode.NodesDictionary[tDimensionDefinition];
                    }
                    else
                    {
                        dimensionDefinitionNode = new DimensionDefinitionNode { DimensionDefinition = tDimensionDefinition };
                    }

                    // Each child is refreshed recursively, so one change re-renders the whole
                    // subtree below this node.
                    dimensionDefinitionNode.Refresh();
                    this.Nodes.Add(dimensionDefinitionNode);
                }
            }

            DomainDefinitionNode tDataPointNode;

            foreach (DomainDefinition tDataPoint in DataPoint.DomainsDefinition)
            {
                tDataPointNode = null;

                if (NodesDictionary.ContainsKey(tDataPoint))
                {
                    tDataPointNode = NodesDictionary[tDataPoint];
                }
                else
                {
                    tDataPointNode = new DomainDefinitionNode { DataPoint = tDataPoint };
                }

                tDataPointNode.Refresh();
                this.Nodes.Add(tDataPointNode);
            }
        }
    }
}
