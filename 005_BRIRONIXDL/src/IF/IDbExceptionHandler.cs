/*
 * Contract for handlers that hold an exception, its method and class, and write a log.
 */
using System;

namespace BRIRONIX.DL.IF
{
    interface IDbExceptionHandler
    {
        Exception Ex { get; set; }
        string Method { set;}
        string Class { set;}
        void WriteToLog();
    }
}
