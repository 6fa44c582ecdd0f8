/*
 * Exercises the presentation model objects without Excel. Lists set the parent of the items they
 * hold. Two domain values with one item label count as one. Cloning a table or an ELR copies its
 * axes, coordinates, hypercubes and domains as new objects whose parents point at the clone.
 */
using System.Linq;
using ExcelXBRLGen.BusinessModel.Presentation;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ListsHandTheirParentToTheItemsTheyHold()
        {
            TableDefinition table = new TableDefinition();
            AxisDefinition axis = new AxisDefinition();
            table.Axises.Add(axis);
            // Adding the axis to the table's own list makes the table its parent.
            Assert.Same(table, axis.Parent);

            // A list without a parent leaves the parent of a live object alone.
            AxisDefinitionList scratch = new AxisDefinitionList();
            scratch.Add(axis);
            Assert.Same(table, axis.Parent);

            // Setting the list's parent reaches every item it already holds.
            TableDefinition other = new TableDefinition();
            other.Axises = scratch;
            Assert.Same(other, axis.Parent);
        }

        [Fact]
        public void DomainValuesWithTheSameItemLabelCountOnce()
        {
            DomainDefinitionValue first = new DomainDefinitionValue { Dimension = new Dimension(), DimensionItem = new DimensionItem { Label = "Cash" } };
            DomainDefinitionValue second = new DomainDefinitionValue { Dimension = new Dimension(), DimensionItem = new DimensionItem { Label = "Cash" } };
            // The two values hold different new Dimension objects but share the label "Cash", and
            // Distinct with this comparer still leaves a single value.
            Assert.Single(new[] { first, second }.Distinct(new DomainDefinitionValueComparer()));
        }

        [Fact]
        public void CloneOfATableAxisAndElrIsDeep()
        {
            TableDefinition table = new TableDefinition { Name = "T1", RoleTypeDefintion = "Role" };
            AxisDefinition axis = new AxisDefinition { AxisType = AxisType.Row };
            AxisCoordinate coordinate = new AxisCoordinate { Text = "Cash" };
            axis.AxisCoordinates.Add(coordinate);
            table.Axises.Add(axis);

            // Clone returns object, hence the cast. The asserts after it check that the nested
            // axis and coordinate are new objects that keep their text.
            TableDefinition tableClone = (TableDefinition)table.Clone();
            AxisDefinition axisClone = tableClone.Axises[0];
            Assert.NotSame(axis, axisClone);
            Assert.NotSame(coordinate, axisClone.AxisCoordinates[0]);
            Assert.Equal("Cash", axisClone.AxisCoordinates[0].Text);
            // The cloned axis must point at the cloned table, not at the original one it was
            // copied from.
            Assert.Same(tableClone, axisClone.Parent);
            Assert.Equal("Role", tableClone.RoleTypeDefintion);

            ELRDefinition elr = new ELRDefinition();
            HypercubeDefinition hypercube = new HypercubeDefinition { Name = "H", Arcrole = "notAll" };
            hypercube.Domains.Add(new DomainDefinition { Text = "Dom" });
            elr.Hypercubes.Add(hypercube);
            ELRDefinition elrClone = (ELRDefinition)elr.Clone();
            Assert.NotSame(hypercube, elrClone.Hypercubes[0]);
            Assert.NotSame(hypercube.Domains[0], elrClone.Hypercubes[0].Domains[0]);
            Assert.Equal("notAll", elrClone.Hypercubes[0].Arcrole);
            // A hypercube's parent is the ELR that holds it, so the cloned hypercube points at the
            // cloned ELR.
            Assert.Same(elrClone, elrClone.Hypercubes[0].Parent);
        }
    }
}
