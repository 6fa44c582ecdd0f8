/*
 * Typed list of DomainDefinition items owned by an IDomainDefinitionParent, marked for
 * data-contract serialization.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class DomainDefinitionList : ObjectWithParentList<DomainDefinition, IDomainDefinitionParent>
    {

    }
}
