/*
 * Edit state is held in three fields for at most one open editor at a time. A left mouse-up on a
 * cell calls StartEdit. StartEdit discards any open edit, lets BeforeFieldEdit choose the field
 * type, and lays the editor over the cell. Every way out goes through EndEdit: Enter, a combo
 * choice or losing focus commits, and Escape discards. Sorting hands the framework a comparer that
 * reads the sort column on each comparison.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DASY.UI.Controls
{
    /// <summary>
    /// List view with in-place editing of cells and sorting by one column. A click on a cell asks
    /// BeforeFieldEdit which editor to show (a text box by default, a combo box of FieldItems, or
    /// none); committing the editor raises AfterFieldEdit, and the cell takes the new text unless
    /// the handler cancels.
    /// </summary>
    public class MyListView : ListView
    {
        public enum FieldType
        {
            None,
            TextBox,
            ComboBox
        }

        public delegate void BeforeFieldEditEventHandler(object sender, BeforeFieldEditEventArgs e);

        public delegate void AfterFieldEditEventHandler(object sender, AfterFieldEditEventArgs e);

        public event BeforeFieldEditEventHandler BeforeFieldEdit;

        public event AfterFieldEditEventHandler AfterFieldEdit;

        /// <summary>
        /// Together with editedItem and editedColumn this describes the one open edit. It is null
        /// when no edit is open, and EndEdit uses that as its guard.
        /// </summary>
        private Control editor;
        private ListViewItem editedItem;
        private int editedColumn;
        private bool sorted;
        private int sortByColumn;

        public bool EditInPlace { get; set; }

        /// <summary>
        /// Setting the column re-sorts at once only while Sorted is on. ColumnComparer reads this
        /// value on every comparison, so no new comparer is needed.
        /// </summary>
        public int SortByColumn
        {
            get { return sortByColumn; }
            set
            {
                sortByColumn = value;
                if (sorted)
                    Sort();
            }
        }

        public bool Sorted
        {
            get { return sorted; }
            set
            {
                sorted = value;
                ListViewItemSorter = value ? new ColumnComparer(this) : null;
            }
        }

        /// <summary>
        /// Horizontal and vertical position: the first column shown and the index of the top item.
        /// </summary>
        public int[] GetScrollPosition()
        {
            // The horizontal part is always 0.
            return new[] { 0, TopItem != null ? TopItem.Index : 0 };
        }

        /// <summary>
        /// x is ignored. A y outside the items leaves the list where it is; for example, y = 5 with
        /// 5 items does nothing.
        /// </summary>
        public void SetScrollPosition(int x, int y)
        {
            if (y >= 0 && y < Items.Count)
                TopItem = Items[y];
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!EditInPlace || e.Button != MouseButtons.Left)
                return;

            // A click outside any cell starts no edit. The column is the hit sub-item's position
            // within its item.
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Item != null && hit.SubItem != null)
                StartEdit(hit.Item, hit.Item.SubItems.IndexOf(hit.SubItem));
        }

        internal void StartEdit(ListViewItem item, int column)
        {
            // An edit already open is discarded, not committed, before the new one starts.
            EndEdit(false);

            var before = new BeforeFieldEditEventArgs(item, column);
            if (BeforeFieldEdit != null)
                BeforeFieldEdit(this, before);
            // No editor opens if the handler chose None or removed the item from this list.
            if (before.FieldType == FieldType.None || item.ListView != this)
                return;

            string text = item.SubItems[column].Text;
            if (before.FieldType == FieldType.ComboBox)
            {
                var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                // Without FieldItems the list is empty. A cell text that matches no entry leaves
                // nothing selected.
                comboBox.Items.AddRange(before.FieldItems ?? new string[0]);
                comboBox.SelectedItem = text;
                // Choosing an entry commits at once, with no Enter needed.
                comboBox.SelectionChangeCommitted += (sender, args) => EndEdit(true);
                editor = comboBox;
            }
            else
            {
                editor = new TextBox { Text = text };
            }

            editedItem = item;
            editedColumn = column;
            Rectangle bounds = item.SubItems[column].Bounds;
            // The first sub-item's bounds span the whole row, so the editor is narrowed to the
            // first column's width.
            if (column == 0 && Columns.Count > 0)
                bounds.Width = Columns[0].Width;
            editor.Bounds = bounds;
            // Enter and Escape end the edit here instead of pressing the dialog's buttons.
            editor.PreviewKeyDown += (sender, args) => args.IsInputKey = args.KeyCode == Keys.Enter || args.KeyCode == Keys.Escape;
            editor.KeyDown += EditorKeyDown;
            // Clicking elsewhere commits the typed text rather than losing it.
            editor.LostFocus += (sender, args) => EndEdit(true);
            Controls.Add(editor);
            editor.Focus();
        }

        internal void EndEdit(bool commit)
        {
            // The field is cleared before any event is raised or the editor is removed. A second
            // call, such as from LostFocus while the editor goes away, then returns at once
            // instead of ending the edit twice.
            Control finished = editor;
            if (finished == null)
                return;
            editor = null;

            if (commit)
            {
                ListViewItem.ListViewSubItem subItem = editedItem.SubItems[editedColumn];
                var comboBox = finished as ComboBox;
                // The index is the combo's selected entry, or -1 when the editor was a text box.
                var after = new AfterFieldEditEventArgs(editedItem, editedColumn, finished.Text, subItem.Text,
                                                        comboBox != null ? comboBox.SelectedIndex : -1);
                if (AfterFieldEdit != null)
                    AfterFieldEdit(this, after);
                // A handler can set Cancel to keep the old text, or replace NewValue to store a
                // different one.
                if (!after.Cancel)
                    subItem.Text = after.NewValue;
            }

            Controls.Remove(finished);
            finished.Dispose();
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                EndEdit(e.KeyCode == Keys.Enter);
                // Focus goes back to the list once the editor is removed.
                Focus();
            }
        }

        /// <summary>
        /// Compares the texts of the sort column, numbers in names by value.
        /// </summary>
        private class ColumnComparer : IComparer
        {
            private readonly CustomComparer comparer = new CustomComparer();
            private readonly MyListView listView;

            public ColumnComparer(MyListView listView)
            {
                this.listView = listView;
            }

            public int Compare(object x, object y)
            {
                return comparer.Compare(GetText((ListViewItem) x), GetText((ListViewItem) y));
            }

            private string GetText(ListViewItem item)
            {
                int column = listView.SortByColumn;
                // An item with fewer sub-items than the sort column sorts as empty text.
                return column < item.SubItems.Count ? item.SubItems[column].Text : string.Empty;
            }
        }
    }

    public class BeforeFieldEditEventArgs : EventArgs
    {
        public BeforeFieldEditEventArgs(ListViewItem item, int column)
        {
            Item = item;
            Column = column;
            // A handler that leaves FieldType alone gets a text box.
            FieldType = MyListView.FieldType.TextBox;
        }

        public int Column { get; private set; }

        /// <summary>
        /// Only read when FieldType is ComboBox; these become the drop-down entries.
        /// </summary>
        public string[] FieldItems { get; set; }

        public MyListView.FieldType FieldType { get; set; }

        public ListViewItem Item { get; private set; }
    }

    public class AfterFieldEditEventArgs : EventArgs
    {
        public AfterFieldEditEventArgs(ListViewItem item, int column, string newValue, string oldValue, int newValueIndex)
        {
            Item = item;
            Column = column;
            NewValue = newValue;
            OldValue = oldValue;
            NewValueIndex = newValueIndex;
        }

        public bool Cancel { get; set; }

        public int Column { get; private set; }

        public ListViewItem Item { get; private set; }

        /// <summary>
        /// Settable so a handler can rewrite the value before it is stored; OldValue holds the cell
        /// text from before the edit.
        /// </summary>
        public string NewValue { get; set; }

        public int NewValueIndex { get; private set; }

        public string OldValue { get; private set; }
    }
}
