/*
 * Runs a set of stored SQL update scripts against a SQL Server database chosen on the form, for a
 * selected time zone. On load, the form fills a time zone list from TimeZone.xml and a list of
 * local SQL Server instances from the registry. GetDbConnString turns the server, database and
 * authentication choices into a connection description, which both the connection test and the
 * conversion use. The conversion runs numbered scripts from SQL one at a time, with progress shown
 * on the form, and then reads back the server's time zone. GetTimeZoneDiff maps a Windows time
 * zone id to a signed minute offset.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using BRIRONIX.DL.DC;
using BRIRONIX.DL.IF;
namespace UTCTool
{
    public partial class Form1 : Form
    {
        #region declarations

        /// <summary>
        /// Shared by every instance of the form and written to under the "UTCLogging" logger name,
        /// so logging configuration must define that logger for these messages to appear.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("UTCLogging");

        #endregion

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills ddlTimeZone from TimeZone.xml in the process's current directory, which may differ
        /// from the executable's folder. Nothing here catches errors, so a missing or malformed
        /// file throws out to Form1_Load.
        /// </summary>
        private void BindDDL()
        {
            
            StreamReader reader = new StreamReader(Environment.CurrentDirectory + @"\TimeZone.xml");
            System.Data.DataSet ds = new System.Data.DataSet();
            // ReadXml infers the table layout from the file; the loop below expects the first
            // table to have "Text" and "Value" columns.
            ds.ReadXml(reader);
           

            // If the file yields no table or no rows, the combo box is left unbound and the local
            // zone is not preselected.
            if (ds != null && ds.Tables.Count > 0
                && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                // Only Text and Value are copied, as strings, into a fresh two-column table, so
                // any other columns in the XML do not reach the combo box.
                DataTable dt = new DataTable();
                dt.Columns.Add("Text", typeof(System.String));
                dt.Columns.Add("Value", typeof(System.String));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Value"] = ds.Tables[0].Rows[i]["Value"].ToString();
                    dr["Text"] = ds.Tables[0].Rows[i]["Text"].ToString();
                    dt.Rows.Add(dr);
                }
                ddlTimeZone.DisplayMember = "Text";
                ddlTimeZone.ValueMember = "Value";
                ddlTimeZone.DataSource = dt;
                // Preselects the machine's own zone by matching its Windows id, such as "Eastern
                // Standard Time", against the Value column; this works only if the XML uses
                // Windows time zone ids as values.
                ddlTimeZone.SelectedValue = TimeZoneInfo.Local.Id;
            }
            
            
        }

        /// <summary>
        /// Runs the setup steps in order: time zones, then SQL instances, then the authentication
        /// choice. Choosing index 0 for ddlAuthType is also the case GetDbConnString treats as the
        /// built-in account.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            BindDDL();

            dbInstanceGet();
            ddlAuthType.SelectedIndex = 0;
        }

        ///<summary>Loads the names of the SQL Server instances installed on this computer</summary>
        public void dbInstanceGet()
        {
            try
            {
                // Opens the 64-bit registry view explicitly, so a 32-bit process still reads the
                // 64-bit SQL Server instance list.
                RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey rk = root.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL");
                // When SQL Server is not installed the key is absent, and ddlSql keeps whatever
                // items it had, usually none.
                if (rk != null)
                {
                    // Each value name under this key is an instance name; the default instance
                    // appears as MSSQLSERVER, which GetDbConnString maps to plain "localhost".
                    this.ddlSql.DataSource = rk.GetValueNames();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, but the full exception text, including the stack, is
                // shown to the user.
                log.ErrorFormat("Load DB Instance error: {0}", ex.Message);
                MessageBox.Show(ex.ToString());
            }
           
        }

        /// <summary>
        /// Asks for confirmation before changing the database and shows a wait cursor during the
        /// run. CallSql catches its own exceptions, so the cursor is always restored afterward.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            var answer = MessageBox.Show("Are you sure?", "Confirmation", MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                CallSql();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the selected zone's standard offset in minutes with the sign reversed, that is,
        /// minutes to add to local time to reach UTC. For example, "India Standard Time" gives -5.5
        /// hours and returns -330, while "Pacific Standard Time" gives 8 and returns 480. Daylight
        /// saving is not considered.
        /// </summary>
        private int GetTimeZoneDiff()
        {
            double timeZoneDiff=  0;
            #region GetTimeZone
            
            // Throws if no zone is selected, because SelectedValue would then be null.
            switch (ddlTimeZone.SelectedValue.ToString().Trim())
            {
                // GMT-12 International Date Line West
                case "Dateline Standard Time":
                    timeZoneDiff =  12;
                    break;

                //GMT-11 US/Samoa
                case "Samoa Standard Time":
                    timeZoneDiff = 11;
                    break;

                // GMT-10 US/Hawaii
                case "Hawaiian Standard Time":
                    timeZoneDiff = 10;
                    break;

                // GMT-9 US/Alaska
                case "Alaskan Standard Time":
                    timeZoneDiff = 9;
                    break;

                // GMT-8 US/PAcific 
                // GMT-8 (Mostly) Mexico
                case "Pacific Standard Time":
                case "Pacific Standard Time (Mexico)":
                    timeZoneDiff = 8;
                    break;

                // GMT-7 Arizona
                //GMT-7 Chihuahua, La Paz, Mazatlan - Old
                case "US Mountain Standard Time":
                case "Mountain Standard Time (Mexico)":
                case "Mountain Standard Time":
                    timeZoneDiff = 7;
                    break;

                //GMT-6 Central America
                // US-GMT-6 Central Time
                // Mostly Mexico GMT-6
                // Canada Center
                case "Central America Standard Time":
                case "Central Standard Time":
                case "Central Standard Time (Mexico)":
                case "Canada Central Standard Time":
                    timeZoneDiff = 6;
                    break;

                // GMT-5 Bogota, Lima, Quito  
                // US-GMT-5 Eastern
                // Indiana - GMT-5
                case "SA Pacific Standard Time":
                case "Eastern Standard Time":
                case "US Eastern Standard Time":
                    timeZoneDiff = 5;
                    break;

                // GMT-4 Caracas, Santiago
                // GMT-4 Atlantic time - Canada
                // GMT-4 Pacific SA Standard
                case "Atlantic Standard Time":
                case "Venezuela Standard Time":
                case "SA Western Standard Time":
                case "Pacific SA Standard Time":
                    timeZoneDiff = 4;
                    break;

                // GMT-3:30 Newfoundland 
                case "Newfoundland Standard Time":
                    // Fractional hours are kept as doubles so half-hour and quarter-hour zones
                    // survive until the final conversion to minutes.
                    timeZoneDiff = 3.5;
                    break;

                // GMT-3 Brasilia - Brazil
                // GMT-3 Buenos Aires, Georgetown
                // GMT-3 Greenland
                // GMT-3 Montevideo
                case "E. South America Standard Time":
                case "Argentina Standard Time":
                case "Greenland Standard Time":
                case "Montevideo Standard Time":
                    timeZoneDiff = 3;
                    break;

                // GMT-2 Mid Atlantic
                case "Mid-Atlantic Standard Time":
                    timeZoneDiff = 2;
                    break;

                // GMT-1 Azores
                //GMT-1 Cabo Verde
                case "Azores Standard Time":
                case "Cabo Verde Standard Time":
                    timeZoneDiff = 1;
                    break;

                // GMT Casablanca
                // GMT Monrovia
                // GMT GMT+00:00
                case "Morocco Standard Time":
                case "Greenwich Standard Time":
                case "GMT Standard Time":
                    timeZoneDiff = 0;
                    break;

                //GMT+1 Brussels, Paris
                //GMT+1 Beograd, Sarejevo, Skopje
                // GMT+1 Bratislavan, Budapest, Ljubljana
                // GMT+1 Madrid, Rome
                // GMT + 1 W. Central Africa
                case "W. Europe Standard Time":
                case "Central Europe Standard Time":
                case "Romance Standard Time":
                case "Central European Standard Time":
                case "W. Central Africa Standard Time":
                    timeZoneDiff = -1;
                    break;

                //GMT+2 Athens, Bucharest
                //GMT+2 Beirut, Damascus
                //GMT+2 Helsinki, Kyiv, Riga, Sofia
                //GMT+2 Jerusalem
                //GMT+2 Cairo, Istanbul
                //GMT+2 South Africa
                // GMT+2 Fle
                // GMT+2 Israel
                // GMT+2 E. Europe 
                // GMT+2 Namibia
                case "Jordan Standard Time":
                case "Turkey Standard Time":
                case "Middle East Standard Time":
                case "Egypt Standard Time":
                case "South Africa Standard Time":
                case "FLE Standard Time":
                case "Israel Standard Time":
                case "E. Europe Standard Time":
                case "Namibia Standard Time":
                    timeZoneDiff = -2;
                    break;

                // GMT+3 Baghdad, Kuwait - Arab Standard Time
                // GMT+3 Riyadh - Arabic Standard time
                // GMT+3 Moscow
                // GMT+3 Nairobi
                // GMT +3 Georgian Standard Time
                case "Arabic Standard Time":
                case "Arab Standard Time":
                case "Russian Standard Time":
                case "E. Africa Standard Time":
                case "Georgian Standard Time":
                    timeZoneDiff = -3;
                    break;

                // GMT+3:30 Tehran - Iran Standard Time
                case "Iran Standard Time":
                    timeZoneDiff = -3.5;
                    break;

                // GMT+4 Abu Dhabi - Arabian Standard Time
                // GMT+4  - Azerbaijan Standard Time
                // GMT+4 Tbilisi - Caucasus Standard Time
                case "Arabian Standard Time":
                case "Azerbaijan Standard Time":
                case "Caucasus Standard Time":
                    timeZoneDiff = -4;
                    break;

                // GMT+4:30 kabul
                case "Afghanistan Standard Time":
                    timeZoneDiff = -4.5;
                    break;

                // GMT+5 Ekaterinburg
                // GMT+5 Pakistan
                case "Ekaterinburg Standard Time":
                case "Pakistan Standard Time":
                    timeZoneDiff = -5;
                    break;

                // GMT+5:30 India Standard Time 
                // GMT+5:30 Sri Lanka
                case "India Standard Time":
                case "Sri Lanka Standard Time":
                    timeZoneDiff = -5.5;
                    break;

                // GMT+5:45 Nepal
                case "Nepal Standard Time":
                    // Nepal's 5:45 offset becomes -5.75 hours, which is exactly -345 minutes after
                    // the cast.
                    timeZoneDiff = -5.75;
                    break;

                // GMT+6 Astana, Dhaka - Central Asia Standard Time
                // GMT+6 Novosibirsk
                // GMT+6 Bangladesh
                case "N. Central Asia Standard Time":
                case "Central Asia Standard Time":
                case "Bangladesh Standard Time":
                    timeZoneDiff = -6;
                    break;

                // GMT+6:30 - Myanmar
                case "Myanmar Standard Time":
                    timeZoneDiff = -6.5;
                    break;

                // GMT+7 Bangkok, Hanoi, Jakarta - SE Asia Standard Time
                // GMT+7 Krasnoyarsk
                case "SE Asia Standard Time":
                case "North Asia Standard Time":
                    timeZoneDiff = -7;
                    break;

                // GMT+8 Beijing, Shanghai - China Standard Time
                // GMT +8 Ulaanbaatar
                // GMT+8 Kuala Lumpur, Singapore
                // GMT +8 Perth -> W. Australia Standard Time
                // GMT +8 Taipei -> Taipei Standard Time
                case "China Standard Time":
                case "Ulaanbaatar Standard Time":
                case "Singapore Standard Time":
                case "W. Australia Standard Time":
                case "Taipei Standard Time":
                    timeZoneDiff = -8;
                    break;

                // GMT+9 Osaka, Sapporo, Tokyo -> Tokyo Standard Time
                // GMT+9 Seoul -> Korea Standard Time
                // GMT+9 Yakutsk -> Yakutsk Standard Time
                // GMT+9 -> North Asia East Standard Time
                case "North Asia East Standard Time":
                case "Tokyo Standard Time":
                case "Korea Standard Time":
                case "Yakutsk Standard Time":
                    timeZoneDiff = -9;
                    break;


                // GMT+9:30 Adelaide -> Cen. Australia Standard Time
                // GMT+9:30 Darwin -> AUS Central Standard Time
                case "Cen. Australia Standard Time":
                case "AUS Central Standard Time":
                    timeZoneDiff = -9.5;
                    break;
                // GMT+10 Brisbane -> E. Australia Standard Time
                // GMT+10 Guam, Port Moresby -> West Pacific Standard Time
                // GMT+10 Hobart, Tasmania -> Tasmania Standard
                // GMT+10 Melbourne, Canberra, Sydney -> AUS Eastern Standard Time
                // GMT+10 Vladivostok -> Vladivostok Standard Time
                case "E. Australia Standard Time":
                case "AUS Eastern Standard Time":
                case "West Pacific Standard Time":
                case "Tasmania Standard Time":
                case "Vladivostok Standard Time":
                    timeZoneDiff = -10;
                    break;

                // GMT+11 Solomon Islands -> Central Pacific Standard Time
                case "Central Pacific Standard Time":
                    timeZoneDiff = -11;
                    break;

                //GMT+12 Magadan
                // GMT+12 New Zealand
                // GMT+12 Fiji
                case "Magadan Standard Time":
                case "New Zealand Standard Time":
                case "Fiji Standard Time":
                    timeZoneDiff = -12;
                    break;

                //GMT+13 Nuku'alofa
                case "Tonga Standard Time":
                    timeZoneDiff = -13;
                    break;

                // Any id not listed here, including ones added to TimeZone.xml later, is treated
                // as offset 0, the same as UTC.
                default:
                    timeZoneDiff = 0;
                    break;
            }
            #endregion            

            // Converting to minutes before the int cast keeps the result exact, because every
            // offset above is a multiple of 0.25 hours, or 15 minutes.
            return (int)(timeZoneDiff * 60);
        }

       

        /// <summary>
        /// Runs every update script against the chosen database and then shows the server's time
        /// zone. A failing script is logged and reported, and the loop goes on to the next one. A
        /// failure outside the loop, such as building the connection or reading the server time
        /// zone, ends the method with an error dialog.
        /// </summary>
        private void CallSql()
        {
            try
            {
                DbConnectionString conn = GetDbConnString();
                // All scripts run with an empty parameter collection, so they must be complete SQL
                // text with no placeholders.
                DataParameter[] arrParameter = { };

                
                
                DataParameterCollection colParameter = new DataParameterCollection(arrParameter);
                progressBar1.Minimum = 0;
                progressBar1.Maximum = 22;
                progressBar1.Value = 0;
                // Scripts are read from properties named sql_Update1 to sql_Update22 and run in
                // that order, once each. Adding a script means raising this bound and the progress
                // maximum together.
                for (int i = 1; i < 23; i++)
                {
                    string propName = string.Format("sql_Update{0}", i);
                    log.DebugFormat("updating script: {0}", propName);

                    
                    try
                    {
                        // The script is looked up by name with reflection. A misspelled or missing
                        // property returns null, and the GetValue call then throws; that error is
                        // caught below and reported as a failure of that script.
                        SQL scripts = new SQL();

                        PropertyInfo scriptProperty = scripts.GetType().GetProperty(propName);
                        string script = (string)scriptProperty.GetValue(this);

                        // The script is run before its label is read, so a script that executes
                        // but lacks the expected comment line still changes the database. It is
                        // then reported as an error, because the label parse throws.
                        DbUtil.ExecuteQuery(script, colParameter, conn);                        
                        // The label is the text between the first "--" and the first CRLF,
                        // trimmed. For "-- Fix orders\r\nUPDATE ..." the label is "Fix orders", so
                        // each script must start with a comment line that ends in CRLF.
                        string labelName = script.Substring(script.IndexOf("--") + 2, script.IndexOf("\r\n") - script.IndexOf("--") - 2).Trim();
                        lblUpdate.Text = labelName;
                        // Lets the form repaint the label and progress bar between scripts.
                        // Without it the UI would freeze until the whole run ends, because the
                        // scripts run on the UI thread.
                        Application.DoEvents();
                        // The bar moves only after a script succeeds, so after a failure it stays
                        // at the last successful step until a later script succeeds.
                        progressBar1.Value = i;

                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Eror UTC Update - at {0} - error[{1}]", propName, ex.Message);
                        // The dialog shows the script number, while the log shows the full
                        // property name.
                        MessageBox.Show(string.Format("Eror UTC Update - at {0} - error[{1}]", i.ToString(),ex.Message));
                    }
                }

                // The query assumes at least one row and one column is returned; an empty result
                // throws and is caught by the outer handler.
                DataSet ds = DbUtil.ExecuteQuery(SQL.sql_GetServerTZ, new DataParameterCollection(new DataParameter[0]), conn);
                txtServerTZ.Text = ds.Tables[0].Rows[0][0].ToString();

                log.DebugFormat("UTC conversion completed!");
                MessageBox.Show("UTC conversion completed!");
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error CallSQL: {0}", ex.Message);
                MessageBox.Show("Error CallSQL: " + ex.ToString());

            }

            


        }

        /// <summary>
        /// CheckedChanged fires both for the button being checked and for the one being cleared.
        /// Acting only when Checked is true makes the two radio handlers switch the inputs exactly
        /// once per change.
        /// </summary>
        private void rbDefault_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // With the default option selected, the server comes from the instance list and
                // the typed server name is ignored by GetDbConnString.
                this.txtSqlServer.Enabled = false;
                this.ddlSql.Enabled = true;
            }
        }

        private void rbManual_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // Manual mode uses the typed server name and moves focus there so it can be typed
                // at once.
                this.txtSqlServer.Enabled = true;
                this.ddlSql.Enabled = false;
                this.txtSqlServer.Focus();
            }
        }

        /// <summary>
        /// The login fields here are for display and entry only; GetDbConnString reads the typed
        /// values only when the third or a later option is selected.
        /// </summary>
        private void ddlAuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox).SelectedIndex == 0)
            {
                txtLogin.Enabled = false;
                txtPwd.Enabled = false;
                // For option 0 the displayed login is only a label; the credentials actually used
                // come from GetDbConnString.
                txtLogin.Text = "WelsaRix\\BUILTIN";
                txtPwd.Text = "";
            }
            else if ((sender as ComboBox).SelectedIndex == 1)
            {
                txtLogin.Enabled = false;
                txtPwd.Enabled = false;
                // Option 1 shows the current Windows account, whose credentials integrated
                // security will use, while the login and password sent are left empty.
                txtLogin.Text = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                txtPwd.Text = "";
            }
            else
            {
                txtLogin.Enabled = true;
                txtPwd.Enabled = true;
                txtLogin.Text = "";
                txtPwd.Text = "";
            }
        }

        /// <summary>
        /// Tests the connection with the current settings and, on success, also fills the server
        /// time zone box, the same way CallSql does at its end.
        /// </summary>
        private void btnTestConn_Click(object sender, EventArgs e)
        {
            try
            {
                var dbConnString = GetDbConnString();
                progressBar1.Minimum = 0;
                progressBar1.Maximum = 100;
                // These progress steps are only visual; the only real work happens in
                // TestConnection and the query that follows.
                progressBar1.Value = 10;
                progressBar1.Value = 30;
                // This builds a second connection description rather than reusing dbConnString;
                // both come from the same form values.
                DbUtil.TestConnection(GetDbConnString());
                progressBar1.Value = 90;
                progressBar1.Value = 100;
                DataParameter[] arrParameter = { };
                DataParameterCollection colParameter = new DataParameterCollection(arrParameter);
                DataSet ds = DbUtil.ExecuteQuery(SQL.sql_GetServerTZ, colParameter, dbConnString);
                txtServerTZ.Text = ds.Tables[0].Rows[0][0].ToString(); 
                MessageBox.Show("Connected!", "Connection successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
           }
            catch (Exception ex)
            {
                // Sets the bar to full even on failure, so the bar does not show whether the test
                // passed.
                progressBar1.Value = 100;
                MessageBox.Show(ex.ToString(), "Error Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
        }

        /// <summary>
        /// Builds the connection description from the current form state, so it must be called
        /// after the user's choices are made. It has no caching, so each call reflects any edits
        /// since the last one.
        /// </summary>
        private DbConnectionString GetDbConnString()
        {
            string dbServer = txtSqlServer.Text.Trim();

            // In default mode the text box value is replaced. For example, instance "SQLEXPRESS"
            // gives "localhost\SQLEXPRESS", and "MSSQLSERVER" gives "localhost".
            if (rbDefault.Checked)
            {
                // Throws if the instance list is empty or nothing is selected, because
                // SelectedItem is then null.
                if (ddlSql.SelectedItem.ToString().Equals("MSSQLSERVER"))
                {
                    dbServer = "localhost";
                }
                else
                {
                    dbServer = string.Format(@"localhost\{0}", ddlSql.SelectedItem);
                }
            }

            
            var dbconn = new DbConnectionString(
                   DataProvider.SQLSERVER,
                   ConnectionType.SQLSERVER,
                   dbServer,
                   txtDBName.Text.Trim(),
                   ddlAuthType.SelectedIndex == 0 ? "gartevio_admin" : (ddlAuthType.SelectedIndex == 1 ? string.Empty : txtLogin.Text.Trim()),
                   ddlAuthType.SelectedIndex == 0 ? "<GARTEVIO_ADMIN_PASSWORD>" : (ddlAuthType.SelectedIndex == 1 ? string.Empty : txtPwd.Text.Trim()),
                   ddlAuthType.SelectedIndex == 1 ? true : false,
                   string.Empty);

            // A larger command timeout is set because the update scripts may run long on big
            // tables; the unit is set by DbConnectionString.
            dbconn.CommandTimeOut = 300;
            return dbconn;

        }


    }
}
