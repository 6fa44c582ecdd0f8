/*
 * Holds the settings of one domain (code, name, prefix, namespace, schema file names, sheet link)
 * and its list of domain items, and raises PropertyChanged whenever any of them changes. Changes
 * inside the item list are forwarded as a change of Items through one shared handler. That handler
 * is created by the constructor and again after data-contract deserialization, because the
 * serializer does not run the constructor. Setters raise the event only when the new value differs
 * from the stored one.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class DomainSpecification : INotifyPropertyChanged
    {
        private string _code;
        private string _name;
        private string _prefix;
        private string _namespace;
        private string _schemaFilename;
        private string _commonSchemaFilename;
        private string _itemsSheetLink;
        private DomainItemSpecificationList _items;
        /// <summary>
        /// A single delegate instance is used for both subscribing and unsubscribing; removal only
        /// works if the same instance is passed.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;

        public DomainSpecification()
        {
            // Must run before Items is set, otherwise the setter would subscribe a null handler
            // and list changes would not be forwarded.
            initialize();

            Items = new DomainItemSpecificationList();
        }


        /// <summary>
        /// During deserialization the Items setter may run before the handler exists, so the
        /// subscription is redone here. Removing first keeps a single subscription if one is
        /// already in place.
        /// </summary>
        [OnDeserialized]
        private void init(StreamingContext context)
        {
            initialize();

            if (_items != null)
            {
                _items.CollectionChanged -= _collectionChangedHandler;
                _items.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            _collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) =>
            {
                OnPropertyChanged("Items");
            });
        }

        [DataMember]
        public string Code
        {
            get => _code;
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get => _name;
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string Prefix
        {
            get => _prefix;
            set
            {
                if (value != _prefix)
                {
                    _prefix = value;
                    OnPropertyChanged("Prefix");
                }
            }
        }

        [DataMember]
        public string CommonSchemaFilename
        {
            get => _commonSchemaFilename;
            set
            {
                if (value != _commonSchemaFilename)
                {
                    _commonSchemaFilename = value;
                    OnPropertyChanged("CommonSchemaFilename");
                }
            }
        }

        [DataMember]
        public string Namespace
        {
            get => _namespace;
            set
            {
                if (value != _namespace)
                {
                    _namespace = value;
                    OnPropertyChanged("Namespace");
                }
            }
        }

        [DataMember]
        public string SchemaFilename
        {
            get => _schemaFilename;
            set
            {
                if (value != _schemaFilename)
                {
                    _schemaFilename = value;
                    OnPropertyChanged("SchemaFilename");
                }
            }
        }

        [DataMember]
        public string ItemsSheetLink
        {
            get => _itemsSheetLink;
            set
            {
                if (value != _itemsSheetLink)
                {
                    _itemsSheetLink = value;
                    OnPropertyChanged("ItemsSheetLink");
                }
            }
        }

        [DataMember]
        public DomainItemSpecificationList Items
        {
            get => _items;
            set
            {
                // Reference comparison: assigning the same list again does nothing.
                if (value != _items)
                {
                    // Detach from the old list so its later changes no longer report as this
                    // object's Items change.
                    if (_items != null)
                    {
                        _items.CollectionChanged -= _collectionChangedHandler;
                    }

                    _items = value;
                    
                    if (_items != null)
                    {
                        // The list gets this object as its parent before it is wired; a null list
                        // leaves Items null with no subscription.
                        _items.Parent = this;
                        _items.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("Items");
                }
            }
        }


        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
