/*
 * Gives a string property a fixed drop-down of the arcroles "All" and "notAll". Because the values
 * are exclusive, the property editor accepts no other text.
 */
using System.ComponentModel;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    internal class ArcRoleList : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new string[] { "All", "notAll" });
        }
    }
}
