/*
 * Pairs a loaded XML document with the path it belongs to.
 */
using System.Xml;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    public class DocumentWrapper:IObjectWithPath
    {
        public string Path { get; set; }

        public XmlDocument Document { get; set; }
    }
}
