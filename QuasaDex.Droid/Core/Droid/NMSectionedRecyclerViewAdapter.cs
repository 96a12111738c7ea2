/*
 * Flattens a sequence of sections into one list of positions for a RecyclerView. Elements() walks
 * every section and adds its header, each of its rows and its footer in that order, dropping any
 * whose view type is hidden. ItemCount, GetItem, GetItemViewType and OnBindViewHolder each rebuild
 * that list and index into it, so positions always follow the current sections. Setting
 * ItemsSource moves CollectionChanged subscriptions from the old sections' items to the new ones,
 * and any change triggers a full refresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Support.V7.Widget;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Shows a list of NMListSectionViewItem sections: each section's header, rows and footer
    /// one after another. A header or footer item that is null, and an element whose view type is
    /// ItemViewTypeSectionIsHidden, takes no position. Subclasses give each element's view type,
    /// the layout id of its row.
    /// </summary>
    public abstract class NMSectionedRecyclerViewAdapter<TSection> : NMBaseRecyclerViewAdapter
    {
        private enum Part
        {
            Header,
            Row,
            Footer
        }

        /// <summary>
        /// A section's header, one of its rows, or its footer.
        /// </summary>
        private struct Element
        {
            public int Section;
            public Part Part;
            /// <summary>
            /// Only read for Part.Row; headers and footers leave it at 0.
            /// </summary>
            public int Row;
        }

        /// <summary>
        /// Rows also follow the items of each section when they notify their changes.
        /// </summary>
        public override IEnumerable ItemsSource
        {
            get { return base.ItemsSource; }
            set
            {
                // Unsubscribing before the base setter runs still reaches the old sections' lists;
                // doing it afterwards would leave them calling into this adapter.
                FollowSectionItems(false);
                base.ItemsSource = value;
                FollowSectionItems(true);
            }
        }

        /// <summary>
        /// Example: section 0 has a header, two rows and no footer; section 1 has no header, one
        /// row and a footer; header and footer types are not hidden. The positions are 0 for the
        /// header, 1 and 2 for its rows, 3 for section 1's row and 4 for its footer, giving a count
        /// of 5.
        /// </summary>
        public override int ItemCount => Elements().Count;

        public override object GetItem(int position)
        {
            // A position outside the rebuilt list throws.
            var element = Elements()[position];

            switch (element.Part)
            {
                case Part.Header:
                    return GetItemForSectionHeader(element.Section);
                case Part.Row:
                    return GetItemForSectionAndRow(element.Section, element.Row);
                default:
                    return GetItemForSectionFooter(element.Section);
            }
        }

        public override int GetItemViewType(int position)
        {
            return ViewTypeFor(Elements()[position]);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var element = Elements()[position];
            if (element.Part == Part.Row)
            {
                // GetItem rebuilds the element list once more to fetch the item passed here.
                OnPostBindViewHolderForSectionAndRow(element.Section, element.Row, GetItem(position), holder);
            }
        }

        protected virtual int GetItemViewTypeForSectionHeader(int section)
        {
            // By default headers and footers are hidden, so only rows take positions until a
            // subclass overrides these methods.
            return ItemViewTypeSectionIsHidden;
        }

        protected virtual int GetItemViewTypeForSectionFooter(int section)
        {
            return ItemViewTypeSectionIsHidden;
        }

        protected abstract int GetItemViewTypeForSectionAndRow(int section, int row);

        protected virtual object GetItemForSectionHeader(int section)
        {
            return Section(section).Header;
        }

        protected virtual object GetItemForSectionFooter(int section)
        {
            return Section(section).Footer;
        }

        protected virtual object GetItemForSectionAndRow(int section, int row)
        {
            return SectionItems(section)[row];
        }

        /// <summary>
        /// Called after a section row's holder has been bound to its item.
        /// </summary>
        protected virtual void OnPostBindViewHolderForSectionAndRow(int section, int row, object item, RecyclerView.ViewHolder holder)
        {
        }

        #region Private

        /// <summary>
        /// A null ItemsSource counts as no sections, so ItemCount is 0.
        /// </summary>
        private IEnumerable<object> Sections => ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();

        /// <summary>
        /// The section's Header, Items and Footer are read late-bound, as they are typed by the
        /// section's type arguments.
        /// </summary>
        private dynamic Section(int section)
        {
            // ElementAt walks the sequence from the start on every call.
            return Sections.ElementAt(section);
        }

        private IList SectionItems(int section)
        {
            return (IList)Section(section).Items;
        }

        private List<Element> Elements()
        {
            var elements = new List<Element>();
            int section = 0;

            foreach (dynamic each in Sections)
            {
                // Every section's Items must be an IList, or this cast throws.
                int rowCount = ((IList)each.Items).Count;

                // Goes through the virtual getter, so a subclass override decides whether the
                // header exists.
                if (GetItemForSectionHeader(section) != null)
                {
                    AddIfShown(elements, new Element { Section = section, Part = Part.Header });
                }

                for (int row = 0; row < rowCount; row++)
                {
                    AddIfShown(elements, new Element { Section = section, Part = Part.Row, Row = row });
                }

                if (GetItemForSectionFooter(section) != null)
                {
                    AddIfShown(elements, new Element { Section = section, Part = Part.Footer });
                }

                section++;
            }

            return elements;
        }

        private void AddIfShown(List<Element> elements, Element element)
        {
            if (ViewTypeFor(element) != ItemViewTypeSectionIsHidden)
            {
                elements.Add(element);
            }
        }

        private int ViewTypeFor(Element element)
        {
            switch (element.Part)
            {
                case Part.Header:
                    return GetItemViewTypeForSectionHeader(element.Section);
                case Part.Row:
                    return GetItemViewTypeForSectionAndRow(element.Section, element.Row);
                default:
                    return GetItemViewTypeForSectionFooter(element.Section);
            }
        }

        private void FollowSectionItems(bool follow)
        {
            foreach (dynamic section in Sections)
            {
                // Items that are a plain IList without change notifications are skipped and never
                // trigger a refresh.
                var items = (IList)section.Items as INotifyCollectionChanged;
                if (items == null)
                {
                    continue;
                }

                if (follow)
                {
                    items.CollectionChanged += OnSectionItemsChanged;
                }
                else
                {
                    items.CollectionChanged -= OnSectionItemsChanged;
                }
            }
        }

        private void OnSectionItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, wherever it happens, redraws the whole list rather than sending finer
            // notifications.
            NotifyDataSetChanged();
        }

        #endregion
    }
}
