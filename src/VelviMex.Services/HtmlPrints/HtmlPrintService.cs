/*
 * Reads a printable HTML layout and its rows from two repositories linked only by key. Get returns
 * the header whose Id matches, or null, and GetRows returns every row whose ParentId equals that
 * header Id, in the order the store yields, or an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.HtmlPrints
{
    public class HtmlPrintService : IHtmlPrintService
    {
        private readonly IRepository<HtmlPrint> _htmlPrintRepository;
        private readonly IRepository<HtmlPrintRow> _htmlPrintRowRepository;

        public HtmlPrintService(IRepository<HtmlPrint> htmlPrintRepository, IRepository<HtmlPrintRow> htmlPrintRowRepository)
        {
            _htmlPrintRepository = htmlPrintRepository;
            _htmlPrintRowRepository = htmlPrintRowRepository;
        }

        public HtmlPrint Get(int htmlPrintId)
        {
            return _htmlPrintRepository.AsQueryable().Where(x => x.Id == htmlPrintId).FirstOrDefault();
        }
        public List<HtmlPrintRow> GetRows(int htmlPrintId)
        {
            return _htmlPrintRowRepository.AsQueryable().Where(x => x.ParentId == htmlPrintId).ToList();
        }
    }
}
