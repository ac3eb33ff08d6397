/*
 * Collection that raises IsModified whenever its contents change, so callers can tell whether a
 * list was edited; the class sets the flag but never clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DASY
{
    [Serializable]
    class SmartList<T> : Collection<T>
    {
        public SmartList() : base( new List<T>()) { }

        public bool IsModified { get; set; }

        /// <summary>
        /// Clearing an already empty list does not count as a change.
        /// </summary>
        protected override void ClearItems()
        {
            if (Count > 0)
            {
                IsModified = true;
            }
            base.ClearItems();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            IsModified = true;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            IsModified = true;
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            IsModified = true;
        }

    }
}
