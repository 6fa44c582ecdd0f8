/*
 * Lets a property grid edit an ObservableCollection of DomainDefinitionValue in a modal
 * DomainDialog. The dialog offers the domains held by DataModelManager and starts from the values
 * already in the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Allows to select the domain values of a dimension definition through the DomainDialog.
    /// </summary>
    public class DataPointValueEditor : UITypeEditor
    {
        /// <summary>
        /// The collection is refilled in place on OK, so the owner's CollectionChanged
        /// subscription stays attached; Cancel leaves it unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = null;
            if (provider != null)
            {
                edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            ObservableCollection<DomainDefinitionValue> collection = value as ObservableCollection<DomainDefinitionValue>;
            // Without an editor service, or when the value is not that collection type, no dialog
            // opens and the value is returned as it came.
            if (edSvc != null && collection != null)
            {
                using (DomainDialog tDialog = new DomainDialog())
                {
                    tDialog.AvailableDomains = DataModelManager.Instance.AvailableDomains;
                    // The dialog gets a copy, so its edits don't reach the collection before OK.
                    tDialog.SelectedValues = new List<DomainDefinitionValue>(collection);

                    if (edSvc.ShowDialog(tDialog) == DialogResult.OK)
                    {
                        // Subscribers see one Reset and then one Add per selected value; two
                        // values give three events.
                        collection.Clear();
                        foreach (DomainDefinitionValue item in tDialog.SelectedValues)
                        {
                            collection.Add(item);
                        }
                    }
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }
}
