/*
 * Typed list of AxisCoordinateValue items whose parent is an AxisCoordinate.
 */
namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public class AxisCoordinateValueList : ObjectWithParentList<AxisCoordinateValue, AxisCoordinate>
    {
    }
}
