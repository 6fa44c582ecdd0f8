/*
 * Declares a read-only Path string for objects that carry a path.
 */
namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    public interface IObjectWithPath
    {
        string Path { get; }
    }
}
