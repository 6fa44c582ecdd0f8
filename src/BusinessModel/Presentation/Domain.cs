using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Specialized;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
  [DataContract()]
    public class Domain : NotifierObject
    {
        // all properties are serializable
        DimensionList _dimensions;

        /// <summary>
        /// Gets or sets the dimension member usages.
        /// </summary>
        /// <value>The items.</value>
        [DataMember()]
        [Description("Dimensions")]
        public DimensionList Dimensions
        {
          get { return _dimensions; }
          set 
          {
            // Reference comparison: assigning the same list again neither rewires handlers nor
            // raises a change.
            if (_dimensions != value)
            {
              if (_dimensions != null)
              {
                // Detach from the old list so its later edits no longer mark this domain changed.
                _dimensions.CollectionChanged -= _dimCollectionChangedHandler;
              }
              _dimensions = value;
              if (_dimensions != null)
              {
                _dimensions.CollectionChanged += _dimCollectionChangedHandler;
              }
              // Fires after the handler is moved, so listeners already see the new list.
              OnPropertyChanged("Dimensions");
            }
          }
        }
        /// <summary>
        /// This handler is added to the collection changed event of the Dimensions. Each time the dimension changes,
        /// the domain marks itself changed.
        /// </summary>
        private NotifyCollectionChangedEventHandler _dimCollectionChangedHandler;

        DomainItemList _domainItems;

        /// <summary>
        /// Gets or sets the domain items.
        /// </summary>
        /// <value>The domain items.</value>
        [Description("Domain items")]
        [DataMember()]
        public DomainItemList Items
        {
          get { return _domainItems; }
          set 
          {
            if (_domainItems != value)
            {
              if (_domainItems != null)
              {
                _domainItems.CollectionChanged -= _domItemsCollectionChangedHandler;
              }
              _domainItems = value;
              if (_domainItems != null)
              {
                // The setter takes ownership of the list it is given and overwrites the parent it
                // had.
                _domainItems.Parent = this;
                _domainItems.CollectionChanged += _domItemsCollectionChangedHandler;
              }
              // fire off the changed event to mark the domain as dirty. Any handlers of
              // changed event will check for change details for updates.
              OnPropertyChanged("Items");
            }
          }
        }
        /// <summary>
        /// This handler is added to the collection changed event of the DomainItems. Each time the domainItems changes,
        /// the domain marks itself changed.
        /// </summary>
        private NotifyCollectionChangedEventHandler _domItemsCollectionChangedHandler;

        string _name;

        /// <summary>
        /// Gets or sets the name of the domain.
        /// </summary>
        /// <value>The name of the domain.</value>
        [Description("Name")]
        [DataMember()]
        public string Name
        {
          get { return _name; }
          set 
          {
            // Ordinal string comparison; setting an equal value raises no change, so saving is not
            // triggered by no-op edits.
            if (value != _name)
            {
              _name = value;
              OnPropertyChanged("Name");
            }
          }
        }
        string _code;

        /// <summary>
        /// Gets or sets the code for the domain.
        /// </summary>
        /// <value>The code.</value>
        [DataMember()]
        [Description("Code")]
        public string Code
        {
          get { return _code; }
          set 
          {
            if (value != _code)
            {
              _code = value;
              OnPropertyChanged("Code");
            }
          }
        }
        /// <summary>
        /// Gets or sets the 'Name [Code]' to display the domain name on the grid.
        /// </summary>
        /// <value>The name and code.</value>
        [Description("Name & Code")]
        [DataMember()]
        public string NameAndCode
        {
          // Derived only from name and code, for example name "Sales" and code "S1" give "Sales
          // [S1]"; a null part shows as empty, as in "Sales []".
          get { return _name + " [" + _code + "]"; }
          // The setter ignores the value so the property can be a data member and grid column;
          // changes to name or code do not raise a change for this property.
          set { return; }
        }

        string _prefix;

        /// <summary>
        /// Gets or sets the prefix corresponding to the default namespace for this domain.
        /// </summary>
        /// <value>The prefix.</value>
        [Description("Prefix")]
        [DataMember()]
        public string Prefix
        {
          get { return _prefix; }
          set 
          {
            if (value != _prefix)
            {
              _prefix = value;
              OnPropertyChanged("Prefix");
            }
          }
        }

        string _namespace;

        /// <summary>
        /// Gets or sets the default namespace associated with this domain.
        /// </summary>
        /// <value>The namespace.</value>
        [Description("Namespace")]
        [DataMember()]
        public string Namespace
        {
          get { return _namespace; }
          set
          {
            if (value != _namespace)
            {
              _namespace = value;
              OnPropertyChanged("Namespace");
            }
          }
        }

        /// <summary>
        /// Starts empty rather than null so callers can use it without a null check until a file is
        /// set.
        /// </summary>
        string _schemaFilename=String.Empty;
        /// <summary>
        /// Gets or sets the schema filename.
        /// </summary>
        /// <value>The schema filename.</value>
        [DataMember()]
        [Description("Schema file")]
        public string SchemaFilename
        {
          get { return _schemaFilename; }
          set 
          {
            if (value != _schemaFilename)
            {
              _schemaFilename = value;
              OnPropertyChanged("SchemaFilename");
            }
          }
        }

        string _commonSchemaFilename=String.Empty;
        /// <summary>
        /// Gets or sets the filename of the common schema file.
        /// </summary>
        /// <value>The common schema filename.</value>
        [DataMember()]
        [Description("Common schema filename")]
        public string CommonSchemaFilename
        {
          get { return _commonSchemaFilename; }
          set 
          {
            if (value != _commonSchemaFilename)
            {
              _commonSchemaFilename = value;
              OnPropertyChanged("CommonSchemaFilename");
            }
          }
        }
        /// <summary>
        /// Starts false, and only a real change from false raises a notification.
        /// </summary>
        bool _isPrimaryItemsDomain = false;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary items domain.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is primary items domain; otherwise, <c>false</c>.
        /// </value>
        [DataMember()]
        [Description("Is primary items domain")]
        public bool IsPrimaryItemsDomain
        {
          get 
          { 
            return _isPrimaryItemsDomain;
          }
          set
          {
            if (value != _isPrimaryItemsDomain)
            {
              _isPrimaryItemsDomain = value;
              OnPropertyChanged("IsPrimaryItemsDomain");
            }
          }
        }

        bool _containsDefault = false;
        /// <summary>
        /// Gets or sets a value indicating whether the domain contains a default
        /// </summary>
        /// <value><c>true</c> if [contains default]; otherwise, <c>false</c>.</value>
        [DataMember()]
        public bool ContainsDefault
        {
          get { return _containsDefault; }
          set 
          {
            if (value != _containsDefault)
            {
              _containsDefault = value;
              OnPropertyChanged("ContainsDefault");
            }
          }
        }
        /// <summary>
        /// Shared by every instance in the process; the attribute has no effect on data contract
        /// serialization, which only writes members marked as data members.
        /// </summary>
        [NonSerialized]
        internal static List<Domain> Domains= new List<Domain>();

        /// <summary>
        /// Called when this instance is deserialized. Initialize properties that are not serialize automatically.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [OnDeserialized()]
        private void init(StreamingContext context)
        {
          // Deserialization skips the constructor, so the handlers must be rebuilt here before
          // they are attached.
          initialize();
        
          if (_dimensions != null)
          {
            // Removing first keeps the handler attached once, even if this runs against a list
            // that already has it.
            _dimensions.CollectionChanged -= _dimCollectionChangedHandler;
            _dimensions.CollectionChanged += _dimCollectionChangedHandler;
          }
          // Unlike the Items setter, this path does not set the list's parent; it relies on
          // whatever the deserialized list already holds.
          if (_domainItems != null)
          {
            _domainItems.CollectionChanged -= _domItemsCollectionChangedHandler;
            _domainItems.CollectionChanged += _domItemsCollectionChangedHandler;
          }
        }

        /// <summary>
        /// Performs initializations that must be done on new instances, as well as those
        /// created by deserialization.
        /// </summary>
        void initialize()
        {
          // Any add, remove or replace inside a list raises the same property change as swapping
          // the whole list, so one listener sees both.
          _domItemsCollectionChangedHandler = (obj, e) => OnPropertyChanged("Items");
          _dimCollectionChangedHandler = (obj, e) => OnPropertyChanged("Dimensions");
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Domain"/> class.
        /// </summary>
        public Domain()
          : base()
        {
          initialize();
          
          // The handlers must exist before these setters run, or null handlers would be attached
          // and list changes would go unreported.
          Dimensions = new DimensionList { Parent = this };
          // Setting through the property also attaches the change handler and raises "Items" once.
          Items = new DomainItemList { Parent = this };
        }
    }
    /// <summary>
    /// Collection of dimension members in (a single presentation group of) the domain
    /// </summary>
    public class DimensionList : ObjectWithParentList<Dimension, Domain>
    {

    }
}
