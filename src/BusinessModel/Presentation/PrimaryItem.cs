/*
 * A plain data-contract record of five strings that describe a primary item, with no change
 * notification or validation.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation {
	[DataContract]
	public class PrimaryItem {
		[DataMember]
		public string BaseItem { get; set; }
		[DataMember]
		public string Period { get; set; }
		[DataMember]
		public string DataType { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Comment { get; set; }
	}
}
