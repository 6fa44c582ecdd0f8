/*
 * Writes the dimension taxonomy: a dimensions schema and a common dimensions schema, each with a
 * label linkbase, filled by one DomainGenerator per available domain. Both schemas and both
 * labelLink elements are created here and handed to every DomainGenerator, which adds to them; the
 * files are written only after all domains have run. The dimensions schema includes the common
 * schema through a relative path, and the common schema's label file and linkbaseRef are emitted
 * only if some domain added a common label. Domains and settings are read from
 * DataModelManager.Instance on each access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.Tools;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    public class DomainListGenerator : BaseGenerator
    {
        public ObservableCollection<Domain> Domains
        {
            get { return DataModelManager.Instance.AvailableDomains; }
        }

        public CommonConfig Config
        {
            get { return DataModelManager.Instance.CommonConfig; }
        }

        public override bool Generate(string language)
        {
            // Stays true only if every domain generator succeeds; a failing domain does not stop
            // the ones after it.
            bool retVal = true;
            try
            {
                var dimensionsSchema = new XmlSchema();
                var commonDimensionsSchema = new XmlSchema();

                // we need an instance document for the labels (both/common)
                var dimensionLabelsDoc = new XmlDocument();
                var commonDimensionLabelsDoc = new XmlDocument();

                dimensionLabelsDoc.PreserveWhitespace = true;
                commonDimensionLabelsDoc.PreserveWhitespace = true;

                // The override also sets the dimension target namespace and prefixes; the common
                // schema gets its annotation only at the end, once it is known whether it has
                // labels.
                initializeHeader(commonDimensionsSchema);
                // Dimension taxonomy document MUST import the xbrl dt schema
                createIncludes(commonDimensionsSchema);
                // Added after the data-type imports from createIncludes; the dimensions schema
                // gets the same import below.
                commonDimensionsSchema.Includes.Add(this.CreateSchemaImport(NamespaceConstants.XBRLDT_NS,
                        "http://www.xbrl.org/2005/xbrldt-2005.xsd"));


                // The linkbaseRef uses the upper-cased language, matching the file name writeDoc
                // uses below, e.g. "en" gives "-labEN.xml".
                initializeHeader(dimensionsSchema);
                // if labels are available, add a respective UsedOn roleRef in the annotation
                // we only generate labels in English
                createLinkToLabel(dimensionsSchema, Config.DimSchemaFilename, null, language.ToUpper());


                // include the common Dimensions schema
                createIncludes(dimensionsSchema, GetRelativePath(Config.DimCommonSchemaFilename, Config.DimSchemaFilename));
                // needed to declare the typed dimensions generated in this file
                dimensionsSchema.Includes.Add(this.CreateSchemaImport(NamespaceConstants.XBRLDT_NS,
                         "http://www.xbrl.org/2005/xbrldt-2005.xsd"));

                // initialize the labels documents
                XmlElement labelRoot = InitializeLinkbaseDoc(dimensionLabelsDoc);
                // InitializeLinkbaseDoc only creates the root, so it is appended here before the
                // labelLink goes under it.
                dimensionLabelsDoc.AppendChild(labelRoot);

                XmlElement labelLink = CreateLinkLabelElement(dimensionLabelsDoc, null);
                labelRoot.AppendChild(labelLink);

                //common dimensions
                XmlElement commonLabelRoot = InitializeLinkbaseDoc(commonDimensionLabelsDoc);
                commonDimensionLabelsDoc.AppendChild(commonLabelRoot);

                XmlElement commonLabelLink = CreateLinkLabelElement(commonDimensionLabelsDoc, null);
                commonLabelRoot.AppendChild(commonLabelLink);

                // Every DomainGenerator gets the same shared schemas and labelLink elements, so
                // all domains add to one set of output files in collection order.
                foreach ( var domain in Domains)
                {
                    var domainGenerator = new DomainGenerator();
                    domainGenerator.Domain = domain;
                    domainGenerator.TargetFolder = this.TargetFolder;
                    domainGenerator.DimensionsSchema = dimensionsSchema;
                    domainGenerator.CommonDimensionsSchema = commonDimensionsSchema;
                    domainGenerator.DimensionLinkbaseElement = labelLink;
                    domainGenerator.CommonDimensionLinkbaseElement = commonLabelLink;

                    // The &= keeps false once any domain fails; an exception escaping a domain
                    // generator instead ends the loop and goes to the catch before any file is
                    // written.
                    retVal &= domainGenerator.Generate(language);
                }

                writeSchema(dimensionsSchema, this.Config.DimSchemaFilename);
                // The dimensions label file is written even when no domain added a label, so the
                // linkbaseRef added to the dimensions schema always has a file to point to.
                writeDoc(dimensionLabelsDoc, GetLabelDocPath( Config.DimSchemaFilename, language.ToUpper()));

                // Whether any domain added a common label decides both the common schema's label
                // linkbaseRef and whether its label file is written; the dimension-default
                // roleType is added in both branches.
                if (commonLabelLink.ChildNodes.Count > 0)
                {
                    createLinkToLabel(commonDimensionsSchema, this.Config.DimCommonSchemaFilename, createDimensionDefinitionLinkbaseNodes(), language.ToUpper(), true);
                    writeDoc(commonDimensionLabelsDoc, GetLabelDocPath(this.Config.DimCommonSchemaFilename, language.ToUpper()));
                }
                else
                {
                    createLinkToLabel(commonDimensionsSchema, this.Config.DimCommonSchemaFilename, createDimensionDefinitionLinkbaseNodes(), language.ToUpper(), false);
                }
                // Written last so the annotation added just above is included.
                writeSchema(commonDimensionsSchema, this.Config.DimCommonSchemaFilename);

            }
            catch (Exception ex)
            {
                // Files already written stay on disk; the error is shown with the shared owner
                // window and Generate returns false.
                ExceptionHandler.getInstance().HandleException(ex, BaseGenerator.owner);
                retVal = false;
            }
            return retVal;
        }

        protected override void initializeHeader(XmlSchema schemaDoc)
        {
            base.initializeHeader(schemaDoc);
            // After the base prefixes, the configured dimension namespace becomes the target
            // namespace and its configured prefix is declared, so both schemas generated here
            // share one namespace.
            schemaDoc.TargetNamespace = this.Config.DimNamespace;
            schemaDoc.Namespaces.Add("xbrldt", NamespaceConstants.XBRLDT_NS);
            schemaDoc.Namespaces.Add(this.Config.DimPrefix, this.Config.DimNamespace);
        }

        private IEnumerable<XmlNode> createDimensionDefinitionLinkbaseNodes()
        {
            // The nodes belong to a local XmlDocument and are only used as schema appinfo markup.
            var appInfoNodes = new List<XmlNode>();
            var doc = new XmlDocument();

            // add the role for the respective definitionLink
            var defaultMembersDefinitionRole = CreateRoleTypeElement(doc, this.Config.DimNamespace + "/dimension-default", "dimension-default");
            // The role URI is the dimension namespace plus "/dimension-default", e.g. "ns" gives
            // "ns/dimension-default"; its usedOn limits the role to definitionLink elements, and
            // it sits in appinfo next to the label linkbaseRef.
            defaultMembersDefinitionRole.AppendChild(CreateLinkDefinitionElement(doc, "Dimension: Default members"));
            defaultMembersDefinitionRole.AppendChild(CreateUsedOnElement(doc, "link:definitionLink"));
            appInfoNodes.Add(defaultMembersDefinitionRole);
            
            return appInfoNodes;
        }
    }
}
