namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    // SKELETON: to be written by the generation issue.
    public class EntryGenerator
    {
        public static void Generate(string targetFile, string targetName, string prefix, string targetFolder)
        {
        }
    }
}
