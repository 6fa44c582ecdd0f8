/*
 * Contract for an Id-bearing owner of a DomainDefinitionList, implemented by DomainDefinition
 * itself.
 */
namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public interface IDomainDefinitionParent
    {
        string Id { get; }

        DomainDefinitionList DomainsDefinition { get; set; }
    }
}
