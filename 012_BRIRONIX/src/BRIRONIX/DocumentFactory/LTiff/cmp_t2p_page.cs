/*
 * Orders T2P_PAGE objects ascending by page_number, and by page_directory when page numbers are
 * equal.
 */
using System;
using System.Collections;

namespace BRIRONIX.DocumentFactory.LTiff
{
    public sealed class cmp_t2p_page : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            T2P_PAGE info1 = x as T2P_PAGE;
            T2P_PAGE info2 = y as T2P_PAGE;

            // Subtraction gives negative, zero or positive, as IComparer expects.
            int ret = info1.page_number - info2.page_number;

            if (ret == 0)
            {
                ret = info1.page_directory - info2.page_directory;
            }
            return ret;
        }
    }
}
