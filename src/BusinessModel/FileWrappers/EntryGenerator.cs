using System.Collections.Generic;
using System.Xml.Schema;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    /// <summary>
    /// Writes the entry-point schema, which imports every schema recorded in
    /// EntryParameters.CreatedFiles (namespace to path) by a path relative to the entry file.
    /// All paths are relative to the target folder.
    /// </summary>
    public class EntryGenerator : BaseGenerator
    {
        private string _targetFile;
        private string _targetName;
        private string _prefix;

        public static void Generate(string targetFile, string targetName, string prefix, string targetFolder)
        {
            EntryGenerator generator = new EntryGenerator { TargetFolder = targetFolder, _targetFile = targetFile, _targetName = targetName, _prefix = prefix };
            generator.Generate(null);
        }

        /// <summary>
        /// The entry point holds no labels, so the language is not used.
        /// </summary>
        public override bool Generate(string language)
        {
            XmlSchema schema = new XmlSchema();
            initializeHeader(schema);
            schema.TargetNamespace = _targetName;
            schema.Namespaces.Add(_prefix, _targetName);
            foreach (KeyValuePair<string, string> file in DataModelManager.Instance.Parameters.EntryParameters.CreatedFiles)
            {
                schema.Includes.Add(CreateSchemaImport(file.Key, GetRelativePath(file.Value, _targetFile)));
            }
            writeSchema(schema, _targetFile);
            return true;
        }
    }
}
