/*
 * Contract for loading an HtmlPrint and its rows through the same print id.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.HtmlPrints
{
    public interface IHtmlPrintService
    {
        HtmlPrint Get(int htmlPrintId);
        List<HtmlPrintRow> GetRows(int htmlPrintId);
    }
}
