/*
 * Defines an axis coordinate that forms a tree. Each coordinate holds child coordinates in an
 * AxisCoordinateList and a collection of AxisCoordinateValue entries, along with text, an abstract
 * flag, a cell code and location data. Every property setter of the coordinate raises
 * PropertyChanged only when the new value differs from the old one. Changes inside either
 * collection are reported as a PropertyChanged for the owning property, through two stored
 * handlers. Those handlers are created in initialize, which both the constructor and the
 * post-deserialization hook call, so the wiring is rebuilt for objects read back by the
 * data-contract serializer. A domain definition value pairs a Dimension with a DimensionItem, and
 * its comparer treats two values as equal when their item labels match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// The coordinate is its own child-list parent (IAxisCoordinateParent), so a nested list points
    /// back at the coordinate that owns it.
    /// </summary>
    [DataContract]
    public class AxisCoordinate : ObjectWithParent<IAxisCoordinateParent>, IAxisCoordinateParent, ICloneable
    {
        /// <summary>
        /// Not a data member, so it is never serialized; each instance, including deserialized and
        /// cloned ones, gets a fresh value from GetId.
        /// </summary>
        private string _id = null;
        private string _text;
        private bool _isAbstract = false;
        private string _excelLocation;
        private TimeReference _timeReference;
        private string _coordinateReference;

        // Point items:
        private AxisCoordinateList _axisCoordinateList;
        private ObservableCollection<AxisCoordinateValue> _axisCoordinateValues;
        
        /// <summary>
        /// The delegate is stored so the same instance can be removed from the old collection when
        /// a setter replaces it; a newly created delegate would not match on unsubscribe.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private NotifyCollectionChangedEventHandler _dimensionCollectionChangedHandler;

        /// <summary>
        /// Shared by all instances in the process; ids are unique only within one run and start
        /// again at ac0 on each start.
        /// </summary>
        private static int runningId = 0;
        public static string GetId()
        {
            // Post-increment formats the current count before advancing it: the first call yields
            // "ac0" and the next "ac1".
            return string.Format("ac{0}", runningId++);
        }

        public AxisCoordinate()
        {
            // initialize must run before the collection setters below, because they subscribe the
            // handlers it creates; in the reverse order null would be attached and collection
            // edits would raise nothing.
            initialize();

            this.AxisCoordinates = new AxisCoordinateList();
            this.AxisCoordinateValues = new ObservableCollection<AxisCoordinateValue>();
        }

  

        /// <summary>
        /// The data-contract serializer does not run the constructor, so the handler fields are
        /// null after reading; this hook rebuilds them and attaches them to the deserialized
        /// collections.
        /// </summary>
        [OnDeserialized()]
        private void init(StreamingContext context)
        {
            initialize();

            // Register to events of collections:
            if (_axisCoordinateList != null)
            {
                _axisCoordinateList.CollectionChanged -= _collectionChangedHandler;
                _axisCoordinateList.CollectionChanged += _collectionChangedHandler;
            }

            if (_axisCoordinateValues != null)
            {
                _axisCoordinateValues.CollectionChanged -= _dimensionCollectionChangedHandler;
                _axisCoordinateValues.CollectionChanged += _dimensionCollectionChangedHandler;
            }
        }

        private void initialize()
        {
            // Every construction and every deserialization draws a new id, so ids are not stable
            // across save and load.
            Id = GetId();

            // Handler for collections:
            _collectionChangedHandler =
                delegate(object obj, NotifyCollectionChangedEventArgs e)
                {
                    // Any add, remove, move or reset in the child list is reported as a change of
                    // the whole AxisCoordinates property, which AxisCoordinateNode listens to in
                    // order to redraw.
                    OnPropertyChanged("AxisCoordinates");
                };

            _dimensionCollectionChangedHandler =
                delegate(object obj, NotifyCollectionChangedEventArgs e)
                {
                    OnPropertyChanged("AxisCoordinateValues");
                };
        }


        public string Id 
        {
            get
            {
                return _id;
            }
            set
            {
                if (value != _id)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        [DataMember]
        [DisplayName("Text")]
        [Description("Axis coordinate description.")]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (value != _text)
                {
                    _text = value;

                    OnPropertyChanged("Text");
                }
            }
        }

        [DataMember(IsRequired = false)]
        [Description("Determines whether the current coordinate is abstract or not.")]
        [DisplayName("Abstract")]
        public bool IsAbstract
        {
            get
            {
                return _isAbstract;
            }
            set
            {
                if (value != _isAbstract)
                {
                    _isAbstract = value;
                    OnPropertyChanged("IsAbstract");
                }
            }
        }

        [Description("Tree of Axis coordinates contained in this Axis Coordinate.")]
        [DataMember]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
        [DisplayName("Children")]
        public AxisCoordinateList AxisCoordinates
        {
            get
            {
                return _axisCoordinateList;
            }
            set
            {
                // Assigning the same list again does nothing, so its handler is not attached
                // twice.
                if (_axisCoordinateList != value)
                {
                    if (_axisCoordinateList != null)
                    {
                        // Detaching from the old list stops its later edits from being reported on
                        // this coordinate.
                        _axisCoordinateList.CollectionChanged -= _collectionChangedHandler;
                    }

                    _axisCoordinateList = value;
                    if (_axisCoordinateList != null)
                    {
                        _axisCoordinateList.Parent = this;
                        _axisCoordinateList.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("AxisCoordinates");
                }
            }
        }


        [Description("Values for the current axis coordinate.")]
        [DataMember]
        [DisplayName("Dimension Values")]
        [Editor(typeof(DataPointDimensionValuesEditor), typeof(UITypeEditor))]
        public ObservableCollection<AxisCoordinateValue> AxisCoordinateValues
        {
            get
            {
                return _axisCoordinateValues;
            }
            set
            {
                if (_axisCoordinateValues != value)
                {
                    if (_axisCoordinateValues != null)
                    {
                        _axisCoordinateValues.CollectionChanged -= _dimensionCollectionChangedHandler;
                    }

                    _axisCoordinateValues = value;
                    if (_axisCoordinateValues != null)
                    {
                        _axisCoordinateValues.CollectionChanged += _dimensionCollectionChangedHandler;
                    }

                    OnPropertyChanged("AxisCoordinateValues");
                }
            }
        }

        private int? _cellCode = null;

        [Description("Cell code used in table rendering.")]
        [DataMember]
        [DisplayName("Cell code")]
        public int? CellCode
        {
            get
            {
                return _cellCode;
            }
            set
            {
                if (value != _cellCode)
                {
                    _cellCode = value;

                    OnPropertyChanged("CellCode");
                }
            }
        }


        [DataMember(IsRequired = false)]
        [Description("Excel cell location that shows the current axis coordinate.")]
        [DisplayName("Excel cell location")]
        public string ExcelLocation
        {
            get
            {
                return _excelLocation;
            }
            set
            {
                if (value != _excelLocation)
                {
                    _excelLocation = value;
                    OnPropertyChanged("ExcelLocation");
                }
            }
        }

        [DataMember(IsRequired = false)]
        [Editor(typeof(TimeReferenceEditor), typeof(UITypeEditor))]
        [Description("Time reference of this data point.")]
        [DisplayName("Time reference")]
        public TimeReference TimeReference
        {
            get
            {
                return _timeReference;
            }
            set
            {
                if (value != _timeReference)
                {
                    _timeReference = value;
                    OnPropertyChanged("TimeReference");
                }
            }
        }

        [DataMember(IsRequired = false)]
        [Description("The excel coordinate reference.")]
        [DisplayName("Coordinate reference")]
        public string CoordinateReference
        {
            get
            {
                return _coordinateReference;
            }
            set
            {
                if (value != _coordinateReference)
                {
                    _coordinateReference = value;
                    OnPropertyChanged("CoordinateReference");
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Copies the subtree: child coordinates and values are cloned item by item, while
        /// CellCode, ExtensionData, IsAbstract, Text and TimeReference are assigned directly. The
        /// clone comes from the public constructor, so it already has its own new Id and freshly
        /// wired empty collections before items are added.
        /// </summary>
        public object Clone()
        {
            AxisCoordinate tAxisCoordinateClone = new AxisCoordinate();

            tAxisCoordinateClone.CellCode = this.CellCode;
            tAxisCoordinateClone.ExtensionData = this.ExtensionData;
            tAxisCoordinateClone.IsAbstract = this.IsAbstract;
            tAxisCoordinateClone.Text = this.Text;
            tAxisCoordinateClone.TimeReference = this.TimeReference;

            // Each child clone is added through the clone's own list, so that list's
            // CollectionChanged fires and the clone raises an AxisCoordinates change for every
            // item as it fills.
            foreach (AxisCoordinate item in AxisCoordinates)
            {
                tAxisCoordinateClone.AxisCoordinates.Add(item.Clone());
            }

            foreach (AxisCoordinateValue item in AxisCoordinateValues)
            {
                tAxisCoordinateClone.AxisCoordinateValues.Add((AxisCoordinateValue)item.Clone());
            }

            return tAxisCoordinateClone;
        }
    }

    /// <summary>
    /// Links one Dimension to a DimensionItem under a DimensionDefinition parent; its properties
    /// are plain auto-properties and raise no change notification.
    /// </summary>
    [DataContract]
    public class DomainDefinitionValue : ObjectWithParent<DimensionDefinition>, ICloneable
    {
        [DataMember]
        public Dimension Dimension { get; set; }

        [DataMember]
        public DimensionItem DimensionItem { get; set; }

        /// <summary>
        /// Shallow copy: the clone takes the same Dimension, DimensionItem, ExtensionData and
        /// Parent values as this one, and nothing below them is copied.
        /// </summary>
        public object Clone()
        {
            return new DomainDefinitionValue
            {
                Dimension = this.Dimension,
                DimensionItem = this.DimensionItem,
                ExtensionData = this.ExtensionData,
                Parent = this.Parent
            };
        }
    }

    /// <summary>
    /// Compares values by DimensionItem.Label alone and ignores the Dimension, so items with the
    /// same label under different dimensions count as equal.
    /// </summary>
    public class DomainDefinitionValueComparer : IEqualityComparer<DomainDefinitionValue>
    {
        #region IEqualityComparer<DomainDefinitionValue> Members

        public bool Equals(DomainDefinitionValue x, DomainDefinitionValue y)
        {
            // The same instance, or both arguments null, counts as equal.
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }
            // Exactly one null argument is unequal; the case where both are null was handled
            // above.
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
            {
                return false;
            }
            // Example: two distinct values whose items are both labelled "Total" compare equal.
            return (x.DimensionItem.Label == y.DimensionItem.Label);
        }

        public int GetHashCode(DomainDefinitionValue ddv)
        {
            if (object.ReferenceEquals(ddv, null))
            {
                return 0;
            }
            // Like Equals, the hash takes only DimensionItem.Label, so values with equal labels
            // hash alike.
            return (ddv.DimensionItem == null || ddv.DimensionItem.Label == null ? 0 : ddv.DimensionItem.Label.GetHashCode());
        }

        #endregion
    }

}
