/*
 * Collects, for a selected row and column coordinate pair, the dimension values that apply to the
 * cell, for subscribers of a selection event. The constructor gathers each coordinate's own values
 * plus those inherited from its ancestor coordinates. It then finds the axis that owns the row
 * coordinate, or the column one if the row is null. Every value found anywhere under the Z axes
 * beside that axis is added. Either coordinate may be null, which leaves its list empty; with both
 * null, no Z values are gathered either.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public class AxisCoordinateSelectedEventArgs : EventArgs
    {
        public AxisCoordinateSelectedEventArgs(AxisCoordinate rowCoord, AxisCoordinate colCoord)
        {
            RowCoordinate = rowCoord;
            ColCoordinate = colCoord;

            // A null coordinate yields an empty list, so both lists are always non-null.
            RowCoordinateValues = new List<AxisCoordinateValue>(getCoordinateValues(rowCoord));
            ColCoordinateValues = new List<AxisCoordinateValue>(getCoordinateValues(colCoord));
            ZAxisCoordinateValues = new List<AxisCoordinateValue>();

            if (rowCoord != null || colCoord != null)
            {
                AxisDefinition coordinateAxis = null;
                if (rowCoord != null)
                {
                    coordinateAxis = getAxisDefinition(rowCoord);
                }
                else
                {
                    coordinateAxis = getAxisDefinition(colCoord);
                }

                // A coordinate chain that does not end in an AxisDefinition gives null here, and
                // then no Z values are collected.
                if (coordinateAxis != null)
                {
                    // Z values come from every Z-typed axis among the sibling axes of the found
                    // axis, in list order; duplicates across Z axes are kept.
                    foreach (AxisDefinition zaxisDef in coordinateAxis.Parent.Axises.Where(a => a.AxisType == AxisType.Z))
                    {
                        ZAxisCoordinateValues.AddRange(getValuesFromZAxis(zaxisDef));
                    }
                }
            }
        }

        /// <summary>
        /// Climbs Parent links through nested AxisCoordinate objects until it reaches a
        /// non-coordinate parent, and returns that parent if it is an AxisDefinition, else null.
        /// </summary>
        private static AxisDefinition getAxisDefinition(IAxisCoordinateParent coordinate)
        {
            AxisDefinition result = null;

            while (coordinate != null && result == null)
            {
                AxisCoordinate coord = coordinate as AxisCoordinate;
                if (coord != null)
                {
                    coordinate = coord.Parent;
                }
                else
                {
                    result = coordinate as AxisDefinition;
                    coordinate = null;
                }
            }

            return result;
        }

        private List<AxisCoordinateValue> getValuesFromZAxis(AxisDefinition axisDef)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();

            foreach (AxisCoordinate coord in axisDef.AxisCoordinates)
            {
                result.AddRange(getValuesFromCoordinate(coord));
            }

            return result;
        }

        /// <summary>
        /// Depth-first: a coordinate's own values come before those of its children, recursively,
        /// with no de-duplication.
        /// </summary>
        private List<AxisCoordinateValue> getValuesFromCoordinate(AxisCoordinate coord)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();

            result.AddRange(coord.AxisCoordinateValues);
            
            foreach (AxisCoordinate child in coord.AxisCoordinates)
            {
                result.AddRange(getValuesFromCoordinate(child));
            }

            return result;
        }

        /// <summary>
        /// Walks from the coordinate up through its ancestor coordinates. A value is added only if
        /// no value collected so far has a dimension with the same domain item name, so the value
        /// nearest the selected coordinate wins. For example, if a child and its parent both carry
        /// a value for domain item A, only the child's is kept.
        /// </summary>
        private List<AxisCoordinateValue> getCoordinateValues(AxisCoordinate coordinate)
        {
            List<AxisCoordinateValue> result = new List<AxisCoordinateValue>();

            IAxisCoordinateParent parent = coordinate;
            while (parent != null)
            {
                AxisCoordinate coord = parent as AxisCoordinate;
                if (coord != null)
                {
                    foreach(var val in coord.AxisCoordinateValues)
                    {
                        var existVal = result.Where(v => checkEqualIgnoreAlternatives(v.Dimension, val.Dimension)).FirstOrDefault();
                        if(existVal == null)
                        {
                            result.Add(val);
                        }
                    }
                    parent = coord.Parent;
                }
                else
                {
                    parent = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if two dimension instances are 'equal', i.e. they have the same name.
        /// </summary>
        private bool checkEqual(Dimension first, Dimension second)
        {
            return (first == null && second == null) ||
                (first != null && second != null && first.Name == second.Name);
        }

        /// <summary>
        /// Checks if two dimension instances are 'equal', i.e. their domain items have the same name.
        /// </summary>
        private bool checkEqualIgnoreAlternatives(Dimension first, Dimension second)
        {
            return (first == null && second == null) ||
                (first != null && second != null && first.DomainItem.Name == second.DomainItem.Name);
        }

        public List<AxisCoordinateValue> RowCoordinateValues { get; private set; }

        public List<AxisCoordinateValue> ColCoordinateValues { get; private set; }

        public List<AxisCoordinateValue> ZAxisCoordinateValues { get; private set; }

        public AxisCoordinate RowCoordinate { get; private set; }

        public AxisCoordinate ColCoordinate { get; private set; }

        /// <summary>
        /// Flag indicating if this instance contains any coordinate values
        /// </summary>
        public bool HasValues => RowCoordinateValues.Count > 0 || ColCoordinateValues.Count > 0 || ZAxisCoordinateValues.Count > 0;
    }
}
