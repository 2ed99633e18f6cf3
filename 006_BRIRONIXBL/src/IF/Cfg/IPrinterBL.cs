/*
 * Create, update and delete for printers; delete takes only the int identifier.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface IPrinterBL
    {
        void Create(Printer obj);
        void Update(Printer obj);
        void Delete(int printerID);
    }
}
