using System.Collections.ObjectModel;

namespace ExcelXBRLGen.BusinessModel.Formula {
	/// <summary>
	/// A named formula with its variables; Variables starts as an empty collection rather than
	/// null.
	/// </summary>
	public class Formula : NotifierObject {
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
				// Replacing the collection notifies listeners, but changes made inside it do not
				// raise "Variables".
				if (value != _variables) {
					_variables = value;
					OnPropertyChanged("Variables");
				}
			}
		}
		private string _name;
		private ObservableCollection<Variable> _variables = new ObservableCollection<Variable>();
	}
}
