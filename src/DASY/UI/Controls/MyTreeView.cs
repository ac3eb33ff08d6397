using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DASY.UI.Controls {
    #region MyTreeView

    class MyTreeView : TreeView {
        /// <summary>
        /// Nodes with a Tag come before those without; within each group, order is by ordinal text,
        /// so case counts and culture does not.
        /// </summary>
        class MyNodeSorter : System.Collections.IComparer {
            public int Compare(object x, object y) {
                var nodeA = x as TreeNode;
                var nodeB = y as TreeNode;
                // A non-node argument compares as equal rather than throwing.
                if (nodeA == null || nodeB == null) return 0;
                if (nodeA.Tag == null && nodeB.Tag != null) return 1;
                if (nodeA.Tag != null && nodeB.Tag == null) return -1;
                return string.CompareOrdinal(nodeA.Text, nodeB.Text);
            }
        }

        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        private extern static int SetWindowTheme(IntPtr hwnd, String textSubAppName, String textSubIdList);

        public MyTreeView() {
            // Reading Handle here creates the window early so the Explorer theme applies from the
            // start.
            // uxtheme exists on Windows only; elsewhere the default look stays.
            try { SetWindowTheme(this.Handle, "explorer", null); }
            catch (DllNotFoundException) { }
            this.TreeViewNodeSorter = new MyNodeSorter();
            // Setting Sorted after the sorter makes nodes sort with MyNodeSorter.
            this.Sorted = true;
        }
    }

    #endregion
}
