/*
 * A statement that owns a list of table definitions and a rendering schema path, and reports any
 * change in the table list as a change of Tables. Clone produces a new statement with the same
 * scalar settings and a new TableDefinition, made by TableDefinition.Clone, for every table.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public class StatementTable : Statement, ICloneable
    {
        private TableDefinitionList _tables;
        /// <summary>
        /// Created by initialize, which runs in the constructor and again after deserialization
        /// because the serializer skips constructors.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private string _renderingPath;

        [Description("Relative or absolute path for rendering schema. Must include the actual xsd file name and extension.")]
        [DataMember(IsRequired = false)]
        public string RenderingPath
        {
            get => _renderingPath;
            set
            {
                if (value != _renderingPath)
                {
                    _renderingPath = value;
                    OnPropertyChanged("RenderingPath");
                }
            }
        }

        [DataMember]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public TableDefinitionList Tables
        {
            get => _tables;
            set
            {
                if (value != _tables)
                {
                    if (_tables != null)
                    {
                        _tables.CollectionChanged -= _collectionChangedHandler;
                    }

                    _tables = value;

                    if (_tables != null)
                    {
                        _tables.Parent = this;
                        _tables.CollectionChanged += _collectionChangedHandler;
                    }

                    OnPropertyChanged("Tables");
                }
            }
        }

        public StatementTable() : base()
        {
            // Creates the handler first so that the Tables assignment below subscribes a real
            // delegate.
            initialize();

            Tables = new TableDefinitionList();
        }

        [OnDeserialized]
        private void init(StreamingContext context)
        {
            // Re-subscribes after deserialization, removing first so the handler is attached only
            // once.
            initialize();

            if (_tables != null)
            {
                _tables.CollectionChanged -= _collectionChangedHandler;
                _tables.CollectionChanged += _collectionChangedHandler;
            }
        }

        private void initialize()
        {
            _collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) =>
            {
                OnPropertyChanged("Tables");
            });
        }


        public object Clone()
        {
            // The copy starts with its own empty table list from the constructor, so only the
            // cloned tables end up in it.
            StatementTable newST = new StatementTable() { ExtensionData = this.ExtensionData, TargetFileName = this.TargetFileName, TargetNamespace = this.TargetNamespace, RenderingPath = this.RenderingPath };
            foreach (var table in this.Tables)
            {
                // Each added clone triggers a Tables change notification on the new statement.
                newST.Tables.Add((TableDefinition)table.Clone());
            }

            return newST;
        }
    }
}
