/*
 * Gives an object a Parent of type P that can be read and replaced.
 */
namespace ExcelXBRLGen.BusinessModel
{
    public interface IObjectWithParent<P>
    {
        P Parent { get; set; }
    }
}
