using System.Collections.Generic;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// One section of a sectioned list: an optional header, its rows and an optional footer.
    /// </summary>
    public class NMListSectionViewItem<THeaderFooter, TItem>
    {
        public THeaderFooter Header { get; set; }

        public IList<TItem> Items { get; set; }

        public THeaderFooter Footer { get; set; }
    }

    /// <summary>
    /// A list section whose header, rows and footer share one type.
    /// </summary>
    public class NMListSectionViewItem<T> : NMListSectionViewItem<T, T>
    {
    }
}
