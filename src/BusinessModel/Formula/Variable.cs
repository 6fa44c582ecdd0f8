using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.BusinessModel.Formula {
	/// <summary>
	/// A variable of a formula: a name and the dimension values it filters on, edited in the
	/// property grid like a coordinate's values.
	/// </summary>
	public class Variable : NotifierObject {
		public Variable() {
			_axisCoordinateValues = new ObservableCollection<AxisCoordinateValue>();
			_axisCoordinateValues.CollectionChanged += axisCoordinateValuesChanged;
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
		[DisplayName("Dimension Values")]
		[Editor(typeof(DataPointDimensionValuesEditor), typeof(UITypeEditor))]
		public ObservableCollection<AxisCoordinateValue> AxisCoordinateValues {
			get {
				return _axisCoordinateValues;
			}
			set {
				// The values editor refills the collection in place, so its changes are raised as
				// "AxisCoordinateValues" too.
				if (value != _axisCoordinateValues) {
					_axisCoordinateValues.CollectionChanged -= axisCoordinateValuesChanged;
					_axisCoordinateValues = value;
					_axisCoordinateValues.CollectionChanged += axisCoordinateValuesChanged;
					OnPropertyChanged("AxisCoordinateValues");
				}
			}
		}
		private void axisCoordinateValuesChanged(object sender, NotifyCollectionChangedEventArgs e) {
			OnPropertyChanged("AxisCoordinateValues");
		}
		private string _name;
		private ObservableCollection<AxisCoordinateValue> _axisCoordinateValues;
	}
}
