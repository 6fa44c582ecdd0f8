using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// The XBRL role of an item; the EnumMember values are the text written when serialized.
    /// </summary>
    public enum ItemType
    {
        [EnumMember(Value = "Primary item")]
        PrimaryItem,
        [EnumMember(Value = "Explicit dimension")]
        ExplicitDimension,
        [EnumMember(Value = "Typed dimension")]
        TypedDimension,
        [EnumMember(Value = "Default member")]
        DefaultMember,
        [EnumMember(Value = "Member")]
        Member,
        [EnumMember(Value = "Typed domain")]
        TypedDomain
    }

    /// <summary>
    /// For objects that own a list of dimension items.
    /// </summary>
    public interface IDimensionItemParent
    {
        DimensionItemList DimensionItems { get; set; }
    }
}
