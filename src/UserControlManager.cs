/*
 * Single shared registry of the add-in's task-pane user controls, each paired with the
 * CustomTaskPane that hosts it. The internal setters let only this assembly fill it in.
 */
using System.Windows.Forms;
using Microsoft.Office.Tools;
using System.Windows;

namespace ExcelXBRLGen
{
    internal class UserControlManager
    {
        // Singleton:
        private static UserControlManager _instance = new UserControlManager();

        private UserControlManager()
        {

        }

        public static UserControlManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public UCPresentationTree XbrlPresentationTree { get; internal set; }
        
        public CustomTaskPane XbrlPresentationTreePane { get; internal set; }
       
        public UCDomainSpecification DomainSpec { get; internal set; }
        
        public CustomTaskPane DomainSpecPane { get; internal set; }

        public UCFormulaEditor FormulaEditor { get; internal set; }

        public CustomTaskPane FormulaEditorPane { get; internal set; }

        public UCCoordValues CoordValues { get; internal set; }

        public CustomTaskPane CoordValuesPane { get; internal set; }

        public UCHypercubes HyperCubes { get; internal set; }

        public CustomTaskPane HyperCubesPane { get; internal set; }
    }
}
