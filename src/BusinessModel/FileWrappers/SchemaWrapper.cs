/*
 * Holds a parsed XmlSchema with the path it came from, plus a fixed list into which callers add
 * the other wrapped schemas it uses.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Schema;

namespace ExcelXBRLGen.BusinessModel.FileWrappers {
	public class SchemaWrapper : IObjectWithPath {
		public string Path { get; set; }
		public XmlSchema Schema { get; set; }
		public List<SchemaWrapper> SchemasUsed {
			get {
				return _schemasUsed;
			}
		}
		private List<SchemaWrapper> _schemasUsed = new List<SchemaWrapper>();
	}
}
