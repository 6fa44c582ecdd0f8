/*
 * Contract for objects that expose an Id and a replaceable DimensionDefinitionList.
 */
namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public interface IDimensionDefinitionParent
    {
        string Id { get; }

        DimensionDefinitionList DimensionsDefinition { get; set; }
    }
}
