/*
 * Models a dimension as a serializable child of a Domain with a name, label, definition, optional
 * DomainItem and default flag, and owns a DimensionItemList. Each setter raises PropertyChanged
 * only when the value actually differs. Any change inside the item list is re-raised as a
 * DimensionItems property change through one stored handler, which is rebuilt and reattached after
 * deserialization because deserialization bypasses the constructor.
 */
using System.Runtime.Serialization;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;


namespace ExcelXBRLGen.BusinessModel.Presentation
{
  #region Dimension class

  [DataContract]
  public
  class Dimension
    : ObjectWithParent<Domain>, IDimensionItemParent
  {
    #region fields

    NotifyCollectionChangedEventHandler
      _collectionChangedHandler;

    string
      _name;

    DomainItem
      _domainItem;

    string
      _label;

    bool
      _containsDefault;

    string
      _definition;

    DimensionItemList
      _dimensionItemsList;

    #endregion  // fields

    #region CTOR

    public
      Dimension()
      : base()
    {
      // Must run before DimensionItems is assigned, so that the setter subscribes a non-null
      // handler.
      initialize();
      DimensionItems =
        new
          DimensionItemList();
    }

    #endregion  // CTOR

    #region methods

    [OnDeserialized]
    void
      init(
      StreamingContext
        context)
    {
      initialize();

      if(_dimensionItemsList != null)
      {
        // Removing before adding keeps the loaded list from ending up with two equal handlers.
        _dimensionItemsList.CollectionChanged -=
          _collectionChangedHandler;
        _dimensionItemsList.CollectionChanged +=
          _collectionChangedHandler;
      }
    }

    void
    initialize()
    {
      _collectionChangedHandler =
        (obj, e) =>
        {
          OnPropertyChanged("DimensionItems");
        };
    }
    #endregion  // methods

    #region properties

    [DataMember]
    public
      string
      Name
    {
      get
      {
        return _name;
      }
      set
      {
        if(value != _name)
        {
          _name = value;
          OnPropertyChanged("Name");
        }
      }
    }

    [DataMember]
    public
      string
      Label
    {
      get
      {
        return _label;
      }
      set
      {
        if(value != _label)
        {
          _label = value;
          OnPropertyChanged("Label");
        }
      }
    }
    [DataMember]
    public
      string
      Definition
    {
      get
      {
        return _definition;
      }
      set
      {
        if(value != _definition)
        {
          _definition = value;
          OnPropertyChanged("Definition");
        }
      }
    }

    [DataMember]
    public
      DomainItem
      DomainItem
    {
      get
      {
        return _domainItem;
      }
      set
      {
        if(value != _domainItem)
        {
          _domainItem = value;
          OnPropertyChanged("DomainItem");
        }
      }
    }

    [DataMember]
    public
      bool
      ContainsDefault
    {
      get
      {
        return _containsDefault;
      }
      set
      {
        if(value != _containsDefault)
        {
          _containsDefault = value;
          OnPropertyChanged("ContainsDefault");
        }
      }
    }

    /// <summary>
    /// The collection editor lets the item list be edited in a property grid; the value is still
    /// assigned through the setter below.
    /// </summary>
    [DataMember, Description("Tree of Dimension items contained in this Dimension."), Editor(typeof(CollectionEditor), typeof(UITypeEditor)), DisplayName("Dimension items")]
    public
    DimensionItemList
    DimensionItems
    {
      get
      {
        return _dimensionItemsList;
      }
      set
      {
        if(_dimensionItemsList != value)
        {
          if(_dimensionItemsList != null)
          {
            _dimensionItemsList.CollectionChanged -=
              _collectionChangedHandler;
          }

          _dimensionItemsList =
            value;

          if(_dimensionItemsList != null)
          {
            // The list is told which dimension owns it, so its items can reach this Dimension
            // through the list.
            _dimensionItemsList.Parent =
                this;

            _dimensionItemsList.CollectionChanged +=
              _collectionChangedHandler;
          }
          // Also raised when the list is replaced with null.
          OnPropertyChanged("DimensionItems");
        }
      }
    }

    public
    bool
    IsTypedDimension
    {
      get
      {
        // A dimension without a DomainItem is not typed.
        return _domainItem != null && _domainItem.ItemType == ItemType.TypedDimension;
      }
    }
   

    #endregion  // properties
  }

  #endregion  // Dimension class
}
