using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.ObjectModel;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Allows to select structural values defined in the dimensions that are used by Member uid DimensionItem.
    /// </summary>
    public class DataPointDimensionValuesEditor : UITypeEditor 
    {
       
        /// <summary>
        /// This is the method through which the type editor is applied.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            // The original reference is kept aside so that a cancelled dialog or a missing service
            // returns the value unchanged.
            object tmpValue = value;

       
            // Return the value if the provider is not available.
            IWindowsFormsEditorService edSvc = null;
            if (provider != null)
            {
                edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            if (edSvc != null)
            {
                
                // Show the dialog for adding new items to the collection.
                using (AxisCoordinateDimensionValuesDialog tDialog = new AxisCoordinateDimensionValuesDialog())
                {
                    ObservableCollection<AxisCoordinateValue> collection = tmpValue as ObservableCollection<AxisCoordinateValue>;
                    if (collection != null)
                    {
                        tDialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
                        // A copy is handed to the dialog so the live collection is untouched until the
                        // user confirms with OK.
                        tDialog.SelectedValues = new List<AxisCoordinateValue>(collection);
                    }
                

                    // If the result is good, add the new items into the existing list; with no
                    // collection to refill, the value is returned unchanged.
                    if (edSvc.ShowDialog(tDialog) == DialogResult.OK && collection != null)
                    {
                        // The existing collection is refilled in place rather than replaced, so the
                        // owner's CollectionChanged subscription stays attached.
                        collection.Clear();
                        foreach (AxisCoordinateValue item in tDialog.SelectedValues)
                        {
                            collection.Add(item);
                        }
                        value = collection;
                    }
                }

            }
            return value;
        }


        /// <summary>
        /// This method returns the UITypeEditorEditStyle enumeration value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show the ellipsis button that opens the dialog.
            return UITypeEditorEditStyle.Modal;
        }

    }

}
