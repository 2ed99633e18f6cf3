/*
 * Builds fixed SQL Server query texts for dialing rules, each getter making a new string on every
 * read. The caller must bind every named parameter, such as @xParam, before running a text.
 */
using System.Text;

namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Dialing_Rule
    {
        /// <summary>
        /// Lists an agent's rows from fxtb_Agents_Channels_Cust in xSeq order. Unlike the domain
        /// query, this text has no schema prefix and no NOLOCK hint.
        /// </summary>
        public static string Sql_Get_CustomDRList_ByAgent
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                sbQ.Append("select * from fxtb_Agents_Channels_Cust where xagentid = @xParam ORDER BY xSeq;");

                return sbQ.ToString();
            }
        }

        public static string Sql_Get_CustomDRList_ByDomain
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                sbQ.Append("SELECT * FROM dbo.fxtb_Domains_Cust_Rules WITH (NOLOCK) WHERE xDomainID = @xParam ORDER BY xSeq ASC;");

                return sbQ.ToString();
            }
        }

        public static string Sql_Get_Inheritance_ByDomain
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                sbQ.Append("SELECT xIsDomainInheritParentRDR,xDomainID,ISNULL(dbo.fxfn_Domain_DomainName_get(xDomainID),'') xDomainName \r\n");
                // ISNULL turns a NULL from dbo.fxfn_Domain_DomainName_get into an empty string.
                // The leading tabs only indent the SQL text.
                sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxfn_IsDomainInherit_Raw_DR(@xParam);");

                return sbQ.ToString();
            }
        }

        public static string Sql_Get_CustomDR_List
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                // The table function takes three arguments, so @xParam, @xParam1 and @xParam2 must
                // all be bound.
                sbQ.Append("SELECT xDialString,xReplaceWith,xAppendWith FROM dbo.fxfn_Dialing_CustRules_get(@xParam, @xParam1, @xParam2);");

                return sbQ.ToString();
            }
        }

    }
}
