namespace ExcelXBRLGen.ViewModel
{
    /// <summary>
    /// Statement node of a cube statement: a complete-scope cube, or a cube built from tables when
    /// the statement's TableCube is set.
    /// </summary>
    public class CSCubeNode : StatementNode
    {
        private const string CSCUBE_IMAGE_KEY = "cscube.png";

        public CSCubeNode()
        {
            ImageKey = CSCUBE_IMAGE_KEY;
            SelectedImageKey = CSCUBE_IMAGE_KEY;
        }
    }
}
