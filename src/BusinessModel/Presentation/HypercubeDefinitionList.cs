namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Hypercubes of an extended link role; each added hypercube gets the ELR as Parent.
    /// </summary>
    public class HypercubeDefinitionList : ObjectWithParentList<HypercubeDefinition, ELRDefinition>
    {
    }
}
