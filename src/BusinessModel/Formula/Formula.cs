/*
 * Keeps a named formula and its observable list of variables, and raises change notifications so
 * that both a renamed formula and any edit to the variable list reach listeners.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ExcelXBRLGen.BusinessModel.Formula {
	public class Formula : NotifierObject {
		public Formula() {
			// Subscribes to the initial list so that edits made to it are reported from the start.
			_variables.CollectionChanged += variablesChanged;
		}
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
		public ObservableCollection<Variable> Variables {
			get {
				return _variables;
			}
			set {
				// Replacing the collection notifies listeners and moves the handler that raises
				// "Variables" for changes made inside it.
				if (value != _variables) {
					_variables.CollectionChanged -= variablesChanged;
					_variables = value;
					_variables.CollectionChanged += variablesChanged;
					OnPropertyChanged("Variables");
				}
			}
		}
		/// <summary>
		/// Every collection action is reported the same way, as a Variables change, without saying
		/// which item was added or removed.
		/// </summary>
		private void variablesChanged(object sender, NotifyCollectionChangedEventArgs e) {
			OnPropertyChanged("Variables");
		}
		private string _name;
		private ObservableCollection<Variable> _variables = new ObservableCollection<Variable>();
	}
}
