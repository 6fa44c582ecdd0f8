/*
 * Models one node in a serializable tree of domain definitions, holding a text, a time reference,
 * a coordinate reference, child domains, dimension definitions and DomainDefinitionValue items.
 * Each list is taken over through its setter. The setter detaches the handler from the old list,
 * sets the new list's Parent to this node where the list has one, and attaches a handler so edits
 * inside the list surface as a property change on this node. The handlers are built in initialize,
 * which has to run before any list is assigned and runs again after deserialization. Clone copies
 * the node and calls Clone on each child domain and dimension.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.ComponentModel;
using ExcelXBRLGen.BusinessModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Microsoft.Office.Interop.Excel;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class DomainDefinition : ObjectWithParent<IDomainDefinitionParent>, IDomainDefinitionParent, ICloneable
    {
        string _id = null;
        string _text = null;
        TimeReference _timeReference = null;
        string _coordinateReference = null;

        DomainDefinitionList _domainDefinitionList = null;
        ObservableCollection<DomainDefinitionValue> _domainDefinitionValues = null;
        DimensionDefinitionList _dimensionDefinitionList = null;

        /// <summary>
        /// These handlers capture this, so each instance has its own. They stay null until
        /// initialize runs, and attaching a null handler adds nothing.
        /// </summary>
        NotifyCollectionChangedEventHandler _collectionChangedHandler;
        NotifyCollectionChangedEventHandler _dimensionCollectionChangedHandler;
        /// <summary>
        /// This counter is shared by all instances and never reset, so ids run ac0, ac1, ac2 in the
        /// order of creation and deserialization within a process.
        /// </summary>
        static int runningId = 0;

        public DomainDefinition()
        {
            // initialize must come before the three setters below, since they attach the handler
            // fields, and with those still null the lists would report no changes.
            initialize();

            DomainsDefinition = new DomainDefinitionList();
            DimensionsDefinition = new DimensionDefinitionList();
            DomainDefinitionValues = new ObservableCollection<DomainDefinitionValue>();
        }

        void initialize()
        {
            // Id is not a data member, so it is never read back, and every call here, including
            // the one after deserialization, takes a fresh id from the counter.
            Id = GetId();

            _collectionChangedHandler = (obj, e) => OnPropertyChanged(nameof(DomainsDefinition));
            _dimensionCollectionChangedHandler = (obj, e) => OnPropertyChanged(nameof(DimensionsDefinition));
        }

        /// <summary>
        /// The serializer skips the constructor, so the handlers are still null while it assigns
        /// the list properties. This callback builds the handlers and attaches them to whichever
        /// lists were read.
        /// </summary>
        [OnDeserialized]
        void init(StreamingContext context)
        {
            initialize();

            if (_domainDefinitionList != null)
            {
                // Detaching first leaves the handler attached once even if it was already
                // attached. Two delegates made from the same lambda on the same instance compare
                // equal.
                _domainDefinitionList.CollectionChanged -= _collectionChangedHandler;
                _domainDefinitionList.CollectionChanged += _collectionChangedHandler;
            }

            if (_domainDefinitionValues != null)
            {
                _domainDefinitionValues.CollectionChanged -= _dimensionCollectionChangedHandler;
                _domainDefinitionValues.CollectionChanged += _dimensionCollectionChangedHandler;
            }

            if (_dimensionDefinitionList != null)
            {
                _dimensionDefinitionList.CollectionChanged -= _dimensionCollectionChangedHandler;
                _dimensionDefinitionList.CollectionChanged += _dimensionCollectionChangedHandler;
            }
        }

        [Browsable(false)]
        public string Id
        {
            get
            {
                return _id;
            }
            // Unlike the other setters, setting Id raises no change notification.
            set
            {
                if (value != _id)
                {
                    _id = value;
                }
            }
        }

        [DisplayName("Text")]
        [DataMember()]
        [Description("Domain definition description.")]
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
                    OnPropertyChanged(nameof(Text));
                }
            }
        }

        [DisplayName("Coordinate reference")]
        [DataMember(IsRequired = false)]
        [Description("The excel coordinate reference.")]
        [Browsable(false)]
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
                    OnPropertyChanged(nameof(CoordinateReference));
                }

            }
        }

        [DisplayName("Children")]
        [DataMember()]
        [Description("Tree of domain contained in this members.")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        public DomainDefinitionList DomainsDefinition
        {
            get
            {
                return _domainDefinitionList;
            }
            set
            {
                // Assigning the list that is already held does nothing, so its Parent and
                // subscription stay as they are.
                if (_domainDefinitionList != value)
                {
                    if (_domainDefinitionList != null)
                    {
                        // Detaching here stops a replaced list from raising DomainsDefinition
                        // notifications on this node.
                        _domainDefinitionList.CollectionChanged -= _collectionChangedHandler;
                    }
                    _domainDefinitionList = value;
                    if (_domainDefinitionList != null)
                    {
                        // The new list gets this node as its Parent. A null assignment skips both
                        // steps but still raises the notification.
                        _domainDefinitionList.Parent = this;
                        _domainDefinitionList.CollectionChanged += _collectionChangedHandler;
                    }
                    OnPropertyChanged(nameof(DomainsDefinition));
                }
            }
        }

        [DataMember()]
        [Browsable(false)]
        public DimensionDefinitionList DimensionsDefinition
        {
            get
            {
                return _dimensionDefinitionList;
            }
            set
            {
                if (_dimensionDefinitionList != value)
                {
                    if (_dimensionDefinitionList != null)
                    {
                        _dimensionDefinitionList.CollectionChanged -= _dimensionCollectionChangedHandler;
                    }
                    _dimensionDefinitionList = value;
                    if (_dimensionDefinitionList != null)
                    {
                        _dimensionDefinitionList.Parent = this;
                        _dimensionDefinitionList.CollectionChanged += _dimensionCollectionChangedHandler;
                    }
                    OnPropertyChanged(nameof(DimensionsDefinition));
                }
            }
        }

        [DataMember()]
        [DisplayName("Dimension Values")]
        [Description("Values for the current domain coordinate.")]
        [Browsable(false)]
        [Editor(typeof(DataPointValueEditor), typeof(UITypeEditor))]
        public ObservableCollection<DomainDefinitionValue> DomainDefinitionValues
        {
            get
            {
                return _domainDefinitionValues;
            }
            set
            {
                if (_domainDefinitionValues != value)
                {
                    if (_domainDefinitionValues != null)
                    {
                        _domainDefinitionValues.CollectionChanged -= _dimensionCollectionChangedHandler;
                    }
                    // Unlike the two list properties, no Parent is set on this collection.
                    _domainDefinitionValues = value;
                    if (_domainDefinitionValues != null)
                    {
                        _domainDefinitionValues.CollectionChanged += _dimensionCollectionChangedHandler;
                    }
                    OnPropertyChanged(nameof(DomainDefinitionValues));
                }
            }
        }

        [DisplayName("Time reference")]
        [DataMember(IsRequired = false)]
        [Description("Time reference of this data point.")]
        [Editor(typeof(TimeReferenceEditor), typeof(UITypeEditor))]
        [Browsable(false)]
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
                    OnPropertyChanged(nameof(TimeReference));
                }
            }
        }

        string GetId()
        {
            // Post-increment: with runningId at 3 this returns ac3 and leaves 4 for the next call.
            return $"ac{runningId++}";
        }

        public override string ToString()
        {
            // Returns null when Text was never set.
            return Text;
        }

        public object Clone()
        {
            // The initializer runs after the constructor, so the clone first takes a new id and
            // then has it overwritten with the source's Id, leaving both nodes with the same Id.
            // ExtensionData and TimeReference are assigned as they are rather than cloned.
            DomainDefinition clone = new DomainDefinition
            {
                ExtensionData = this.ExtensionData,
                Text = this.Text,
                TimeReference = this.TimeReference,
                Id = this.Id     
            };

            // Each child domain is cloned through this same method, so the whole subtree is
            // copied. Adding it to the clone's fresh list triggers the clone's own handler.
            foreach (DomainDefinition di in this.DomainsDefinition)
            {
                clone.DomainsDefinition.Add(di.Clone());
            }

            // Dimensions are copied through their own Clone.
            foreach (DimensionDefinition di in this.DimensionsDefinition)
            {
                clone.DimensionsDefinition.Add(di.Clone());
            }

            return clone;
        }
    }
}
