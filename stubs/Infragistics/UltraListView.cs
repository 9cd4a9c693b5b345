// Stand-in for the commercial Infragistics UltraListView control (Infragistics.Win.UltraWinListView),
// which cannot be had here. It holds only the members that LogsForm and its designer use, and shows
// its rows in a WinForms ListView: the main column holds each item's text, one column follows for
// each sub-item column.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False,
    }

    public enum UIElementBorderStyle
    {
        Default,
        None,
        Solid,
    }
}

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle
    {
        List,
        Details,
    }

    public class UltraListView : Control, ISupportInitialize
    {
        private ListView m_listView = new ListView();
        private Infragistics.Win.UIElementBorderStyle m_borderStyle = Infragistics.Win.UIElementBorderStyle.Default;
        private UltraListViewStyle m_view = UltraListViewStyle.List;

        public UltraListView()
        {
            m_listView.Dock = DockStyle.Fill;
            m_listView.View = System.Windows.Forms.View.List;
            Controls.Add(m_listView);

            MainColumn = new UltraListViewMainColumn();
            m_listView.Columns.Add(MainColumn.Header);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(m_listView);
            ViewSettingsDetails = new UltraListViewDetailsSettings(m_listView);
            Items = new UltraListViewItemsCollection(this, m_listView);
        }

        public Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                m_borderStyle = value;
                m_listView.BorderStyle = value == Infragistics.Win.UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public UltraListViewStyle View
        {
            get { return m_view; }
            set
            {
                m_view = value;
                m_listView.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : System.Windows.Forms.View.List;
            }
        }

        public UltraListViewMainColumn MainColumn { get; private set; }

        public UltraListViewSubItemColumnsCollection SubItemColumns { get; private set; }

        public UltraListViewDetailsSettings ViewSettingsDetails { get; private set; }

        public UltraListViewItemsCollection Items { get; private set; }

        public void BeginInit()
        {
            m_listView.BeginUpdate();
        }

        public void EndInit()
        {
            m_listView.EndUpdate();
        }
    }

    /// <summary>
    /// A column's settings; Text and Width go to its header in the list.
    /// </summary>
    public abstract class UltraListViewColumnBase
    {
        internal ColumnHeader Header = new ColumnHeader();

        /// <summary>
        /// Both flags are only stored here and change nothing on screen. In Infragistics, True lets
        /// the user drag the column to a new place (AllowMoving) or sort by clicking its header
        /// (AllowSorting).
        /// </summary>
        public Infragistics.Win.DefaultableBoolean AllowMoving { get; set; }

        public Infragistics.Win.DefaultableBoolean AllowSorting { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return Header.Text; }
            set { Header.Text = value; }
        }

        public int Width
        {
            get { return Header.Width; }
            set { Header.Width = value; }
        }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
    }

    public class UltraListViewSubItemColumnsCollection
    {
        private ListView m_listView;
        private List<UltraListViewSubItemColumn> m_columns = new List<UltraListViewSubItemColumn>();

        internal UltraListViewSubItemColumnsCollection(ListView listView)
        {
            m_listView = listView;
        }

        internal int Count
        {
            get { return m_columns.Count; }
        }

        public void AddRange(UltraListViewSubItemColumn[] columns)
        {
            foreach (UltraListViewSubItemColumn column in columns)
            {
                m_columns.Add(column);
                m_listView.Columns.Add(column.Header);
            }
        }
    }

    public class UltraListViewDetailsSettings
    {
        private ListView m_listView;

        internal UltraListViewDetailsSettings(ListView listView)
        {
            m_listView = listView;
        }

        public bool FullRowSelect
        {
            get { return m_listView.FullRowSelect; }
            set { m_listView.FullRowSelect = value; }
        }

        /// <summary>
        /// The items carry no images, so the size is only kept.
        /// </summary>
        public Size ImageSize { get; set; }
    }

    public class UltraListViewItemsCollection
    {
        private UltraListView m_owner;
        private ListView m_listView;

        internal UltraListViewItemsCollection(UltraListView owner, ListView listView)
        {
            m_owner = owner;
            m_listView = listView;
        }

        public void Clear()
        {
            m_listView.Items.Clear();
        }

        /// <summary>
        /// Adds a row showing text, with one empty sub-item for each sub-item column.
        /// </summary>
        public UltraListViewItem Add(string key, string text)
        {
            ListViewItem item = new ListViewItem(text);
            item.Name = key;
            for (int i = 0; i < m_owner.SubItemColumns.Count; i++)
            {
                item.SubItems.Add(string.Empty);
            }
            m_listView.Items.Add(item);
            return new UltraListViewItem(item);
        }
    }

    public class UltraListViewItem
    {
        internal UltraListViewItem(ListViewItem item)
        {
            SubItems = new UltraListViewSubItemsCollection(item);
        }

        public UltraListViewSubItemsCollection SubItems { get; private set; }
    }

    public class UltraListViewSubItemsCollection
    {
        private ListViewItem m_item;

        internal UltraListViewSubItemsCollection(ListViewItem item)
        {
            m_item = item;
        }

        /// <summary>
        /// Index 0 is the first sub-item column; the item's own text is not counted.
        /// </summary>
        public UltraListViewSubItem this[int index]
        {
            get { return new UltraListViewSubItem(m_item.SubItems[index + 1]); }
        }
    }

    public class UltraListViewSubItem
    {
        private ListViewItem.ListViewSubItem m_subItem;

        internal UltraListViewSubItem(ListViewItem.ListViewSubItem subItem)
        {
            m_subItem = subItem;
        }

        public object Value
        {
            get { return m_subItem.Tag; }
            set
            {
                m_subItem.Tag = value;
                m_subItem.Text = value == null ? string.Empty : value.ToString();
            }
        }
    }
}
