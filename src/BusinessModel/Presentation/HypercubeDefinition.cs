/*
 * Keeps the cube's name, id, label and arcrole as notifying properties and owns a
 * DomainDefinitionList wired to the cube. Each assignment to Domains moves the shared handler from
 * the old list to the new one and sets the new list's Parent to this cube, so adding or removing a
 * domain raises PropertyChanged("Domains") on the cube. The handler is rebuilt after
 * deserialization, and Clone fills the list that a new cube's constructor creates.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Hypercube of an extended link role: its domains with their dimensions and members, linked
    /// from the primary items by an "All" or "notAll" arc. Changes to the domain list are re-raised
    /// as a "Domains" property change.
    /// </summary>
    [DataContract]
    public class HypercubeDefinition : ObjectWithParent<ELRDefinition>, IDomainDefinitionParent, ICloneable
    {
        private string _name;
        private string _id;
        private string _label;
        private string _arcrole;
        private DomainDefinitionList _domains;
        /// <summary>
        /// One delegate is kept so the same instance that was attached can later be unsubscribed.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;

        public HypercubeDefinition()
        {
            // The handler must exist before Domains is assigned, so the new list is watched.
            initialize();
            Domains = new DomainDefinitionList();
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
        [Browsable(false)]
        public string Id
        {
            get => _id;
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
        public string Label
        {
            get => _label;
            set
            {
                if (value != _label)
                {
                    _label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        [DataMember]
        [Description("All: the cube applies to the primary items; notAll: the cube excludes them.")]
        [TypeConverter(typeof(ArcRoleList))]
        public string Arcrole
        {
            get => _arcrole;
            set
            {
                if (value != _arcrole)
                {
                    _arcrole = value;
                    OnPropertyChanged("Arcrole");
                }
            }
        }

        [DataMember]
        [Browsable(false)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public DomainDefinitionList Domains
        {
            get => _domains;
            set
            {
                if (value != _domains)
                {
                    if (_domains != null)
                    {
                        // Detaching stops the replaced list from raising Domains changes on this
                        // cube.
                        _domains.CollectionChanged -= _collectionChangedHandler;
                    }

                    _domains = value;

                    if (_domains != null)
                    {
                        // The list's Parent becomes this cube; a null value leaves the cube with
                        // no list and no subscription.
                        _domains.Parent = this;
                        _domains.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("Domains");
                }
            }
        }

        /// <summary>
        /// Explicit interface member: code working through IDomainDefinitionParent reads and writes
        /// the same Domains property, so the setter's wiring applies there too.
        /// </summary>
        DomainDefinitionList IDomainDefinitionParent.DomainsDefinition
        {
            get => Domains;
            set => Domains = value;
        }

        /// <summary>
        /// DataContract deserialization skips the constructor, so the handler is created and
        /// attached here.
        /// </summary>
        [OnDeserialized]
        private void init(StreamingContext context)
        {
            initialize();

            if (_domains != null)
            {
                // Removing before adding keeps a second subscription from being added if the
                // handler is already attached.
                _domains.CollectionChanged -= _collectionChangedHandler;
                _domains.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            // Every change kind, such as add, remove, replace, move or reset, is reported the same
            // way, as a change of the whole Domains property.
            _collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) =>
            {
                OnPropertyChanged("Domains");
            });
        }

        /// <summary>
        /// The domains are deep-copied item by item, while Parent and ExtensionData are shared by
        /// reference.
        /// </summary>
        public object Clone()
        {
            // Each initializer assignment goes through a property setter, so the new cube raises
            // its own PropertyChanged events while it is being filled.
            HypercubeDefinition newHypercube = new HypercubeDefinition
            {
                Name = this.Name, Id = this.Id, Label = this.Label, Arcrole = this.Arcrole, ExtensionData = this.ExtensionData, Parent = this.Parent
            };
            foreach (DomainDefinition domain in Domains)
            {
                // The new cube's list already has its handler attached, so the clone raises one
                // Domains change for each copied domain.
                newHypercube.Domains.Add((DomainDefinition)domain.Clone());
            }
            return newHypercube;
        }
    }
}
