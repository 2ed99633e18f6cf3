/*
 * Builds a per-domain fax page usage report for a chosen date range and shows it in a grid. On
 * first load the grid is bound to an empty table. The generate and export buttons both run the
 * same query from the two date pickers and rebind the grid, and export then writes the bound rows
 * to CSV.
 */
using System;
using Telerik.Web.UI;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace BRIRONIX.CustomReports
{
    public partial class DomainFaxUsage : System.Web.UI.Page
    {
        /// <summary>
        /// A single connection per page instance is shared by every query run, and GetReportSource
        /// closes it in its finally block after each fill.
        /// </summary>
        SqlConnection thisConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["WelsaRixConnect"].ToString());
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding an empty table only on the first request lets the grid render with no rows
            // until a report is generated.
            if (!IsPostBack)
            {
                DataTable dt = new DataTable();
                grdDomainUsage.DataSource = dt;
                grdDomainUsage.DataBind();
            }
        }
        protected void GetReportSource()
        {            
            // The UNION ALL sums sent pages from type-1 messages and received pages from type-2
            // messages per user, then folds them into one row per user. ISNULL turns users with no
            // messages into zeros before the sums by domain. For example, users with 10 sent/4
            // received and no messages give a domain row of 10, 4, 14.
            var queryAdapter = new SqlDataAdapter(@"
            SELECT u.xDomainID, d.xDomainName, d.xDomainDesc
                  ,SUM(ISNULL(z.xTotalPageSent,0)) xTotalPageSent 
                  ,SUM(ISNULL(z.xTotalPageReceived,0)) xTotalPageReceived 
                  ,(SUM(ISNULL(z.xTotalPageSent,0)) + SUM(ISNULL(z.xTotalPageReceived,0))) xTotalUsage                                 
            FROM dbo.fxtb_Users u WITH (NOLOCK) 
                  JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
                  LEFT JOIN (
                        SELECT v.xUserID
                              ,SUM(v.xTotalPageSent) xTotalPageSent 
                              ,SUM(v.xTotalPageReceived) xTotalPageReceived
                        FROM (
                        SELECT o.xUserID 
                              ,SUM(xs.xPageCountSent) xTotalPageSent
                              ,0 xTotalPageReceived
                        FROM dbo.fxtb_Messages m WITH (NOLOCK) 
                              JOIN dbo.fxtb_Messages_Owners o WITH (NOLOCK) ON (m.xMessageID = o.xMessageID) 
                              JOIN dbo.fxvw_Msg_Xmit_Summary xs WITH (NOLOCK) ON (o.xMessageID = xs.xMessageID AND xs.xAddrTypeID IN (2,9,11))
                        WHERE m.xMsgTypeID = 1 
                              AND m.xCrDate BETWEEN @xStartDate AND DATEADD(SECOND,1,@xEndDate)                               
                        GROUP BY o.xUserID
                        UNION ALL
                        SELECT o.xUserID 
                              ,0 xTotalPageSent 
                              ,SUM(xs.xPageCountSent) xTotalPageReceived
                        FROM dbo.fxtb_Messages m WITH (NOLOCK) 
                              JOIN dbo.fxtb_Messages_Owners o WITH (NOLOCK) ON (m.xMessageID = o.xMessageID) 
                              JOIN dbo.fxvw_Msg_Xmit_Summary xs WITH (NOLOCK) ON (o.xMessageID = xs.xMessageID AND xs.xAddrTypeID IN (2,9,11))
                        WHERE m.xMsgTypeID = 2 
                              AND m.xCrDate BETWEEN @xStartDate AND DATEADD(SECOND,1,@xEndDate)                               
                        GROUP BY o.xUserID) v 
                  GROUP BY v.xUserID) z ON (u.xUserID = z.xUserID) 	
				  LEFT JOIN fxtb_Domains d ON u.xDomainID = d.xDomainID			  		  
				  GROUP BY u.xDomainID, d.xDomainName, d.xDomainDesc
				  ORDER BY d.xDomainName", thisConnection);
            queryAdapter.SelectCommand.Parameters.AddWithValue("@xStartDate", dpStartDate.SelectedDate);
            // The query widens this bound by one second inside an inclusive BETWEEN, so messages
            // created up to one second past the picked end time are counted.
            queryAdapter.SelectCommand.Parameters.AddWithValue("@xEndDate", dpEndDate.SelectedDate);
            DataTable dt = new DataTable();
            try
            {
                queryAdapter.Fill(dt);
                grdDomainUsage.DataSource = dt;
                grdDomainUsage.DataBind();
            }
            catch (Exception ex)
            {
                // On failure the grid is not rebound, and only the exception message is shown.
                ErrorNotify.Show(string.Format("Error: {0}", ex.Message));
            }
            finally
            {
                thisConnection.Close();
            }
        }                                       
        protected void btnGenerate_Click(object sender, EventArgs e)
        {
            GetReportSource();
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
           GetReportSource();
           // Rerunning the query first makes the CSV reflect the dates currently picked.
           grdDomainUsage.MasterTableView.ExportToCSV();
        }
    }
}
