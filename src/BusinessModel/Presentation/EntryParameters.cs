/*
 * Holds the target file, target name and prefix as properties that raise change notifications,
 * together with a dictionary of the files that were created.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation {
	public class EntryParameters : NotifierObject {
		[DataMember]
		public string TargetFile {
			get {
				return _targetFile;
			}
			set {
				if (value != _targetFile) {
					_targetFile = value;
					OnPropertyChanged("TargetFile");
				}
			}
		}
		/// <summary>
		/// The dictionary starts as null until it is assigned. Replacing it raises no notification
		/// and has no equality check, unlike the string properties.
		/// </summary>
		public Dictionary<string, string> CreatedFiles {
			get {
				return _createdFiles;
			}
			set {
				_createdFiles = value;
			}
		}
		[DataMember]
		public string TargetName {
			get {
				return _targetName;
			}
			set {
				if (value != _targetName) {
					_targetName = value;
					OnPropertyChanged("TargetName");
				}
			}
		}
		[DataMember]
		public string Prefix {
			get {
				return _prefix;
			}
			set {
				if (value != _prefix) {
					_prefix = value;
					OnPropertyChanged("Prefix");
				}
			}
		}
		private string _targetFile;
		private string _targetName;
		private string _prefix;
		private Dictionary<string, string> _createdFiles;
	}
}
