using System.Collections.Generic;
using System.ComponentModel;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.Properties;


namespace ExcelXBRLGen.ViewModel
{
  /// <summary>
  /// Tree node that shows one DomainDefinitionValue and redraws itself whenever that value raises
  /// PropertyChanged.
  /// </summary>
  internal class DomainDefinitionValueNode
    : TreeNode
  {
    #region fields

    const string
    DIMENSION_ITEM_IMAGE_KEY =
    "layers.png";

    /// <summary>
    /// Shared across all nodes and never cleared here, so a value maps to the last node built for
    /// it and old nodes stay reachable.
    /// </summary>
    internal
    static
    Dictionary<DomainDefinitionValue, DomainDefinitionValueNode>
    NodesDictionary =
    new
    Dictionary
    <DomainDefinitionValue,
     DomainDefinitionValueNode>();

    PropertyChangedEventHandler
      _valueChangedHandler;

    DomainDefinitionValue
      _domainDefinitionValue;

    #endregion  // fields

    #region CTOR

    public
    DomainDefinitionValueNode()
      : base()
    {
      ImageKey = DIMENSION_ITEM_IMAGE_KEY;
      SelectedImageKey = DIMENSION_ITEM_IMAGE_KEY;

      // The handler is stored once so the same delegate instance can later be removed from the old
      // value.
      _valueChangedHandler =
        valuePropertyChanged;
    }

    #endregion  // CTOR

    #region properties

    public
    DomainDefinitionValue
    DomainDefinitionValue
    {
      get
      {
        return _domainDefinitionValue;
      }
      set
      {
        // Assigning null passes this check when a value is already set, and the subscription step
        // below then throws on the null reference.
        if(value != _domainDefinitionValue)
        {
          // out with the old  ...
          if(_domainDefinitionValue != null)
          {
            _domainDefinitionValue.PropertyChanged -=
              _valueChangedHandler;
          }
          _domainDefinitionValue = 
            value;

          // ... and in with the new
          _domainDefinitionValue.PropertyChanged +=
            _valueChangedHandler;

          // Registration and text both read the value field, so they must run after the field is
          // assigned.
          updateNodesDictionary();
          updateNodeText();

          // raise a PropertyChanged
          // notification for the new
          // value
          OnPropertyChanged
            ("DomainDefinitionValue");
        }
      }
    }

    public
    override
    object
    Data
    {
      get
      {
        return DomainDefinitionValue;
      }
    }

    #endregion  // properties

    #region methods

    /// <summary>
    /// With no DimensionItem the node offers to clear the dimension, named by its domain item label
    /// when one exists, otherwise by the dimension label.
    /// </summary>
    void
    updateNodeText()
    {
      string s =
        _domainDefinitionValue.Dimension.DomainItem != null ?
        _domainDefinitionValue.Dimension.DomainItem.Label :
        _domainDefinitionValue.Dimension.Label;

      Text =
        _domainDefinitionValue.DimensionItem == null ?
        string.Format(
          "Clear dimension '{0}'",
          s) :
        string.Format(
          "{0}",
          _domainDefinitionValue.DimensionItem.Label);

    }

    void
    valuePropertyChanged(
      object
        sender,
      PropertyChangedEventArgs
        e)
    {
      Refresh();
    }

    /// <summary>
    /// A value already in the map is rebound to this node, so lookups always return the most
    /// recently assigned node.
    /// </summary>
    void
    updateNodesDictionary()
    {
      // do we already have a node with same index?
      if(NodesDictionary.ContainsKey(_domainDefinitionValue))
      {
        // overwrite it with the new node
        NodesDictionary[_domainDefinitionValue] = this;
        return;
      }

      // no, so this is a new val so add it
      NodesDictionary.Add(_domainDefinitionValue, this);
    }

    public
    override
    void
    Refresh()
    {
      updateNodeText();
      // After the text changes, the node's ancestors are expanded.
      ExpandUp();
    }

    #endregion  // methods
  }  // class
}
