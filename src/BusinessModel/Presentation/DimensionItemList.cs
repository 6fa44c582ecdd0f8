/*
 * Serializable list of dimension items whose parent is an IDimensionItemParent.
 */
using System.Windows;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract()]
    public class DimensionItemList : ObjectWithParentList<DimensionItem, IDimensionItemParent>
    {
    }
}
