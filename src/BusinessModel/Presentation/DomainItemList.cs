/*
 * Serializable list of DomainItem children whose parent is a Domain; it adds nothing to the
 * ObjectWithParentList base except a constructor.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;


namespace ExcelXBRLGen.BusinessModel.Presentation
{
  #region Collection class

  [DataContract]
  public class DomainItemList
    : ObjectWithParentList<DomainItem, Domain>
  {
    #region CTOR

    public
      DomainItemList()
      : base()
    {
      

    }

    #endregion  // CTOR


  }  // class






  #endregion  // Collection class
}
