/*
 * Describes one axis of a table definition as a serializable model: its type (column, row or Z)
 * and the list of axis coordinates it holds. Listeners see a single "AxisCoordinates" property
 * change both when the list is replaced and when its contents change, because the axis subscribes
 * one handler to the current list's CollectionChanged. Each instance takes a fresh id from a
 * static counter, in the constructor and again after deserialization, since the id is not a data
 * member.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class AxisDefinitionList : ObjectWithParentList<AxisDefinition, TableDefinition>
    {
    }
    [DataContract]
    public class AxisDefinition : ObjectWithParent<TableDefinition>, IAxisCoordinateParent, ICloneable
    {
        string _id = null;
        AxisCoordinateList _axisCoordinateList = null;
        AxisType _axisType;

        /// <summary>
        /// Created in initialize; it must exist before a list is subscribed, or the subscription
        /// attaches nothing.
        /// </summary>
        NotifyCollectionChangedEventHandler _collectionChangedHandler = null;
        /// <summary>
        /// Shared by all instances; GetId reads it and then increments it, so ids run a0, a1, a2 in
        /// call order.
        /// </summary>
        private static int runningId = 0;
        public string Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        [DisplayName("Data Points")]
        [Description("Tree of Data Points contained in this Axis.")]
        [DataMember()]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public AxisCoordinateList AxisCoordinates
        {
            get { return _axisCoordinateList; }
            set
            {
                if (_axisCoordinateList != value)
                {
                    if (_axisCoordinateList != null)
                        _axisCoordinateList.CollectionChanged -= _collectionChangedHandler;
                    _axisCoordinateList = value;
                    if (_axisCoordinateList != null)
                    {
                        // The list's parent becomes this axis, through IAxisCoordinateParent.
                        _axisCoordinateList.Parent = this;
                        _axisCoordinateList.CollectionChanged += _collectionChangedHandler;
                    }
                    this.OnPropertyChanged("AxisCoordinates");
                }
            }
        }
        [DisplayName("Axis Type")]
        [Description("Current Axis Type. It can take one of the following values: Column, Row or Z axis.")]
        [DataMember()]
        public AxisType AxisType
        {
            get { return _axisType; }
            set
            {
                if (value != _axisType)
                {
                    _axisType = value;
                    this.OnPropertyChanged("AxisType");
                }
            }
        }

        public AxisDefinition()
        {
            // initialize must run first so that the handler exists when the setter below
            // subscribes it to the new list.
            this.initialize();
            this.AxisCoordinates = new AxisCoordinateList();
        }

        [OnDeserialized()]
        void init(StreamingContext context)
        {
            // The serializer skips the constructor, so the id and handler are created here; the id
            // is a new one, not a restored one.
            initialize();
            if (_axisCoordinateList != null)
            {
                // Removing before adding keeps the handler attached only once.
                _axisCoordinateList.CollectionChanged -= _collectionChangedHandler;
                _axisCoordinateList.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            this.Id = GetId();
            _collectionChangedHandler = delegate { this.OnPropertyChanged("AxisCoordinates"); };
        }

        static public string GetId()
        {
            return "a" + runningId++;
        }

        public object Clone()
        {
            // The clone gets its own new id, and coordinates are cloned one by one; each Add
            // raises the clone's AxisCoordinates change.
            AxisDefinition result = new AxisDefinition { AxisType = this.AxisType, ExtensionData = this.ExtensionData };
            foreach (AxisCoordinate coordinate in this.AxisCoordinates)
            {
                result.AxisCoordinates.Add(coordinate.Clone());
            }
            return result;
        }
    }
}
