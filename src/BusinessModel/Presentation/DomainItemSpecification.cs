/*
 * Serializable record owned by a DomainSpecification through ObjectWithParent. Each property is a
 * DataMember so it survives DataContract serialization, and ToString returns the Label.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// An item of the domain specification, with the same data as a domain's item.
    /// </summary>
    [DataContract]
    public class DomainItemSpecification : ObjectWithParent<DomainSpecification>
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public ItemType ItemType { get; set; }

        [DataMember]
        public string Period { get; set; }

        [DataMember]
        public string DataType { get; set; }

        [DataMember]
        public bool IsCommon { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Lists and combo boxes that show the object without a display member fall back to
        /// ToString, so they show its label.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
    }
}
