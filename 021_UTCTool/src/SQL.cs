namespace UTCTool
{
    /// <summary>
    /// The scripts Form1 runs: sql_GetServerTZ reads the server's time zone, and sql_Update1 to
    /// sql_Update22 (read by name, in that order) move the date-time columns the product stores
    /// in the server's local time to UTC. Each script begins with a "--" title line, which Form1
    /// shows while it runs. The shift is the server's offset from UTC at the time of the run,
    /// the same for every row, so daylight saving is ignored as the form says. The licence
    /// tables stay as they are: their dates are still written with GETDATE().
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// The server's Windows time zone id, e.g. "India Standard Time", one row and one column.
        /// </summary>
        public static string sql_GetServerTZ
        {
            get
            {
                return "DECLARE @xTimeZone nvarchar(128);\r\n" +
                    "EXEC master.dbo.xp_regread N'HKEY_LOCAL_MACHINE', N'SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation', N'TimeZoneKeyName', @xTimeZone OUTPUT;\r\n" +
                    "SELECT @xTimeZone AS xTimeZone;";
            }
        }

        public static string sql_Update1 { get { return Update("Messages", "fxtb_Messages", "xCrDate", "xScheduleDate", "xCompleteDate"); } }
        public static string sql_Update2 { get { return Update("Message transactions", "fxtb_Messages_Transacts", "xCrDate", "xMsgCompleteDate"); } }
        public static string sql_Update3 { get { return UpdateEach("Message transmissions", "fxtb[_]Messages[_]Transmits[_][0-9]%", "xCrDate", "xScheduleDate", "xCompleteDate"); } }
        public static string sql_Update4 { get { return UpdateEach("Schedules", "fxtb[_]Schedule[_][0-9]%", "xCrDate", "xScheduleDate"); } }
        public static string sql_Update5 { get { return UpdateEach("Queues", "fxtb[_]Queue[_][0-9]%", "xCrDate", "xScheduleDate", "xPickedDate"); } }
        public static string sql_Update6 { get { return Update("Approval requests", "fxtb_ApprovalReqList", "xCrDate", "xApprovedDate"); } }
        public static string sql_Update7 { get { return Update("Renderings", "fxtb_WF_Render", "xCrDate"); } }
        public static string sql_Update8 { get { return Update("Users", "fxtb_Users", "xUserCrDate", "xLastLoginDate", "xLastSyncDate", "xLastUpdateDate"); } }
        public static string sql_Update9 { get { return Update("Contacts", "fxtb_Contacts", "xCrDate"); } }
        public static string sql_Update10 { get { return Update("Address books", "fxtb_Contact_AddrBooks", "xCrDate"); } }
        public static string sql_Update11 { get { return Update("Personal folders", "fxtb_PersonalFolder", "xFolderCrDate"); } }
        public static string sql_Update12 { get { return Update("Document folders", "fxtb_Documents_Folders", "xCrDate"); } }
        public static string sql_Update13 { get { return Update("Templates", "fxtb_Templates", "xCrDate"); } }
        public static string sql_Update14 { get { return Update("Storages", "fxtb_Storage", "xCrDate"); } }
        public static string sql_Update15 { get { return Update("Printers", "fxtb_Printers", "xCrDate"); } }
        public static string sql_Update16 { get { return Update("Blacklists", "fxtb_BlackList_Publications", "xCrDate"); } }
        public static string sql_Update17 { get { return Update("Delegation profiles", "fxtb_Delg_Profile_Cfg", "xCrDate"); } }
        public static string sql_Update18 { get { return Update("Track codes", "fxtb_Msg_Track_Cfg", "xCrDate", "xEditDate"); } }
        public static string sql_Update19 { get { return Update("Track dictionaries", "fxtb_Msg_Track_Dictionaries", "xCrDate"); } }
        public static string sql_Update20 { get { return Update("Outbound route attempts", "fxtb_Route_OB_Rules_Attempts", "xCrDate", "xLastUpdDate", "xLastUsedDate"); } }
        public static string sql_Update21 { get { return Update("Purge profiles", "fxtb_Purge_Profiles", "xLastPurgeDate"); } }
        public static string sql_Update22 { get { return Update("Directory sync profiles", "fxtb_Domains_ExtAuth_Profiles", "xAutoSyncLastDate", "xAutoSyncNextDate"); } }

        /// <summary>
        /// Shifts the columns of one table by the server's offset from UTC.
        /// </summary>
        private static string Update(string title, string table, params string[] columns)
        {
            return string.Format("-- {0}\r\nUPDATE dbo.{1} SET {2};", title, table, Shift(columns));
        }

        /// <summary>
        /// Shifts the columns of every table whose name matches the pattern (one table per
        /// address type).
        /// </summary>
        private static string UpdateEach(string title, string pattern, params string[] columns)
        {
            return string.Format("-- {0}\r\n" +
                "DECLARE @xSql nvarchar(max) = N'';\r\n" +
                "SELECT @xSql = @xSql + N'UPDATE dbo.' + QUOTENAME(name) + N' SET {2};' FROM sys.tables WHERE name LIKE N'{1}';\r\n" +
                "EXEC sp_executesql @xSql;", title, pattern, Shift(columns));
        }

        /// <summary>
        /// "x = DATEADD(MINUTE, -offset, x)" for each column; an empty date stays empty.
        /// </summary>
        private static string Shift(string[] columns)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = string.Format("{0} = DATEADD(MINUTE, -DATEPART(TZOFFSET, SYSDATETIMEOFFSET()), {0})", columns[i]);
            }
            return string.Join(", ", columns);
        }
    }
}
