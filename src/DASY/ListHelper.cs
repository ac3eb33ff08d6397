using System.Collections.Generic;

namespace DASY
{
    /// <summary>
    /// Small operations on lists that the list classes lack.
    /// </summary>
    internal static class ListHelper
    {
        /// <summary>
        /// Exchanges the items at indices i and j; both must lie inside the list.
        /// </summary>
        public static void Swap<T>(IList<T> list, int i, int j)
        {
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
