/*
 * Two AddRange extension overloads append DomainDefinitionValue items to an ObservableCollection
 * one at a time, in source order, taking them from either another such collection or an array.
 */
using ExcelXBRLGen.BusinessModel.Presentation;
using System.Collections.ObjectModel;


namespace ExcelXBRLGen.BusinessModel
{
  public static class ExtensionMethods
  {
    public
    static
    void
    AddRange(
      this
      ObservableCollection<DomainDefinitionValue>
        ddValue,
      ObservableCollection<DomainDefinitionValue>
        ddvCollection)
    {

      // Each Add raises its own CollectionChanged notification, so copying three items produces
      // three separate events rather than one batch.
      foreach(DomainDefinitionValue d in ddvCollection)
      {
        ddValue.Add(d);
      }
    }

    public
    static
    void
    AddRange(
      this
      ObservableCollection<DomainDefinitionValue>
        ddValue,
      DomainDefinitionValue[]
        array)
    {

      foreach(DomainDefinitionValue d in array)
      {
        ddValue.Add(d);
      }
    }
  }
}
