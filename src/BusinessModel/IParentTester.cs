/*
 * Lets an object report whether a given object may act as its parent.
 */
namespace ExcelXBRLGen.BusinessModel
{
    public interface IParentTester
    {
        bool CanBeParent(object possibleParent);
    }
}
