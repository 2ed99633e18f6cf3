/*
 * Finds message rows that have no transaction row and, for each one, searches a dated archive
 * folder for an XML job file created in the same minute whose date and remote id match the row. On
 * a match it moves the received file to a fixed temp folder, moves the XML into InPath with a "-1"
 * suffix, and deletes the message row. A timer repeats the pass every interval minutes, and Start
 * runs one pass before arming it. ConnectString, FaxPath and InPath must be set before Start,
 * because every pass reads them.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FaxUtil
{
    public class Proc
    {
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Default query: the right outer join keeps every message, and the null test keeps only
        /// messages with no transact row, newest first. CheckDB reads these four column names, so a
        /// replacement query must return them.
        /// </summary>
        private string qryLocate = @"select mt.xmsgtransactid, m.xmessageid, m.xcrdate, m.xsendername 
                        from fxtb_messages_transacts as mt with (nolock)
                        right outer join fxtb_messages as m with (nolock)
                        on m.xmessageid = mt.xmessageid
                        where mt.xmsgtransactid is null
                        and m.xmsgtypeid = 2
                        order by xcrdate desc";
        private string qryDelete = "delete from fxtb_messages where xmessageid = @msgId";
        private static readonly ILog log = LogManager.GetLogger(typeof(Proc));

        #region properties
        private string connString;

        public string ConnectString
        {
            get { return connString; }
            set { connString = value; }
        }

        private string faxPath;

        public string FaxPath
        {
            get { return faxPath; }
            set { faxPath = value; }
        }

        private string inPath;

        public string InPath
        {
            get { return inPath; }
            set { inPath = value; }
        }

        public string SelectQuery
        {
            get { return qryLocate; }
            // A null or empty value keeps the default query.
            set { if (!string.IsNullOrEmpty(value)) { qryLocate = value; } }
        }

        #endregion

        #region constructor
        public Proc(int interval)
        {
            // The interval is in minutes: for example 5 becomes 0:05:00, which is 300000 ms.
            timer.Interval = new TimeSpan(0, interval, 0).TotalMilliseconds;
            timer.Elapsed += timer_Elapsed;
        }
        #endregion constructor

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is stopped before the pass and restarted in finally. The next interval
            // therefore counts from the end of a pass, timed passes do not overlap, and an
            // exception from CheckDB still re-arms the timer.
            timer.Stop();
            try
            {
                lock (timer)
                {
                    CheckDB();
                }
            }
            finally
            {
                timer.Start();
            }
        }
        #region public methods

        public void Start()
        {
            // The first pass runs on the caller's thread before the timer is armed, so the first
            // timed pass comes one interval after it ends.
            CheckDB();
            timer.Enabled = true;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            timer.Enabled = false;
        }

        /// <summary>
        /// Reads all rows into a list and disposes the connection before handling any of them, so
        /// LocateXML and DeleteInvalidMsg open their own connections. A query error is logged, and
        /// the pass goes on with any rows read before the error.
        /// </summary>
        public void CheckDB()
        {
            Console.WriteLine("checking db for missing records...");
            log.DebugFormat("checking db for missing records...");
            List<MsgObj> msgList = new List<MsgObj>();

            using (SqlConnection conn = new SqlConnection(ConnectString))
            {
                using (SqlCommand cmd = new SqlCommand(string.Format(qryLocate), conn))
                {
                    try
                    {
                        conn.Open();
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                MsgObj result = new MsgObj();
                                // A DBNull transact id, as the outer join gives, becomes an empty
                                // string through ToString, and the check below relies on that.
                                result.TransactID = dr["xmsgtransactid"].ToString();
                                result.MessageID = dr["xmessageid"].ToString();
                                result.CSID = dr["xsendername"].ToString();
                                result.CreateDate = dr["xcrdate"].ToString();
                                msgList.Add(result);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error checking missing transaction: {0}", ex.Message);
                        log.ErrorFormat("Error checking missing transaction: {0}", ex.Message);
                    }
                }
            }
            Console.WriteLine("records found: {0}", msgList.Count);
            log.DebugFormat("records found: {0}", msgList.Count);
            foreach (var m in msgList)
            {
                // Rows that have a transact id, which a replacement query may return, are skipped.
                if (string.IsNullOrEmpty(m.TransactID))
                {
                    LocateXML(m);
                }
            }
        }

        /// <summary>
        /// Deletes by message id on a separate connection. The affected row count is only logged,
        /// and an error is logged and swallowed, so the caller's loop goes on.
        /// </summary>
        private void DeleteInvalidMsg(string msgID)
        {
            using (SqlConnection conn = new SqlConnection(ConnectString))
            {
                using (SqlCommand cmd = new SqlCommand(qryDelete, conn))
                {
                    // A null id is passed as DBNull.Value, so the parameter still carries a value.
                    cmd.Parameters.AddWithValue("@msgId", (object)msgID ?? DBNull.Value);
                    try
                    {
                        conn.Open();
                        int result = cmd.ExecuteNonQuery();
                        Console.WriteLine("Message record {0} delete result {1}", msgID, result);
                        log.DebugFormat("Message record {0} delete result {1}", msgID, result);
                        conn.Close();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error deleting invalid message: {0}", ex.Message);
                        log.ErrorFormat("Error deleting invalid message: {0}", ex.Message);
                    }
                }
            }
        }

        public void LocateXML(MsgObj obj)
        {
            // The folder is FaxPath plus the eight-digit year, month and day of the create date.
            // If CreateDate does not parse, DateTime.Parse throws here, outside any catch in this
            // class, and the rest of the current pass stops.
            string dirPath = Path.Combine(FaxPath, DateTime.Parse(obj.CreateDate).ToString("yyyyMMdd"));

            string searchString = string.Format("<RoutingInfo>{0}</RoutingInfo>", obj.CSID);

            DateTime msgCreatedate = DateTime.Parse(obj.CreateDate);

            Console.WriteLine("locating file for job at {0} - routing info:{1} - crdate:{2}", dirPath, searchString, msgCreatedate);
            log.DebugFormat("locating file for job at {0} - routing info:{1} - crdate:{2}", dirPath, searchString, msgCreatedate);
            DirectoryInfo dir = new DirectoryInfo(dirPath);

            // A missing day folder holds no files, so the message is skipped and the pass goes on.
            if (!dir.Exists)
            {
                return;
            }
            // Subfolders are searched as well.
            FileInfo[] xmlFiles = dir.GetFiles("*.xml", SearchOption.AllDirectories);
            foreach (FileInfo file in xmlFiles)
            {
                // This cheap filter opens only files created in the same calendar minute as the
                // message. For example, a message at 14:07:59 and a file at 14:08:01 do not match.
                if (file.CreationTime.Date == msgCreatedate.Date &&
                    (file.CreationTime.Hour == msgCreatedate.Hour && file.CreationTime.Minute == msgCreatedate.Minute))
                {
                    Console.WriteLine("timestamp matched: {0} - File: {1}", obj.MessageID, file.Name);
                    log.DebugFormat("timestamp matched: {0}", obj.MessageID);
                    try
                    {
                        FileStream fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read);
                        // With XmlResolver set to null, external resources referenced by the
                        // document are not fetched.
                        XmlReader xmlReader = new XmlTextReader(fs) { XmlResolver = null };
                        XmlSerializer ser = new XmlSerializer(typeof(BRIRONIX.Entity.Job.FaxJobIn));
                        BRIRONIX.Entity.Job.FaxJobIn faxJob = (BRIRONIX.Entity.Job.FaxJobIn)ser.Deserialize(xmlReader);
                        fs.Close();
                        xmlReader.Close();

                        Console.WriteLine("Timestamp: [Job:{0}] - [XML:{1}]", DateTime.Parse(obj.CreateDate).ToString(), faxJob.DateIn.ToString());
                        log.DebugFormat("Timestamp: [Job:{0}] - [XML:{1}]", DateTime.Parse(obj.CreateDate).ToString(), faxJob.DateIn.ToString());

                        // Both timestamps are compared as default-format strings, so they must
                        // agree to the second. RemoteId must also equal the sender column exactly.
                        if (faxJob.DateIn.ToString() == DateTime.Parse(obj.CreateDate).ToString() &&
                            faxJob.RemoteId == obj.CSID)
                        {
                            Console.WriteLine("job matched. moving files.");
                            log.DebugFormat("job matched. moving files.");
                            // The received file named in the job must sit beside the XML.
                            // File.Move throws if that file is missing or the target already
                            // exists, and the catch then leaves the XML in place and the row
                            // undeleted. After this move, the XML goes to InPath named by the text
                            // before its first dot plus "-1", so job.in.xml becomes job-1.xml.
                            MoveFile(Path.Combine(file.DirectoryName, Path.GetFileName(faxJob.ReceiveFile)),
                                Path.Combine(@"c:\windows\temp\welsarix.server", Path.GetFileName(faxJob.ReceiveFile)));
                            //mv xml file to in folder
                            file.MoveTo(Path.Combine(InPath, file.Name.Split('.')[0] + "-1" + file.Extension));
                            // The row is deleted only after both moves succeed. The loop does not
                            // stop after a match, so later files in the folder are still checked.
                            DeleteInvalidMsg(obj.MessageID);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Reading XML error:{0} - {1}", file.FullName, ex.Message);
                        log.ErrorFormat("Reading XML error:{0} - {1}", file.FullName, ex.Message);
                    }
                }
            }
        }

        #endregion public methods

        #region private method

        /// <summary>
        /// File.Move does not overwrite, so an existing destination raises an exception that goes
        /// to the caller.
        /// </summary>
        private void MoveFile(string source, string destination)
        {
            File.Move(source, destination);
        }

        #endregion private methods
    }
}
