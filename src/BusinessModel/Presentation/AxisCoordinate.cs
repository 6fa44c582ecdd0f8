/*
 * Defines three axis kinds and a contract for objects that expose an Id and hold an
 * AxisCoordinateList.
 */
namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public enum AxisType
    {
        Z,
        Row,
        Column
    }

    public interface IAxisCoordinateParent
    {
        AxisCoordinateList AxisCoordinates { get; set; }

        string Id { get; }
    }
}
