/*
 * Declares create, update and delete for documents, with deletion keyed by a long document ID.
 */
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.IF.Doc {
    public interface IDocumentBL {
        void Create(Document obj);
        void Update(Document obj);
        void Delete(long documentID);
    }
}
