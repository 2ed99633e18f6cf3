/*
 * Read-only description of a command parameter (direction, name, size and DbType); only its value
 * can be set.
 */
using System.Data;

namespace BRIRONIX.DL.IF
{
    public interface IDbParameter
    {
        ParameterDirection Direction { get;}
        string Name { get;}
        int Size { get;}
        DbType DBType { get;}
        object Value { get;set;}
    }
}
