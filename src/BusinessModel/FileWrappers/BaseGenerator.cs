/*
 * Provides the shared building blocks for XBRL output files: namespace URIs, naming rules for
 * label and definition linkbase files, factories for linkbase and schema elements, and writers
 * that save a schema or document under TargetFolder. DomainListGenerator, for example, calls
 * initializeHeader, createLinkToLabel and createIncludes on an XmlSchema, fills an XmlDocument
 * started by InitializeLinkbaseDoc with labelLink content, and finally calls writeSchema and
 * writeDoc. The only state held is TargetFolder per instance and the static owner window shared by
 * all generators. GetRelativePath computes the relative references that tie the written files
 * together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.Tools;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    /// <summary>
    /// Namespace URIs used when creating elements and attributes; the prefixes are chosen
    /// separately at each CreateElement call or namespace declaration, so callers must pair each
    /// URI with the prefix used elsewhere.
    /// </summary>
    public class NamespaceConstants
    {
        public static string XML_NS = "http://www.w3.org/XML/1998/namespace";
        public static string LINK_NS = "http://www.xbrl.org/2003/linkbase";
        public static string XSD_NS = "http://www.w3.org/2001/XMLSchema";
        public static string XSI_NS = "http://www.w3.org/2001/XMLSchema-instance";
        public static string XLINK_NS = "http://www.w3.org/1999/xlink";
        public static string XL_NS = "http://www.xbrl.org/2003/XLink";
        public static string XBRLI_NS = "http://www.xbrl.org/2003/instance";
        public static string XBRLDT_NS = "http://xbrl.org/2005/xbrldt";
        public static string NONNUM_NS = "http://www.xbrl.org/dtr/type/non-numeric";
        public static string GEN_NS = "http://xbrl.org/2008/generic";
        public static string LABEL_NS = "http://xbrl.org/2008/label";
    }
    public abstract class BaseGenerator
    {
        public string TargetFolder { get; set; }

        /// <summary>
        /// Static, so every generator shares one parent window; DomainListGenerator passes it to
        /// the exception handler when generation fails.
        /// </summary>
        public static IWin32Window owner { get; set; }
        
        /// <summary>
        /// Returns true on success; DomainListGenerator returns false when a step throws or any
        /// domain generator reports failure.
        /// </summary>
        public abstract bool Generate(string language);

        /// <summary>
        /// Construct the file name of the label file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public String GetLabelDocFileName(String fileName, String language)
        {
            // Drops the directory and extension and appends "-lab" plus the language exactly as
            // given, e.g. "dim/dimensions.xsd" with "EN" gives "dimensions-labEN.xml"; the case of
            // language is kept, so callers that upper-case it get upper-case suffixes.
            return String.Format("{0}-lab{1}.xml", Path.GetFileNameWithoutExtension(fileName), language);
        }

        /// <summary>
        /// construct the name of the label file
        /// </summary>
        /// <param name="fileName">name of the XBRL schema file</param>
        /// <param name="language">short form of the label language</param>
        /// <returns></returns>
        public string GetLabelDocPath(string fileName, string language)
        {
            // Places the label file beside the schema: "dim/dimensions.xsd" with "EN" yields
            // "dimensions-labEN.xml" inside "dim"; a bare file name has an empty directory part,
            // so the result is just the label file name.
            return Path.Combine(Path.GetDirectoryName(fileName), GetLabelDocFileName(fileName, language));
        }

        public string GetDefinitionDocFileName(string fileName)
        {
            // Same pattern as the label name but without a language, e.g. "dimensions.xsd" becomes
            // "dimensions-def.xml".
            return String.Format("{0}-def.xml", Path.GetFileNameWithoutExtension(fileName));
        }

        /// <summary>
        /// construct the name of the definition file
        /// </summary>
        /// <param name="fileName">name of the XBRL schema file</param>
        /// <returns></returns>
        public string GetDefinitionDocPath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(fileName), GetDefinitionDocFileName(fileName));
        }

        /// <summary>
        /// Creates a new xml element that can be added to the resource xml document
        /// </summary>
        /// <param name="type">defines the type of the element</param>
        /// <param name="href">the target of the instance file </param>
        /// <param name="role">the role URI</param>
        /// <param name="arcRole">role of the arc that leads to a label</param>
        /// <returns></returns>
        public XmlElement CreateLinkbaseRefElement(string type, string href, string role, string arcRole)
        {
            // The element belongs to a throwaway XmlDocument; createLinkToLabel places it in
            // XmlSchemaAppInfo markup, whereas appending it to another XmlDocument would need
            // ImportNode first.
            var doc = new XmlDocument();
            var lbRef = doc.CreateElement("link:linkbaseRef", NamespaceConstants.LINK_NS);
            lbRef.SetAttribute("type", NamespaceConstants.XLINK_NS, type);
            lbRef.SetAttribute("href", NamespaceConstants.XLINK_NS, href);
            // Null or empty role and arcRole are left out rather than written as empty attributes.
            if(!string.IsNullOrEmpty(role))
                lbRef.SetAttribute("role", NamespaceConstants.XLINK_NS, role);
            if(!string.IsNullOrEmpty(arcRole))
                lbRef.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, arcRole);
            return lbRef;
        }

        public XmlSchemaImport CreateSchemaImport(string nameSpace, string location)
        {
            // Produces an xsd:import; callers add it to XmlSchema.Includes, which
            // doesSchemaContainImport later searches by namespace.
            return new XmlSchemaImport { Namespace = nameSpace, SchemaLocation = location };
        }

        public XmlElement InitializeLinkbaseDoc(XmlDocument doc)
        {
            // Creates the link:linkbase root without appending it, so the caller must append it to
            // doc. The xmlns attributes are set explicitly so the prefixes are declared on the
            // root, and schemaLocation in the XSI namespace names the XBRL linkbase schema.
            XmlElement root = doc.CreateElement("link:linkbase", NamespaceConstants.LINK_NS);
            root.SetAttribute("xmlns:xsi", NamespaceConstants.XSI_NS);
            root.SetAttribute("xmlns:link", NamespaceConstants.LINK_NS);
            root.SetAttribute("xmlns:xlink", NamespaceConstants.XLINK_NS);
            root.SetAttribute("xmlns:xbrli", NamespaceConstants.XBRLI_NS);
            root.SetAttribute("schemaLocation", NamespaceConstants.XSI_NS,
                              "http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd");
            return root;
        }

        public XmlElement CreateLinkLabelElement(XmlDocument doc, string role)
        {
            XmlElement labelLink = doc.CreateElement("link:labelLink", NamespaceConstants.LINK_NS);

            labelLink.SetAttribute("type", NamespaceConstants.XLINK_NS, "extended");
            // A null or empty role falls back to the standard XBRL link role.
            if(string.IsNullOrEmpty(role))
                labelLink.SetAttribute("role", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/role/link");
            else
                labelLink.SetAttribute("role", NamespaceConstants.XLINK_NS, role);

            return labelLink;
        }

        /// <summary>
        /// Creates the arc role ref element
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="roleUri">the payload of the role</param>
        /// <param name="href">the target of the instance file </param>
        /// <param name="type">the type of the element, usually "simple"</param>
        /// <returns></returns>
        public XmlElement CreateArcRoleRef(XmlDocument doc, string roleUri, string href, string type)
        {
            // Returned unattached for the caller to place; arcroleURI is written without a
            // namespace while href and type go in the xlink namespace.
            XmlElement arcRole = doc.CreateElement("link:arcroleRef", NamespaceConstants.LINK_NS);
            arcRole.SetAttribute("arcroleURI", roleUri);
            arcRole.SetAttribute("href", NamespaceConstants.XLINK_NS, href);
            arcRole.SetAttribute("type", NamespaceConstants.XLINK_NS, type);
            return arcRole;
        }


        public XmlElement CreateRoleRef(XmlDocument doc, string roleUri, string href, string type)
        {
            // Same layout as CreateArcRoleRef, but for link:roleRef with an unqualified roleURI.
            XmlElement roleRef = doc.CreateElement("link:roleRef", NamespaceConstants.LINK_NS);
            roleRef.SetAttribute("roleURI", roleUri);
            roleRef.SetAttribute("href", NamespaceConstants.XLINK_NS, href);
            roleRef.SetAttribute("type", NamespaceConstants.XLINK_NS, type);
            return roleRef;
        }

        protected virtual void initializeHeader(XmlSchema schemaDoc)
        {
            // Qualified element form makes locally declared elements carry the target namespace.
            // The four fixed prefixes are added first, so a data type whose namespace equals one
            // of them gets no second prefix.
            schemaDoc.ElementFormDefault = XmlSchemaForm.Qualified;
            schemaDoc.Namespaces.Add("xsd", NamespaceConstants.XSD_NS);
            schemaDoc.Namespaces.Add("link", NamespaceConstants.LINK_NS);
            schemaDoc.Namespaces.Add("xlink", NamespaceConstants.XLINK_NS);
            schemaDoc.Namespaces.Add("xl", NamespaceConstants.XL_NS);

            // add the namespaces from the model
            foreach (var dt in XbrlDataType.TypesByName.Values)
            {
                // The array is rebuilt on each pass so namespaces added earlier in this loop are
                // seen; when two data types share a namespace, only the first one's prefix is
                // declared.
                var namespaces = schemaDoc.Namespaces.ToArray();
                if (namespaces.Where(qn => qn.Namespace == dt.Namespace).Count() == 0)
                    schemaDoc.Namespaces.Add(dt.Prefix, dt.Namespace);
            }
        }

        protected virtual void createLinkToLabel(XmlSchema schemaDoc, String fileName, IEnumerable<XmlNode> additionalAppInfoNodes, String language)
        {
            // Builds one annotation whose appinfo holds the label linkbaseRef followed by any
            // additional nodes, and appends it to schemaDoc.Items; calling it twice on one schema
            // adds two annotations.
            var schemaAnno = new XmlSchemaAnnotation();
            var appInfo = new XmlSchemaAppInfo();
            var appInfoNodes = new List<XmlNode>();
            // the role of the roleRef element MUST be "http://www.xbrl.org/2003/role/labelLinkbaseRef"
            appInfoNodes.Add(this.CreateLinkbaseRefElement("simple",
                this.GetLabelDocFileName(fileName, language),
                "http://www.xbrl.org/2003/role/labelLinkbaseRef",
                "http://www.w3.org/1999/xlink/properties/linkbase"));
            // to avoid null exceptions on the caller side, check whether new nodes are provided
            if (additionalAppInfoNodes != null)
                appInfoNodes.AddRange(additionalAppInfoNodes);

            appInfo.Markup = appInfoNodes.ToArray();
            schemaAnno.Items.Add(appInfo);
            schemaDoc.Items.Add(schemaAnno);
        }

        /// <summary>
        /// Same as the overload above, except that the label linkbaseRef is added only when
        /// addLinkToLabel is true; with false and no additional nodes an annotation with empty
        /// appinfo is still appended.
        /// </summary>
        protected virtual void createLinkToLabel(XmlSchema schemaDoc, String fileName, IEnumerable<XmlNode> additionalAppInfoNodes, String language, bool addLinkToLabel)
        {
            var schemaAnno = new XmlSchemaAnnotation();
            var appInfo = new XmlSchemaAppInfo();
            var appInfoNodes = new List<XmlNode>();
            // if elements exist, add the link to the Label Linkbase
            if (addLinkToLabel)
            {
                // the role of the roleRef element MUST be "http://www.xbrl.org/2003/role/labelLinkbaseRef"
                appInfoNodes.Add(this.CreateLinkbaseRefElement("simple",
                    this.GetLabelDocFileName(fileName, language),
                    "http://www.xbrl.org/2003/role/labelLinkbaseRef",
                    "http://www.w3.org/1999/xlink/properties/linkbase"));
            }
            // to avoid null exceptions on the caller side, check whether new nodes are provided
            if (additionalAppInfoNodes != null)
                appInfoNodes.AddRange(additionalAppInfoNodes);

            // The href from GetLabelDocFileName is a bare file name, which resolves because
            // GetLabelDocPath writes the label file into the schema's own folder.
            appInfo.Markup = appInfoNodes.ToArray();
            schemaAnno.Items.Add(appInfo);
            schemaDoc.Items.Add(schemaAnno);
        }

        /// <summary>
        /// Scans Includes for an xsd:import whose namespace matches exactly (ordinal,
        /// case-sensitive); xsd:include entries are ignored.
        /// </summary>
        protected virtual bool doesSchemaContainImport(XmlSchema schemaDoc, string nameSpace)
        {
            foreach (var xo in schemaDoc.Includes)
            {
                if (xo is XmlSchemaImport)
                {
                    var import = (XmlSchemaImport)xo;
                    if (import.Namespace.Equals(nameSpace))
                        return true;
                }
            }
            return false;
        }

        protected virtual void createIncludes(XmlSchema schemaDoc, params string[] additionalFiles)
        {
            // plant the include elements for all used namespaces
            foreach (var dtGroup in XbrlDataType.TypesByName.Values
                                    .Where(dt => !string.IsNullOrEmpty(dt.SchemaLocation))
                                    .GroupBy(dt => dt.SchemaLocation)
                )
            {
                // Types are grouped by SchemaLocation so each schema file is imported once, using
                // the first type's namespace; types without a location are skipped, and a location
                // shared by types of different namespaces is imported under that first namespace
                // only.
                var dt = dtGroup.First();

                schemaDoc.Includes.Add(
                    this.CreateSchemaImport(dt.Namespace, dt.SchemaLocation)
                    );

            }
            // plant some additional elements if they are provided
            if (additionalFiles != null)
            {
                // Each extra location becomes an xsd:include, added after all imports; null or
                // empty entries are skipped.
                foreach (var location in additionalFiles)
                {
                    if (!string.IsNullOrEmpty(location))
                        schemaDoc.Includes.Add(new XmlSchemaInclude { SchemaLocation = location });
                }
            }
        }

        protected virtual void writeSchema(XmlSchema schemaDoc, String targetFileName)
        {
            // Closing in finally releases the file even if writing fails; closing the
            // XmlTextWriter also closes the FileStream opened in initializeWriter.
            XmlTextWriter xtw = initializeWriter(targetFileName);
            try
            {
                schemaDoc.Write(xtw);
                xtw.Flush();
            }
            finally
            {
                xtw.Close();
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file.
        /// </summary>
        private XmlTextWriter initializeWriter(string targetFileName)
        {
            // TargetFolder must be set before writing; an absolute targetFileName makes
            // Path.Combine ignore TargetFolder, and a name with folders, such as
            // "dim/dimensions.xsd", lands in a subfolder of TargetFolder.
            string fullTargetPath = Path.Combine(TargetFolder, targetFileName);

            // The folder is created first because opening a FileStream in a missing folder throws.
            ensureDirectoryExists(fullTargetPath);

            var fs = new FileStream(fullTargetPath, FileMode.Create, FileAccess.Write);

            // Indented UTF-8 output is used for both schemas and documents, since writeSchema and
            // writeDoc share this writer setup.
            var xtw = new XmlTextWriter(fs, Encoding.UTF8);
            xtw.Formatting = Formatting.Indented;
            return xtw;
        }

        /// <summary>
        /// Directory.CreateDirectory creates every missing level of the target folder in one call.
        /// </summary>
        private static void ensureDirectoryExists(string targetPath)
        {
            // ensure that the target directory exists
            if (!Directory.Exists(Path.GetDirectoryName(targetPath)))
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
        }

        protected virtual void writeDoc(XmlDocument doc, String targetFileName)
        {
            // Same open, save, close sequence as writeSchema, so an existing file with that name
            // is overwritten.
            XmlTextWriter xtw = initializeWriter(targetFileName);
            try
            {
                doc.Save(xtw);
                xtw.Flush();
            }
            finally
            {
                xtw.Close();
            }
        }

        /// <summary>
        /// Builds an xsd:element declaration; the substitution group, the abstract flag and
        /// nillable=true are set together, so isAbstract has no effect when substitutionGroup is
        /// null.
        /// </summary>
        protected XmlSchemaElement createSchemaElement(String name, String id, XmlQualifiedName type, String period, XmlQualifiedName substitutionGroup, bool isAbstract)
        {
            var doc = new XmlDocument(); // needed to create an attribute...
            var element = new XmlSchemaElement();
            element.Name = name;
            element.Id = id;
            element.SchemaTypeName = type;

            if (substitutionGroup != null)
            {
                element.SubstitutionGroup = substitutionGroup;
                element.IsAbstract = isAbstract;
                element.IsNillable = true;
            }

            if ( !string.IsNullOrEmpty( period ) )
            {
                // XmlSchemaElement has no property for the XBRLI periodType attribute, so it goes
                // in as an unhandled attribute; this replaces any earlier unhandled attributes and
                // is skipped when period is null or empty.
                var attrib = doc.CreateAttribute("periodType", NamespaceConstants.XBRLI_NS);
                attrib.Value = period;
                element.UnhandledAttributes = new[] { attrib };
            }
            return element;
        }

        protected virtual XmlElement createLocator(XmlDocument doc, String href, String label)
        {
            // Creates an xlink locator; its label is the value that arcs use in from, and href is
            // written as given.
            var loc = doc.CreateElement("link:loc", NamespaceConstants.LINK_NS);
            loc.SetAttribute("type", NamespaceConstants.XLINK_NS, "locator");
            loc.SetAttribute("href", NamespaceConstants.XLINK_NS, href);
            loc.SetAttribute("label", NamespaceConstants.XLINK_NS, label);
            return loc;
        }

        protected virtual XmlElement createLabelResource(XmlDocument doc, String labelId, String role, String value, String lang)
        {
            var labelElement = doc.CreateElement("link:label", NamespaceConstants.LINK_NS);
            labelElement.SetAttribute("type", NamespaceConstants.XLINK_NS, "resource");
            labelElement.SetAttribute("label", NamespaceConstants.XLINK_NS, labelId);
            labelElement.SetAttribute("role", NamespaceConstants.XLINK_NS, role);
            // The xml prefix is predefined, so xml:lang needs no declaration; it is omitted for a
            // null or empty lang.
            if (!string.IsNullOrEmpty(lang))
                labelElement.SetAttribute("xml:lang", lang);
            // id repeats labelId, so one value serves both as the xlink label that arcs point to
            // and as the element id.
            labelElement.SetAttribute("id", labelId);
            // The value is added as a text node, so the writer escapes characters such as '<' and
            // '&'.
            labelElement.AppendChild(doc.CreateTextNode(value));

            return labelElement;
        }

        protected virtual XmlElement createLabelArc(XmlDocument doc, String arcrole, String from, String to)
        {
            var arc = doc.CreateElement("link:labelArc", NamespaceConstants.LINK_NS);
            arc.SetAttribute("type", NamespaceConstants.XLINK_NS, "arc");
            // A null or empty arcrole falls back to the standard concept-label arc role; from and
            // to are the xlink labels of a locator and a label resource.
            if (string.IsNullOrEmpty(arcrole))
                arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, "http://www.xbrl.org/2003/arcrole/concept-label");
            else
                arc.SetAttribute("arcrole", NamespaceConstants.XLINK_NS, arcrole);
            arc.SetAttribute("from", NamespaceConstants.XLINK_NS, from);
            arc.SetAttribute("to", NamespaceConstants.XLINK_NS, to);
            return arc;
        }

        public static XmlElement CreateRoleTypeElement(XmlDocument labelDoc, string roleUri, string id)
        {
            // Static factories like this one and the two below return unattached elements owned by
            // the given document; DomainListGenerator nests definition and usedOn inside a
            // roleType.
            XmlElement roleType = labelDoc.CreateElement("link:roleType", NamespaceConstants.LINK_NS);
            roleType.SetAttribute("roleURI", roleUri);
            roleType.SetAttribute("id", id);
            return roleType;
        }

        public static XmlElement CreateUsedOnElement(XmlDocument doc, string text)
        {
            var usedOn = doc.CreateElement("link:usedOn", NamespaceConstants.LINK_NS);
            usedOn.AppendChild(doc.CreateTextNode(text));
            return usedOn;
        }

        public static XmlElement CreateLinkDefinitionElement(XmlDocument doc, string text)
        {
            var linkDefinition = doc.CreateElement("link:definition", NamespaceConstants.LINK_NS);
            linkDefinition.AppendChild(doc.CreateTextNode(text));
            return linkDefinition;
        }

        #region static methods

        /// <summary>
        /// Returns sourcePath relative to the folder of relativeTo, using forward slashes. Example:
        /// source "a/b/common.xsd" and relativeTo "a/c/dim.xsd" have different folders, the shared
        /// "a" is stripped, one "../" leaves "c" and "b/" enters the source folder, giving
        /// "../b/common.xsd". When both folders are equal only the file name is returned.
        /// </summary>
        public static string GetRelativePath(string sourcePath, string relativeTo)
        {
            var subDir = Path.GetDirectoryName(sourcePath);
			var filePart = Path.GetFileName(sourcePath);
            var baseDir = Path.GetDirectoryName(relativeTo);

            var relativePath = new StringBuilder();

            // This check compares raw directory strings, so folders that differ only in case pass
            // into the loop below, which compares segments case-insensitively and then yields just
            // the file name.
            if (subDir != baseDir)
            {
                var subDirs = new List<string>(subDir.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries));
                var baseDirs = new List<string>(baseDir.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries));

                //remove leading path elements that are equal to each other
                while (subDirs.Count > 0 && baseDirs.Count > 0 && subDirs[0].ToLowerInvariant() == baseDirs[0].ToLowerInvariant())
                {
                    // Stripping stops at the first differing segment; equal segments after it are
                    // kept and walked through.
                    subDirs.RemoveAt(0);
                    baseDirs.RemoveAt(0);
                }
                // navigate out to base folder of source
                for (int i = 0; i < baseDirs.Count; i++)
                {
                    relativePath.Append("../");
                }
                // navigate in from anchor to destination
                for (int i = 0; i < subDirs.Count; i++)
                {
                    // Source segments keep their original case and are joined with '/' whatever
                    // separator the input used.
                    relativePath.AppendFormat("{0}/", subDirs[i]);
                }
                relativePath.Append( filePart );
                return relativePath.ToString();
            }
            return filePart;
        }
        #endregion
    }
}
