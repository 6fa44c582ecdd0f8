// Stand-in for the VSTO ribbon (Microsoft.Office.Tools.Ribbon): only the members the add-in's ribbon uses.
// The host draws the ribbon itself and drives it through OfficeRibbon.PerformLoad and RibbonButton.PerformClick.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType
    {
        Custom,
        Office
    }

    /// <summary>Says whether a tab is the add-in's own or a built-in Office tab.</summary>
    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }

        public string OfficeId { get; set; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        /// <summary>The control that raised the event.</summary>
        public RibbonControl Control { get; private set; }
    }

    /// <summary>A ribbon: its tabs, and the Load event, raised once by PerformLoad.</summary>
    public class OfficeRibbon : Component
    {
        private bool loaded;

        public OfficeRibbon()
        {
            Tabs = new RibbonComponentCollection<RibbonTab>(null, this);
        }

        public event EventHandler<RibbonUIEventArgs> Load;

        public string Name { get; set; }

        /// <summary>Where the ribbon shows, e.g. "Microsoft.Excel.Workbook".</summary>
        public string RibbonType { get; set; }

        public RibbonComponentCollection<RibbonTab> Tabs { get; private set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }

        /// <summary>Host side: raises Load the first time; later calls do nothing.</summary>
        public void PerformLoad()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            EventHandler<RibbonUIEventArgs> handler = Load;
            if (handler != null)
            {
                handler(this, new RibbonUIEventArgs());
            }
        }
    }

    /// <summary>Base of everything on a ribbon.</summary>
    public abstract class RibbonComponent : Component
    {
        private OfficeRibbon ribbon;

        public string Name { get; set; }

        public object Tag { get; set; }

        /// <summary>The tab, group or box holding this component (null for a tab).</summary>
        public RibbonComponent Parent { get; internal set; }

        /// <summary>The ribbon this component is on.</summary>
        public OfficeRibbon Ribbon
        {
            get { return ribbon ?? (Parent == null ? null : Parent.Ribbon); }
            internal set { ribbon = value; }
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    /// <summary>The tabs, groups or items of a ribbon part; adding an item sets its Parent (its Ribbon for a tab).</summary>
    public class RibbonComponentCollection<T> : ObservableCollection<T> where T : RibbonComponent
    {
        private readonly RibbonComponent parent;
        private readonly OfficeRibbon ribbon;

        internal RibbonComponentCollection(RibbonComponent parent, OfficeRibbon ribbon)
        {
            this.parent = parent;
            this.ribbon = ribbon;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Parent = parent;
            if (ribbon != null)
            {
                item.Ribbon = ribbon;
            }
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            Release(this[index]);
            item.Parent = parent;
            if (ribbon != null)
            {
                item.Ribbon = ribbon;
            }
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Release(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                Release(item);
            }
            base.ClearItems();
        }

        private void Release(T item)
        {
            item.Parent = null;
            if (ribbon != null)
            {
                item.Ribbon = null;
            }
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab()
        {
            ControlId = new RibbonControlId();
            Groups = new RibbonComponentCollection<RibbonGroup>(this, null);
            Visible = true;
        }

        public RibbonControlId ControlId { get; private set; }

        public RibbonComponentCollection<RibbonGroup> Groups { get; private set; }

        public string Label { get; set; }

        public bool Visible { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup()
        {
            Items = new RibbonComponentCollection<RibbonControl>(this, null);
            Visible = true;
        }

        public RibbonComponentCollection<RibbonControl> Items { get; private set; }

        public string Label { get; set; }

        public bool Visible { get; set; }
    }

    /// <summary>Base of the controls in a group or box.</summary>
    public abstract class RibbonControl : RibbonComponent
    {
        protected RibbonControl()
        {
            Enabled = true;
            Visible = true;
        }

        public string Label { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }
    }

    /// <summary>Lays out its items in a row.</summary>
    public class RibbonBox : RibbonControl
    {
        public RibbonBox()
        {
            Items = new RibbonComponentCollection<RibbonControl>(this, null);
        }

        public RibbonComponentCollection<RibbonControl> Items { get; private set; }
    }

    public class RibbonButton : RibbonControl
    {
        public RibbonButton()
        {
            ShowLabel = true;
        }

        public event EventHandler<RibbonControlEventArgs> Click;

        public Image Image { get; set; }

        public string OfficeImageId { get; set; }

        public bool ShowImage { get; set; }

        public bool ShowLabel { get; set; }

        /// <summary>Host side: raises Click, with the button as sender and control.</summary>
        public void PerformClick()
        {
            EventHandler<RibbonControlEventArgs> handler = Click;
            if (handler != null)
            {
                handler(this, new RibbonControlEventArgs(this));
            }
        }
    }

    /// <summary>A drop-down list. Items is observable, so a host sees it change; SelectedItemIndex starts at 0.</summary>
    public class RibbonDropDown : RibbonControl
    {
        public RibbonDropDown()
        {
            Items = new RibbonComponentCollection<RibbonDropDownItem>(this, null);
            ShowLabel = true;
            ShowItemImage = true;
        }

        public RibbonComponentCollection<RibbonDropDownItem> Items { get; private set; }

        /// <summary>The item at SelectedItemIndex; null while that index holds no item.</summary>
        public RibbonDropDownItem SelectedItem
        {
            get { return SelectedItemIndex >= 0 && SelectedItemIndex < Items.Count ? Items[SelectedItemIndex] : null; }
            set
            {
                int index = Items.IndexOf(value);
                if (index < 0)
                {
                    throw new ArgumentException("The item is not in the drop-down's Items.");
                }
                SelectedItemIndex = index;
            }
        }

        public int SelectedItemIndex { get; set; }

        public Image Image { get; set; }

        public string OfficeImageId { get; set; }

        public bool ShowImage { get; set; }

        public bool ShowItemImage { get; set; }

        public bool ShowLabel { get; set; }
    }

    public class RibbonDropDownItem : RibbonComponent
    {
        public string Label { get; set; }

        public Image Image { get; set; }

        public override string ToString()
        {
            return Label ?? "";
        }
    }
}
