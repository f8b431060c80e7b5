/*
 * Looks up one document by key: GetDocument passes the id straight to the repository's GetById and
 * returns whatever that yields.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Documents
{
    public class DocumentService : IDocumentService
    {
        private readonly IRepository<Document> _documentRepository;

        public DocumentService(IRepository<Document> documentRepository)
        {
            _documentRepository = documentRepository;
        }

        public Document GetDocument(int id)
        {
            return _documentRepository.GetById(id);
        }
    }
}
