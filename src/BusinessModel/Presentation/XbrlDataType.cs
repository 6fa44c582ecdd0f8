/*
 * Keeps a process-wide registry of XBRL data types keyed by name. The registry starts with one
 * entry per XBRL 2.1 item type in _xbrl21ItemTypes, each with the xbrli prefix, namespace and
 * instance schema location. The TypesByName setter replaces the whole registry and builds a fresh
 * default set when given null. Each instance is a data contract and prints as prefix:localName.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ExcelXBRLGen.BusinessModel.FileWrappers;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// An XBRL data type an item can be declared with. The registry is keyed by the name held in
    /// DomainItem.DataType and is saved with the project; a new project starts with the XBRL 2.1
    /// item types.
    /// </summary>
    [DataContract]
    public class XbrlDataType
    {
        public const string XBRLI_PREFIX = "xbrli";
        public const string XBRLI_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd";

        /// <summary>
        /// Static initializers run in text order, so this array must stay above _typesByName;
        /// placed below it, createDefaultTypes would loop over null and the type would fail to
        /// initialise.
        /// </summary>
        private static readonly string[] _xbrl21ItemTypes =
        {
            "decimalItemType", "floatItemType", "doubleItemType", "monetaryItemType", "sharesItemType",
            "pureItemType", "fractionItemType", "integerItemType", "nonPositiveIntegerItemType",
            "negativeIntegerItemType", "longItemType", "intItemType", "shortItemType", "byteItemType",
            "nonNegativeIntegerItemType", "unsignedLongItemType", "unsignedIntItemType",
            "unsignedShortItemType", "unsignedByteItemType", "positiveIntegerItemType", "stringItemType",
            "booleanItemType", "hexBinaryItemType", "base64BinaryItemType", "anyURIItemType",
            "QNameItemType", "durationItemType", "dateTimeItemType", "timeItemType", "dateItemType",
            "gYearMonthItemType", "gYearItemType", "gMonthDayItemType", "gDayItemType", "gMonthItemType",
            "normalizedStringItemType", "tokenItemType", "languageItemType", "NameItemType",
            "NCNameItemType"
        };

        /// <summary>
        /// Shared by all callers; replacing it swaps the whole map rather than merging entries.
        /// </summary>
        private static Dictionary<string, XbrlDataType> _typesByName = createDefaultTypes();

        [DataMember]
        public string LocalName { get; set; }

        [DataMember]
        public string Namespace { get; set; }

        [DataMember]
        public string Prefix { get; set; }

        [DataMember]
        public string SchemaLocation { get; set; }

        /// <summary>
        /// Never null: a project saved without types keeps the default ones.
        /// </summary>
        public static Dictionary<string, XbrlDataType> TypesByName
        {
            get => _typesByName;
            // A non-null dictionary is taken as it stands: defaults are not merged in and keys are
            // not checked against LocalName.
            set => _typesByName = value ?? createDefaultTypes();
        }

        public override string ToString()
        {
            // For example, decimalItemType prints as "xbrli:decimalItemType"; a null Prefix gives
            // ":decimalItemType".
            return Prefix + ":" + LocalName;
        }

        private static Dictionary<string, XbrlDataType> createDefaultTypes()
        {
            Dictionary<string, XbrlDataType> types = new Dictionary<string, XbrlDataType>();
            foreach (string name in _xbrl21ItemTypes)
            {
                // Add throws ArgumentException on a repeated name, so every entry of the array
                // must be distinct; each key equals its LocalName.
                types.Add(name, new XbrlDataType
                {
                    LocalName = name,
                    Namespace = NamespaceConstants.XBRLI_NS,
                    Prefix = XBRLI_PREFIX,
                    SchemaLocation = XBRLI_SCHEMA_LOCATION
                });
            }
            return types;
        }
    }
}
