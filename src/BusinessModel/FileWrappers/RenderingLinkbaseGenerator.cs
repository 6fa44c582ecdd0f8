/*
 * Builds an XBRL rendering linkbase, a label linkbase for one language and an extension schema for
 * one statement table, then writes them out. Generate drives the whole run. It finds the matching
 * hypercube entry, builds the schema namespaces, imports and linkbase references, and adds
 * roleRefs to both linkbases. It then walks each table's axes and nested coordinates through
 * createTableDefinition, createAxisDefinition and createAxisCoordinate, which fill the rendering
 * link and the label link together. Hypercube ELRs then add roleTypes, labels and schema elements.
 * StatementTable must be set before Generate runs, and the label counter lives on the instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.Tools;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    /// <summary>
    /// Overrides Generate, and also createLabelResource and createLabelArc, so that labels written
    /// by this class use label:label resources joined by gen:arc arcs.
    /// </summary>
    public class RenderingLinkbaseGenerator : BaseGenerator
    {

        #region Private Fields
        /// <summary>
        /// Running number behind the label_N and labeldoc_N ids. It is only ever incremented and
        /// nothing here resets it, so ids keep climbing across tables and across repeated Generate
        /// calls on the same instance. That keeps them distinct within one label file.
        /// </summary>
        private int _labelCount;
        private StatementTable _statementTable;
        private StatementExtLinkRole _statementHypercube;
        #endregion

        #region overridden Methods
        #region Public Properties
      

        /// <summary>
        /// Statement table to generate for. Generate and its helpers read its TargetFileName,
        /// TargetNamespace, RenderingPath and Tables. If it is null, the first use throws inside
        /// Generate's try block, so Generate returns false.
        /// </summary>
        public StatementTable StatementTable
        {
            get { return _statementTable; }
            set { _statementTable = value; }
        }

        public StatementExtLinkRole StatementHypercube
        {
            get { return _statementHypercube; }
            set { _statementHypercube = value; }
        }

        /// <summary>
        /// Read from the shared DataModelManager singleton on each access rather than stored. The
        /// schema imports therefore follow whatever domains are loaded when Generate runs.
        /// </summary>
        public ObservableCollection<Domain> Domains
        {
            get { return DataModelManager.Instance.AvailableDomains; }
        }

        #endregion  

        #region Public Methods

        /// <summary>
        /// Steps run in a fixed order: hypercube lookup, schema header, linkbase references,
        /// roleRefs, table content, hypercube markup, annotation, writing. The annotation has to be
        /// complete before writeSchema runs. Returns true once the three writes and the
        /// CreatedFiles entry succeed. Any exception in any step is handed to the exception handler
        /// and yields false.
        /// </summary>
        public override bool Generate(String language)
        {
            try
            {
                // Get hypercube
                StatementExtLinkRole hypercube = null;
                // Takes the first entry whose TargetFileName equals the table's target with an
                // ordinal, case-sensitive comparison. If that first match has no ExtLinkRoles, the
                // loop breaks with hypercube still null, even if a later entry also matches. No
                // definition linkbaseRef and no hypercube markup are then produced.
                foreach (StatementExtLinkRole st in DataModelManager.Instance.StatementsHypercube)
                {
                    if (StatementTable.TargetFileName.Equals(st.TargetFileName))
                    {
                        if (st.ExtLinkRoles.Count <= 0)
                            break;

                        hypercube = st;
                        break;
                    }
                }

                // Create documents for rendering and labels.
                XmlDocument renderDoc = new XmlDocument();
                // Both documents are filled side by side. labelDoc also serves as the factory for
                // the roleType elements that go into the schema appinfo rather than into the label
                // file.
                XmlDocument labelDoc = new XmlDocument();

                // Create schema for required definitions
                XmlSchema schema = new XmlSchema();
                // These prefixes are what the qualified names in the appinfo markup
                // (link:roleType, link:linkbaseRef) and the hypercube attribute values
                // xbrli:stringItemType and xbrldt:hypercubeItem resolve against.
                schema.Namespaces.Add("xlink", NamespaceConstants.XLINK_NS);
                schema.Namespaces.Add("link", NamespaceConstants.LINK_NS);
                schema.TargetNamespace = StatementTable.TargetNamespace;
                // The target namespace is bound to a prefix equal to the target file's base name.
                // For example, "out/t01.xsd" binds prefix "t01".
                schema.Namespaces.Add(Path.GetFileNameWithoutExtension(StatementTable.TargetFileName), StatementTable.TargetNamespace);
                schema.Namespaces.Add("gen", NamespaceConstants.GEN_NS);
                schema.Namespaces.Add("xbrli", NamespaceConstants.XBRLI_NS);
                schema.Namespaces.Add("xbrldt", NamespaceConstants.XBRLDT_NS);


                // Qualified form puts locally declared elements in the target namespace.
                schema.ElementFormDefault = XmlSchemaForm.Qualified;

                // These four imports (instance, rendering, generic label, dimensions) are added to
                // every schema, whatever the tables contain.
                schema.Includes.Add(CreateSchemaImport(NamespaceConstants.XBRLI_NS, "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd"));
                schema.Includes.Add(CreateSchemaImport("http://www.eurofiling.info/2010/rendering", "http://www.eurofiling.info/eu/fr/xbrl/2010/rendering.xsd"));
                schema.Includes.Add(CreateSchemaImport(NamespaceConstants.LABEL_NS, "http://www.xbrl.org/2008/generic-label.xsd"));

                schema.Includes.Add(CreateSchemaImport(NamespaceConstants.XBRLDT_NS, "http://www.xbrl.org/2005/xbrldt-2005.xsd"));

                foreach (Domain d in Domains)
                {
                        // A domain is skipped only when it is not the primary-items domain and its
                        // first dimension is typed. The Count check stops Dimensions[0] being read
                        // on an empty list, so a domain with no dimensions is still imported. Each
                        // import location is made relative to the target file.
                        bool typed = !d.IsPrimaryItemsDomain && d.Dimensions.Count > 0 && d.Dimensions[0].IsTypedDimension;
                        if (!typed)
                            schema.Includes.Add(CreateSchemaImport(d.Namespace, GetRelativePath(d.SchemaFilename, StatementTable.TargetFileName)));
                    
                }
                // The common dimension schema is imported unconditionally, after the domain
                // imports.
                schema.Includes.Add(CreateSchemaImport(DataModelManager.Instance.CommonConfig.DimNamespace,
                                                       GetRelativePath(DataModelManager.Instance.CommonConfig.DimSchemaFilename,
                                                                       StatementTable.TargetFileName)));

                // Collect linkbaseRef elements.
                List<XmlNode> annotationMarkup = new List<XmlNode>();
                // The rendering, label and (below) definition linkbases are referenced by bare
                // file name, so they must sit in the schema's directory. GetRenderPath and
                // GetLabelDocPath place them there.
                annotationMarkup.Add(CreateLinkbaseRefElement("simple", getRenderFileName(StatementTable.TargetFileName), null, "http://www.w3.org/1999/xlink/properties/linkbase"));
                // The language is upper-cased for the file name. For example, "en" with target
                // "t01.xsd" gives "t01-labEN.xml". The label xml:lang values below use lower case.
                annotationMarkup.Add(CreateLinkbaseRefElement("simple", getLabelFileName(StatementTable.TargetFileName, language.ToUpper()), null, "http://www.w3.org/1999/xlink/properties/linkbase"));
                // The -def.xml reference is added only when a hypercube entry with ELRs was found.
                // This class writes no such file itself.
                if (hypercube != null)
                    annotationMarkup.Add(CreateLinkbaseRefElement("simple", getDefFileName(StatementTable.TargetFileName), "http://www.xbrl.org/2003/role/definitionLinkbaseRef", "http://www.w3.org/1999/xlink/properties/linkbase"));

                // Init linkbase document.
                XmlElement renderRoot = initLinkbaseElement(renderDoc);
                // ImportNode with deep set to false copies the root element with its attributes
                // but not its children. Both linkbases thus start with the same namespace
                // declarations and schemaLocation without sharing nodes. initLinkbaseElement has
                // already appended the original root to renderDoc.
                XmlElement labelRoot = (XmlElement) labelDoc.ImportNode(renderRoot, false);
                labelDoc.AppendChild(labelRoot);

                // foreach table definition, create roleRef.
                foreach (TableDefinition table in StatementTable.Tables)
                {
                    // create link role
                    string href = string.Format("{0}#{1}", getSchemaFileName(StatementTable.TargetFileName), table.Name + "_id");
                    // Each table gets a roleRef in both linkbases pointing at "<schema
                    // file>#<Name>_id". That is the id of the roleType built next; for example,
                    // table "T1" with target "t01.xsd" gives "t01.xsd#T1_id".
                    renderRoot.AppendChild(CreateRoleRef(renderDoc, table.ExtendedLinkRole, href, "simple"));
                    labelRoot.AppendChild(CreateRoleRef(labelDoc, table.ExtendedLinkRole, href, "simple"));
                    // This roleType goes into the schema appinfo, not into the label file. Its
                    // usedOn entries allow the role on definition links and on gen:link, the
                    // element that carries each table's rendering and label links.
                    XmlElement elem = CreateRoleTypeElement(labelDoc, table.ExtendedLinkRole, table.Name + "_id");
                    // create definition
                    elem.AppendChild(CreateLinkDefinitionElement(labelDoc, table.RoleTypeDefintion));
                    //create used on
                    elem.AppendChild(CreateUsedOnElement(labelDoc, "link:definitionLink"));
                    // Without this usedOn, the table's role would not be declared for gen:link,
                    // which both per-table extended links below use.
                    elem.AppendChild(CreateUsedOnElement(labelDoc, "gen:link"));

                    // The order of markup in the appinfo follows the order of insertion:
                    // linkbaseRefs first, then table roleTypes, then hypercube roleTypes.
                    annotationMarkup.Add(elem);
                }

                // Create roleRef and arcroleRef elements.
                labelRoot.AppendChild(CreateRoleRef(labelDoc, "http://www.eurofiling.info/role/2010/coordinate-code", string.Format("{0}#coordinate-code", StatementTable.RenderingPath), "simple"));
                // Only the label linkbase gets these references, matching the roles and arcrole
                // its content uses: standard label, coordinate-code, documentation and
                // element-label. The coordinate-code roleRef just above resolves against
                // StatementTable.RenderingPath.
                labelRoot.AppendChild(CreateRoleRef(labelDoc, "http://www.xbrl.org/2008/role/label", "http://www.xbrl.org/2008/generic-label.xsd#standard-label", "simple"));
                labelRoot.AppendChild(CreateRoleRef(labelDoc, "http://www.xbrl.org/2008/role/link", "http://www.xbrl.org/2008/generic-link.xsd#standard-link-role", "simple"));
                labelRoot.AppendChild(CreateRoleRef(labelDoc, "http://www.xbrl.org/2008/role/documentation", "http://www.xbrl.org/2008/generic-label.xsd#documentation", "simple"));
                labelRoot.AppendChild(CreateArcRoleRef(labelDoc, "http://xbrl.org/arcrole/2008/element-label", "http://www.xbrl.org/2008/generic-label.xsd#element-label", "simple"));
                // The rendering linkbase declares just the two arcroles its arcs use: table-axis
                // on rend:axisArc and axis-member on gen:arc.
                renderRoot.AppendChild(CreateArcRoleRef(renderDoc, "http://www.eurofiling.info/arcrole/2010/table-axis", string.Format("{0}#table-axis", StatementTable.RenderingPath), "simple"));
                renderRoot.AppendChild(CreateArcRoleRef(renderDoc, "http://www.eurofiling.info/arcrole/2010/axis-member", string.Format("{0}#axis-member", StatementTable.RenderingPath), "simple"));
              
                // Create content of rendering file (= tableDefinition).
                foreach (TableDefinition tableDef in StatementTable.Tables)
                {
                    // foreach rendering table create separate extLink element, associated with special labels.
                    XmlElement tableExtLink = labelDoc.CreateElement("gen:link", NamespaceConstants.GEN_NS);
                    // One label extended link per table, carrying the table's role, so the labels
                    // for that table's coordinates are grouped under it.
                    tableExtLink.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
                    tableExtLink.SetAttribute("role", NamespaceConstants.XLINK_NS, tableDef.ExtendedLinkRole);
                    labelRoot.AppendChild(tableExtLink);

                    // Create table definition.
                    XmlElement renderExtLink = renderDoc.CreateElement("gen:link", NamespaceConstants.GEN_NS);
                    renderExtLink.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
                    renderExtLink.SetAttribute("role", NamespaceConstants.XLINK_NS, tableDef.ExtendedLinkRole);
                    // One rendering extended link per table, with the same role as its label link.
                    renderRoot.AppendChild(renderExtLink);
                    
                    // Collects prefix-to-namespace pairs met while writing primary items and
                    // dimension members. Keys are unique, so the first namespace seen for a prefix
                    // wins within this table.
                    Dictionary<string, string> additionalNamespaces = new Dictionary<string, string>();
                    // The table resource and axis coordinates are appended to renderExtLink inside
                    // the call. The returned arcs are appended afterwards, so in the output all
                    // resources come before all arcs.
                    List<XmlNode> linkNodes = createTableDefinition(tableDef, renderExtLink, additionalNamespaces, tableExtLink, language);
                  
                    // Arcs gathered during the recursive walk are appended only now, after the
                    // table and every coordinate resource.
                    foreach (XmlNode node in linkNodes)
                    {
                      renderExtLink.AppendChild(node);
                    }

                    //namespace bindings.
                    foreach (string prefix in additionalNamespaces.Keys)
                    {
                        // The primaryItem and dimension attribute values are plain "prefix:name"
                        // strings, so these declarations are what let readers resolve them.
                        // Bindings from every table accumulate on the same roots. Setting an xmlns
                        // attribute that already exists overwrites its value.
                        renderRoot.SetAttribute(string.Format("xmlns:{0}", prefix), additionalNamespaces[prefix]);
                        labelRoot.SetAttribute(string.Format("xmlns:{0}", prefix), additionalNamespaces[prefix]);
                    }
                }
               
                if (hypercube != null)
                {
                    // Names of hypercubes that already have a label link and schema element. The
                    // list is shared across all ELRs, so a hypercube used by several ELRs is
                    // declared once.
                    List<string> declaredHypercubes = new List<string>();
                    // ELR ids are numbered from 01 across the whole hypercube entry. For example,
                    // parent prefix "p" gives p_01 and then p_02. The id is written back onto the
                    // ELRDefinition and is the base for the derived ids below.
                    int ELRSequenceID = 1;
                    foreach (ELRDefinition elr in hypercube.ExtLinkRoles)
                    {
                        elr.Id = elr.Parent.Prefix + "_" + ELRSequenceID.ToString("D2");
                        ELRSequenceID++;
                        XmlElement el = createElrElement(labelDoc, elr.ExtendedLinkRole, elr.Id, elr.RoleTypeDefintion);
                        annotationMarkup.Add(el);
                        // Counts the hypercubes seen in this ELR. The first (0) adds no extra
                        // role. Each later one adds an "exclusion" roleType at the loop's end.
                        int exclusionCounter = 0;
                        foreach (HypercubeDefinition hyperDef in elr.Hypercubes)
                        {

                            if (!declaredHypercubes.Contains(hyperDef.Name))
                            {
                                // The locator points to the element id inside the generated schema.
                                string fileName = getSchemaFileName(StatementTable.TargetFileName);
                                XmlElement labelLink = labelDoc.CreateElement("link:labelLink", NamespaceConstants.LINK_NS);
                                labelRoot.AppendChild(labelLink);
                                labelLink.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
                                labelLink.SetAttribute("role", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/role/link");

                                XmlElement loc = labelDoc.CreateElement("link:loc", NamespaceConstants.LINK_NS);
                                labelLink.AppendChild(loc);
                                loc.SetAttribute("type", NamespaceConstants.XLINK_NS, "locator");
                                // The locator and label use hyperDef.Id, the id also given to the
                                // schema element created below, so the standard label resolves to
                                // that element.
                                loc.SetAttribute("href", NamespaceConstants.XLINK_NS, fileName + "#" + hyperDef.Id);
                                loc.SetAttribute("label", NamespaceConstants.XLINK_NS, hyperDef.Id);

                                XmlElement labelRes = labelDoc.CreateElement("link:label", NamespaceConstants.LINK_NS);
                                labelLink.AppendChild(labelRes);
                                labelRes.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
                                labelRes.SetAttribute("label", NamespaceConstants.XLINK_NS, "label_" + hyperDef.Id);
                                labelRes.SetAttribute("role", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/role/label");
                                // Lower-cased like the coordinate labels, while the label file
                                // name uses upper case.
                                labelRes.SetAttribute("xml:lang", language.ToLower());
                                labelRes.SetAttribute("id", "label_" + hyperDef.Id);
                                labelRes.InnerText = hyperDef.Label;

                                XmlElement labelArc = labelDoc.CreateElement("link:labelArc", NamespaceConstants.LINK_NS);
                                labelLink.AppendChild(labelArc);
                                labelArc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
                                labelArc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/arcrole/concept-label");
                                labelArc.SetAttribute("from", NamespaceConstants.XLINK_NS, hyperDef.Id);
                                labelArc.SetAttribute("to", NamespaceConstants.XLINK_NS, "label_" + hyperDef.Id);

                                declaredHypercubes.Add(hyperDef.Name);

                                // The element name is hyperDef.Name and its id is hyperDef.Id,
                                // matching the locator href above.
                                XmlSchemaElement schemaEl = createHypercubeElement(labelDoc, hyperDef.Name, hyperDef.Id);
                                schema.Items.Add(schemaEl);
                            }

                            foreach (DomainDefinition domainDef in hyperDef.Domains)
                            {
                                // Member ids claimed by earlier dimensions of this domain
                                // definition. The list is reset for each domain definition, so
                                // repeats are only detected within one.
                                List<string> usedMember = new List<string>();
                                foreach (DimensionDefinition dimensionDef in domainDef.DimensionsDefinition)
                                {
                                    bool memberConflict = false;
                                    // A dimension conflicts when any of its members was already
                                    // claimed. The first repeat stops the scan.
                                    foreach (DomainDefinitionValue value in dimensionDef.DomainDefinitionValues)
                                    {
                                        if (usedMember.Contains(value.DimensionItem.DomainItem.Id))
                                        {
                                            memberConflict = true;
                                            break;
                                        }
                                    }
                                    if (memberConflict)
                                    {
                                        // Built from the first value's dimension. For example,
                                        // domain definition id "D1" and dimension "Dim1" give
                                        // suffix "_dim_D1_Dim1" and the text " (Dim: D1_Dim1)".
                                        // DomainDefinitionValues[0] exists here, because the
                                        // conflict came from one of its values.
                                        string dimensionName = domainDef.Id + "_" + dimensionDef.DomainDefinitionValues[0].Dimension.DomainItem.Name;

                                        string dimensionSuffix = "_dim_" + dimensionName;
                                        string dimensionRelativeText = " (Dim: " + dimensionName + ")";

                                        // This ELRDefinition only supplies the strings for the
                                        // extra roleType. It stays local and is not added to
                                        // hypercube.ExtLinkRoles.
                                        ELRDefinition dimensionElr = new ELRDefinition
                                        {

                                            ExtendedLinkRole = elr.ExtendedLinkRole + dimensionSuffix,
                                            Name = elr.Name + dimensionSuffix,
                                            Label = elr.Label + dimensionSuffix,
                                            RoleTypeDefintion = elr.RoleTypeDefintion + dimensionRelativeText,
                                            Id = elr.Id + dimensionSuffix
                                        };
                                        XmlElement el2 = createElrElement(labelDoc, dimensionElr.ExtendedLinkRole, dimensionElr.Id, dimensionElr.RoleTypeDefintion);
                                        annotationMarkup.Add(el2);
                                    }
                                    // Members of a conflicting dimension are not claimed. Later
                                    // dimensions are therefore checked only against members of
                                    // dimensions that did not conflict.
                                    if (!memberConflict)
                                    {
                                        foreach (DomainDefinitionValue value in dimensionDef.DomainDefinitionValues)
                                        {
                                            usedMember.Add(value.DimensionItem.DomainItem.Id);
                                        }
                                    }
                                }
                            }
                            if (exclusionCounter != 0)
                            {
                                // For example, the second hypercube of an ELR gives suffix
                                // "_<Arcrole>_01" and the definition text " - Exclusion 01", and
                                // the third gives "_02".
                                string exclusionSuffix = "_" + hyperDef.Arcrole + "_" + exclusionCounter.ToString("D2");
                                string exclusionRelativeText = " - Exclusion " + exclusionCounter.ToString("D2");
                                ELRDefinition exclusionElr = new ELRDefinition
                                                                 {

                                                                     ExtendedLinkRole = elr.ExtendedLinkRole + exclusionSuffix,
                                                                     Name = elr.Name + exclusionSuffix,
                                                                     Label = elr.Label + exclusionSuffix,
                                                                     RoleTypeDefintion = elr.RoleTypeDefintion + exclusionRelativeText,
                                                                     Id = elr.Id +  exclusionSuffix
                                                                 };
                                XmlElement el2 = createElrElement(labelDoc, exclusionElr.ExtendedLinkRole, exclusionElr.Id, exclusionElr.RoleTypeDefintion);
                                annotationMarkup.Add(el2);
                            }
                            // Incremented after every hypercube, including one whose name was
                            // declared under an earlier ELR.
                            exclusionCounter++;
                        }
                    }
                }

                // All linkbaseRefs and roleTypes gathered so far go into one appinfo. It must be
                // added to the schema before writeSchema serialises it.
                XmlSchemaAnnotation annot = new XmlSchemaAnnotation();
                XmlSchemaAppInfo appinfo = new XmlSchemaAppInfo();
                appinfo.Markup = annotationMarkup.ToArray();
                annot.Items.Add(appinfo);
                schema.Items.Add(annot);
                
                // Write files
                writeDoc(renderDoc, GetRenderPath(StatementTable.TargetFileName));
                writeDoc(labelDoc, GetLabelDocPath(StatementTable.TargetFileName, language.ToUpper()));
                writeSchema(schema, GetSchemaPath(StatementTable.TargetFileName));

                // Records the written schema path in the entry parameters' CreatedFiles, keyed by
                // the table's target namespace.
                DataModelManager.Instance.Parameters.EntryParameters.CreatedFiles.Add(StatementTable.TargetNamespace, GetSchemaPath(StatementTable.TargetFileName));
            }
            catch (Exception ex)
            {
                // Failures include a null StatementTable and an unknown axis type thrown by
                // getAxisType. Each is handed to the exception handler with owner, and Generate
                // returns false.
                ExceptionHandler.getInstance().HandleException(ex, owner);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds a link:roleType for a hypercube ELR or one of its derived dimension or exclusion
        /// roles. Unlike the table roleTypes in Generate, its only usedOn is link:definitionLink.
        /// The element belongs to the passed document, but callers place it in the schema appinfo.
        /// </summary>
        private XmlElement createElrElement(XmlDocument document, string roleURI, string id, string definition)
        {
            XmlElement elrElement = document.CreateElement("link:roleType", NamespaceConstants.LINK_NS);
            elrElement.SetAttribute("roleURI", roleURI);
            elrElement.SetAttribute("id", id);
            // create definition
            elrElement.AppendChild(createElrDefinitionElement(document, definition));
            // create usedOn
            XmlElement grpElement = document.CreateElement("link:usedOn", NamespaceConstants.LINK_NS);
            grpElement.InnerText = "link:definitionLink";
            elrElement.AppendChild(grpElement);
            return elrElement;
        }

        /// <summary>
        /// Wraps the definition text in link:definition. An empty text still produces the element.
        /// </summary>
        private XmlNode createElrDefinitionElement(XmlDocument document, string definition)
        {
            XmlElement elrGrpDescription = document.CreateElement("link:definition", NamespaceConstants.LINK_NS);
            elrGrpDescription.InnerText = definition;
            return elrGrpDescription;
        }

        /// <summary>
        /// Declares an abstract, nillable schema element for a hypercube. Type, substitution group
        /// and period type are added as raw attributes. Their prefixed values rely on the xbrli and
        /// xbrldt prefixes declared on the schema in Generate. The document is used only to create
        /// those attributes.
        /// </summary>
        private XmlSchemaElement createHypercubeElement(XmlDocument document, string name, string id)
        {
            XmlSchemaElement el = new XmlSchemaElement();
            el.Name = name;
            el.Id = id;
            el.IsAbstract = true;
            el.IsNillable = true;
            XmlAttribute typeAttribute = document.CreateAttribute("type");
            XmlAttribute substGrpAttribute = document.CreateAttribute("substitutionGroup");
            XmlAttribute prdTypeAttribute = document.CreateAttribute("xbrli", "periodType", NamespaceConstants.XBRLI_NS);
            typeAttribute.Value = "xbrli:stringItemType";
            substGrpAttribute.Value = "xbrldt:hypercubeItem";
            prdTypeAttribute.Value = "duration";
            el.UnhandledAttributes = new XmlAttribute[] { typeAttribute, substGrpAttribute, prdTypeAttribute };
            return el;
        }

        #region Linkbase Elements 
  

        /// <summary>
        /// The same root is copied for the label linkbase, so every prefix either document uses
        /// must be declared here or added by the namespace bindings in Generate.
        /// </summary>
        private XmlElement initLinkbaseElement(XmlDocument renderDoc)
        {

            // Because this root is copied into the label linkbase, both files get these seven
            // namespace declarations.
            XmlElement linkbaseElement = renderDoc.CreateElement("link:linkbase", NamespaceConstants.LINK_NS);
            linkbaseElement.SetAttribute("xmlns:gen", NamespaceConstants.GEN_NS);
            linkbaseElement.SetAttribute("xmlns:rend", "http://www.eurofiling.info/2010/rendering");
            linkbaseElement.SetAttribute("xmlns:label", NamespaceConstants.LABEL_NS);
            linkbaseElement.SetAttribute("xmlns:reference", "http://xbrl.org/2008/reference");
            linkbaseElement.SetAttribute("xmlns:xlink", NamespaceConstants.XLINK_NS);
            linkbaseElement.SetAttribute("xmlns:link", NamespaceConstants.LINK_NS);
            linkbaseElement.SetAttribute("xmlns:xsi", NamespaceConstants.XSI_NS);
            // The rendering schema location comes from StatementTable.RenderingPath, so the
            // property has to be set before this runs.
            linkbaseElement.SetAttribute("schemaLocation", NamespaceConstants.XSI_NS, 
                                         string.Format("http://www.xbrl.org/2003/linkbase "
                                         + "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd "
                                         + "http://xbrl.org/2008/generic http://www.xbrl.org/2008/generic-link.xsd "
                                         + "http://xbrl.org/2008/reference http://www.xbrl.org/2008/generic-reference.xsd "
                                         + "http://xbrl.org/2008/label http://www.xbrl.org/2008/generic-label.xsd "
                                         + "http://www.eurofiling.info/2010/rendering {0}",
                                         StatementTable.RenderingPath));
            renderDoc.AppendChild(linkbaseElement);

            return linkbaseElement;
        }

        #endregion



        /// <summary>
        /// Writes the rend:table resource into parent, then handles each axis in list order.
        /// Resources go straight into parent, while arcs are collected in the returned list for the
        /// caller to append afterwards.
        /// </summary>
        private List<XmlNode> createTableDefinition(TableDefinition tableDef, XmlElement parent, Dictionary<string, string> additionalNamespaces, XmlElement labelExtendedLink, string language)
        {
            var linkNodes = new List<XmlNode>();

            XmlDocument doc = parent.OwnerDocument;
            XmlElement table = doc.CreateElement("rend:table", "http://www.eurofiling.info/2010/rendering");
            table.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
            // The xlink:label value must stay equal to the axisArc from value built in
            // createAxisDefinition (Name + "_id"), or the arcs will not connect.
            table.SetAttribute("label", NamespaceConstants.XLINK_NS, tableDef.Name + "_id");
            table.SetAttribute("id", tableDef.Name + "_id");
          
            parent.AppendChild(table);

            foreach (AxisDefinition definition in tableDef.Axises)
            {
                createAxisDefinition(definition, parent, linkNodes, additionalNamespaces, labelExtendedLink, language);
            }

            return linkNodes;
        }

        /// <summary>
        /// Adds an axisCoord resource for the axis itself and a rend:axisArc from the table to it.
        /// It then writes the axis's coordinates recursively, into the same parent and arc list.
        /// </summary>
        private void createAxisDefinition(AxisDefinition axisDef, XmlElement parent, List<XmlNode> linkNodes, Dictionary<string, string> additionalNamespaces, XmlElement labelExtendedLink, string language)
        {
            // Table definition, which contain this axis definition.
            TableDefinition tableDef = axisDef.Parent;

            XmlDocument doc = parent.OwnerDocument;
            XmlElement axisCoord = doc.CreateElement("rend:axisCoord", "http://www.eurofiling.info/2010/rendering");
            axisCoord.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
            axisCoord.SetAttribute("label", NamespaceConstants.XLINK_NS, axisDef.Id);
            axisCoord.SetAttribute("id", axisDef.Id);

            parent.AppendChild(axisCoord);

            // Arc for table-definition<->axis
            XmlElement arc = doc.CreateElement("rend:axisArc", "http://www.eurofiling.info/2010/rendering");
            arc.SetAttribute("from", NamespaceConstants.XLINK_NS, tableDef.Name + "_id");
            arc.SetAttribute("to", NamespaceConstants.XLINK_NS, axisDef.Id);
            arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://www.eurofiling.info/arcrole/2010/table-axis");
            arc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
            // Order is the zero-based position in the table's Axises list. For example, the second
            // axis gets "1".
            arc.SetAttribute("order", tableDef.Axises.IndexOf(axisDef).ToString());
            // getAxisType throws for anything other than Z, Column or Row. The exception
            // propagates to the catch in Generate.
            arc.SetAttribute("axisType", getAxisType(axisDef.AxisType));
            linkNodes.Add(arc);
            
            foreach (AxisCoordinate coordinate in axisDef.AxisCoordinates)
            {
                createAxisCoordinate(coordinate, parent, linkNodes, additionalNamespaces, labelExtendedLink, language);
            }
        }

        /// <summary>
        /// Writes one coordinate resource with its primary item, time reference, explicit and typed
        /// dimension children. It then adds the axis-member arc from its parent and the
        /// coordinate's labels in the table's label link, and recurses depth first into nested
        /// coordinates. Each parent's resource, arc and labels come before those of its children.
        /// </summary>
        private void createAxisCoordinate(AxisCoordinate coord, XmlElement parent, List<XmlNode> linkNodes, Dictionary<string, string> additionalNamespaces, XmlElement labelExtendedLink, string language)
        {
            // Parent of current axis coordinate.
            IAxisCoordinateParent parentAxis = coord.Parent;
           

            XmlDocument doc = parent.OwnerDocument;
            XmlElement coordinate = doc.CreateElement("rend:axisCoord", "http://www.eurofiling.info/2010/rendering");
            coordinate.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
            coordinate.SetAttribute("label", NamespaceConstants.XLINK_NS, coord.Id);
            coordinate.SetAttribute("id", coord.Id);
            if (coord.IsAbstract)
                coordinate.SetAttribute("abstract", "true");

            // Only the first primary-item value is written. Further primary items on the same
            // coordinate are not emitted.
            var primaryItemValue = coord.AxisCoordinateValues.Where(val => val.DimensionItem != null && val.DimensionItem.DomainItem.ItemType == ItemType.PrimaryItem).Select(val => val.DimensionItem.DomainItem).FirstOrDefault();
            if (primaryItemValue != null)
            {
                XmlElement primaryItemElement = doc.CreateElement("rend:primaryItem", "http://www.eurofiling.info/2010/rendering");
                // The name combines the domain's prefix and the item name. For example, prefix
                // "pi" and item "Assets" give "pi:Assets". The prefix is registered so Generate
                // can declare it on both roots.
                primaryItemElement.SetAttribute("name", string.Format("{0}:{1}", primaryItemValue.Parent.Prefix, primaryItemValue.Name));
                if (!additionalNamespaces.ContainsKey(primaryItemValue.Parent.Prefix))
                    additionalNamespaces.Add(primaryItemValue.Parent.Prefix, primaryItemValue.Parent.Namespace);
                coordinate.AppendChild(primaryItemElement);
            }
                
            if (coord.TimeReference != null)
            {
                XmlElement timeReference = doc.CreateElement("rend:timeReference", "http://www.eurofiling.info/2010/rendering");
                // Any Instant other than End is written as "start". The offset is written via
                // ToString.
                timeReference.SetAttribute("instant", coord.TimeReference.Instant == Instant.End ? "end" : "start");
                timeReference.SetAttribute("offset", coord.TimeReference.Offset.ToString());
                coordinate.AppendChild(timeReference);
            }
            
            // Get all explicit members from axis coordinate.
            var valueList = coord.AxisCoordinateValues.Where(val => val.DimensionItem == null || val.DimensionItem.DomainItem.ItemType == ItemType.Member || val.DimensionItem.DomainItem.ItemType == ItemType.DefaultMember);
            // Values with no DimensionItem also count as explicit. They produce an
            // explicitDimCoord with a dimension but no value attribute.
            foreach (var value in valueList)
            {
                XmlElement explicitDimension = doc.CreateElement("rend:explicitDimCoord", "http://www.eurofiling.info/2010/rendering");
                // The dimension is always qualified with the common dimension prefix, while the
                // value uses its member's own domain prefix. For example, DimPrefix "dim",
                // dimension "Country" and member "m:DE" give dimension "dim:Country" and value
                // "m:DE".
                explicitDimension.SetAttribute("dimension", string.Format("{0}:{1}", DataModelManager.Instance.CommonConfig.DimPrefix, value.Dimension.DomainItem.Name));
                if (value.DimensionItem != null) explicitDimension.SetAttribute("value", string.Format("{0}:{1}", value.DimensionItem.DomainItem.Parent.Prefix, value.DimensionItem.DomainItem.Name));
                if (!additionalNamespaces.ContainsKey(DataModelManager.Instance.CommonConfig.DimPrefix))
                    additionalNamespaces.Add(DataModelManager.Instance.CommonConfig.DimPrefix, DataModelManager.Instance.CommonConfig.DimNamespace);
                if (value.DimensionItem != null && !additionalNamespaces.ContainsKey(value.DimensionItem.DomainItem.Parent.Prefix))
                    additionalNamespaces.Add(value.DimensionItem.DomainItem.Parent.Prefix, value.DimensionItem.DomainItem.Parent.Namespace);
                coordinate.AppendChild(explicitDimension);
            }

            // Typed dimension values write only the dimension name. No value element or attribute
            // is emitted for them.
            var typedDims = coord.AxisCoordinateValues.Where(val => val.DimensionItem != null && val.DimensionItem.DomainItem.ItemType == ItemType.TypedDomain).Select(val => val.DimensionItem).ToList();
            foreach (DimensionItem typedDim in typedDims)
            {
                XmlElement elem = doc.CreateElement("rend:typedDimCoord", "http://www.eurofiling.info/2010/rendering");
                Dimension dim = DimensionItem.GetDimension(typedDim);
                elem.SetAttribute("dimension",
                                  string.Format("{0}:{1}", DataModelManager.Instance.CommonConfig.DimPrefix,
                                                dim.DomainItem.Name));
                if (!additionalNamespaces.ContainsKey(DataModelManager.Instance.CommonConfig.DimPrefix))
                    additionalNamespaces.Add(DataModelManager.Instance.CommonConfig.DimPrefix,
                                             DataModelManager.Instance.CommonConfig.DimNamespace);
                coordinate.AppendChild(elem);
            }

            // Appended after its own children are built but before nested coordinates are visited,
            // keeping parent-before-child order among the resources.
            parent.AppendChild(coordinate);
           
            XmlElement arc = doc.CreateElement("gen:arc", NamespaceConstants.GEN_NS);
            // parentAxis is either the axis definition or an enclosing coordinate. In both cases
            // its Id is also the xlink:label of its resource, so the arc connects.
            arc.SetAttribute("from", NamespaceConstants.XLINK_NS, parentAxis.Id);
            arc.SetAttribute("to", NamespaceConstants.XLINK_NS, coord.Id);
          
            arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://www.eurofiling.info/arcrole/2010/axis-member");
            arc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
            // Order is the zero-based position among siblings under the same parent.
            arc.SetAttribute("order", parentAxis.AxisCoordinates.IndexOf(coord).ToString());
            linkNodes.Add(arc);
            

            XmlDocument labelDoc = labelExtendedLink.OwnerDocument;
            string locId = coord.Id;
            // The locator points into the rendering file by bare file name, at the coordinate's id
            // attribute.
            string renderingHref = string.Format("{0}#{1}", getRenderFileName(StatementTable.TargetFileName), coord.Id);
            labelExtendedLink.AppendChild(createLocator(labelDoc, renderingHref, locId));

            // With a fresh counter, a non-abstract coordinate with a cell code and a reference
            // gets label_1, labelcc_1 and labeldoc_2, and the next coordinate starts at label_3.
            // labelcc reuses the current number without incrementing, and its different prefix
            // keeps it distinct.
            string labelId = string.Format("label_{0}", ++_labelCount);
           
            labelExtendedLink.AppendChild(createLabelResource(labelDoc, labelId, "http://www.xbrl.org/2008/role/label", coord.Text, language.ToLower()));
            labelExtendedLink.AppendChild(createLabelArc(labelDoc, "http://xbrl.org/arcrole/2008/element-label", locId, labelId));
                        
            // Abstract coordinates get no coordinate-code label, even if a cell code is set.
            if (!coord.IsAbstract && coord.CellCode != null)
            {
                labelId = string.Format("labelcc_{0}", _labelCount);
                labelExtendedLink.AppendChild(createLabelResource(labelDoc, labelId, "http://www.eurofiling.info/role/2010/coordinate-code", coord.CellCode.ToString(), language.ToLower()));
                labelExtendedLink.AppendChild(createLabelArc(labelDoc, "http://xbrl.org/arcrole/2008/element-label", locId, labelId));
            }
            if (!string.IsNullOrEmpty(coord.CoordinateReference))
            {
                labelId = string.Format("labeldoc_{0}", ++_labelCount);
                labelExtendedLink.AppendChild(createLabelResource(labelDoc, labelId, "http://www.xbrl.org/2008/role/documentation", coord.CoordinateReference, language.ToLower()));
                labelExtendedLink.AppendChild(createLabelArc(labelDoc, "http://xbrl.org/arcrole/2008/element-label", locId, labelId));
            }

            // Nested coordinates are handled after this coordinate's labels, so the label link
            // also lists parents before children.
            foreach (AxisCoordinate nested in coord.AxisCoordinates)
            {
                createAxisCoordinate(nested, parent, linkNodes, additionalNamespaces, labelExtendedLink, language);
            }
        }

        /// <summary>
        /// Builds a generic label:label resource whose id equals its xlink:label. xml:lang is
        /// omitted for a null or empty language. The value is added as a text node, so markup
        /// characters in it are escaped when written.
        /// </summary>
        protected override XmlElement createLabelResource(XmlDocument doc, string labelId, string role, string value, string lang)
        {
            XmlElement labelElement = doc.CreateElement("label:label", NamespaceConstants.LABEL_NS);
            labelElement.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
            labelElement.SetAttribute("label", NamespaceConstants.XLINK_NS, labelId);
            labelElement.SetAttribute("role", NamespaceConstants.XLINK_NS, role);
            if (!string.IsNullOrEmpty(lang))
                labelElement.SetAttribute("xml:lang", lang);
            labelElement.SetAttribute("id", labelId);
            labelElement.AppendChild(doc.CreateTextNode(value));
            return labelElement;
        }

        /// <summary>
        /// Builds a gen:arc. A null or empty arcrole falls back to the concept-label arcrole. Every
        /// call in this class passes the element-label arcrole.
        /// </summary>
        protected override XmlElement createLabelArc(XmlDocument doc, string arcrole, string from, string to)
        {
            XmlElement arc = doc.CreateElement("gen:arc", NamespaceConstants.GEN_NS);
            arc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
            if (string.IsNullOrEmpty(arcrole))
                arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/arcrole/concept-label");
            else
                arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, arcrole);
            arc.SetAttribute("from", NamespaceConstants.XLINK_NS, from);
            arc.SetAttribute("to", NamespaceConstants.XLINK_NS, to);
            return arc;
        }

        /// <summary>
        /// Maps Z, Column and Row to zAxis, xAxis and yAxis. Any other value throws
        /// ArgumentException.
        /// </summary>
        private string getAxisType(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.Z:
                    return "zAxis";
                case AxisType.Column:
                    return "xAxis";
                case AxisType.Row:
                    return "yAxis";
                default:
                    throw new ArgumentException(string.Format("Axis type '{0}' is not valid.", axisType));
            }
        }

        /// <summary>
        /// The language is used exactly as passed, and Generate passes it upper-cased.
        /// </summary>
        private string getLabelFileName(string baseFileName, string language)
        {
            return string.Format("{0}-lab{1}.xml", Path.GetFileNameWithoutExtension(baseFileName), language);
        }

        /// <summary>
        /// Places the rendering file in the target file's directory. For example, "out/t01.xsd"
        /// gives "out/t01-rend.xml". For a bare file name, GetDirectoryName returns an empty
        /// string, so just the file name is returned.
        /// </summary>
        public string GetRenderPath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(fileName), getRenderFileName(fileName));
        }

        private string getRenderFileName(string baseFileName)
        {
            return string.Format("{0}-rend.xml", Path.GetFileNameWithoutExtension(baseFileName));
        }
        /// <summary>
        /// Name of the definition linkbase that the schema references when a hypercube was found.
        /// </summary>
        private string getDefFileName(string baseFileName)
        {
            return string.Format("{0}-def.xml", Path.GetFileNameWithoutExtension(baseFileName));
        }

        /// <summary>
        /// The extension is replaced by .xsd in the same directory. For example, "out/t01.xml" maps
        /// to "out/t01.xsd".
        /// </summary>
        public string GetSchemaPath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(fileName), getSchemaFileName(fileName));
        }

        private string getSchemaFileName(string baseFileName)
        {
            return string.Format("{0}.xsd", Path.GetFileNameWithoutExtension(baseFileName));
        }

        #endregion
        #endregion
    }
}
