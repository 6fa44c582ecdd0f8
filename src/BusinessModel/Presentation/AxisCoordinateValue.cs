/*
 * Pairs a Dimension with a chosen DimensionItem as one value of an axis coordinate, serialized as
 * a data contract and copyable through Clone.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContractAttribute()]
    public class AxisCoordinateValue : ObjectWithParent<AxisCoordinate>, ICloneable
    {
        [DataMemberAttribute()]
        public Dimension Dimension { get; set; }

        [DataMemberAttribute()]
        public DimensionItem DimensionItem { get; set; }

        /// <summary>
        /// Shallow copy: the new value shares the same Dimension and DimensionItem objects, and
        /// Parent is not copied.
        /// </summary>
        public object Clone()
        {
            return new AxisCoordinateValue { Dimension = Dimension, DimensionItem = DimensionItem, ExtensionData = ExtensionData };
        }
    }
}
