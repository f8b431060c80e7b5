/*
 * Contract for one page of values together with its index, its size and the overall item and page
 * totals.
 */
using System.Collections.Generic;

namespace VelviMex.Core.Models
{
    public interface IPagedList<T>
    {
        //data
        List<T> Values { get; }
        int PageIndex { get; }
        int PageSize { get; }
        int TotalCount { get; }
        int TotalPages { get; }
    }
}
