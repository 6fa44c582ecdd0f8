/*
 * Models a node in a tree of dimension items, each with a label, a default, an optional DomainItem
 * and a nested DimensionItemList whose parent is set to the item. Changes to these properties, and
 * any change inside the nested list, are reported through OnPropertyChanged. The list handler is
 * created both in the constructor and after data-contract deserialization, because deserialization
 * skips constructors. GetDimension climbs parent links to find the Dimension that owns an item.
 */
using System.Runtime.Serialization;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract()]
    public class DimensionItem : ObjectWithParent<IDimensionItemParent>, IDimensionItemParent
    {
        /// <summary>
        /// Held in a field so the same delegate that was added to a list can later be removed from
        /// it.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private string _label;
        private string _default;
        private DimensionItemList _dimensionItemsList;
        private DomainItem _domainItem;

        #region Data model attributes

        [DataMemberAttribute(IsRequired = false)]
        public string Label
        {
            get { return _label; }
            set
            {
                if (value != _label)
                {
                    _label = value;
                    OnPropertyChanged(nameof(Label));
                }
            }
        }

        [DataMemberAttribute(IsRequired = false)]
        public string Default
        {
            get { return _default; }
            set
            {
                if (value != _default)
                {
                    _default = value;
                    OnPropertyChanged(nameof(Default));
                }
            }
        }

        [System.ComponentModel.DisplayName("Dimension items")]
        [System.ComponentModel.Description("Tree of Dimension items contained in this Dimension item.")]
        [DataMemberAttribute()]
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DimensionItemList DimensionItems
        {
            get => _dimensionItemsList;
            set
            {
                // Moves the change subscription from the old list to the new one, so only the
                // current list raises DimensionItems changes; the new list also gets this item as
                // its parent.
                if (!ReferenceEquals(_dimensionItemsList, value))
                {
                    if (_dimensionItemsList != null) _dimensionItemsList.CollectionChanged -= _collectionChangedHandler;
                    _dimensionItemsList = value;
                    if (_dimensionItemsList != null)
                    {
                        _dimensionItemsList.Parent = this;
                        _dimensionItemsList.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged(nameof(DimensionItems));
                }
            }
        }

        [DataMemberAttribute()]
        public DomainItem DomainItem
        {
            get { return _domainItem; }
            set
            {
                if (!ReferenceEquals(value, _domainItem))
                {
                    _domainItem = value;
                    OnPropertyChanged(nameof(DomainItem));
                }
            }
        }
        #endregion

        #region Business logic

        public DimensionItem()
        {
            // Must run before the DimensionItems assignment, whose setter subscribes
            // _collectionChangedHandler; while that is still null, the new list would report
            // nothing.
            initialize();
            DimensionItems = new DimensionItemList();
        }

        /// <summary>
        /// DataContractSerializer builds the object without running the constructor, so the handler
        /// is created here and attached to the deserialized list; removing it first keeps a
        /// repeated call from subscribing twice.
        /// </summary>
        [OnDeserialized()]
        private void init(StreamingContext context)
        {
            initialize();
            if (_dimensionItemsList != null)
            {
                _dimensionItemsList.CollectionChanged -= _collectionChangedHandler;
                _dimensionItemsList.CollectionChanged += _collectionChangedHandler;
            }
        }
        private void initialize()
        {
            _collectionChangedHandler = delegate (object obj, NotifyCollectionChangedEventArgs e)
            {
                OnPropertyChanged(nameof(DimensionItems));
            };
        }

        public static Dimension GetDimension(DimensionItem item)
        {
            Dimension dimension = null;
            // Walks up through DimensionItem parents until one has a Dimension parent: for item C
            // under B under Dimension D, C yields nothing and B yields D. Returns null if the
            // chain ends at another kind of parent or none.
            for (DimensionItem current = item; dimension == null && current != null; current = current.Parent as DimensionItem)
                dimension = current.Parent as Dimension;
            return dimension;
        }        
        #endregion
    }

    public enum ItemType
    {
        /// <summary>
        /// These strings, not the member names, are what data contract serialization writes.
        /// </summary>
        [EnumMember(Value = "Primary item")]
        PrimaryItem,
        [EnumMember(Value = "Explicit dimension")]
        ExplicitDimension,
        [EnumMember(Value = "Typed dimension")]
        TypedDimension,
        [EnumMember(Value = "Default member")]
        DefaultMember,
        [EnumMember(Value = "Member")]
        Member,
        [EnumMember(Value = "Typed domain")]
        TypedDomain
    }

    public interface IDimensionItemParent
    {
        DimensionItemList DimensionItems { get; set; }
    }
}
