/*
 * Models one extended link role as a data-contract object that holds a list of hypercube
 * definitions, a list of primary domain definitions and several strings, with each setter raising
 * a change notification only when the value really changes. Edits inside either list are passed on
 * as a change of the owning property through two stored handlers. initialize must create those
 * handlers before any list is hooked up, so the constructor calls it first. The OnDeserialized
 * callback calls it again, because data-contract deserialization does not run the constructor.
 * Clone copies the strings and deep-copies both lists item by item.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;

namespace ExcelXBRLGen.BusinessModel.Presentation {
	// Representa un Extended Link Role (Statement) definido en la hoja de calculo
	[DataContract]
	public class ELRDefinition: ObjectWithParent<StatementExtLinkRole>, ICloneable {
		public ELRDefinition() {
			// Must run before the two list assignments below; otherwise the setters would
			// subscribe null handlers and list edits would go unreported.
			initialize();
			Hypercubes = new HypercubeDefinitionList();
			Primary = new DomainDefinitionList();
			// The chained assignment gives Name, Label and RoleTypeDefintion the same default
			// text.
			Label = Name = RoleTypeDefintion = "Data Cube: cs";
		}
		[DataMember]
		[System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor),
			typeof(System.Drawing.Design.UITypeEditor))]
		public HypercubeDefinitionList Hypercubes {
			get {
				return _hypercubesDefinition;
			}
			set {
				if (value != _hypercubesDefinition) {
					if (_hypercubesDefinition != null) {
						_hypercubesDefinition.CollectionChanged -= _collectionChangedHandler;
					}
					_hypercubesDefinition = value;
					if (_hypercubesDefinition != null) {
						// The list is linked back to this definition as its parent whenever it is
						// assigned.
						_hypercubesDefinition.Parent = this;
						_hypercubesDefinition.CollectionChanged += _collectionChangedHandler;
					}
					OnPropertyChanged("Hypercubes");
				}
			}
		}
		[DataMember]
		[System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor),
			typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(false)]
		public DomainDefinitionList Primary {
			get {
				return _primary;
			}
			set {
				if (value != _primary) {
					if (_primary != null) {
						_primary.CollectionChanged -= _primaryChangedHandler;
					}
					_primary = value;
					if (_primary != null) {
						_primary.CollectionChanged += _primaryChangedHandler;
					}
					OnPropertyChanged("Primary");
				}
			}
		}
		[Description("Extended link role for the current hypercube")]
		[DataMember(IsRequired = false)]
		public string ExtendedLinkRole {
			get {
				return _extendedLinkRole;
			}
			set {
				if (value != _extendedLinkRole) {
					_extendedLinkRole = value;
					OnPropertyChanged("ExtendedLinkRole");
				}
			}
		}
		[DataMember]
		[Browsable(false)]
		public string Name {
			get {
				return _name;
			}
			set {
				if (value != _name) {
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}
		[Browsable(false)]
		[DataMember]
		public string Id {
			get {
				return _id;
			}
			set {
				if (value != _id) {
					_id = value;
					OnPropertyChanged("Id");
				}
			}
		}
		[Browsable(false)]
		[DataMember]
		public string XMLName {
			get {
				return _xmlName;
			}
			set {
				if (value != _xmlName) {
					_xmlName = value;
					OnPropertyChanged("XMLName");
				}
			}
		}
		[DataMember]
		public string Label {
			get {
				return _label;
			}
			set {
				if (value != _label) {
					_label = value;
					OnPropertyChanged("Label");
				}
			}
		}
		[DataMember]
		public string RoleTypeDefintion {
			get {
				return _roleTypeDefintion;
			}
			set {
				if (value != _roleTypeDefintion) {
					_roleTypeDefintion = value;
					OnPropertyChanged("RoleTypeDefintion");
				}
			}
		}
		[OnDeserialized]
		private void init(StreamingContext context) {
			initialize();
			if (_hypercubesDefinition != null) {
				this._hypercubesDefinition.CollectionChanged -= _collectionChangedHandler;
				this._hypercubesDefinition.CollectionChanged += _collectionChangedHandler;
			}
			if (_primary != null) {
				_primary.CollectionChanged -= _primaryChangedHandler;
				_primary.CollectionChanged += _primaryChangedHandler;
			}
		}
		private void initialize() {
			// The handlers ignore the event details and raise only the owning property's name.
			// They are kept in fields so that the same delegate instance can later be
			// unsubscribed.
			_collectionChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) => { this.OnPropertyChanged("Hypercubes"); });
			_primaryChangedHandler = new NotifyCollectionChangedEventHandler((obj, e) => { this.OnPropertyChanged("Primary"); });
		}
		/// <summary>
		/// The new instance starts with its own empty lists and default strings, and the
		/// initializer then overwrites the strings. The clone is given the same Parent as the
		/// source.
		/// </summary>
		public object Clone() {
			ELRDefinition tmpELRDefinition = new ELRDefinition {
				ExtendedLinkRole = this.ExtendedLinkRole, Name = this.Name, XMLName = this.XMLName, Label = this.Label, RoleTypeDefintion = this.RoleTypeDefintion, ExtensionData = this.ExtensionData, Parent = this.Parent
			};
			// Each item is copied through its own Clone. Adding it to the clone's list fires the
			// clone's handlers, not this object's.
			foreach (HypercubeDefinition item in Hypercubes) {
				tmpELRDefinition.Hypercubes.Add((HypercubeDefinition)item.Clone());
			}
			foreach (DomainDefinition item in Primary) {
				tmpELRDefinition.Primary.Add((DomainDefinition)item.Clone());
			}
			return tmpELRDefinition;
		}

		private string _extendedLinkRole;
		private string _name;
		private string _xmlName;
		private string _label;
		private string _roleTypeDefintion;
		private string _id;
		private HypercubeDefinitionList _hypercubesDefinition;
		private DomainDefinitionList _primary;
		private NotifyCollectionChangedEventHandler _collectionChangedHandler;
		private NotifyCollectionChangedEventHandler _primaryChangedHandler;
	}
}
