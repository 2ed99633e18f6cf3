/*
 * Template writes. Create returns a long identifier of the kind that Update, Delete and Move use,
 * and Move takes a new domain identifier.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface ITemplateBL
    {
        long Create(Template obj);
        void Update(Template obj);
        void Delete(long templateID);
        void Move(long templateID, long newDomainID);
    }
}
