using System;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Core.Models
{
    /// <summary> A page of data. </summary>
    [Serializable]
    public class PagedList<T> : IPagedList<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PagedList{T}"/> class.
        /// </summary>
        /// <param name="source">The IList<> data source used to build this paged list.</param>
        /// <param name="pageIndex">The index (number) of page.</param>
        /// <param name="pageSize">The size of a page.</param>
        /// <param name="totalCount">The total count of items. If null, size of source is used.</param>
        public PagedList(IList<T> source, int pageIndex, int pageSize, int? totalCount = null)
        {
            //set page size to at least one
            pageSize = Math.Max(pageSize, 1);

            // Without totalCount, source is the full set and is sliced below. With it, source is
            // taken as one already-fetched page.
            TotalCount = totalCount ?? source.Count;
            // Ceiling division: 25 items at page size 10 give 3 pages.
            TotalPages = TotalCount / pageSize;

            if (TotalCount % pageSize > 0)
                TotalPages++;

            PageSize = pageSize;
            PageIndex = pageIndex;
            Values = new List<T>();

            // The slice treats pageIndex as zero-based: index 1 at size 10 skips 10 items.
            if (totalCount != null)
                Values.AddRange(source);
            else
                Values.AddRange(source.Skip(pageIndex * pageSize).Take(pageSize));
        }

        #region props

        /// <summary>
        /// Page index.
        /// </summary>
        public int PageIndex { get; }
        /// <summary>
        /// Gets the page size.
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// Gets the total count.
        /// </summary>
        public int TotalCount { get; }

        /// <summary>
        /// Gets the total pages.
        /// </summary>
        public int TotalPages { get; }

        /// <summary>
        /// Paged Data.
        /// </summary>
        public List<T> Values { get; }
        #endregion

        #region Utilities
        /// <summary>
        /// Gets a value indicating whether page index has previous page.
        /// </summary>
        public bool HasPreviousPage => (PageIndex > 1);

        /// <summary>
        /// Gets a value indicating whether page index has next page.
        /// </summary>
        public bool HasNextPage => (PageIndex < TotalPages);

        #endregion
    }
}
