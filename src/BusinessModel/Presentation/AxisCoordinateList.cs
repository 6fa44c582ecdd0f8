/*
 * Serializable list of AxisCoordinate items whose owning parent is an IAxisCoordinateParent.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class AxisCoordinateList : ObjectWithParentList<AxisCoordinate, IAxisCoordinateParent>
    {
        public AxisCoordinateList()
            : base()
        { }
    }
}
