/*
 * Holds one dimension of a domain definition for data contract serialization and property-grid
 * editing: its text, target namespace, nested dimension list and the values the dimension can
 * take. Property changes and changes inside the two collections are reported through
 * OnPropertyChanged, using handlers that move between collections when a collection property is
 * replaced. Ids come from a static counter, so each construction and each deserialization takes
 * the next "bc" number. Clone copies the scalar values and the Id and clones each value, while the
 * nested dimension list starts empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
	/// <summary>
	/// Class to define dimensions
	/// </summary>
	[DataContract]
    public class DimensionDefinition : ObjectWithParent<DomainDefinition>, IDimensionDefinitionParent, ICloneable
	{
        #region Fields
        private string _id;
		private String _text ;
		private String _targetNamespace;
        private DimensionDefinitionList _dimensionDefinitionList;
        private ObservableCollection<DomainDefinitionValue> _domainDefinitionValues;

        /// <summary>
        /// Kept in fields so the same delegate can be removed from an old collection and added to
        /// its replacement.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private NotifyCollectionChangedEventHandler _dimensionCollectionChangedHandler;
        #endregion

        #region Constructor
        public DimensionDefinition()
		{
            // initialize must run before the collection setters, which subscribe these handlers
            // and raise change notifications.
            initialize();
            DimensionsDefinition = new DimensionDefinitionList();
            DomainDefinitionValues = new ObservableCollection<DomainDefinitionValue>();
		}

        private void initialize()
        {
            Id = GetId();
            // A change inside the nested list is raised as a DimensionsDefinition change and one
            // inside the values as DomainDefinitionValues, so listeners bound to those properties
            // see edits made inside the collections.
            _collectionChangedHandler = (obj, e)=>OnPropertyChanged("DimensionsDefinition");
            _dimensionCollectionChangedHandler = (obj, e)=>OnPropertyChanged("DomainDefinitionValues");
        }

        [OnDeserialized]
        private void init( StreamingContext context )
        {
            // DataContract deserialization skips the constructor, so the handlers are built here
            // and attached to the collections read from the stream; Id is not a data member, so a
            // deserialized instance receives a new counter value.
            initialize();

            if (_dimensionDefinitionList != null)
            {
                _dimensionDefinitionList.CollectionChanged -= _collectionChangedHandler;
                _dimensionDefinitionList.CollectionChanged += _collectionChangedHandler;
            }
            if (_domainDefinitionValues != null)
            {
                _domainDefinitionValues.CollectionChanged -= _dimensionCollectionChangedHandler;
                _domainDefinitionValues.CollectionChanged += _dimensionCollectionChangedHandler;
            }

        }

		#endregion

		#region Properties
		[Browsable(false)]
		[DataMember]
		[DisplayName("TargetNamespace")]
		public String TargetNamespace
		{
			get{ return _targetNamespace;}
			set
			{
				if(value != _targetNamespace)
				{
					_targetNamespace = value;
					OnPropertyChanged("TargetNamespace");
				}
			}
		}

        [DataMember]
        [ReadOnly(true)]
        [DisplayName("Domain")]
        public string DomainName { get { return Parent!=null?Parent.Text:""; } set { } }

        [DataMember]
        [ReadOnly(true)]
        [DisplayName("Dimension")]
        public string DimensionName { get { return _text; } set { } }

		[Browsable(false)]
		[DataMember]
		[Description("Domain definition description.")]
		[DisplayName("Text")]
		public String Text
		{
			get{ return _text;}
            set
            {
                if (value != _text)
				{
					_text = value;
					OnPropertyChanged("Text");
				}
		    }
		}

        [Browsable(false)]
        [DisplayName("DimensionsDefinition")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Description("Tree of domain contained in this members.")]
        [DataMember]
		public DimensionDefinitionList DimensionsDefinition
		{
            get { return _dimensionDefinitionList; }
			set
			{
                // On replacement the handler moves from the old list to the new one, so the old
                // list stops raising notifications here; null is allowed and leaves nothing
                // subscribed.
                if (_dimensionDefinitionList != value)
				{
                    if (_dimensionDefinitionList!=null)
                        _dimensionDefinitionList.CollectionChanged -= _collectionChangedHandler;

                    _dimensionDefinitionList = value;

                    if (_dimensionDefinitionList != null)
                        _dimensionDefinitionList.CollectionChanged += _collectionChangedHandler;

					OnPropertyChanged("DimensionsDefinition");
				}
			}
		}

        [DataMember]
        [Editor(typeof(DataPointValueEditor), typeof(UITypeEditor))]
        [Description("Values for the current domain coordinate.")]
        [DisplayName("Dimension Values")]
        public ObservableCollection<DomainDefinitionValue> DomainDefinitionValues
        {
            get { return _domainDefinitionValues; }
            set
            {
                // Same handler swap as DimensionsDefinition, for the values collection.
                if (_domainDefinitionValues != value)
                {
                    if (_domainDefinitionValues != null)
                        _domainDefinitionValues.CollectionChanged -= _dimensionCollectionChangedHandler;

                    _domainDefinitionValues = value;

                    if (_domainDefinitionValues != null)
                        _domainDefinitionValues.CollectionChanged += _dimensionCollectionChangedHandler;

                    OnPropertyChanged("DomainDefinitionValues");
                }
            }
        }

        [Browsable(false)]
        public String Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
		#endregion

	    #region private members
	    private String GetId()
	    {
            // Produces "bc0", "bc1" and so on from a counter shared by all instances.
            return string.Format("bc{0}", runningId++);
	    }

        #endregion
        #region ICloneable Members
        public object Clone()
        {
            // The constructor takes a new Id from the counter, which the initializer then
            // overwrites with this.Id, so clone and original share an Id. Parent is the same
            // reference, the DomainName and DimensionName assignments do nothing, and
            // DimensionsDefinition stays the new empty list.
            DimensionDefinition newDimension = new DimensionDefinition
            {
                Id = this.Id,
                TargetNamespace = this.TargetNamespace,
                ExtensionData = this.ExtensionData,
                DomainName = this.DomainName,
                DimensionName = this.DimensionName,
                Text = this.Text,
                Parent = this.Parent
            };

            // A null values collection on the source counts as empty; each value is copied through
            // its own Clone into the clone's list.
            foreach (DomainDefinitionValue domainDefinitionValue in this.DomainDefinitionValues ?? new ObservableCollection<DomainDefinitionValue>())
            {
                newDimension.DomainDefinitionValues.Add((DomainDefinitionValue)domainDefinitionValue.Clone());
            }
            return newDimension;
        }
        #endregion
        /// <summary>
        /// Static counter behind GetId, starting at 0 and never reset.
        /// </summary>
        private static int runningId;
    }
}
