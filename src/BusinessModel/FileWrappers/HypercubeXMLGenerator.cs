namespace ExcelXBRLGen.BusinessModel.FileWrappers
{
    // SKELETON: to be written by the generation issue.
    public class HypercubeXMLGenerator : BaseGenerator
    {
        public HypercubeXMLGenerator(string targetFolder, string language)
        {
        }

        public override bool Generate(string language)
        {
            return true;
        }
    }
}
