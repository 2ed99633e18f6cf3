/*
 * Declares create, update and delete for document storage records, with deletion keyed by an int
 * storage ID.
 */
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.IF.Doc {
    public interface IDocStoreBL {
        void Create(DocStore obj);
        void Update(DocStore obj);
        void Delete(int storageID);
    }
}
