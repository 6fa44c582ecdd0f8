/*
 * These tests drive the add-in's domain editors as a user would: they click ribbon buttons, then
 * call the open form's or pane's private event handlers through Handle and read its private
 * controls through Field. They check the result in the DataModelManager singleton and in the
 * ribbon's cboDom drop-down. Each test's constructor calls AddInHost.NewModel, so every test
 * starts from the empty model saved at start-up. Several tests save the model to a temp .exc file
 * and load it again, to check that values and object links survive the round trip.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class DomainTests
    {
        public DomainTests()
        {
            AddInHost.NewModel();
        }

        [Fact]
        public void DomainsAddedRenamedAndRemovedInTheEditorReachTheModelAndTheDropDown()
        {
            AddInHost.Button("cmdEditDomains").PerformClick();
            // Application.OpenForms lists forms in the order they opened, so Last takes the editor
            // this click just opened even if an earlier one is still open.
            frmEditDomains form = Application.OpenForms.OfType<frmEditDomains>().Last();
            RibbonDropDown cboDom = AddInHost.Ribbon.cboDom;

            Handle(form, "cmdAdd_Click");
            Domain domain = DataModelManager.Instance.AvailableDomains.Last();
            // The new domain must be shown in the editor's property grid and appear as the
            // drop-down's last item, so the model list and the drop-down stay in step.
            Assert.Same(domain, Field<PropertyGrid>(form, "pgDomain").SelectedObject);
            Assert.Same(domain, cboDom.Items.Last().Tag);

            // A name typed in the property grid shows in the drop-down.
            domain.Name = "Base items";
            // The values are set on the object directly, so the grid's change handler is called by
            // hand with a null sender and null event args, as no edit went through the grid.
            domain.IsPrimaryItemsDomain = true;
            Handle(form, "pgDomain_PropertyValueChanged", null, null);
            Assert.Equal("Base items", cboDom.Items.Last().Label);
            // Equal counts show that the rename replaced the drop-down's label and did not add a
            // second item for the same domain.
            Assert.Equal(DataModelManager.Instance.AvailableDomains.Count, cboDom.Items.Count);

            // Removing through the editor must drop the domain both from the model and from the
            // drop-down items, matched by Tag.
            Handle(form, "cmdRemove_Click");
            Assert.DoesNotContain(domain, DataModelManager.Instance.AvailableDomains);
            Assert.DoesNotContain(cboDom.Items, i => i.Tag == domain);
            form.Close();
        }

        [Fact]
        public void ItemsAndADimensionHierarchyMadeInTheItemsEditorSurviveSaveAndLoad()
        {
            // Adding the domain straight to AvailableDomains is enough to give it a drop-down
            // item, which Single then finds by Tag; selecting it makes cmdEditOneDomain open the
            // editor on this domain.
            Domain domain = new Domain { Name = "Regions", Code = "RG" };
            DataModelManager.Instance.AvailableDomains.Add(domain);
            RibbonDropDown cboDom = AddInHost.Ribbon.cboDom;
            cboDom.SelectedItem = cboDom.Items.Single(i => i.Tag == domain);
            AddInHost.Button("cmdEditOneDomain").PerformClick();
            frmEditDomainItems form = Application.OpenForms.OfType<frmEditDomainItems>().Last();
            Assert.Same(domain, form.Domain);

            DataGridView grid = Field<DataGridView>(form, "dgvItems");
            BindingSource items = Field<BindingSource>(form, "itemsBindingSource");
            // Four rows of id, name and label; in the loop row 0 becomes the explicit dimension
            // and rows 1 to 3 members, all of string data type.
            string[,] rows = { { "rg_dim", "dim", "Region" }, { "rg_x1", "x1", "Europe" }, { "rg_x2", "x2", "Spain" }, { "rg_x3", "x3", "Gone" } };
            for (int r = 0; r < 4; r++)
            {
                // Each click adds one grid row, so row r exists before its cells are written, and
                // the cell writes reach domain.Items through the binding.
                Handle(form, "cmdAddItem_Click");
                grid.Rows[r].Cells["colId"].Value = rows[r, 0];
                grid.Rows[r].Cells["colName"].Value = rows[r, 1];
                grid.Rows[r].Cells["colLabel"].Value = rows[r, 2];
                grid.Rows[r].Cells["colItemType"].Value = r == 0 ? ItemType.ExplicitDimension : ItemType.Member;
                grid.Rows[r].Cells["colDataType"].Value = "stringItemType";
            }
            // Position 3 is the "rg_x3" row, so removing it leaves rg_dim, rg_x1 and rg_x2, as the
            // next assertion checks.
            items.Position = 3;
            Handle(form, "cmdRemoveItem_Click");
            Assert.Equal(new[] { "rg_dim", "rg_x1", "rg_x2" }, domain.Items.Select(i => i.Id));

            // The dimension takes the selected item; each member goes under the node selected last.
            items.Position = 0;
            // Trace: the dimension is made from rg_dim at position 0, x1 goes under the dimension
            // as Europe, then x2 goes under Europe, the node selected last; the asserts after
            // loading check that Spain sits under Europe.
            Handle(form, "cmdAddDimension_Click");
            items.Position = 1;
            Handle(form, "cmdAddMember_Click");
            items.Position = 2;
            Handle(form, "cmdAddMember_Click");
            form.Close();

            string file = Path.Combine(Path.GetTempPath(), "domains.exc");
            DataModelManager.Instance.Save(file);
            // Load returns true when the file was read.
            Assert.True(DataModelManager.Instance.Load(file));

            Domain loaded = DataModelManager.Instance.AvailableDomains.Single(d => d.Code == "RG");
            Assert.Equal(ItemType.ExplicitDimension, loaded.Items[0].ItemType);
            Assert.Equal("stringItemType", loaded.Items[2].DataType);
            Dimension dimension = loaded.Dimensions.Single();
            // Assert.Same checks that links from the dimension tree to domain items are restored
            // to the loaded items themselves, not to separate copies.
            Assert.Same(loaded.Items[0], dimension.DomainItem);
            Assert.Equal("dim", dimension.Name);
            DimensionItem europe = dimension.DimensionItems.Single();
            Assert.Same(loaded.Items[1], europe.DomainItem);
            Assert.Same(loaded.Items[2], europe.DimensionItems.Single().DomainItem);
            Assert.Equal("Spain", europe.DimensionItems[0].Label);
            // The Parent back-link of the nested item must be set again on load.
            Assert.Same(europe, europe.DimensionItems[0].Parent);

            // The loaded domains still drive the drop-down.
            DataModelManager.Instance.AvailableDomains.Remove(loaded);
            // Removing a loaded domain must still update the drop-down, so the ribbon follows the
            // collection that was loaded, not only the one it first saw.
            Assert.DoesNotContain(cboDom.Items, i => i.Tag == loaded);
        }

        [Fact]
        public void ThePaneEditsTheDomainSpecificationAndDimensionSettingsOfTheModelLoadedLast()
        {
            AddInHost.Button("cmdConfigureDomains").PerformClick();
            UCDomainSpecification pane = UserControlManager.Instance.DomainSpec;
            // Other tests load models without the ribbon, which is what refreshes the pane.
            pane.Refresh();
            // pgCommonConfig and pgDomainSpecification are the pane's two grids; their
            // SelectedObject values are the objects the pane edits.
            object config = Field<PropertyGrid>(pane, "pgCommonConfig").SelectedObject;
            object spec = Field<PropertyGrid>(pane, "pgDomainSpecification").SelectedObject;
            Assert.Same(DataModelManager.Instance.CommonConfig, config);
            // Values are set through TypeDescriptor, the same path a PropertyGrid uses to write a
            // property.
            TypeDescriptor.GetProperties(config)["DimPrefix"].SetValue(config, "dim");
            TypeDescriptor.GetProperties(config)["DimSchemaFilename"].SetValue(config, "dim/dim.xsd");
            TypeDescriptor.GetProperties(spec)["Name"].SetValue(spec, "Spec");
            ((DomainSpecification)spec).Items.Add(new DomainItemSpecification { Id = "s1" });

            string file = Path.Combine(Path.GetTempPath(), "spec.exc");
            DataModelManager.Instance.Save(file);
            Assert.True(DataModelManager.Instance.Load(file));
            // Refresh after Load so the grids select the newly loaded objects; the Same checks
            // then prove they point at the model's current instances.
            pane.Refresh();

            CommonConfig loaded = (CommonConfig)Field<PropertyGrid>(pane, "pgCommonConfig").SelectedObject;
            Assert.Same(DataModelManager.Instance.CommonConfig, loaded);
            Assert.Equal("dim", loaded.DimPrefix);
            Assert.Equal("dim/dim.xsd", loaded.DimSchemaFilename);
            DomainSpecification loadedSpec = (DomainSpecification)Field<PropertyGrid>(pane, "pgDomainSpecification").SelectedObject;
            Assert.Same(DataModelManager.Instance.DomainSpecification, loadedSpec);
            Assert.Equal("Spec", loadedSpec.Name);
            // The spec item added before saving must come back with Parent set to the loaded spec.
            Assert.Same(loadedSpec, loadedSpec.Items.Single().Parent);
        }

        [Fact]
        public void DimensionSettingsAreRaisedUnderTheirOwnNames()
        {
            CommonConfig config = DataModelManager.Instance.CommonConfig;
            System.Collections.Generic.List<string> changed = new System.Collections.Generic.List<string>();
            config.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            config.DimSchemaFilename = "dim/dim.xsd";
            config.DimNamespace = "http://example.com/dim";
            config.DimPrefix = "dim";
            // Each setting raises PropertyChanged once under its own name, in the order it was
            // set.
            Assert.Equal(new[] { "DimSchemaFilename", "DimNamespace", "DimPrefix" }, changed);
        }

        [Fact]
        public void ADimensionAddedWithoutAnItemIsNotTyped()
        {
            // A dimension with no domain item assigned must not report itself as typed.
            Assert.False(new Dimension { Name = "dim" }.IsTypedDimension);
        }

        /// <summary>
        /// With no args the handler gets the usual (null, EventArgs.Empty) sender and event pair;
        /// otherwise the args go through as given. A wrong handler name leaves GetMethod with null
        /// and the test fails with a NullReferenceException.
        /// </summary>
        private static void Handle(object target, string handler, params object[] args)
        {
            target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        /// <summary>
        /// Reads a non-public instance field, such as a form's control, and casts it to T.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
