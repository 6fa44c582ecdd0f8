using System;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// The model item registered to the cell the user selected.
    /// </summary>
    public class ItemSelectedEventArgs : EventArgs
    {
        public ItemSelectedEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
