namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Dimensions of a domain definition; each added dimension gets the domain definition as Parent.
    /// </summary>
    public class DimensionDefinitionList : ObjectWithParentList<DimensionDefinition, DomainDefinition>
    {
    }
}
