/*
 * Generates the schema, label linkbase and definition linkbase files for one domain of a
 * dimensional XBRL taxonomy, in one language. Generate builds a main schema and label document.
 * When any item is flagged common, it also builds a separate common schema and common label
 * document. createElements routes each item into one of these, while dimension elements go into
 * the dimension schemas and linkbase elements supplied through the properties.
 * createDefinitionLinkbase then turns each dimension's item tree into arcs, and builds a separate
 * dimension-default link from items whose Default is "true". Typed domains produce only schemas,
 * and any exception is reported and turns into a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.Tools;
using System.Xml;
using System.Xml.Schema;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    public class DomainGenerator : BaseGenerator
    {
        /// <summary>
        /// Names of the domain items that already have a locator in the dimension-default link. It
        /// is reset at the start of each Generate call and shared by every dimension in that link,
        /// so an item reached from two dimensions gets one locator but an arc from each.
        /// </summary>
        private List<string> _defaultLocatorsAdded;

        public Domain Domain { get; set; }

        /// <summary>
        /// Dimension elements are added to these shared schemas rather than to this domain's own
        /// schema, with the item's IsCommon flag choosing which one. Neither these nor the two
        /// linkbase elements below are assigned in this class.
        /// </summary>
        public XmlSchema DimensionsSchema { get; set; }

        public XmlSchema CommonDimensionsSchema { get; set; }

        public XmlElement DimensionLinkbaseElement { get; set; }

        public XmlElement CommonDimensionLinkbaseElement { get; set; }

        public CommonConfig Config
        {
            get
            {
                return DataModelManager.Instance.CommonConfig;
            }
        }

        /// <summary>
        /// Writes the files and returns true, or hands any exception to the exception handler and
        /// returns false. The language is upper-cased for label file names and link setup, and
        /// lower-cased for label resources.
        /// </summary>
        public override bool Generate(string language)
        {
            try
            {
                _defaultLocatorsAdded = new List<string>();

                XmlSchema schema = new XmlSchema();
                XmlDocument labelDoc = new XmlDocument();

                // Create new children branches if domain file have common items
                XmlSchema commonSchema = null;
                XmlDocument commonLabelDoc = null;
                // A single common item is enough to produce the extra common schema and common
                // label file.
                bool hasCommonItems = Domain.Items.Where(i => i.IsCommon).Count() > 0;
                // A domain counts as typed when it is not the primary-items domain and its first
                // dimension is typed; for such domains no label or definition linkbase is linked
                // or written.
                bool isTypedDomain = !Domain.IsPrimaryItemsDomain && Domain.Dimensions.Count > 0 && Domain.Dimensions[0].IsTypedDimension;
                if (hasCommonItems)
                {
                    commonSchema = new XmlSchema();
                    commonLabelDoc = new XmlDocument();
                    commonLabelDoc.PreserveWhitespace = true;
                    initializeHeader(commonSchema);
                    // The common schema gets no definition linkbase nodes (null is passed), only
                    // the link to its own label file.
                    if (!isTypedDomain)
                    {
                        createLinkToLabel(commonSchema, Domain.CommonSchemaFilename, null, language.ToUpper());
                    }
                    createIncludes(commonSchema, new string[] { });
                }

                labelDoc.PreserveWhitespace = true;
                initializeHeader(schema);
                if (!isTypedDomain)
                {
                    createLinkToLabel(schema, Domain.SchemaFilename, createDefinitionLinkbaseNodes(), language.ToUpper());
                }
                // The main schema refers to the common schema, through a path relative to itself,
                // only when common items exist; otherwise the array holds null.
                createIncludes(schema, new string[] { hasCommonItems ? GetRelativePath(Domain.CommonSchemaFilename, Domain.SchemaFilename) : null });

                // Adds one import of the dimension namespace as soon as the first non-common
                // dimension item is found; the break keeps it from being added a second time.
                foreach (DomainItem i in Domain.Items)
                {
                    if (i.ItemType == ItemType.ExplicitDimension || i.ItemType == ItemType.TypedDimension)
                    {
                        if (!i.IsCommon)
                        {
                            schema.Includes.Add(CreateSchemaImport(DataModelManager.Instance.CommonConfig.DimNamespace, GetRelativePath(DataModelManager.Instance.CommonConfig.DimSchemaFilename, Domain.SchemaFilename)));
                            break;
                        }
                    }
                }

                // Must run before createDefinitionLinkbase, which appends role refs and label
                // links to the label document root that is created here.
                createElements(schema, labelDoc, commonSchema, commonLabelDoc, language);

                // Generate the definition linkbase document
                XmlDocument definitionDoc = new XmlDocument();
                definitionDoc.PreserveWhitespace = true;

                if (!isTypedDomain)
                {
                    createDefinitionLinkbase(definitionDoc, labelDoc, language);

                    writeDoc(definitionDoc, GetDefinitionDocPath(Domain.SchemaFilename));
                }

                // The main schema is skipped when no item went into it, for example a domain
                // holding only dimensions and common items. The common schema below is written
                // whenever common items exist.
                if (schema.Items.Count > 0)
                {
                    writeSchema(schema, Domain.SchemaFilename);
                }
                if (!isTypedDomain)
                {
                    writeDoc(labelDoc, GetLabelDocPath(Domain.SchemaFilename, language.ToUpper()));
                }

                if (hasCommonItems)
                {
                    writeSchema(commonSchema, Domain.CommonSchemaFilename);
                    if (!isTypedDomain)
                    {
                        writeDoc(commonLabelDoc, GetLabelDocPath(Domain.CommonSchemaFilename, language.ToUpper()));
                    }
                }

            }
            catch (Exception exc)
            {
                ExceptionHandler.getInstance().HandleException(exc, owner);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the definition linkbase: first the arcrole refs, then for each dimension a
        /// roleRef (also copied into the label document), an extended definitionLink whose role is
        /// the dimension's label, a locator for the dimension's root item, and the arcs of its item
        /// tree. Labels for that tree go into a matching label link.
        /// </summary>
        private void createDefinitionLinkbase(XmlDocument definitionDoc, XmlDocument labelDoc, string language)
        {

            XmlElement definitionRootEl = InitializeLinkbaseDoc(definitionDoc);
            definitionDoc.AppendChild(definitionRootEl);

            // The dimension-domain arcrole is declared only for non-primary-items domains,
            // matching createDefinitionLinkbaseTree, which uses it only there.
            if (!Domain.IsPrimaryItemsDomain)
            {
                definitionRootEl.AppendChild(CreateArcRoleRef(definitionDoc, "http://xbrl.org/int/dim/arcrole/dimension-domain", "http://www.xbrl.org/2005/xbrldt-2005.xsd#dimension-domain", "simple"));
            }
            definitionRootEl.AppendChild(CreateArcRoleRef(definitionDoc, "http://xbrl.org/int/dim/arcrole/domain-member", "http://www.xbrl.org/2005/xbrldt-2005.xsd#domain-member", "simple"));
            definitionRootEl.AppendChild(CreateArcRoleRef(definitionDoc, "http://xbrl.org/int/dim/arcrole/dimension-default", "http://www.xbrl.org/2005/xbrldt-2005.xsd#dimension-default", "simple"));

            foreach (Dimension d in Domain.Dimensions)
            {
                XmlElement roleRefEl = definitionDoc.CreateElement("link", "roleRef", NamespaceConstants.LINK_NS);
                roleRefEl.SetAttribute("roleURI", d.Label);
                roleRefEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "simple");
                // Points at the role type named after the dimension in this domain's own schema,
                // where createDefinitionLinkbaseNodes placed the roleType elements.
                roleRefEl.SetAttribute("href", NamespaceConstants.XLINK_NS, String.Format("{0}#{1}", GetRelativePath(Domain.SchemaFilename, Domain.SchemaFilename), d.Name));
                definitionRootEl.AppendChild(roleRefEl);

                labelDoc.FirstChild.AppendChild(labelDoc.ImportNode(roleRefEl, true));

                XmlElement definitionLinkEl = definitionDoc.CreateElement("link", "definitionLink", NamespaceConstants.LINK_NS);
                definitionLinkEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
                definitionLinkEl.SetAttribute("role", NamespaceConstants.XLINK_NS, d.Label);
                definitionRootEl.AppendChild(definitionLinkEl);

                // The root locator points to the domain schema (main or common) for a primary item
                // and to the dimension schema (main or common) otherwise, matching where
                // createElements put that element.
                if (d.DomainItem.ItemType == ItemType.PrimaryItem)
                {
                    definitionLinkEl.AppendChild(createLocator(definitionDoc, String.Format("{0}#{1}", GetRelativePath(d.DomainItem.IsCommon ? Domain.CommonSchemaFilename : Domain.SchemaFilename, Domain.SchemaFilename), d.DomainItem.Id), d.DomainItem.Name));
                }
                else
                {
                    definitionLinkEl.AppendChild(createLocator(definitionDoc, String.Format("{0}#{1}", GetRelativePath(d.DomainItem.IsCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename, Domain.SchemaFilename), d.DomainItem.Id), d.DomainItem.Name));
                }

                XmlElement linkLabelEl = CreateLinkLabelElement(labelDoc, d.Label);

                labelDoc.FirstChild.AppendChild(linkLabelEl);

                // A fresh list for each dimension, so each definitionLink gets its own locator for
                // an item even if another dimension already located it.
                List<string> locators = new List<string>();

                createDefinitionLinkbaseTree(definitionLinkEl, linkLabelEl, d, language, locators);

            }

            if (Domain.ContainsDefault)
            {
                createDefaultDefinitionLinkbase(definitionDoc, definitionRootEl, language);
            }
        }

        /// <summary>
        /// Adds one extra definitionLink whose role is the dimension namespace plus
        /// "/dimension-default". It holds a locator for each dimension whose ContainsDefault is
        /// set, and the chains of arcs leading from it to items marked as default.
        /// </summary>
        private void createDefaultDefinitionLinkbase(XmlDocument definitionDoc, XmlElement linkbaseElement, string language)
        {
            XmlElement roleRefEl = definitionDoc.CreateElement("link", "roleRef", NamespaceConstants.LINK_NS);
            roleRefEl.SetAttribute("roleURI", Config.DimNamespace + "/dimension-default");
            roleRefEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "simple");
            roleRefEl.SetAttribute("href", NamespaceConstants.XLINK_NS, String.Format("{0}#{1}", GetRelativePath(Config.DimCommonSchemaFilename, Domain.SchemaFilename), "dimension-default"));
            linkbaseElement.AppendChild(roleRefEl);

            XmlElement definitionLinkEl = definitionDoc.CreateElement("link", "definitionLink", NamespaceConstants.LINK_NS);
            definitionLinkEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
            definitionLinkEl.SetAttribute("role", NamespaceConstants.XLINK_NS, Config.DimNamespace + "/dimension-default");
            linkbaseElement.AppendChild(definitionLinkEl);

            foreach (var d in Domain.Dimensions)
            {
                if (d.ContainsDefault)
                {
                    definitionLinkEl.AppendChild(createLocator(definitionDoc, String.Format("{0}#{1}", GetRelativePath(d.DomainItem.IsCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename, Domain.SchemaFilename), d.DomainItem.Id), d.DomainItem.Name));

                    createDefaultDefinitionLinkbaseTree(definitionLinkEl, d, language);
                }
            }


        }

        /// <summary>
        /// Recursively emits, depth first, a locator and a label for each item the first time its
        /// Id is seen in this link, and an arc from the parent to the item on every visit. The
        /// parent is either the Dimension itself or a DimensionItem.
        /// </summary>
        private void createDefinitionLinkbaseTree(XmlElement definitionLinkElement, XmlElement linkLabelElement, IDimensionItemParent parent, string language, List<string> locators)
        {

            XmlDocument xmlDoc = definitionLinkElement.OwnerDocument;

            foreach (var i in parent.DimensionItems)
            {
                if (!locators.Contains(i.DomainItem.Id))
                {
                    definitionLinkElement.AppendChild(createLocator(xmlDoc, String.Format("{0}#{1}", GetRelativePath(i.DomainItem.IsCommon ? i.DomainItem.Parent.CommonSchemaFilename : i.DomainItem.Parent.SchemaFilename, Domain.SchemaFilename), i.DomainItem.Id), i.DomainItem.Name));
                    // The dimension's name becomes the label id prefix, so dimension Region and
                    // item North give the id label_RegionNorth, which stays distinct from the same
                    // item's label under another dimension.
                    createLabel(i.DomainItem, linkLabelElement, DimensionItem.GetDimension(i).Name, false, language, false);
                    locators.Add(i.DomainItem.Id);
                }

                XmlElement definitionArcEl = xmlDoc.CreateElement("link", "definitionArc", NamespaceConstants.LINK_NS);
                definitionArcEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
                string from;
                // Arcs coming straight from a dimension are domain-member for the primary-items
                // domain and dimension-domain otherwise; deeper arcs are always domain-member.
                if (parent is Dimension)
                {
                    if (Domain.IsPrimaryItemsDomain)
                    {
                        definitionArcEl.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://xbrl.org/int/dim/arcrole/domain-member");
                    }
                    else
                    {
                        definitionArcEl.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://xbrl.org/int/dim/arcrole/dimension-domain");
                    }
                    from = ((Dimension)parent).DomainItem.Name;
                }
                else
                {
                    definitionArcEl.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://xbrl.org/int/dim/arcrole/domain-member");
                    from = ((DimensionItem)parent).DomainItem.Name;
                }
                definitionArcEl.SetAttribute("from", NamespaceConstants.XLINK_NS, from);
                definitionArcEl.SetAttribute("to", NamespaceConstants.XLINK_NS, i.DomainItem.Name);
                // The order is the item's one-based position among its siblings, so the third
                // child gives "3.0".
                definitionArcEl.SetAttribute("order", String.Format("{0}.0", parent.DimensionItems.IndexOf(i) + 1));
                definitionLinkElement.AppendChild(definitionArcEl);

                createDefinitionLinkbaseTree(definitionLinkElement, linkLabelElement, i, language, locators);
            }


        }

        /// <summary>
        /// Walks only through items whose Default is the string "true"; the children of any other
        /// item are never visited, so a default member is reached only through a chain of default
        /// items.
        /// </summary>
        private void createDefaultDefinitionLinkbaseTree(XmlElement definitionLinkElement, IDimensionItemParent parent, string language)
        {
            XmlDocument xmlDoc = definitionLinkElement.OwnerDocument;

            foreach (var i in parent.DimensionItems)
            {
                if ("true".Equals(i.Default))
                {
                	// Locators are keyed by item name across the whole default link, unlike the
                	// per-dimension Id list used for the main tree.
                	if (!_defaultLocatorsAdded.Contains(i.DomainItem.Name))
                    {
						definitionLinkElement.AppendChild(createLocator(xmlDoc, String.Format("{0}#{1}", GetRelativePath(i.DomainItem.IsCommon?i.DomainItem.Parent.CommonSchemaFilename:i.DomainItem.Parent.SchemaFilename, Domain.SchemaFilename), i.DomainItem.Id), i.DomainItem.Name));
						_defaultLocatorsAdded.Add(i.DomainItem.Name);
                	}

                    XmlElement definitionArcEl = xmlDoc.CreateElement("link", "definitionArc", NamespaceConstants.LINK_NS);
                    definitionArcEl.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
                    string from;
                    if (parent is Dimension)
                    {
                        definitionArcEl.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://xbrl.org/int/dim/arcrole/dimension-default");
                        from = ((Dimension)parent).DomainItem.Name;
                    }
                    else
                    {
                        definitionArcEl.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://xbrl.org/int/dim/arcrole/domain-member");
                        from = ((DimensionItem)parent).DomainItem.Name;
                    }
                    definitionArcEl.SetAttribute("from", NamespaceConstants.XLINK_NS, from);
                    definitionArcEl.SetAttribute("to", NamespaceConstants.XLINK_NS, i.DomainItem.Name);
                    definitionArcEl.SetAttribute("order", String.Format("{0}.0", parent.DimensionItems.IndexOf(i) + 1));
                    definitionLinkElement.AppendChild(definitionArcEl);

                    createDefaultDefinitionLinkbaseTree(definitionLinkElement, i, language);
                }
            }
        }

        /// <summary>
        /// Returns the nodes handed to createLinkToLabel for the main schema: a linkbaseRef to the
        /// definition file, followed by one roleType per dimension that can be used on definition
        /// and label links. The local XmlDocument only serves as owner for the created elements.
        /// </summary>
        private IEnumerable<XmlNode> createDefinitionLinkbaseNodes()
        {
            var output = new List<XmlNode>();


            // Create the label link ref node
            output.Add(CreateLinkbaseRefElement("simple",
                                               GetDefinitionDocFileName(Domain.SchemaFilename),
                                               "http://www.xbrl.org/2003/role/definitionLinkbaseRef",
                                               "http://www.w3.org/1999/xlink/properties/linkbase")
                      );

            // Definition link elements
            XmlDocument xmlDoc = new XmlDocument();
            foreach (var d in Domain.Dimensions)
            {
                XmlElement roleTypeElement = CreateRoleTypeElement(xmlDoc, d.Label, d.Name);
                roleTypeElement.AppendChild(CreateLinkDefinitionElement(xmlDoc, d.Definition));
                roleTypeElement.AppendChild(CreateUsedOnElement(xmlDoc, "link:definitionLink"));
                roleTypeElement.AppendChild(CreateUsedOnElement(xmlDoc, "link:labelLink"));
                output.Add(roleTypeElement);
            }

            return output;
        }

        /// <summary>
        /// The main schema and the common schema both get this domain's target namespace and
        /// prefix, so common items stay in the same namespace.
        /// </summary>
        protected override void initializeHeader(XmlSchema schemaDoc)
        {
            base.initializeHeader(schemaDoc);
            schemaDoc.TargetNamespace = Domain.Namespace;
            schemaDoc.Namespaces.Add(Domain.Prefix, Domain.Namespace);
        }

        /// <summary>
        /// Creates the label linkbase roots, then dispatches each item by its type and IsCommon
        /// flag; item types not listed in the switch are skipped. The common label link is null
        /// when there are no common items, which holds because only common items ever use it.
        /// </summary>
        private void createElements(XmlSchema schemaDoc, XmlDocument labelDoc, XmlSchema commonSchemaDoc, XmlDocument commonLabelDoc, string language)
        {

            XmlElement labelRootEl = InitializeLinkbaseDoc(labelDoc);
            labelDoc.AppendChild(labelRootEl);

            XmlElement linkLabelEl = CreateLinkLabelElement(labelDoc, null);
            labelRootEl.AppendChild(linkLabelEl);

            XmlElement commonLabelRootEl = null;
            XmlElement commonlinkLabelEl = null;
            if (commonLabelDoc != null)
            {
                commonLabelRootEl = InitializeLinkbaseDoc(commonLabelDoc);
                commonLabelDoc.AppendChild(commonLabelRootEl);
                commonlinkLabelEl = CreateLinkLabelElement(commonLabelDoc, null);
                commonLabelRootEl.AppendChild(commonlinkLabelEl);
            }

            foreach (DomainItem i in Domain.Items)
            {
                switch (i.ItemType)
                {
                    case ItemType.ExplicitDimension:
                    case ItemType.TypedDimension:
                        // Dimensions go to the shared dimension schema and get labels both in the
                        // dimension linkbase and in this domain's label link.
                        createDimension(i, i.IsCommon ? CommonDimensionsSchema : DimensionsSchema, i.IsCommon ? CommonDimensionLinkbaseElement : DimensionLinkbaseElement, i.IsCommon ? commonlinkLabelEl : linkLabelEl, language);
                        break;
                    case ItemType.PrimaryItem:
                    case ItemType.DefaultMember:
                    case ItemType.Member:
                        createDomainMember(i, i.IsCommon ? commonSchemaDoc : schemaDoc, i.IsCommon ? commonlinkLabelEl : linkLabelEl, language);
                        break;
                    case ItemType.TypedDomain:
                        createTypedDomain(i, i.IsCommon ? commonSchemaDoc : schemaDoc, i.IsCommon ? commonlinkLabelEl : linkLabelEl); 
                        break;
                }
            }

        }

        private void createDimension(DomainItem item, XmlSchema schema, XmlElement parentDimensionLabelElement, XmlElement parentLabelElement, string language)
        {
            // Looks up the XBRL data type by the item's DataType name to build the element's type.
            XbrlDataType dt = XbrlDataType.TypesByName[item.DataType];

            // The period falls back to "instant" when it is empty, and the substitution group is
            // xbrldt:dimensionItem.
            var dimensionElement = createSchemaElement(item.Name,
                                                       item.Id,
                                                       new XmlQualifiedName(dt.LocalName, dt.Namespace),
                                                       String.IsNullOrEmpty(item.Period) ? "instant" : item.Period,
                                                       new XmlQualifiedName("dimensionItem", NamespaceConstants.XBRLDT_NS),
                                                       true);

            if (item.ItemType == ItemType.TypedDimension)
            {
                // Uses the first typed domain item among the items of the dimension's parent
                // domain; when there is none, the dimension gets no typedDomainRef.
                DomainItem typedDomainMember = item.Parent.Items.Where(i => i.ItemType == ItemType.TypedDomain).FirstOrDefault();
                if (typedDomainMember != null)
                {

                    XmlDocument xmlDoc = new XmlDocument();

                    // Add a new typedDomainRef attribute

                    List<XmlAttribute> unhandledAttributes = dimensionElement.UnhandledAttributes == null ? new List<XmlAttribute>() : new List<XmlAttribute>(dimensionElement.UnhandledAttributes);
                    XmlAttribute typedDomainRefAttribute = xmlDoc.CreateAttribute("typedDomainRef", NamespaceConstants.XBRLDT_NS);
                    // The path from the dimension schema that will hold this element to the domain
                    // schema holding the typed domain element. It is used for both the
                    // typedDomainRef and the import.
                    string relativePath = GetRelativePath(typedDomainMember.IsCommon ? item.Parent.CommonSchemaFilename : item.Parent.SchemaFilename, item.IsCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename);

                    typedDomainRefAttribute.Value = String.Format("{0}#{1}", relativePath, typedDomainMember.Id);

                    // Imports the typed domain's namespace only once per schema, even when several
                    // typed dimensions point into it.
                    if (!doesSchemaContainImport(schema, typedDomainMember.Parent.Namespace))
                    {
                        schema.Includes.Add(CreateSchemaImport(typedDomainMember.Parent.Namespace, relativePath));
                    }

                    // Existing unhandled attributes are kept, and the array is rebuilt with the
                    // new attribute appended.
                    unhandledAttributes.Add(typedDomainRefAttribute);
                    dimensionElement.UnhandledAttributes = unhandledAttributes.ToArray();
                }
            }
            schema.Items.Add(dimensionElement);

            // The first label goes into the shared dimension label link, with a path between
            // dimension schemas. The second, mixed label goes into this domain's label file, with
            // a path from the dimension schema to that file.
            createLabel(item, parentDimensionLabelElement, null, item.IsCommon, language, false);
            createLabel(item, parentLabelElement, null, item.IsCommon, language, true);
        }

        private void createDomainMember(DomainItem item, XmlSchema schema, XmlElement parentLabelElement, string language)
        {
            XbrlDataType dt = XbrlDataType.TypesByName[item.DataType];

            // The last argument is true for every member and default member, but for a primary
            // item only when its name starts with a lowercase "a". The period is passed as it is,
            // without the instant fallback used for dimensions.
            schema.Items.Add(createSchemaElement(item.Name,
                             item.Id,
                             new XmlQualifiedName(dt.LocalName, dt.Namespace),
                             item.Period,
                             new XmlQualifiedName("item", NamespaceConstants.XBRLI_NS),
                             item.ItemType != ItemType.PrimaryItem || item.Name.StartsWith("a")));

            createLabel(item, parentLabelElement, null, item.IsCommon, language, false);

        }

        private void createTypedDomain(DomainItem item, XmlSchema schema, XmlElement parentLabelElement)
        {
            // A typed domain is a plain xs:string element with no period and no substitution
            // group.
            schema.Items.Add(createSchemaElement(item.Name,
                                                 item.Id,
                                                 new XmlQualifiedName("string", NamespaceConstants.XSD_NS),
                                                 null, 
                                                 null, 
                                                 true));

        }

        /// <summary>
        /// Appends a locator, a standard-role label resource and a label arc to the given label
        /// link. The locator href is the element's schema path relative to the file holding the
        /// label. For mixed labels it runs from a dimension schema to the domain's main or common
        /// schema location, and for other dimensions it runs between dimension schemas. For members
        /// it runs from the item's own parent domain schema, which may belong to another domain.
        /// </summary>
        private void createLabel(DomainItem item, XmlElement parentLabelElement, string idPrefix, bool isLabelFileInCommon, string language, bool isMixed)
        {
            XmlDocument xmlDoc = parentLabelElement.OwnerDocument;
            XmlElement locatorEl = createLocator(xmlDoc, 
                                                 isMixed ? 
                                                 String.Format("{0}#{1}", GetRelativePath(item.IsCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename, isLabelFileInCommon ? Domain.CommonSchemaFilename : Domain.SchemaFilename), item.Id) : 
                                                 item.ItemType == ItemType.TypedDimension || item.ItemType == ItemType.ExplicitDimension ?
                                                 String.Format("{0}#{1}", GetRelativePath(item.IsCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename, isLabelFileInCommon ? DataModelManager.Instance.CommonConfig.DimCommonSchemaFilename : DataModelManager.Instance.CommonConfig.DimSchemaFilename), item.Id) :
                                                 String.Format("{0}#{1}", GetRelativePath(item.IsCommon ? item.Parent.CommonSchemaFilename : item.Parent.SchemaFilename, isLabelFileInCommon ? Domain.CommonSchemaFilename : Domain.SchemaFilename), item.Id)
                                                 , item.Name);
            parentLabelElement.AppendChild(locatorEl);

            // With a null prefix and an item named Revenue, the id is label_Revenue.
            string idRef = String.Format("label_{1}{0}", item.Name, idPrefix);
            XmlElement labelResource = createLabelResource(xmlDoc, idRef, "http://www.xbrl.org/2003/role/label", item.Label, language.ToLower());
            parentLabelElement.AppendChild(labelResource);

            // Connects the item name, used as the locator's label, to the resource id built above.
            XmlElement labelArc = createLabelArc(xmlDoc, null, item.Name, idRef);
            parentLabelElement.AppendChild(labelArc);

        }
    }
}
