using System;
using System.Data;
using System.IO;
using System.Web;
using BRIRONIX.CustomReports;
using Telerik.Web.UI;
using Xunit;

namespace BackEnd.Tests
{
    public class WebTests
    {
        private class UsagePage : DomainFaxUsage
        {
            public UsagePage()
            {
                dpStartDate = new RadDateTimePicker { SelectedDate = new DateTime(2024, 1, 1) };
                dpEndDate = new RadDateTimePicker { SelectedDate = new DateTime(2024, 2, 1) };
                grdDomainUsage = new RadGrid();
                ErrorNotify = new RadNotification();
            }
            public string Generate()
            {
                btnGenerate_Click(this, EventArgs.Empty);
                return ErrorNotify.Text;
            }
        }

        [Fact]
        public void DomainFaxUsageReportReachesSqlServerAndShowsItsFailure()
        {
            string shown = new UsagePage().Generate();
            Assert.StartsWith("Error: ", shown);
        }

        [Fact]
        public void DomainUsageCsvHoldsTheGridRows()
        {
            RadGrid grid = new RadGrid { ID = "grdDomainUsage" };
            grid.MasterTableView.Columns.Add(new GridBoundColumn { DataField = "xDomainName", HeaderText = "Domain" });
            grid.MasterTableView.Columns.Add(new GridBoundColumn { DataField = "xTotalUsage", HeaderText = "Total Usage" });
            DataTable rows = new DataTable();
            rows.Columns.Add("xDomainName");
            rows.Columns.Add("xTotalUsage", typeof(int));
            rows.Rows.Add("Sales, \"East\"", 12);
            rows.Rows.Add(null, 0);
            grid.DataSource = rows;
            grid.DataBind();

            StringWriter output = new StringWriter();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(output));
            try
            {
                grid.MasterTableView.ExportToCSV();
            }
            finally
            {
                HttpContext.Current = null;
            }
            Assert.Equal("\"Domain\",\"Total Usage\"\r\n\"Sales, \"\"East\"\"\",\"12\"\r\n\"\",\"0\"\r\n", output.ToString());
        }
    }
}
