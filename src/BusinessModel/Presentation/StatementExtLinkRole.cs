using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Statement of extended link roles, the hypercubes side of a table statement; changes to its
    /// ELR list are re-raised as an "ExtLinkRoles" property change.
    /// </summary>
    [DataContract]
    public class StatementExtLinkRole : Statement, ICloneable
    {
        private ELRDefinitionList _extLinkRoles;
        private string _prefix;
        private bool _tableCube;
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;

        public StatementExtLinkRole() : base()
        {
            // The handler must exist before ExtLinkRoles is assigned, so the new list is watched.
            initialize();
            ExtLinkRoles = new ELRDefinitionList();
        }

        [DataMember]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public ELRDefinitionList ExtLinkRoles
        {
            get => _extLinkRoles;
            set
            {
                if (value != _extLinkRoles)
                {
                    if (_extLinkRoles != null)
                    {
                        _extLinkRoles.CollectionChanged -= _collectionChangedHandler;
                    }

                    _extLinkRoles = value;

                    if (_extLinkRoles != null)
                    {
                        _extLinkRoles.Parent = this;
                        _extLinkRoles.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("ExtLinkRoles");
                }
            }
        }

        [DataMember]
        [Description("Prefix of the ids generated for this statement's roles and hypercubes.")]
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

        /// <summary>
        /// True for cubes built from the tables of a statement, false for a complete-scope cube.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public bool TableCube
        {
            get => _tableCube;
            set
            {
                if (value != _tableCube)
                {
                    _tableCube = value;
                    OnPropertyChanged("TableCube");
                }
            }
        }

        /// <summary>
        /// DataContract deserialization skips the constructor, so the handler is created and
        /// attached here.
        /// </summary>
        [OnDeserialized]
        private void init(StreamingContext context)
        {
            initialize();

            if (_extLinkRoles != null)
            {
                _extLinkRoles.CollectionChanged -= _collectionChangedHandler;
                _extLinkRoles.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            _collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) =>
            {
                OnPropertyChanged("ExtLinkRoles");
            });
        }

        /// <summary>
        /// Each ELR is cloned into the new statement's own list rather than the list being shared.
        /// </summary>
        public object Clone()
        {
            StatementExtLinkRole newStatement = new StatementExtLinkRole
            {
                ExtensionData = this.ExtensionData, TargetFileName = this.TargetFileName, TargetNamespace = this.TargetNamespace, Prefix = this.Prefix, TableCube = this.TableCube
            };
            foreach (ELRDefinition elr in ExtLinkRoles)
            {
                newStatement.ExtLinkRoles.Add((ELRDefinition)elr.Clone());
            }
            return newStatement;
        }
    }
}
