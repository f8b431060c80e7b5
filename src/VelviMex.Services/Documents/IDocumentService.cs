/*
 * Contract for fetching a single Document by its integer id.
 */
using VelviMex.Core.Domian;

namespace VelviMex.Services.Documents
{
    public interface IDocumentService
    {
        Document GetDocument(int id);
    }
}
