// Stand-in for VSTO's custom task panes (Microsoft.Office.Tools): the host docks each pane's control while it is Visible.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    /// <summary>A task pane holding a user control; starts hidden.</summary>
    public class CustomTaskPane
    {
        private bool visible;
        private int width;

        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
            width = control.Width;
        }

        public event EventHandler VisibleChanged;

        /// <summary>Not in VSTO: lets a host follow a Width set while the pane shows.</summary>
        public event EventHandler WidthChanged;

        public UserControl Control { get; private set; }

        public string Title { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    Raise(VisibleChanged);
                }
            }
        }

        /// <summary>Width in pixels; at first the control's width.</summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                    Raise(WidthChanged);
                }
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The add-in's task panes.</summary>
    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        internal CustomTaskPaneCollection()
        {
        }

        public int Count
        {
            get { return panes.Count; }
        }

        public CustomTaskPane this[int index]
        {
            get { return panes[index]; }
        }

        public CustomTaskPane Add(UserControl control, string title)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            var pane = new CustomTaskPane(control, title);
            panes.Add(pane);
            return pane;
        }

        public IEnumerator<CustomTaskPane> GetEnumerator()
        {
            return panes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
