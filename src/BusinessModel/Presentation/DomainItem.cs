/*
 * Holds one serializable item of a domain. Its properties are plain auto-properties marked as data
 * members, the owning Domain is its parent type, and the item uses its label as its text form.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
  [DataContract()]
    public class DomainItem : ObjectWithParent<Domain>
    {
        // all properties are serializable
        [DataMember()]
        public string Label { get; set; }
        

        [DataMember()]
        public ItemType ItemType { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public string Period { get; set; }

        [DataMember()]
        public string DataType { get; set; }

        [DataMember()]
        public bool IsCommon { get; set; }

        [DataMember()]
        public string Comment { get; set; }

        [DataMember()]
        public string Id { get; set; }

        public override string ToString()
        {
          // An unset Label makes this return null rather than an empty string.
          return Label;
        }
    }
}
