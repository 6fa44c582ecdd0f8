/*
 * Serializable list of ELRDefinition items owned by a StatementExtLinkRole; adds nothing to its
 * base list.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContractAttribute()]
    public class ELRDefinitionList : ObjectWithParentList<ELRDefinition, StatementExtLinkRole>
    {
        public ELRDefinitionList()
        {
        }
    }
}
