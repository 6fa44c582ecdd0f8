namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Tables of a statement; each added table gets the statement as Parent.
    /// </summary>
    public class TableDefinitionList : ObjectWithParentList<TableDefinition, StatementTable>
    {
    }
}
