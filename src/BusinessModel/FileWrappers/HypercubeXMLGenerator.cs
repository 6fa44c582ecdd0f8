using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    /// <summary>
    /// Writes the definition linkbase "&lt;name&gt;-def.xml" that each table schema references, from
    /// the hypercube statement with the table's target file. It generates when constructed, after
    /// the table schemas, and uses the role URIs and ids they declare. Exceptions are left to the
    /// caller.
    /// </summary>
    public class HypercubeXMLGenerator : BaseGenerator
    {
        private const string ARCROLE_PREFIX = "http://xbrl.org/int/dim/arcrole/";

        private StatementTable _statementTable;
        private XmlElement _root;
        // Definition links by role URI, so each role gets one roleRef.
        private Dictionary<string, XmlElement> _links;

        public HypercubeXMLGenerator(string targetFolder, string language)
        {
            TargetFolder = targetFolder;
            Generate(language);
        }

        public override bool Generate(string language)
        {
            foreach (StatementTable statement in DataModelManager.Instance.StatementsTable)
            {
                // The same hypercube statement the table schema took its roles from.
                StatementExtLinkRole hypercube = null;
                foreach (StatementExtLinkRole st in DataModelManager.Instance.StatementsHypercube)
                {
                    if (statement.TargetFileName.Equals(st.TargetFileName))
                    {
                        if (st.ExtLinkRoles.Count > 0)
                            hypercube = st;
                        break;
                    }
                }
                if (hypercube == null)
                    continue;

                _statementTable = statement;
                _links = new Dictionary<string, XmlElement>();
                XmlDocument doc = new XmlDocument();
                _root = InitializeLinkbaseDoc(doc);
                _root.SetAttribute("xmlns:xbrldt", NamespaceConstants.XBRLDT_NS);
                doc.AppendChild(_root);
                foreach (string arcrole in new[] { "all", "notAll", "hypercube-dimension", "dimension-domain", "domain-member" })
                    _root.AppendChild(CreateArcRoleRef(doc, ARCROLE_PREFIX + arcrole, "http://www.xbrl.org/2005/xbrldt-2005.xsd#" + arcrole, "simple"));

                foreach (ELRDefinition elr in hypercube.ExtLinkRoles)
                    createElrLinks(elr);

                writeDoc(doc, GetDefinitionDocPath(statement.TargetFileName));
            }
            return true;
        }

        /// <summary>
        /// Primary items get an all/notAll arc to each hypercube. As in the table schema, the
        /// second and later hypercubes keep their dimensions in an exclusion role, and a dimension
        /// whose members overlap an earlier dimension of the same domain keeps its members in a
        /// role of its own; the arcs reach those roles through xbrldt:targetRole.
        /// </summary>
        private void createElrLinks(ELRDefinition elr)
        {
            XmlElement elrLink = getLink(elr.ExtendedLinkRole, elr.Id);
            string schemaFileName = Path.GetFileNameWithoutExtension(_statementTable.TargetFileName) + ".xsd";
            int exclusionCounter = 0;
            foreach (HypercubeDefinition hyperDef in elr.Hypercubes)
            {
                string hypercubeHref = schemaFileName + "#" + hyperDef.Id;
                string arcrole = hyperDef.Arcrole == "notAll" ? "notAll" : "all";
                XmlElement hypercubeLink = elrLink;
                if (exclusionCounter != 0)
                {
                    string exclusionSuffix = "_" + hyperDef.Arcrole + "_" + exclusionCounter.ToString("D2");
                    hypercubeLink = getLink(elr.ExtendedLinkRole + exclusionSuffix, elr.Id + exclusionSuffix);
                }
                exclusionCounter++;

                foreach (DomainDefinition primary in elr.Primary)
                    foreach (DimensionDefinition dimensionDef in primary.DimensionsDefinition)
                        foreach (DomainDefinitionValue value in dimensionDef.DomainDefinitionValues)
                        {
                            DomainItem item = value.DimensionItem.DomainItem;
                            XmlElement arc = createArc(elrLink, arcrole, getHref(item), item.Id, hypercubeHref, hyperDef.Id);
                            arc.SetAttribute("contextElement", NamespaceConstants.XBRLDT_NS, "scenario");
                            if (arcrole == "all")
                                arc.SetAttribute("closed", NamespaceConstants.XBRLDT_NS, "true");
                            if (hypercubeLink != elrLink)
                                arc.SetAttribute("targetRole", NamespaceConstants.XBRLDT_NS, hypercubeLink.GetAttribute("role", NamespaceConstants.XLINK_NS));
                        }

                foreach (DomainDefinition domainDef in hyperDef.Domains)
                {
                    List<string> usedMember = new List<string>();
                    foreach (DimensionDefinition dimensionDef in domainDef.DimensionsDefinition)
                    {
                        List<DimensionItem> members = dimensionDef.DomainDefinitionValues.Select(v => v.DimensionItem).ToList();
                        XmlElement dimensionLink = hypercubeLink;
                        if (members.Any(m => usedMember.Contains(m.DomainItem.Id)))
                        {
                            string dimensionSuffix = "_dim_" + domainDef.Id + "_" + dimensionDef.DomainDefinitionValues[0].Dimension.DomainItem.Name;
                            dimensionLink = getLink(elr.ExtendedLinkRole + dimensionSuffix, elr.Id + dimensionSuffix);
                        }
                        else
                            usedMember.AddRange(members.Select(m => m.DomainItem.Id));

                        foreach (DomainDefinitionValue value in dimensionDef.DomainDefinitionValues)
                        {
                            DomainItem dimension = value.Dimension.DomainItem;
                            XmlElement arc = createArc(hypercubeLink, "hypercube-dimension", hypercubeHref, hyperDef.Id, getHref(dimension), dimension.Id);
                            if (dimensionLink != hypercubeLink)
                                arc.SetAttribute("targetRole", NamespaceConstants.XBRLDT_NS, dimensionLink.GetAttribute("role", NamespaceConstants.XLINK_NS));

                            // A member hangs under its nearest chosen ancestor, or else under the
                            // dimension.
                            IDimensionItemParent parent = value.DimensionItem.Parent;
                            while (parent is DimensionItem && !members.Contains(parent))
                                parent = ((DimensionItem)parent).Parent;
                            DomainItem from = parent is DimensionItem ? ((DimensionItem)parent).DomainItem : dimension;
                            DomainItem member = value.DimensionItem.DomainItem;
                            createArc(dimensionLink, from == dimension ? "dimension-domain" : "domain-member", getHref(from), from.Id, getHref(member), member.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The definition link of a role, created with its roleRef into the table schema the
        /// first time the role is asked for.
        /// </summary>
        private XmlElement getLink(string role, string id)
        {
            XmlElement link;
            if (!_links.TryGetValue(role, out link))
            {
                XmlDocument doc = _root.OwnerDocument;
                _root.PrependChild(CreateRoleRef(doc, role, Path.GetFileNameWithoutExtension(_statementTable.TargetFileName) + ".xsd#" + id, "simple"));
                link = doc.CreateElement("link:definitionLink", NamespaceConstants.LINK_NS);
                link.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
                link.SetAttribute("role", NamespaceConstants.XLINK_NS, role);
                _root.AppendChild(link);
                _links.Add(role, link);
            }
            return link;
        }

        /// <summary>
        /// Adds the arc and the locators of both ends unless the link holds them already; the
        /// locator label is the element id.
        /// </summary>
        private XmlElement createArc(XmlElement link, string arcrole, string fromHref, string from, string toHref, string to)
        {
            XmlDocument doc = link.OwnerDocument;
            foreach (string[] loc in new[] { new[] { fromHref, from }, new[] { toHref, to } })
            {
                if (link.ChildNodes.Cast<XmlElement>().All(e => e.GetAttribute("label", NamespaceConstants.XLINK_NS) != loc[1]))
                    link.AppendChild(createLocator(doc, loc[0], loc[1]));
            }
            XmlElement arc = link.ChildNodes.Cast<XmlElement>().FirstOrDefault(e => e.GetAttribute("arcrole", NamespaceConstants.XLINK_NS) == ARCROLE_PREFIX + arcrole
                && e.GetAttribute("from", NamespaceConstants.XLINK_NS) == from && e.GetAttribute("to", NamespaceConstants.XLINK_NS) == to);
            if (arc == null)
            {
                arc = doc.CreateElement("link:definitionArc", NamespaceConstants.LINK_NS);
                arc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
                arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, ARCROLE_PREFIX + arcrole);
                arc.SetAttribute("from", NamespaceConstants.XLINK_NS, from);
                arc.SetAttribute("to", NamespaceConstants.XLINK_NS, to);
                link.AppendChild(arc);
            }
            return arc;
        }

        /// <summary>
        /// Dimensions are declared in the dimension schemas, other items in their domain's schemas.
        /// </summary>
        private string getHref(DomainItem item)
        {
            CommonConfig config = DataModelManager.Instance.CommonConfig;
            string schema;
            if (item.ItemType == ItemType.ExplicitDimension || item.ItemType == ItemType.TypedDimension)
                schema = item.IsCommon ? config.DimCommonSchemaFilename : config.DimSchemaFilename;
            else
                schema = item.IsCommon ? item.Parent.CommonSchemaFilename : item.Parent.SchemaFilename;
            return String.Format("{0}#{1}", GetRelativePath(schema, _statementTable.TargetFileName), item.Id);
        }
    }
}
