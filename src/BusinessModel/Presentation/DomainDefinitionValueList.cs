/*
 * A DataContract-serializable list of DomainDefinitionValue items whose parent is a
 * DimensionDefinition; all list and parent handling comes from ObjectWithParentList, and the class
 * adds only a constructor.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using ExcelXBRLGen.ViewModel;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace ExcelXBRLGen.BusinessModel.Presentation
{
  #region Collection class

  [DataContract]
  public class DomainDefinitionValueList
    : ObjectWithParentList<DomainDefinitionValue, DimensionDefinition>
  {
    #region CTOR

    public
      DomainDefinitionValueList()
      : base()
    {

    }

    #endregion  // CTOR

  }  // class






  #endregion  // Collection class
}
