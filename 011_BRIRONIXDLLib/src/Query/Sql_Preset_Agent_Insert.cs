/*
 * Supplies the SQL that inserts one preset fax-agent row for a message, plus the names of its
 * placeholders for binding.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Preset_Agent_Insert
    {
        public static string Sql_Insert
        {
            get
            {
                return @"INSERT INTO dbo.fxtb_Messages_Preset_FaxAgents (xMessageID,xSeq,xAgentID,xType,xValue) 
									VALUES (@xMessageID,@xSeq,@xAgentID,@xType,@xValue);";
            }
        }

        /// <summary>
        /// These names must match the placeholders in Sql_Insert, so any rename has to change both.
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        public static string pSeq { get { return "@xSeq"; } }
        public static string pAgentID { get { return "@xAgentID"; } }
        public static string pType { get { return "@xType"; } }
        public static string pValue { get { return "@xValue"; } }
    }
}
