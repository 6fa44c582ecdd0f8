/*
 * One table of a statement, holding its name, role type definition, extended link role and list of
 * axis definitions, with change notification for each. It derives from
 * ObjectWithParent<StatementTable>, so its parent is typed as a StatementTable. Any change in the
 * axis list is forwarded as a change of Axises. The forwarding handler is created in the
 * constructor and again after data-contract deserialization, which does not run constructors.
 * Clone builds a new table with the same settings and a clone of every axis.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class TableDefinition : ObjectWithParent<StatementTable>, ICloneable
    {
        private string _name;
        private string _extendedLinkRole;
        private AxisDefinitionList _axises;
        /// <summary>
        /// Kept as one instance so the same delegate can be removed from an old axis list.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private string _roleTypeDefintion;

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
        public string RoleTypeDefintion
        {
            get => _roleTypeDefintion;
            set
            {
                if (value != _roleTypeDefintion)
                {
                    _roleTypeDefintion = value;
                    OnPropertyChanged("RoleTypeDefintion");
                }
            }
        }


        [Description("Extended link role for the current table")]
        [DataMember(IsRequired = false)]
        public string ExtendedLinkRole
        {
            get => _extendedLinkRole;
            set
            {
                if (value != _extendedLinkRole)
                {
                    _extendedLinkRole = value;
                    OnPropertyChanged("ExtendedLinkRole");
                }
            }
        }

        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [DataMember]
        public AxisDefinitionList Axises
        {
            get => _axises;
            set
            {
                // Reference comparison; reassigning the current list raises no event.
                if (value != _axises)
                {
                    if (_axises != null)
                    {
                        _axises.CollectionChanged -= _collectionChangedHandler;
                    }

                    _axises = value;

                    if (_axises != null)
                    {
                        // The list gets this table as parent; a null list leaves Axises null and
                        // unsubscribed.
                        _axises.Parent = this;
                        _axises.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("Axises");
                }
            }
        }

        public TableDefinition() : base()
        {
            // Must precede the Axises assignment, or the setter would subscribe a null handler.
            initialize();

            Axises = new AxisDefinitionList();
        }

        [OnDeserialized]
        private void init(StreamingContext context)
        {
            initialize();

            if (_axises != null)
            {
                // Removing before adding keeps a single subscription whether or not the setter
                // already attached one.
                _axises.CollectionChanged -= _collectionChangedHandler;
                _axises.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            _collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) =>
            {
                OnPropertyChanged("Axises");
            });
        }

        public object Clone()
        {
            // Starts from the constructor's empty axis list, so the copy holds only the clones
            // added below.
            TableDefinition newTable = new TableDefinition() { ExtendedLinkRole = this.ExtendedLinkRole, ExtensionData = this.ExtensionData, Name = this.Name, RoleTypeDefintion = this.RoleTypeDefintion };
            foreach (var axis in this.Axises)
            {
                newTable.Axises.Add((AxisDefinition)axis.Clone());
            }

            return newTable;
        }
    }
}
