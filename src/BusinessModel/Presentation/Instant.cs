/*
 * Two instant choices that data contracts serialize as the texts start and end.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public enum Instant
    {
        [EnumMember(Value = "start")]
        Start,
        [EnumMember(Value = "end")]
        End
    }
}
