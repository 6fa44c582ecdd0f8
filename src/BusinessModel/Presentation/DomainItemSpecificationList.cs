namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Items of a domain specification; each added item gets the specification as Parent.
    /// </summary>
    public class DomainItemSpecificationList : ObjectWithParentList<DomainItemSpecification, DomainSpecification>
    {
    }
}
