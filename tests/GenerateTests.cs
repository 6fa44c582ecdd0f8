/*
 * These tests build a small XBRL model in the DataModelManager singleton with buildModel, run
 * GenerateXBRL into a new temp folder, and read the written schemas and linkbases with XmlDocument
 * to check file names, hrefs, roles and arcs. Errors during generation go to a RefusingOwner,
 * whose Handle getter counts the call and throws, so a failed generation shows up as a count
 * instead of a modal box. Other tests call EntryGenerator directly, or drive the parameter forms
 * through their private text boxes and OK handler and then save and load the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ExcelXBRLGen.BusinessModel.FileWrappers;
using ExcelXBRLGen.BusinessModel.Presentation;
using Xunit;

namespace ExcelXBRLGen.Tests
{
    public class GenerateTests
    {
        public GenerateTests()
        {
            AddInHost.NewModel();
        }

        /// <summary>
        /// The XLink and XBRL 2003 linkbase namespace URIs, used to look up namespaced attributes
        /// and elements.
        /// </summary>
        private const string XLINK = "http://www.w3.org/1999/xlink";
        private const string LINK = "http://www.xbrl.org/2003/linkbase";

        [Fact]
        public void GenerateWritesEveryFileAndTheDefinitionLinkbaseMatchesTheTableSchema()
        {
            string folder = newFolder();
            buildModel("monetaryItemType");
            RefusingOwner owner = new RefusingOwner();
            // True and no call to the owner's Handle mean generation reported no error.
            Assert.True(DataModelManager.Instance.GenerateXBRL(folder, "fr", owner));
            Assert.Equal(0, owner.Asked);

            // Label files take the chosen language, as the schemas' linkbaseRefs do.
            foreach (string file in new[] { "dim/dims.xsd", "dim/dims-labFR.xml", "dim/dims-common.xsd", "dict/bi.xsd",
                "dict/bi-labFR.xml", "dict/bi-def.xml", "dict/rg.xsd", "dict/rg-labFR.xml", "dict/rg-def.xml",
                "tab/t1.xsd", "tab/t1-rend.xml", "tab/t1-labFR.xml", "tab/t1-def.xml", "eu/entry.xsd" })
                Assert.True(File.Exists(Path.Combine(folder, file)), file);

            // Every href of the definition linkbase names a written file and an id in it; each
            // roleRef finds the roleType of its URI in the table schema.
            XmlDocument def = load(Path.Combine(folder, "tab/t1-def.xml"));
            foreach (XmlElement e in def.GetElementsByTagName("*").Cast<XmlElement>().Where(e => e.HasAttribute("href", XLINK)))
            {
                // Splitting on '#' gives the file, taken relative to the tab folder, and the id
                // inside it; hrefs starting with "http:" point outside the folder and are skipped.
                string[] href = e.GetAttribute("href", XLINK).Split('#');
                if (href[0].StartsWith("http:"))
                    continue;
                // SingleOrDefault gives null when no element has the id, which fails the assert; a
                // duplicate id throws.
                XmlElement target = load(Path.Combine(folder, "tab", href[0])).GetElementsByTagName("*").Cast<XmlElement>()
                    .SingleOrDefault(t => t.GetAttribute("id") == href[1]);
                Assert.True(target != null, e.GetAttribute("href", XLINK));
                if (e.LocalName == "roleRef")
                    Assert.Equal(e.GetAttribute("roleURI"), target.GetAttribute("roleURI"));
            }

            // The links use exactly the roles the schema declares for the ELR, the exclusion cube
            // and the dimension whose member another dimension already uses.
            List<string> schemaRoles = load(Path.Combine(folder, "tab/t1.xsd")).GetElementsByTagName("roleType", LINK)
                .Cast<XmlElement>().Where(r => r.GetAttribute("id").StartsWith("t1_")).Select(r => r.GetAttribute("roleURI")).OrderBy(r => r).ToList();
            // Both role lists are sorted, so they are compared regardless of the order in which
            // the schema and linkbase list them.
            List<string> linkRoles = def.GetElementsByTagName("definitionLink", LINK)
                .Cast<XmlElement>().Select(l => l.GetAttribute("role", XLINK)).OrderBy(r => r).ToList();
            Assert.Equal(3, schemaRoles.Count);
            Assert.Equal(schemaRoles, linkRoles);
            List<XmlElement> arcs = def.GetElementsByTagName("definitionArc", LINK).Cast<XmlElement>().ToList();
            // Exactly two definition arcs point into one of these roles through their
            // xbrldt:targetRole attribute.
            Assert.Equal(2, arcs.Count(a => linkRoles.Contains(a.GetAttribute("targetRole", "http://xbrl.org/2005/xbrldt"))));
            // US sits under EU where both are chosen; alone, it sits under the dimension.
            Assert.Equal(new[] { "rg_1 rg_2" }, arcs.Where(a => a.GetAttribute("arcrole", XLINK).EndsWith("domain-member"))
                .Select(a => a.GetAttribute("from", XLINK) + " " + a.GetAttribute("to", XLINK)));
        }

        [Fact]
        public void DefaultMembersAndHypercubeLabelsPointAtValidTargets()
        {
            string folder = newFolder();
            buildModel("monetaryItemType");
            DataModelManager model = DataModelManager.Instance;
            // EU is the default of AREA, and US, under EU, is marked default too.
            Domain regions = model.AvailableDomains[1];
            Dimension area = regions.Dimensions[0];
            regions.ContainsDefault = area.ContainsDefault = true;
            // DimensionItems[0] of AREA is EU and EU's own DimensionItems[0] is US; Default takes
            // the string "true".
            area.DimensionItems[0].Default = area.DimensionItems[0].DimensionItems[0].Default = "true";
            // A table file name without the .xsd extension still gets its schema written as t1.xsd.
            model.StatementsTable[0].TargetFileName = model.StatementsHypercube[1].TargetFileName = "tab/t1.xbrl";
            Assert.True(model.GenerateXBRL(folder, "fr", new RefusingOwner()));

            // Only the dimension originates the dimension-default arc; the member below it is a domain-member.
            XmlElement defaultLink = load(Path.Combine(folder, "dict/rg-def.xml")).GetElementsByTagName("definitionLink", LINK)
                .Cast<XmlElement>().Single(l => l.GetAttribute("role", XLINK) == "http://test/dim/dimension-default");
            // Exactly two arcs, in this order: dimension-default from Area to EU, then
            // domain-member from EU to US; the arcrole is cut to its last path segment.
            Assert.Equal(new[] { "dimension-default Area EU", "domain-member EU US" }, defaultLink.GetElementsByTagName("definitionArc", LINK)
                .Cast<XmlElement>().Select(a => a.GetAttribute("arcrole", XLINK).Split('/').Last() + " " + a.GetAttribute("from", XLINK) + " " + a.GetAttribute("to", XLINK)));

            // The hypercube's label locator names the generated schema.
            XmlDocument schema = load(Path.Combine(folder, "tab/t1.xsd"));
            List<string> hrefs = load(Path.Combine(folder, "tab/t1-labFR.xml")).GetElementsByTagName("loc", LINK).Cast<XmlElement>()
                .Select(l => l.GetAttribute("href", XLINK)).Where(h => h.EndsWith("#t1_Hypercube")).ToList();
            // Exactly one label locator names the hypercube, through "t1.xsd" rather than the
            // ".xbrl" name set above, and the schema holds exactly one element with that id.
            Assert.Equal(new[] { "t1.xsd#t1_Hypercube" }, hrefs);
            Assert.Single(schema.GetElementsByTagName("*").Cast<XmlElement>(), e => e.GetAttribute("id") == "t1_Hypercube");
        }

        [Fact]
        public void EntryPointImportsTheCreatedSchemasRelativeToItself()
        {
            string folder = newFolder();
            // CreatedFiles maps each created schema's namespace to its path relative to the output
            // folder.
            DataModelManager.Instance.Parameters = new Parameters { EntryParameters = new EntryParameters { CreatedFiles = new Dictionary<string, string>
                { { "http://test/t1", "tab/t1.xsd" }, { "http://test/t2", "entry/t2.xsd" } } } };
            EntryGenerator.Generate("entry/entry.xsd", "http://test/entry", "ent", folder);

            XmlElement schema = load(Path.Combine(folder, "entry/entry.xsd")).DocumentElement;
            Assert.Equal("http://test/entry", schema.GetAttribute("targetNamespace"));
            Assert.Equal("http://test/entry", schema.GetAttribute("xmlns:ent"));
            Dictionary<string, string> imports = schema.GetElementsByTagName("import", "http://www.w3.org/2001/XMLSchema").Cast<XmlElement>()
                .ToDictionary(i => i.GetAttribute("namespace"), i => i.GetAttribute("schemaLocation"));
            // The entry schema is written in entry/, so tab/t1.xsd becomes ../tab/t1.xsd, and
            // entry/t2.xsd, in the same folder, becomes just t2.xsd.
            Assert.Equal("../tab/t1.xsd", imports["http://test/t1"]);
            Assert.Equal("t2.xsd", imports["http://test/t2"]);
        }

        [Fact]
        public void AnUnregisteredDataTypeIsReportedAndGenerateFails()
        {
            // The data type given here goes to bi_1, the top of the BI dimension, so the model has
            // one item whose type is not registered.
            buildModel("noSuchItemType");
            RefusingOwner owner = new RefusingOwner();
            Assert.False(DataModelManager.Instance.GenerateXBRL(newFolder(), "en", owner));
            // Generation returns false, and the owner's Handle was read once, for the one error
            // box.
            Assert.Equal(1, owner.Asked);
        }

        [Fact]
        public void EntryPointAndExportParametersAreEditedAndKeptAcrossSaveAndLoad()
        {
            // Reading AddIn starts the add-in if no earlier test has.
            XBRLGenerator addIn = AddInHost.AddIn;
            // With Parameters cleared, each form starts from empty fields.
            DataModelManager.Instance.Parameters = null;
            EntryPointSchemaForm entry = new EntryPointSchemaForm();
            field(entry, "txtTargetFile").Text = "out/entry.xsd";
            field(entry, "txtTargetName").Text = "http://test/entry";
            field(entry, "txtPrefix").Text = "ent";
            // Calling the OK handler stores the form's text boxes in the model's Parameters.
            click(entry, "cmdOk_Click");
            ExportXBRLParametersForm export = new ExportXBRLParametersForm();
            field(export, "txtLocation").Text = "/tmp/xbrl";
            field(export, "txtLanguage").Text = "fr";
            click(export, "cmdOk_Click");
            // Cancel stores nothing.
            field(new ExportXBRLParametersForm(), "txtLanguage").Text = "de";

            string file = Path.Combine(newFolder(), "parameters.exc");
            DataModelManager.Instance.Save(file);
            Assert.True(DataModelManager.Instance.Load(file));
            Parameters loaded = DataModelManager.Instance.Parameters;
            Assert.Equal("out/entry.xsd", loaded.EntryParameters.TargetFile);
            Assert.Equal("http://test/entry", loaded.EntryParameters.TargetName);
            Assert.Equal("ent", loaded.EntryParameters.Prefix);
            Assert.Equal("/tmp/xbrl", loaded.ExportParameters.Location);
            Assert.Equal("fr", loaded.ExportParameters.Language);
            // A form made after loading shows the stored language, so the form fills its fields
            // from the current Parameters.
            Assert.Equal("fr", field(new ExportXBRLParametersForm(), "txtLanguage").Text);
        }

        /// <summary>
        /// A fresh model: a base items domain, a region domain with two dimensions sharing the
        /// member EU (US under EU in the first), a table whose axes carry values, and its hypercube statement with an "All"
        /// cube over both dimensions and a "notAll" cube.
        /// </summary>
        private static void buildModel(string dataType)
        {
            DataModelManager model = DataModelManager.Instance;
            // Clearing the lists keeps the indices the tests use fixed, such as
            // AvailableDomains[1] and StatementsHypercube[1].
            model.AvailableDomains.Clear();
            model.StatementsTable.Clear();
            model.StatementsHypercube.Clear();
            model.Parameters = null;
            // These paths and the namespace decide the dim/ files the first test expects.
            model.CommonConfig.DimSchemaFilename = "dim/dims.xsd";
            model.CommonConfig.DimCommonSchemaFilename = "dim/dims-common.xsd";
            model.CommonConfig.DimNamespace = "http://test/dim";
            model.CommonConfig.DimPrefix = "dim";

            Domain baseItems = domain("Base items", "bi");
            baseItems.IsPrimaryItemsDomain = true;
            // BI has bi_1 at its top and bi_2 "Cash" as its single member, so primary[0] is Cash;
            // bi_1 takes the data type under test.
            DimensionItem[] primary = dimension(baseItems, "BI", item(baseItems, "bi_1", "Assets", ItemType.PrimaryItem, dataType),
                item(baseItems, "bi_2", "Cash", ItemType.PrimaryItem, "monetaryItemType"));
            Domain regions = domain("Regions", "rg");
            DomainItem eu = item(regions, "rg_1", "EU", ItemType.Member, "stringItemType");
            DomainItem us = item(regions, "rg_2", "US", ItemType.Member, "stringItemType");
            // AREA has the top rg_d1 and the members EU and then US, which nests under EU, so
            // area[0] is EU and area[1] is US.
            DimensionItem[] area = dimension(regions, "AREA", item(regions, "rg_d1", "Area", ItemType.ExplicitDimension, "stringItemType"), eu, us);
            // ORIGIN reuses the EU domain item but gets its own DimensionItem for it.
            DimensionItem[] origin = dimension(regions, "ORIGIN", item(regions, "rg_d2", "Origin", ItemType.ExplicitDimension, "stringItemType"), eu);
            model.AvailableDomains.Add(baseItems);
            model.AvailableDomains.Add(regions);

            StatementTable statement = new StatementTable { TargetFileName = "tab/t1.xsd", TargetNamespace = "http://test/t1",
                RenderingPath = "http://www.eurofiling.info/eu/fr/xbrl/2010/rendering.xsd" };
            TableDefinition table = new TableDefinition { Name = "T1", ExtendedLinkRole = "http://test/role/T1", RoleTypeDefintion = "Table 1" };
            table.Axises.Add(axis(AxisType.Row, "Cash", primary[0]));
            table.Axises.Add(axis(AxisType.Column, "EU", area[0]));
            statement.Tables.Add(table);
            model.StatementsTable.Add(statement);

            // The cube shares the table's file and namespace, and its prefix t1 matches the t1_
            // ids the tests look up.
            StatementExtLinkRole cube = new StatementExtLinkRole { TargetFileName = "tab/t1.xsd", TargetNamespace = "http://test/t1", Prefix = "t1" };
            ELRDefinition elr = new ELRDefinition { ExtendedLinkRole = "http://test/role/T1/cube" };
            elr.Primary.Add(domainDefinition("Base items", primary));
            HypercubeDefinition all = new HypercubeDefinition { Name = "Hypercube", Id = "t1_Hypercube", Label = "Hypercube", Arcrole = "All" };
            DomainDefinition allRegions = domainDefinition("Regions", area);
            // The All cube's region definition gets AREA's definition with EU and US plus ORIGIN's
            // definition with EU, so it spans both dimensions.
            allRegions.DimensionsDefinition.Add(domainDefinition("Regions", origin).DimensionsDefinition[0]);
            all.Domains.Add(allRegions);
            HypercubeDefinition notAll = new HypercubeDefinition { Name = "Hypercube_Exc_01", Id = "t1_Hypercube_Exc_01", Label = "Exclusion", Arcrole = "notAll" };
            // The notAll cube excludes only US of AREA.
            notAll.Domains.Add(domainDefinition("Regions", area[1]));
            elr.Hypercubes.Add(all);
            elr.Hypercubes.Add(notAll);
            cube.ExtLinkRoles.Add(elr);
            // A complete-scope cube that names no file belongs to no table.
            model.StatementsHypercube.Add(new StatementExtLinkRole());
            model.StatementsHypercube.Add(cube);
        }

        private static Domain domain(string name, string prefix)
        {
            return new Domain { Name = name, Prefix = prefix, Namespace = "http://test/" + prefix,
                SchemaFilename = "dict/" + prefix + ".xsd", CommonSchemaFilename = "dict/" + prefix + "-common.xsd" };
        }

        private static DomainItem item(Domain domain, string id, string name, ItemType type, string dataType)
        {
            DomainItem item = new DomainItem { Id = id, Name = name, Label = name, ItemType = type, DataType = dataType, Period = "instant" };
            domain.Items.Add(item);
            return item;
        }

        /// <summary>
        /// A dimension of the domain rooted at top, each member under the one before.
        /// </summary>
        private static DimensionItem[] dimension(Domain domain, string name, DomainItem top, params DomainItem[] members)
        {
            // Label holds a role URI built from the name, and DomainItem is the dimension's top
            // item.
            Dimension dimension = new Dimension { Name = name, Label = "http://test/role/" + name, Definition = name, DomainItem = top };
            DimensionItem[] items = members.Select(m => new DimensionItem { DomainItem = m, Label = m.Label }).ToArray();
            // parent moves to each new item, so every member nests under the one before; for AREA,
            // EU sits under the dimension and US under EU.
            IDimensionItemParent parent = dimension;
            foreach (DimensionItem i in items)
            {
                parent.DimensionItems.Add(i);
                parent = i;
            }
            domain.Dimensions.Add(dimension);
            return items;
        }

        private static AxisDefinition axis(AxisType type, string text, DimensionItem value)
        {
            AxisDefinition axis = new AxisDefinition { AxisType = type };
            AxisCoordinate coordinate = new AxisCoordinate { Text = text };
            coordinate.AxisCoordinateValues.Add(new AxisCoordinateValue { Dimension = DimensionItem.GetDimension(value), DimensionItem = value });
            axis.AxisCoordinates.Add(coordinate);
            return axis;
        }

        /// <summary>
        /// The domain definition the hypercube dialogs build: one dimension definition, named
        /// after the dimension's label, holding the chosen members.
        /// </summary>
        private static DomainDefinition domainDefinition(string domain, params DimensionItem[] members)
        {
            // All members are taken to be of the first member's dimension.
            Dimension dimension = DimensionItem.GetDimension(members[0]);
            // The definition's text is the label of the dimension's top item, for example "Area"
            // for AREA.
            DimensionDefinition dimensionDef = new DimensionDefinition { Text = dimension.DomainItem.Label };
            foreach (DimensionItem m in members)
                dimensionDef.DomainDefinitionValues.Add(new DomainDefinitionValue { Dimension = dimension, DimensionItem = m, Parent = dimensionDef });
            DomainDefinition domainDef = new DomainDefinition { Text = domain };
            domainDef.DimensionsDefinition.Add(dimensionDef);
            return domainDef;
        }

        private static string newFolder()
        {
            // A GUID in "N" format, 32 hex digits, gives each test its own empty folder.
            string folder = Path.Combine(Path.GetTempPath(), "xbrlgen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static XmlDocument load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        /// <summary>
        /// Returns the form's private text box of that field name.
        /// </summary>
        private static TextBox field(Form form, string name)
        {
            return (TextBox)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Invokes the form's private handler with a null sender and EventArgs.Empty.
        /// </summary>
        private static void click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The error box asks its owner's handle first; this owner refuses, so no box blocks a
        /// test and the handler swallows the failure.
        /// </summary>
        private class RefusingOwner : IWin32Window
        {
            /// <summary>
            /// Counts reads of Handle; the tests use it as the number of error boxes tried.
            /// </summary>
            public int Asked;

            public IntPtr Handle
            {
                get
                {
                    Asked++;
                    // The throw stops the box from showing.
                    throw new InvalidOperationException("no window");
                }
            }
        }
    }
}
